/*
 * Base class for an observable object: it holds observers in a list, and Notify calls Update on
 * each of them, passing this object, in the order they were attached.
 */
using System;
using System.Collections;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 经典的观察者模式中观察对象的父类
	/// </summary>
    public class Subject : ISubject
    {
        #region 数据成员
        private ArrayList _observers;
        #endregion

        #region 构造函数
        public Subject()
        {
            _observers = new ArrayList();
        }
        #endregion

        #region ISubject 实现
        /// <summary>
        /// 观察对象的内容是否已经改变
        /// </summary>
        public bool IsChanged
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        public void Attach(IObserver o)
        {
            // There is no duplicate check: an observer attached twice is notified twice. Detach
            // removes one matching entry at a time and does nothing if the observer is absent.
            _observers.Add(o);
        }

        public void Detach(IObserver o)
        {
            _observers.Remove(o);
        }

        public void Notify()
        {
            for (int i = 0; i < _observers.Count; i++)
            {
                ((IObserver)_observers[i]).Update(this);
            }
        }
        #endregion

    }
}
