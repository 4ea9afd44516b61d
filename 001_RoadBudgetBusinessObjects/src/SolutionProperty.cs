/*
 * Presents a solution's project-level settings in a property grid. InitProperty reads the working
 * directory, the project name and the 项目属性 row from a Solution. Setters store a value, set
 * _changedProperty and raise PropertyChanged; only a rename records a non-empty tag. Renaming 项目名称
 * moves the solution file on disk inside the working directory. 测算类型 is read-only and translates
 * the stored FileType name into display text.
 */
using System;
using System.ComponentModel;
using System.IO;

namespace RoadBudget.BusinessObjects
{
	public class SolutionProperty
	{
		string _workingDirectory;
		string _solutionName;
		string _budgetSystem;
		string _editingScope;
		double _quantity;
		string _unit;
		string _editor;
		string _checker;
	
		string _changedProperty;

		public event EventHandler PropertyChanged;

		public SolutionProperty()
		{
			_workingDirectory = "";
			_solutionName  = "";
			_budgetSystem = FileType.None.ToString();
			_editingScope = "";
			_quantity  = 0;
			_unit = "";
			_editor = "";
			_checker = "";
		}

		public void InitProperty(Solution solution)
		{
			// Expects a non-null solution; it returns early only when that solution's SolutionFile
			// is null, leaving the constructor defaults.
			if( solution.SolutionFile==null ) return;

			_workingDirectory = solution.WorkingDirectory;
			// Drops the text after the last dot, so Road.sln gives Road. A file name without a dot
			// makes Substring throw ArgumentOutOfRangeException.
			_solutionName = solution.SolutionFileName.Substring(0,solution.SolutionFileName.LastIndexOf("."));

			// The 项目属性 table must have at least one row; only the first row is read.
			System.Data.DataRow propertyRow = solution.SolutionFile.Tables["项目属性"].Rows[0];
			if( propertyRow["测算类型"]!=System.Convert.DBNull )
				_budgetSystem = propertyRow["测算类型"].ToString();

			if( propertyRow["编制范围"]!=System.Convert.DBNull )
				_editingScope = propertyRow["编制范围"].ToString();

			// A DBNull or non-numeric 工程量 makes the conversion throw; the empty catch swallows it,
			// and the quantity stays 0 or its previous value.
			try
			{
				_quantity = System.Convert.ToDouble(propertyRow["工程量"]);
			}
			catch{};

			if( propertyRow["工程单位"]!=System.Convert.DBNull )
				_unit = propertyRow["工程单位"].ToString();

			if( propertyRow["编制人"]!=System.Convert.DBNull )
				_editor = propertyRow["编制人"].ToString();

			if( propertyRow["复核人"]!=System.Convert.DBNull )
				_checker = propertyRow["复核人"].ToString();
		}

		[CategoryAttribute("编制属性"),DescriptionAttribute("建设项目所在的目录")]
		public string 工作路径
		{
			get
			{
				return _workingDirectory;
			}
		}

		[CategoryAttribute("编制属性")]
		public string 项目名称
		{
			get
			{
				return _solutionName;
			}
			set
			{
				if( _solutionName != value )
				{
					// Old and new paths share the working directory and SolutionFile.ExtName, so
					// only the base name changes.
					string oldName = _workingDirectory+"\\"+_solutionName+SolutionFile.ExtName;
					string newName = _workingDirectory+"\\"+value+SolutionFile.ExtName;
					// When the old file is missing, the name stays and no event fires; a copy
					// failure propagates from ChangeFileName before _solutionName changes.
					if( File.Exists(oldName) )
					{
						this.ChangeFileName(oldName,newName);
						_solutionName = value;
						_changedProperty = "项目名称";
						OnPropertyChanged(EventArgs.Empty);
					}
				}
			}
		}

		[CategoryAttribute("项目属性")]
		public string 测算类型
		{
			get
			{
				string strType="";

				// The stored text must name a FileType member, or Parse throws. The default None
				// falls to the default branch and shows as empty.
				FileType ft = (FileType)FileType.Parse(typeof(FileType),_budgetSystem);
				switch(ft)
				{
					case FileType.SolutionStandard:
						strType = "标底";
						break;
					case FileType.Solution:
						strType = "预算";
						break;
					case FileType.SolutionEstimate:
						strType = "概算";
						break;
					case FileType.SolutionProposeAssess:
						strType = "项目建议书估算";
						break;
					case FileType.SolutionFeasibilityAssess:
						strType = "可行性研究报告估算";
						break;
					default:
						strType = "";
						break;
				}
				return strType;
			}
		}

		[CategoryAttribute("项目属性")]
		public string 编制范围
		{
			get
			{
				return _editingScope;
			}
			set
			{
				_editingScope = value;
				// Plain edits report an empty tag, so listeners can tell only a rename apart by
				// ChangedProperty.
				_changedProperty = "";
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		[CategoryAttribute("项目属性")]
		public double 工程量
		{
			get
			{
				return _quantity;
			}
			set
			{
				_quantity = value;
				_changedProperty = "";
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		[CategoryAttribute("项目属性")]
		public string 工程单位
		{
			get
			{
				return _unit;
			}
			set
			{
				_unit = value;
				_changedProperty = "";
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		[CategoryAttribute("项目属性")]
		public string 编制人
		{
			get
			{
				return _editor;
			}
			set
			{
				_editor = value;
				_changedProperty = "";
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		[CategoryAttribute("项目属性")]
		public string 复核人
		{
			get
			{
				return _checker;
			}
			set
			{
				_checker = value;
				_changedProperty = "";
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		[BrowsableAttribute(false)]
		public string ChangedProperty
		{
			get
			{
				return _changedProperty;
			}
			set
			{
				_changedProperty = value;
			}
		}

		/// <summary>
		/// Copies, then deletes the source; with overwrite false, the copy throws if the new name
		/// already exists, and the error is rethrown carrying only its message.
		/// </summary>
		private void ChangeFileName(string srcName,string desName)
		{
			try
			{ 
				File.Copy(srcName,desName,false);
				File.Delete(srcName);
			}
			catch( Exception e)
			{
				throw new Exception(e.Message);
			}          
		}

		/// <summary>
		/// Raises PropertyChanged after the tag is set, so handlers read the current
		/// ChangedProperty.
		/// </summary>
		protected virtual void OnPropertyChanged(EventArgs e)
		{
			if( PropertyChanged != null )
				PropertyChanged(this,e);
		}
	}
}
