/*
 * Holds the settings of one project file in a solution, with a bid variant that adds three
 * day-work rates. InitProperty links the object to a Solution and the file's guid and loads the
 * fields from a data row. The attributed properties then show these fields in categories for
 * property browsing. Each setter records a marker in the protected _changedProperty and raises
 * PropertyChanged. Rate, referenced-file and calculation settings record their own names,
 * descriptive fields record an empty string, and a rename records 工程名称. Renaming through 名称 moves
 * the file in the working directory and rewrites its path in the solution's 文件集合 table.
 */
using CyvaNo.RoadBudgetApp;
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;

namespace RoadBudget.BusinessObjects
{
    //工程属性类
    public class ProjectProperty
    {
        #region 变量定义
        /// <summary>
        /// Protected so that BidProjectProperty's setters can record their own markers before they
        /// raise the event.
        /// </summary>
        protected string _changedProperty;
        private string _name;
        private string _budgetSystem;			//预概算，标底，投标报价
        private string _projectType;			//桥梁或路线
        private string _editingScope;
        private string _buildingCompany;
        private string _workingCompany;
        private string _editor;
        private DateTime _editingDate;
        private string _checker;
        private double _workTechEquipRatio;
        private double _planProfitRatio;
        private double _totalTaxRatio;
        private string _rationFile;
        private string _priceFile;
        private string _ratioFile;
        private string _description;
        private string _constructManagementStandard;	//建管费利率
        private double _yearAdditionRatio;	//年造价上涨率
        private int _yearAdditionCount;		//年造价上涨计算年限
        private Solution _solution;
        /// <summary>
        /// Matched against the 标识 column when a rename rewrites the solution row; empty until
        /// InitProperty runs.
        /// </summary>
        private string _projectGuid;
        #endregion

        public event System.EventHandler PropertyChanged;
        public ProjectProperty()
        {
            _name = "";
            // Budget system and project type are stored as enum member names. 测算类型 and 工程类型 parse
            // them back, so these strings must stay valid member names.
            _budgetSystem = BudgetSystem.None.ToString();
            _projectType = ProjectType.None.ToString();
            _editingScope = "";
            _buildingCompany = "";
            _workingCompany = "";
            _editor = "";
            // Kept when the row's date cannot be converted, so a bad or missing 编制日期 shows the
            // moment of construction.
            _editingDate = DateTime.Now;
            _checker = "";
            _workTechEquipRatio = 0;
            _planProfitRatio = 0;
            _totalTaxRatio = 0;
            _rationFile = "";
            _priceFile = "";
            _ratioFile = "";
            _description = "";
            _constructManagementStandard = "";
            _yearAdditionRatio = 0;
            _yearAdditionCount = 1;
            _solution = null;
            _projectGuid = "";
        }
        /// <summary>
        /// Virtual so that BidProjectProperty can read its extra columns after this one. Returns
        /// with nothing changed when the row, the solution or its SolutionFile is null. Text
        /// columns holding DBNull keep their defaults. Each date and rate conversion is wrapped on
        /// its own, so a bad value keeps the prior one without stopping the later reads.
        /// </summary>
        public virtual void InitProperty(Solution solution, string guid, DataRow propRow)
        {
            if (propRow == null || solution == null || solution.SolutionFile == null)
                return;
            _solution = solution;
            _projectGuid = guid;
            if (propRow["工程名称"] != DBNull.Value)
                _name = propRow["工程名称"].ToString();
            if (propRow["测算体系"] != DBNull.Value)
                _budgetSystem = propRow["测算体系"].ToString();
            if (propRow["工程类别"] != DBNull.Value)
                _projectType = propRow["工程类别"].ToString();
            if (propRow["编制范围"] != DBNull.Value)
                _editingScope = propRow["编制范围"].ToString();
            if (propRow["建设单位"] != DBNull.Value)
                _buildingCompany = propRow["建设单位"].ToString();
            if (propRow["施工单位"] != DBNull.Value)
                _workingCompany = propRow["施工单位"].ToString();
            if (propRow["编制人"] != DBNull.Value)
                _editor = propRow["编制人"].ToString();
            try { _editingDate = Convert.ToDateTime(propRow["编制日期"]); }
            catch { }
            if (propRow["复核人"] != DBNull.Value)
                _checker = propRow["复核人"].ToString();
            try { _workTechEquipRatio = Convert.ToDouble(propRow["施工技术装备费率"]); }
            catch { }
            try { _planProfitRatio = Convert.ToDouble(propRow["计划利润率"]); }
            catch { }
            try { _totalTaxRatio = Convert.ToDouble(propRow["综合税率"]); }
            catch { }
            if (propRow["定额文件"] != DBNull.Value)
                _rationFile = propRow["定额文件"].ToString();
            if (propRow["价格文件"] != DBNull.Value)
                _priceFile = propRow["价格文件"].ToString();
            if (propRow["费率文件"] != DBNull.Value)
                _ratioFile = propRow["费率文件"].ToString();
            if (propRow["说明"] != DBNull.Value)
                _description = propRow["说明"].ToString();
            if (propRow["建管费累进办法"] != DBNull.Value)
                _constructManagementStandard = propRow["建管费累进办法"].ToString();
            // Unlike the rates above, these two are unboxed directly, so a present value must be
            // stored as a double and an int, or the cast throws. DBNull resets them to 0 and 1
            // instead of keeping the prior values.
            if (propRow["年造价上涨率"] != DBNull.Value)
                _yearAdditionRatio = (double)propRow["年造价上涨率"];
            else
                _yearAdditionRatio = 0;
            if (propRow["上涨计费年限"] != DBNull.Value)
                _yearAdditionCount = (int)propRow["上涨计费年限"];
            else
                _yearAdditionCount = 1;
        }
        [CategoryAttribute("编制属性")]
        public string 名称
        {
            get { return _name; }
            set
            {
                // The old _name builds srcName and is the text UpdateSolutionFile replaces, so it
                // is overwritten last. An unchanged name, a name already used by a project row, or
                // a missing source file is ignored with no event. A copy or delete failure throws
                // before the solution row changes.
                if (_name != value && ValidateFileName(value))
                {
                    string srcName = _solution.WorkingDirectory + "\\" + _name + ProjectFile.ExtName;
                    string destName = _solution.WorkingDirectory + "\\" + value + ProjectFile.ExtName;
                    if (File.Exists(srcName))
                    {
                        ChangeFileName(srcName, destName);
                        UpdateSolutionFile(_name, value);
                        _name = value;
                        _changedProperty = "工程名称";
                        OnPropertyChanged(EventArgs.Empty);
                    }
                }
            }
        }
        [CategoryAttribute("编制属性")]
        public string 说明
        {
            get { return _description; }
            // Descriptive fields like this one record an empty marker, so a handler checking
            // ChangedProperty sees no property name for them.
            set { _description = value; _changedProperty = ""; OnPropertyChanged(EventArgs.Empty); }
        }
        [CategoryAttribute("项目属性")]
        public string 复核人
        {
            get { return _checker; }
            set { _checker = value; _changedProperty = ""; OnPropertyChanged(EventArgs.Empty); }
        }
        [CategoryAttribute("项目属性")]
        public string 测算类型
        {
            // Parses the stored name back into BudgetSystem. Enum.Parse throws for text that is
            // not a member name, such as an unexpected value loaded from the row. Members without
            // a case, such as None, show as an empty string.
            get
            {
                string str = "";
                BudgetSystem type = (BudgetSystem)Enum.Parse(typeof(BudgetSystem), _budgetSystem);
                switch (type)
                {
                    case BudgetSystem.Budget:
                        str = "预算";
                        break;
                    case BudgetSystem.BudgetEstimate:
                        str = "概算";
                        break;
                    case BudgetSystem.BudgetStandard:
                        str = "标底";
                        break;
                    case BudgetSystem.BudgetProposeAssess:
                        str = "项目建议书估算";
                        break;
                    case BudgetSystem.BudgetFeasibilityAssess:
                        str = "可行性研究报告估算";
                        break;
                    default:
                        str = "";
                        break;
                }
                return str;
            }
        }
        [CategoryAttribute("项目属性")]
        public string 工程类型
        {
            // Read-only like 测算类型: with no setter, the type changes only through InitProperty.
            // None and any other unlisted member show as empty.
            get
            {
                string str = "";
                ProjectType type = (ProjectType)Enum.Parse(typeof(ProjectType), _projectType);
                switch (type)
                {
                    case ProjectType.Road:
                        str = "路线";
                        break;
                    case ProjectType.Bridge:
                        str = "独立桥梁";
                        break;
                    default:
                        str = "";
                        break;
                }
                return str;
            }
        }
        [CategoryAttribute("项目属性")]
        public string 编制范围
        {
            get { return _editingScope; }
            set { _editingScope = value; _changedProperty = ""; OnPropertyChanged(EventArgs.Empty); }
        }
        [CategoryAttribute("项目属性")]
        public string 建设单位
        {
            get { return _buildingCompany; }
            set { _buildingCompany = value; _changedProperty = ""; OnPropertyChanged(EventArgs.Empty); }
        }
        [CategoryAttribute("项目属性")]
        public string 施工单位
        {
            get { return _workingCompany; }
            set { _workingCompany = value; _changedProperty = ""; OnPropertyChanged(EventArgs.Empty); }
        }
        [CategoryAttribute("项目属性")]
        public string 编制人
        {
            get { return _editor; }
            set { _editor = value; _changedProperty = ""; OnPropertyChanged(EventArgs.Empty); }
        }
        [CategoryAttribute("项目属性")]
        public DateTime 编制日期
        {
            get { return _editingDate; }
            set { _editingDate = value; _changedProperty = ""; OnPropertyChanged(EventArgs.Empty); }
        }
        [CategoryAttribute("费率设置")]
        public double 施工技术装备费率
        {
            get { return _workTechEquipRatio; }
            set { _workTechEquipRatio = value; _changedProperty = "施工技术装备费率"; OnPropertyChanged(EventArgs.Empty); }
        }
        [CategoryAttribute("费率设置")]
        public double 计划利润率
        {
            get { return _planProfitRatio; }
            set { _planProfitRatio = value; _changedProperty = "计划利润率"; OnPropertyChanged(EventArgs.Empty); }
        }
        [CategoryAttribute("费率设置")]
        public double 综合税率
        {
            get { return _totalTaxRatio; }
            set { _totalTaxRatio = value; _changedProperty = "综合税率"; OnPropertyChanged(EventArgs.Empty); }
        }
        /// <summary>
        /// Referenced files are plain names chosen through the listed converters. Setting one only
        /// stores the text and raises the event; the setter does not check that the file exists.
        /// </summary>
        [CategoryAttribute("引用文件"), TypeConverter(typeof(RationFileList))]
        public string 定额文件
        {
            get { return _rationFile; }
            set
            {
                _rationFile = value;
                _changedProperty = "定额文件";
                OnPropertyChanged(EventArgs.Empty);
            }
        }
        [CategoryAttribute("引用文件"), TypeConverter(typeof(PriceFileList))]
        public string 价格文件
        {
            get { return _priceFile; }
            set
            {
                _priceFile = value;
                _changedProperty = "价格文件";
                OnPropertyChanged(EventArgs.Empty);
            }
        }
        [CategoryAttribute("引用文件"), TypeConverter(typeof(RatioFileList))]
        public string 费率文件
        {
            get { return _ratioFile; }
            set
            {
                _ratioFile = value;
                _changedProperty = "费率文件";
                OnPropertyChanged(EventArgs.Empty);
            }
        }
        [CategoryAttribute("其他计算办法"), TypeConverter(typeof(ConstructManagementStandardList))]
        public string 建管费累进办法
        {
            get { return _constructManagementStandard; }
            set { _constructManagementStandard = value; _changedProperty = "建管费累进办法"; OnPropertyChanged(EventArgs.Empty); }
        }
        [CategoryAttribute("其他计算办法")]
        public double 年造价上涨率
        {
            get { return _yearAdditionRatio; }
            set { _yearAdditionRatio = value; _changedProperty = "年造价上涨率"; OnPropertyChanged(EventArgs.Empty); }
        }
        [CategoryAttribute("其他计算办法")]
        public int 上涨计费年限
        {
            get { return _yearAdditionCount; }
            set { _yearAdditionCount = value; _changedProperty = "上涨计费年限"; OnPropertyChanged(EventArgs.Empty); }
        }
        [Browsable(false)]
        public string ChangedProperty
        {
            get { return _changedProperty; }
            set { _changedProperty = value; }
        }
        /// <summary>
        /// Finds the 文件集合 row whose 标识 matches this project's guid and replaces each occurrence of
        /// the old name in its relative path. It then accepts the change, so the row no longer
        /// counts as modified.
        /// </summary>
        private void UpdateSolutionFile(string srcName, string desName)
        {
            foreach (DataRow dr in _solution.SolutionFile.Tables["文件集合"].Rows)
            {
                if (_projectGuid == dr["标识"].ToString())
                {
                    string fileName = dr["相对路径"].ToString();
                    fileName = fileName.Replace(srcName, desName);
                    dr["相对路径"] = fileName;
                    dr.AcceptChanges();
                    break;
                }
            }
        }
        /// <summary>
        /// Copy-then-delete move; the copy refuses to overwrite an existing desName. Failures come
        /// back as a plain Exception holding only the original message.
        /// </summary>
        private void ChangeFileName(string srcName, string desName)
        {
            try
            {
                File.Copy(srcName, desName, false);
                File.Delete(srcName);
            }
            catch (Exception ee)
            {
                throw new Exception(ee.Message);
            }
        }
        /// <summary>
        /// Checks only project-type rows. The name is refused if any project row already ends in
        /// it, or if any project row's name comes out empty. Example: with rows 'P1.ext' and
        /// 'sub\\P2.ext', 'P2' is refused and 'P3' allowed.
        /// </summary>
        private bool ValidateFileName(string desFileName)
        {
            bool retVal = true;
            foreach (DataRow dr in _solution.SolutionFile.Tables["文件集合"].Rows)
            {
                if (FileType.Project.ToString() == dr["文件类型"].ToString())
                {
                    string curName = GetFileNameWithoutExt(dr["相对路径"].ToString());
                    if (curName == "" || curName == desFileName)
                        retVal = false;
                }
            }
            return retVal;
        }
        /// <summary>
        /// 'a\\b\\c.d.e' gives 'c.d'; a path without a backslash or a dot is returned as is.
        /// </summary>
        private string GetFileNameWithoutExt(string fileName)
        {
            string curName = "";
            if (fileName.LastIndexOf("\\") != -1)
                curName = fileName.Substring(fileName.LastIndexOf("\\") + 1);
            else
                curName = fileName;
            if (curName.LastIndexOf(".") != -1)
                curName = curName.Substring(0, curName.LastIndexOf("."));
            return curName;
        }
        protected virtual void OnPropertyChanged(System.EventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }
    }
    /// <summary>
    /// Keeps every base property and the rename behaviour, and adds three hidden day-work rates
    /// read from the same row.
    /// </summary>
    public class BidProjectProperty : ProjectProperty
    {
        private double _dayHumanRatio;			//计日工劳务利税率
        private double _dayMaterialRatio;		//计日工材料利税率
        private double _dayMachineRatio;		//计日工机械利税率
        public BidProjectProperty()
            : base()
        {
            _dayHumanRatio = 0;
            _dayMaterialRatio = 0;
            _dayMachineRatio = 0;
        }
        /// <summary>
        /// Repeats the null guard, so the extra columns are read only when the base load also ran.
        /// Each rate is unboxed, so a present value must be a double. DBNull keeps the prior value,
        /// which is 0 after construction.
        /// </summary>
        public override void InitProperty(Solution solution, string guid, DataRow propRow)
        {
            if (propRow == null || solution == null || solution.SolutionFile == null)
                return;
            base.InitProperty(solution, guid, propRow);
            if (propRow["计日工劳务利税率"] != DBNull.Value)
                _dayHumanRatio = (double)propRow["计日工劳务利税率"];
            if (propRow["计日工材料利税率"] != DBNull.Value)
                _dayMaterialRatio = (double)propRow["计日工材料利税率"];
            if (propRow["计日工机械利税率"] != DBNull.Value)
                _dayMachineRatio = (double)propRow["计日工机械利税率"];
        }
        [CategoryAttribute("计日工利税率"), Browsable(false)]
        public double 计日工劳务利税率
        {
            get { return _dayHumanRatio; }
            // Writes the protected base marker directly, then raises the event through the
            // inherited OnPropertyChanged.
            set { _dayHumanRatio = value; _changedProperty = "计日工劳务利税率"; OnPropertyChanged(EventArgs.Empty); }
        }
        [CategoryAttribute("计日工利税率"), Browsable(false)]
        public double 计日工材料利税率
        {
            get { return _dayMaterialRatio; }
            set { _dayMaterialRatio = value; _changedProperty = "计日工材料利税率"; OnPropertyChanged(EventArgs.Empty); }
        }
        [CategoryAttribute("计日工利税率"), Browsable(false)]
        public double 计日工机械利税率
        {
            get { return _dayMachineRatio; }
            set { _dayMachineRatio = value; _changedProperty = "计日工机械利税率"; OnPropertyChanged(EventArgs.Empty); }
        }

    }
}
