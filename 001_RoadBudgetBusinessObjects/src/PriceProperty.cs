/*
 * Holds the settings of one price file in a solution: InitProperty fills the fields from a data
 * row and links the object to its Solution and file guid, and the attributed properties then show
 * them for property browsing. Every setter stores the changed property's name in ChangedProperty
 * before raising PropertyChanged, so a handler reads ChangedProperty to learn which value moved.
 * Renaming through 名称 also moves the file on disk and rewrites the file's path in the solution's
 * 文件集合 table, so InitProperty with a solution must come before any rename.
 */
using CyvaNo.RoadBudgetApp;
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;

namespace RoadBudget.BusinessObjects
{
    public class PriceProperty
    {
        #region 变量定义
        private string _name;
        private string _rationFile;
        private double _unchangedFeeRatio;		//不变费用比例
        private double _fieldFeeRatio;			//工替现场生产费率
        private double _tableLandFeeRatio;		//高原施工取费费率
        private double _maintainRoadFeeAndVehicleTaxStandard; //养路费及车船使用税标准
        private string _description;
        /// <summary>
        /// Null until InitProperty succeeds, and 名称's setter and the helpers below dereference it.
        /// </summary>
        private Solution _solution;
        private string _priceGuid;
        /// <summary>
        /// Name of the last property set; it keeps that value after the event until the next setter
        /// overwrites it.
        /// </summary>
        private string _changedProperty;
        #endregion

        public event System.EventHandler PropertyChanged;
        public PriceProperty()
        {
            _name = "";
            _rationFile = "";
            _unchangedFeeRatio = 0;
            _fieldFeeRatio = 0;
            _tableLandFeeRatio = 0;
            _maintainRoadFeeAndVehicleTaxStandard = 0;
            _description = "";
            _solution = null;
            _priceGuid = "";
        }
        /// <summary>
        /// Returns with no field changed if the row, the solution or its SolutionFile is null. Text
        /// columns holding DBNull keep the constructor's empty strings. Each numeric conversion
        /// sits in its own try, so a DBNull or unparsable value keeps the prior value (0 after
        /// construction) and the remaining reads still run.
        /// </summary>
        public void InitProperty(Solution solution, string guid, DataRow propRow)
        {
            if (propRow == null || solution == null || solution.SolutionFile == null)
                return;
            _solution = solution;
            _priceGuid = guid;
            if (propRow["名称"] != DBNull.Value)
                _name = propRow["名称"].ToString();
            if (propRow["定额文件"] != DBNull.Value)
                _rationFile = propRow["定额文件"].ToString();
            try { _unchangedFeeRatio = Convert.ToDouble(propRow["不变费用系数"]); }
            catch { }
            try { _fieldFeeRatio = Convert.ToDouble(propRow["辅助生产现场费率"]); }
            catch { }
            try { _tableLandFeeRatio = Convert.ToDouble(propRow["高原施工取费费率"]); }
            catch { }
            try { _maintainRoadFeeAndVehicleTaxStandard = Convert.ToDouble(propRow["养路费及车船税标准"]); }
            catch { }
            if (propRow["说明"] != DBNull.Value)
                _description = propRow["说明"].ToString();
        }
        [CategoryAttribute("编制属性"), Description("价格文件的名称")]
        public string 名称
        {
            get { return _name; }
            // The old _name is overwritten last because srcName and UpdateSolutionFile both need
            // it. A rejected name or a missing source file changes nothing and raises no event. A
            // failing copy or delete throws out of the setter before the solution row or _name
            // changes.
            set
            {
                if (_name != value && ValidateFileName(value))
                {
                    string srcName = _solution.WorkingDirectory + "\\" + _name + PriceFile.ExtName;
                    string destName = _solution.WorkingDirectory + "\\" + value + PriceFile.ExtName;
                    if (File.Exists(srcName))
                    {
                        ChangeFileName(srcName, destName);
                        UpdateSolutionFile(_name, value);
                        _name = value;
                        _changedProperty = "名称";
                        OnPropertyChanged(EventArgs.Empty);
                    }
                }
            }
        }
        [CategoryAttribute("编制属性"), Description("价格文件的说明")]
        public string 说明
        {
            get { return _description; }
            set { _description = value; _changedProperty = "说明"; OnPropertyChanged(EventArgs.Empty); }
        }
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
        [CategoryAttribute("费率"), Description("机械台班费用不变费用系数")]
        public double 不变费用系数
        {
            get { return _unchangedFeeRatio; }
            set { _unchangedFeeRatio = value; _changedProperty = "不变费用系数"; OnPropertyChanged(EventArgs.Empty); }
        }
        [CategoryAttribute("费率"), Description("自采材料现场生产经费费率"), Browsable(false)]
        public double 辅助生产现场费率
        {
            get { return _fieldFeeRatio; }
            set { _fieldFeeRatio = value; _changedProperty = "辅助生产现场费率"; OnPropertyChanged(EventArgs.Empty); }
        }
        [CategoryAttribute("费率"), Browsable(false)]
        public double 高原施工取费费率
        {
            get { return _tableLandFeeRatio; }
            set { _tableLandFeeRatio = value; _changedProperty = "高原施工取费费率"; OnPropertyChanged(EventArgs.Empty); }
        }
        [CategoryAttribute("费率"), Browsable(false)]
        public double 养路费及车船税标准
        {
            get { return _maintainRoadFeeAndVehicleTaxStandard; }
            set { _maintainRoadFeeAndVehicleTaxStandard = value; _changedProperty = "养路费及车船税标准"; OnPropertyChanged(EventArgs.Empty); }
        }
        [Browsable(false)]
        public string ChangedProperty
        {
            get { return _changedProperty; }
            set { _changedProperty = value; }
        }
        /// <summary>
        /// Rewrites the relative path of the first 文件集合 row whose 标识 equals this file's guid,
        /// replacing each occurrence of the old name with the new one. AcceptChanges marks the row
        /// unchanged, so the edit is not a pending change in the DataSet.
        /// </summary>
        private void UpdateSolutionFile(string srcName, string desName)
        {
            foreach (DataRow dr in _solution.SolutionFile.Tables["文件集合"].Rows)
            {
                if (_priceGuid == dr["标识"].ToString())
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
        /// Moves by copy then delete. With overwrite false the copy throws when desName already
        /// exists, and the source stays in place. Any failure is rethrown as a plain Exception
        /// carrying only the message.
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
        /// Scans every price-type row with no early exit. The name is refused if any such row
        /// already has it, or if any such row's name strips to an empty string. Example: with rows
        /// 'a\\X.ext' and 'Y.ext', 'X' is refused and 'Z' accepted.
        /// </summary>
        private bool ValidateFileName(string desFileName)
        {
            bool retVal = true;
            foreach (DataRow dr in _solution.SolutionFile.Tables["文件集合"].Rows)
            {
                if (FileType.Price.ToString() == dr["文件类型"].ToString())
                {
                    string curName = GetFileNameWithoutExt(dr["相对路径"].ToString());
                    if (curName == "" || curName == desFileName)
                        retVal = false;
                }
            }
            return retVal;
        }
        /// <summary>
        /// Keeps the text after the last backslash, then drops everything from the last dot:
        /// 'dir\\a.b.c' gives 'a.b', and 'plain' comes back unchanged.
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
}
