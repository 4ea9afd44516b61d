/*
 * A DataSet that represents an XML file; it starts with one FileDescriptorTable and also acts as
 * an observable subject. FileGuid, FileType and FileVersion read columns of the descriptor table's
 * first row, and FileVersion also writes one, so that row must exist before any of these
 * properties is used. Observers attached through the ISubject members receive Update(this) when
 * Notify is called, and IsChanged is a plain stored flag.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// Xml文件对应的DataSet类
	/// </summary>
	[DesignerCategory("Code")]
	[Serializable] public class XmlFile : DataSet, ISubject
    {
        #region 内部数据成员
        /// <summary>
        /// Protected so that subclasses can set the changed flag directly; it starts as false.
        /// </summary>
        protected bool _isChanged;  // ISubject数据成员
        private ArrayList _observers;  // ISubject数据成员
        #endregion

        #region 构造函数
        public XmlFile()
        {
            _isChanged = false;
            _observers = new ArrayList();

            BuildDataTables();
        }
        #endregion

        #region 内部方法
        private void BuildDataTables()
        {
            Tables.Add(new FileDescriptorTable());
        }
        #endregion

        #region Public Methods
        public FileDescriptorTable FileDescriptor
        {
            get
            {
                // The table is looked up by name and then cast; the table added in the constructor
                // meets both conditions.
                return (FileDescriptorTable)Tables[FileDescriptorTable.FILE_DESCRIPTOR_TABLE];
            }
        }
        public string FileGuid
        {
            get
            {
                // Reading Rows[0] throws IndexOutOfRangeException when the descriptor table is
                // empty, and a DBNull value comes back as an empty string through ToString.
                return Tables[FileDescriptorTable.FILE_DESCRIPTOR_TABLE].Rows[0][FileDescriptorTable.GUID_FIELD].ToString();
            }
        }

        public string FileType {
            get
            {
                return Tables[FileDescriptorTable.FILE_DESCRIPTOR_TABLE].Rows[0][FileDescriptorTable.TYPE_FIELD].ToString();
            }
        }
        public string FileVersion
        {
            get
            {
                return Tables[FileDescriptorTable.FILE_DESCRIPTOR_TABLE].Rows[0][FileDescriptorTable.VERSION_FIELD].ToString();
            }
            set
            {
                Tables[FileDescriptorTable.FILE_DESCRIPTOR_TABLE].Rows[0][FileDescriptorTable.VERSION_FIELD] = value;
            }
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
                return _isChanged;
            }
            set
            {
                _isChanged = value;
            }
        }

        public void Attach(IObserver o)
        {
            // The list behaves as in Subject: duplicates are kept, and each entry is notified
            // separately.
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
