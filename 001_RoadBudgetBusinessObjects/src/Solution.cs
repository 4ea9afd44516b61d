/*
 * Solution gathers one open budget solution: a working directory, the solution file, collections
 * of project, price and ratio files, the compute and report engines, and a SolutionProperty.
 * Editing the property drives the main flow: the handler rebuilds the file name, copies the
 * property values into the first row of the solution file's property table, flags that file as
 * changed and then notifies every attached observer. IsChanged reports the combined state of all
 * held files rather than a stored flag.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;


namespace RoadBudget.BusinessObjects
{
	public class Solution : ISubject
	{
		#region 静态属性变量

		public const string SOLUTION_NAME = "项目名称";

		#endregion // 静态属性变量


		#region 成员变量

		/// <summary>
		/// Holds IObserver references; Attach does not check for duplicates, so an observer
		/// attached twice gets two Update calls per Notify, and Detach removes only its first
		/// occurrence.
		/// </summary>
		private ArrayList _observers;
		private string _workingDirectory; //文件夹名
		private string _solutionFileName; //方案文件名

		private XmlFile _solutionFile;
		private XmlFileCollection _projectFiles;
		private XmlFileCollection _priceFiles;
		private XmlFileCollection _ratioFiles;

		private SolutionProperty _property;

		private IComputeEngine _computeEngine;
		private IReportEngine _activeReportEngine;

		#endregion // 成员变量


		#region 构造析构函数

		public Solution()
		{
			this._observers = new ArrayList();
			this._workingDirectory = "";
			this._solutionFileName = "";

			// Stays null until a solution file is assigned; the property handler and IsChanged
			// both check for null before touching it.
			this._solutionFile = null;
			this._projectFiles = new XmlFileCollection();
			this._priceFiles = new XmlFileCollection();
			this._ratioFiles = new XmlFileCollection();

			this._activeReportEngine = null;
			this._computeEngine = null;
			
			this._property = new SolutionProperty();
			// This subscription is what ties property edits to the solution file and to the
			// observers; without it, edits to Property would reach neither.
			this._property.PropertyChanged += new EventHandler(this.SolutionProperty_PropertyChanged);
		}

		#endregion // 构造析构函数


		#region 公共属性

		public SolutionProperty Property
		{
			get
			{
				return this._property;
			}
		}

		public string WorkingDirectory
		{
			get
			{
				return this._workingDirectory;
			}
			set
			{
				if (this._workingDirectory != value)
				{
					this._workingDirectory = value;
				}
			}
		}

		public string SolutionFileName
		{
			get
			{
				return this._solutionFileName;
			}
			set
			{
				if (this._solutionFileName != value)
				{
					this._solutionFileName = value;
				}
			}
		}

		public XmlFile SolutionFile
		{
			get
			{
				return this._solutionFile;
			}
			set
			{
				if (this._solutionFile != value)
				{
					this._solutionFile = value;
				}
			}
		}

		public XmlFileCollection ProjectFiles
		{
			get
			{
				return this._projectFiles;
			}
		}

		public XmlFileCollection PriceFiles
		{
			get
			{
				return this._priceFiles;
			}
		}

		public XmlFileCollection RatioFiles
		{
			get
			{
				return this._ratioFiles;
			}
		}

		public IComputeEngine ComputeEngine
		{
			get
			{
				return this._computeEngine; ;
			}
			set
			{
				this._computeEngine = value;
			}
		}

		public IReportEngine ActiveReportEngine
		{
			get
			{
				return _activeReportEngine;
			}
			set
			{
				this._activeReportEngine = value;
			}
		}
		#endregion // 公共属性


		#region 消息处理

		private void SolutionProperty_PropertyChanged(object sender, EventArgs args)
		{
			// The sender must be a SolutionProperty, since the next line reads from it without a
			// null check.
			SolutionProperty property = sender as SolutionProperty;

			// 方案文件文件名
			this._solutionFileName = property.项目名称 + RoadBudget.BusinessObjects.SolutionFile.ExtName;

			// Only the first row is written; with no solution file or an empty property table, the
			// values are not stored, though the file name is still rebuilt and observers are still
			// notified.
			if (this._solutionFile != null && this._solutionFile.Tables[RoadBudget.BusinessObjects.SolutionFile.SOLUTION_PROPERTY_TABLE].Rows.Count > 0)
			{
				DataRow solutionRow = this._solutionFile.Tables[RoadBudget.BusinessObjects.SolutionFile.SOLUTION_PROPERTY_TABLE].Rows[0];
				solutionRow[RoadBudget.BusinessObjects.SolutionFile.EDITING_SCOPE_FIELD] = property.编制范围;
				solutionRow[RoadBudget.BusinessObjects.SolutionFile.QUANTITY_FIELD] = property.工程量;
				solutionRow[RoadBudget.BusinessObjects.SolutionFile.UNIT_FIELD] = property.工程单位;
				solutionRow[RoadBudget.BusinessObjects.SolutionFile.EDITOR_FIELD] = property.编制人;
				solutionRow[RoadBudget.BusinessObjects.SolutionFile.CHECKER_FIELD] = property.复核人;
				// AcceptChanges leaves the row Unchanged, and this table has no RowChanged handler
				// in SolutionFile, so the IsChanged flag below is the only record that the file
				// needs saving.
				solutionRow.AcceptChanges();

				//方案属性更改后方案文件必须保存
				this._solutionFile.IsChanged = true;
			}

			this.Notify();
		}
		#endregion // 消息处理


		#region ISubject - 成员

		/// <summary>
		/// 当前工程的任一文件有数据更改过
		/// </summary>
		public bool IsChanged
		{
			get
			{
				// Every file is checked with no early exit; for example, a clean solution file
				// plus one changed price file gives true.
				bool isChanged = false;

				if (this._solutionFile != null)
				{
					isChanged = this._solutionFile.IsChanged ? true : isChanged;
				}

				foreach (XmlFile file in this._projectFiles)
				{
					isChanged = file.IsChanged ? true : isChanged;
				}
				foreach (XmlFile file in this._priceFiles)
				{
					isChanged = file.IsChanged ? true : isChanged;
				}
				foreach (XmlFile file in this._ratioFiles)
				{
					isChanged = file.IsChanged ? true : isChanged;
				}

				return isChanged;
			}
			// The setter discards any value, so clearing the changed state means clearing each
			// file's own flag.
			set
			{
			}
		}

		public void Attach(IObserver o)
		{
			this._observers.Add(o);
		}

		public void Detach(IObserver o)
		{
			this._observers.Remove(o);
		}

		public void Notify()
		{
			// Observers are updated in the order they were attached, each receiving this Solution
			// as the changed subject.
			for (int i = 0; i < this._observers.Count; i++)
			{
				((IObserver)this._observers[i]).Update(this);
			}
		}
		#endregion // ISubject - 成员
	}
}
