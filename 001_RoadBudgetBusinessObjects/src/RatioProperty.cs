/*
 * Holds the editable settings of one ratio file in a solution and presents them in a property grid
 * grouped by category. InitProperty copies the values from a data row and keeps the Solution and
 * the file's guid, which the rename path needs later. Every setter stores the new value, records a
 * category and a text form of the value in _changedCategory and _changedName, and then raises
 * PropertyChanged. Listeners read ChangedCategory and ChangedName to learn what changed. Renaming
 * through 名称 also renames the file on disk and rewrites the file's relative path in the solution's
 * 文件集合 table.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Data;

namespace RoadBudget.BusinessObjects
{
	public class RatioProperty
	{
		string _name;
		string _ratioStandard;
		string _winter;
		string _rainySeason;
		string _night;
		string _tableLand;
		string _coast;
		string _trafficDisturbance;
		string _workAssistance;
		string _tempEquip;
		string _fieldManagement;
		string _foodFreight;
		string _employeeHoliday;
		string _warm;
		string _buildingSiteTransfer;
		string _enterpriseManagement;
		string _leaderManagementFee;
		string _finance;
		string _description;
		string _area;
		string _projectType;
		string _roadClass;
		string _condition;
		string _terrain;

		double _yearInflation;
		int _editingYear;

		/// <summary>
		/// Set only by InitProperty; the 名称 setter dereferences it, so InitProperty must have run
		/// with a valid solution before any rename.
		/// </summary>
		Solution _solution;
		string _ratioGuid;

		/// <summary>
		/// Written just before each PropertyChanged raise so that handlers see the tag of the
		/// change being reported.
		/// </summary>
		string _changedCategory;
		string _changedName;

		/// <summary>
		/// Raised by every setter, and by 名称 and 编制年度 only when they actually apply a value.
		/// </summary>
		public event EventHandler PropertyChanged;

		public RatioProperty()
		{
			_name = "";
			_ratioStandard = "";
			_winter = "";
			_rainySeason = "";
			_night = "";
			_tableLand = "";
			_coast = "";
			_trafficDisturbance = "";
			_workAssistance = "";
			_tempEquip = "";
			_fieldManagement = "";
			_foodFreight = "";
			_employeeHoliday = "";
			_warm = "";
			_buildingSiteTransfer = "";
			_enterpriseManagement = "";
			_leaderManagementFee = "";
			_finance = "";
			_description = "";
			_area = "";
			_projectType = "";
			_roadClass = "";
			_condition = "";
			_terrain = "";
			// Kept when the row leaves 年价格上涨率 or 编制年度 empty, so these are the effective defaults.
			_yearInflation = 5.0;
			_editingYear = 2003;

			_solution = null;
			_ratioGuid = "";

			_changedCategory = "";
			_changedName = "";
		}

		public void InitProperty(Solution solution,string guid,DataRow propRow)
		{
			// If any argument is missing, nothing is stored, including the solution and the guid.
			if( propRow==null||solution==null||solution.SolutionFile==null ) return;

			_solution = solution;
			_ratioGuid = guid;

			// Each column is copied only when it is not DBNull; an empty column keeps the current
			// value, which is the constructor's empty string at first.
			if( propRow["名称"]!=System.Convert.DBNull )
				_name = propRow["名称"].ToString();

			if( propRow["费率标准"]!=System.Convert.DBNull )
				_ratioStandard = propRow["费率标准"].ToString();

			if( propRow["冬季施工"]!=System.Convert.DBNull )
				_winter = propRow["冬季施工"].ToString();

			if( propRow["雨季施工"]!=System.Convert.DBNull )
				_rainySeason = propRow["雨季施工"].ToString();

			if( propRow["夜间施工"]!=System.Convert.DBNull )
				_night = propRow["夜间施工"].ToString();

			if( propRow["高原施工"]!=System.Convert.DBNull )
				_tableLand = propRow["高原施工"].ToString();

			if( propRow["沿海地区"]!=System.Convert.DBNull )
				_coast = propRow["沿海地区"].ToString();

			if( propRow["行车干扰"]!=System.Convert.DBNull )
				_trafficDisturbance = propRow["行车干扰"].ToString();

			if( propRow["施工辅助"]!=System.Convert.DBNull )
				_workAssistance = propRow["施工辅助"].ToString();

			if( propRow["临时设施"]!=System.Convert.DBNull )
				_tempEquip = propRow["临时设施"].ToString();

			if( propRow["现场管理"]!=System.Convert.DBNull )
				_fieldManagement = propRow["现场管理"].ToString();

			if( propRow["食品运费"]!=System.Convert.DBNull )
				_foodFreight = propRow["食品运费"].ToString();

			if( propRow["职工探亲"]!=System.Convert.DBNull )
				_employeeHoliday = propRow["职工探亲"].ToString();

			if( propRow["取暖补贴"]!=System.Convert.DBNull )
				_warm = propRow["取暖补贴"].ToString();

			if( propRow["工地转移"]!=System.Convert.DBNull )
				_buildingSiteTransfer = propRow["工地转移"].ToString();

			if( propRow["企业管理"]!=System.Convert.DBNull )
				_enterpriseManagement = propRow["企业管理"].ToString();

			if( propRow["上级管理费"]!=System.Convert.DBNull )
				_leaderManagementFee = propRow["上级管理费"].ToString();

			if( propRow["财务费用"]!=System.Convert.DBNull )
				_finance = propRow["财务费用"].ToString();

			if( propRow["说明"]!=System.Convert.DBNull )
				_description = propRow["说明"].ToString();

			if( propRow["工程所在地"]!=System.Convert.DBNull )
				_area = propRow["工程所在地"].ToString();

			if( propRow["建设情况"]!=System.Convert.DBNull )
				_condition = propRow["建设情况"].ToString();

			if( propRow["公路等级"]!=System.Convert.DBNull )
				_roadClass = propRow["公路等级"].ToString();

			if( propRow["地形"]!=System.Convert.DBNull )
				_terrain = propRow["地形"].ToString();

			if( propRow["工程类型"]!=System.Convert.DBNull )
				_projectType = propRow["工程类型"].ToString();

			// The unboxing casts require the column to hold exactly a double or an int; any other
			// stored type throws InvalidCastException.
			if( propRow["年价格上涨率"]!=System.Convert.DBNull )
				_yearInflation = (double)propRow["年价格上涨率"];

			if( propRow["编制年度"]!=System.Convert.DBNull )
				_editingYear = (int)propRow["编制年度"];
		}

		[CategoryAttribute("编制属性")]
		public string 名称
		{
			get
			{
				return _name;
			}
			set
			{
				// A rename runs only for a different name that ValidateFileName accepts; a
				// rejected name is ignored without an error.
				if( _name != value && this.ValidateFileName(value) )
				{
					// Both paths are built from the working directory, the name and
					// RatioFile.ExtName. For example, renaming A to B moves WorkingDirectory\A
					// plus the extension to WorkingDirectory\B plus the extension.
					string oldName = _solution.WorkingDirectory+"\\"+_name+RatioFile.ExtName;
					string newName = _solution.WorkingDirectory+"\\"+value+RatioFile.ExtName;
					// When the old file is not on disk, the name, the solution table and the
					// change tags all stay as they were and no event fires.
					if( File.Exists(oldName) )
					{
						// The file moves first; if ChangeFileName throws, the solution table and
						// _name are left untouched.
						this.ChangeFileName(oldName,newName);
						this.UpdateSolutionFile(_name,value);
						_name = value;
						_changedCategory = "名称";
						// Unlike the other setters, a rename reports an empty ChangedName instead
						// of the new value.
						_changedName = "";
						OnPropertyChanged(EventArgs.Empty);
					}
				}
			}
		}

		[CategoryAttribute("编制属性")]
		public string 说明
		{
			get
			{
				return _description;
			}
			set
			{
				// This setter and the ones that follow store the value and raise the event even
				// when the value is unchanged, with no validation of the text.
				_description = value;
				_changedCategory = "说明";
				_changedName = _description;
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		[CategoryAttribute("参考文件")]
		[TypeConverter(typeof(RatioStandardList))]
		public string 费率标准
		{
			get
			{
				return _ratioStandard;
			}
			set
			{
				_ratioStandard = value;
				_changedCategory = "费率标准";
				_changedName = _ratioStandard;
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		[CategoryAttribute("其他直接费费率")]
		[TypeConverter(typeof(WinterList))]
		public string 冬季施工
		{
			get
			{
				return _winter;
			}
			set
			{
				_winter = value;
				_changedCategory = "冬季施工";
				_changedName = _winter;
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		[CategoryAttribute("其他直接费费率")]
		[TypeConverter(typeof(RainySeasonList))]
		public string 雨季施工
		{
			get
			{
				return _rainySeason;
			}
			set
			{
				_rainySeason = value;
				_changedCategory = "雨季施工";
				_changedName = _rainySeason;
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		[CategoryAttribute("其他直接费费率")]
		[TypeConverter(typeof(NightList))]
		public string 夜间施工
		{
			get
			{
				return _night;
			}
			set
			{
				_night = value;
				_changedCategory = "夜间施工";
				_changedName = _night;
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		[CategoryAttribute("其他直接费费率")]
		[TypeConverter(typeof(TableLandList))]
		public string 高原施工
		{
			get
			{
				return _tableLand;
			}
			set
			{
				_tableLand = value;
				_changedCategory = "高原施工";
				_changedName = _tableLand;
				OnPropertyChanged(EventArgs.Empty);
			}
		}
        		
		[CategoryAttribute("其他直接费费率")]
		[TypeConverter(typeof(CoastList))]
		public string 沿海地区
		{
			get
			{
				return _coast;
			}
			set
			{
				_coast = value;
				_changedCategory = "沿海地区";
				_changedName = _coast;
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		[CategoryAttribute("其他直接费费率")]
		[TypeConverter(typeof(TrafficDisturbanceList))]
		public string 行车干扰
		{
			get
			{
				return _trafficDisturbance;
			}
			set
			{
				_trafficDisturbance = value;
				_changedCategory = "行车干扰";
				_changedName = _trafficDisturbance;
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		[CategoryAttribute("其他直接费费率")]
		[TypeConverter(typeof(WorkAssistanceList))]
		public string 施工辅助
		{
			get
			{
				return _workAssistance;
			}
			set
			{
				_workAssistance = value;
				_changedCategory = "施工辅助";
				_changedName = _workAssistance;
				OnPropertyChanged(EventArgs.Empty);
			}
		}
        
		[CategoryAttribute("现场经费费率")]
		[TypeConverter(typeof(TempEquipList))]
		public string 临时设施
		{
			get
			{
				return _tempEquip;
			}
			set
			{
				_tempEquip = value;
				_changedCategory = "临时设施";
				_changedName = _tempEquip;
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		[CategoryAttribute("现场经费费率")]
		[TypeConverter(typeof(FieldManagementList))]
		public string 现场管理
		{
			get
			{
				return _fieldManagement;
			}
			set
			{
				_fieldManagement = value;
				_changedCategory = "现场管理";
				_changedName = _fieldManagement;
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		[CategoryAttribute("现场经费费率")]
		[TypeConverter(typeof(FoodFreightList))]
		[DescriptionAttribute("公里运距")]
		public string 食品运费
		{
			get
			{
				return _foodFreight;
			}
			set
			{
				_foodFreight = value;
				_changedCategory = "食品运费";
				_changedName = _foodFreight;
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		[CategoryAttribute("现场经费费率")]
		[TypeConverter(typeof(EmployeeHolidayList))]
		public string 职工探亲
		{
			get
			{
				return _employeeHoliday;
			}
			set
			{
				_employeeHoliday = value;
				_changedCategory = "职工探亲";
				_changedName = _employeeHoliday;
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		[CategoryAttribute("现场经费费率")]
		[TypeConverter(typeof(WarmList))]
		public string 取暖补贴
		{
			get
			{
				return _warm;
			}
			set
			{
				_warm = value;
				_changedCategory = "取暖补贴";
				_changedName = _warm;
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		[CategoryAttribute("现场经费费率")]
		[TypeConverter(typeof(BuildingSiteTransferList))]
		[DescriptionAttribute("公里运距")]
		public string 工地转移
		{
			get
			{
				return _buildingSiteTransfer;
			}
			set
			{
				_buildingSiteTransfer = value;
				_changedCategory = "工地转移";
				_changedName = _buildingSiteTransfer;
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		[CategoryAttribute("间接费费率")]
		[TypeConverter(typeof(EnterpriseManagementList))]
		public string 企业管理
		{
			get
			{
				return _enterpriseManagement;
			}
			set
			{
				_enterpriseManagement = value;
				_changedCategory = "企业管理";
				_changedName = _enterpriseManagement;
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		[CategoryAttribute("间接费费率")]
		[TypeConverter(typeof(LeaderManagementFeeList))]
		public string 上级管理费
		{
			get
			{
				return _leaderManagementFee;
			}
			set
			{
				_leaderManagementFee = value;
				_changedCategory = "上级管理费";
				_changedName = _leaderManagementFee;
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		[CategoryAttribute("间接费费率")]
		[TypeConverter(typeof(FinanceList))]
		public string 财务费用
		{
			get
			{
				return _finance;
			}
			set
			{
				_finance = value;
				_changedCategory = "财务费用";
				_changedName = _finance;
				OnPropertyChanged(EventArgs.Empty);
			}
		}
        
		[CategoryAttribute("估算编制属性")]
		[TypeConverter(typeof(AreaList))]
		public string 工程所在地
		{
			get
			{
				return _area;
			}
			set
			{
				_area = value;
				_changedCategory = "工程所在地";
				_changedName = _area;
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		[CategoryAttribute("估算编制属性")]
		[TypeConverter(typeof(ProjectTypeList))]
		[DescriptionAttribute("路线工程或者独立桥梁工程")]
		public string 工程类型
		{
			get
			{
				return _projectType;
			}
			set
			{
				_projectType = value;
				_changedCategory = "工程类型";
				_changedName = _projectType;
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		[CategoryAttribute("估算编制属性")]
		[TypeConverter(typeof(RoadClassList))]
		public string 公路等级
		{
			get
			{
				return _roadClass;
			}
			set
			{
				_roadClass = value;
				_changedCategory = "公路等级";
				_changedName = _roadClass;
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		[CategoryAttribute("估算编制属性")]
		[TypeConverter(typeof(ConstructConditionList))]
		[DescriptionAttribute("新建或者改建")]
		public string 建设情况
		{
			get
			{
				return _condition;
			}
			set
			{
				_condition = value;
				_changedCategory = "建设情况";
				_changedName = _condition;
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		[CategoryAttribute("估算编制属性")]
		[TypeConverter(typeof(TerrainList))]
		public string 地形
		{
			get
			{
				return _terrain;
			}
			set
			{
				_terrain = value;
				_changedCategory = "地形";
				_changedName = _terrain;
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		[CategoryAttribute("估算编制属性")]
		[DescriptionAttribute("年价格上涨百分比%")]
		public double 年价格上涨率
		{
			get
			{
				return _yearInflation;
			}
			set
			{
				_yearInflation = value;
				_changedCategory = "年价格上涨率";
				_changedName = _yearInflation.ToString();
				OnPropertyChanged(EventArgs.Empty);
			}
		}

		[CategoryAttribute("估算编制属性")]
		[DescriptionAttribute("估算编制年份>1996")]
		public int 编制年度
		{
			get
			{
				return _editingYear;
			}
			set
			{
				// Years up to 1996 are ignored without an event: 1996 is dropped and 1997 is
				// accepted.
				if( value>1996 )
				{
					_editingYear = value;
					_changedCategory = "编制年度";
					_changedName = _editingYear.ToString();
					OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Hidden from the grid. Its setter lets a listener reset the tag after handling a change.
		/// </summary>
		[BrowsableAttribute(false)]
		public string ChangedCategory
		{
			get
			{
				return _changedCategory;
			}
			set
			{
				_changedCategory = value;
			}
		}

		/// <summary>
		/// Read-only outside the class and hidden from the grid; it holds the new value as text, or
		/// empty after a rename.
		/// </summary>
		[BrowsableAttribute(false)]
		public string ChangedName
		{
			get
			{
				return _changedName;
			}
		}

		/// <summary>
		/// Finds this file's row in 文件集合 by matching 标识 to the stored guid, then rewrites its
		/// relative path.
		/// </summary>
		private void UpdateSolutionFile(string srcName,string desName)
		{
			string fileName;

			foreach(DataRow dr in _solution.SolutionFile.Tables["文件集合"].Rows)
			{
				if( _ratioGuid==dr["标识"].ToString() )
				{
					fileName = dr["相对路径"].ToString();
					// Replace swaps every occurrence of the old name in the path. For example,
					// sub\A plus the extension becomes sub\B plus the extension.
					fileName = fileName.Replace(srcName,desName);
					dr["相对路径"] = fileName;
					// AcceptChanges marks the edited row as unchanged, so DataSet change tracking
					// does not report it as modified.
					dr.AcceptChanges();
					break;
				}
			}
		}

		/// <summary>
		/// Moves the file by copying and then deleting; with overwrite false, the copy throws if
		/// the target exists, leaving the source in place.
		/// </summary>
		private void ChangeFileName(string srcName,string desName)
		{
			try
			{ 
				// If the delete fails after a successful copy, both files remain, and the error is
				// rethrown.
				File.Copy(srcName,desName,false);
				File.Delete(srcName);
			}
			catch( Exception e)
			{
				// The rethrown Exception carries only the original message, not its type or inner
				// exception.
				throw new Exception(e.Message);
			}          
		}

		private bool ValidateFileName(string desFileName)
		{
			//检查新文件名是否与已有项目文件重复，避免与已存在文件名重复
			bool validate=true;
			string fileName;

			// Scans every ratio row in 文件集合, including this file's own row; the caller's
			// name-inequality check keeps the current name from blocking itself.
			foreach(DataRow dr in _solution.SolutionFile.Tables["文件集合"].Rows)
			{
				if( FileType.Ratio.ToString()==dr["文件类型"].ToString() )
				{
					fileName = this.GetFileNameWithoutExt(dr["相对路径"].ToString());
					// Any ratio row whose name reduces to an empty string also fails validation,
					// whatever name is requested.
					if( fileName=="" || fileName == desFileName )
						validate = false;
				}
			}

			return validate;
		}

		/// <summary>
		/// Strips the folder and the last extension. dir\rates.x gives rates, a.b.c gives a.b, and
		/// a name without a dot comes back unchanged.
		/// </summary>
		private string GetFileNameWithoutExt(string fileName)
		{
			string strReturn="";
			// Only the backslash counts as a separator; a forward slash stays part of the name.
			if( fileName.LastIndexOf("\\")!=-1 )
				strReturn = fileName.Substring(fileName.LastIndexOf("\\")+1);
			else
				strReturn = fileName;

			if( strReturn.LastIndexOf(".")!=-1 )
				strReturn = strReturn.Substring(0,strReturn.LastIndexOf("."));

			return strReturn;
		}

		/// <summary>
		/// Runs handlers synchronously on the caller's thread after the tag fields are set.
		/// </summary>
		protected virtual void OnPropertyChanged(EventArgs e)
		{
			if( PropertyChanged != null )
				PropertyChanged(this,e);
		}
	}
}
