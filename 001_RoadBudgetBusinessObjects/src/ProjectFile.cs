/*
 * Holds a project document: a one-row project settings table plus value, amortization, project
 * tree, computation, ration and resource tables. A ProjectProperty object is kept alongside. When
 * it raises PropertyChanged, its values are copied into row 0 of the settings table and committed.
 * UpdateProperty reads the budget system stored in that row and replaces the property object with
 * a plain ProjectProperty or a BidProjectProperty. Each one has its own handler, and the bid
 * handler also copies the three 计日工 rates. Edits and deletions in the 工程树 table mark the document
 * as changed, but only while events are switched on; they start off.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Collections;
using static CyvaNo.RoadBudgetApp.Controls.CalculatorControl;


namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 工程文件类
	/// </summary>
	[DesignerCategory("Code")]
	public class ProjectFile : XmlFile, IEventSwitch
	{
		/// <summary>
		/// 工程
		/// </summary>
		public const string PROJECT = "工程";
		/// <summary>
		/// 工程属性
		/// </summary>
		public const string PROJECT_PROPERTY_TABLE = "工程属性";
		/// <summary>
		/// 工程名称
		/// </summary>
		public const string NAME_FIELD = "工程名称";
		/// <summary>
		/// 测算体系
		/// </summary>
		public const string BUDGET_SYSTEM_FIELD = "测算体系";
		/// <summary>
		/// 工程类别
		/// </summary>
		public const string PROJECT_TYPE_FIELD = "工程类别";
		/// <summary>
		/// 编制范围
		/// </summary>
		public const string EDITING_SCOPE_FIELD = "编制范围";
		/// <summary>
		/// 建设单位
		/// </summary>
		public const string BUILDING_COMPANY_FIELD = "建设单位";
		/// <summary>
		/// 施工单位
		/// </summary>
		public const string WORKING_COMPANY_FIELD = "施工单位";
		/// <summary>
		/// 编制人
		/// </summary>
		public const string EDITOR_FIELD = "编制人";
		/// <summary>
		/// 编制日期
		/// </summary>
		public const string EDITING_DATE_FIELD = "编制日期";
		/// <summary>
		/// 复核人
		/// </summary>
		public const string CHECKER_FIELD = "复核人";
		/// <summary>
		/// 施工技术装备费率
		/// </summary>
		public const string WORK_TECH_EQUIP_RATIO_FIELD = "施工技术装备费率";
        /// <summary>
        /// 计划利润
        /// </summary>
        public const string PLAN_PROFIT_RATIO_FIELD = "计划利润率";
        /// <summary>
        /// 综合税率
        /// </summary>
        public const string TOTAL_TAXT_RATIO_FIELD = "综合税率";
		/// <summary>
		/// 定额文件
		/// </summary>
		public const string RATION_FILE_FIELD = "定额文件";
		/// <summary>
		/// 价格文件
		/// </summary>
		public const string PRICE_FILE_FIELD = "价格文件";
		/// <summary>
		/// 费率文件
		/// </summary>
		public const string RATIO_FILE_FIELD = "费率文件";
		/// <summary>
		/// 说明
		/// </summary>
		public const string DESCRIPTION_FIELD = "说明";
		/// <summary>
		/// 工程树文件
		/// </summary>
		public const string PROJECT_TREE_FILE_FIELD = "工程树文件";
		/// <summary>
		/// 报表树文件
		/// </summary>
		public const string REPORT_TREE_FILE_FIELD = "报表树文件";
        /// <summary>
        /// 建管费累进办法
        /// </summary>
        public const string CONSTRUCT_MANAGEMENT_STANDARD_FIELD = "建管费累进办法";
        /// <summary>
        /// 年造价上涨率
        /// </summary>
        public const string YEAR_ADDITION_RATIO_FIELD = "年造价上涨率";
        /// <summary>
        /// 上涨计费年限
        /// </summary>
        public const string YEAR_ADDITION_COUNT_FIELD = "上涨计费年限";

        /// <summary>
        /// 招标文件计日工新增的属性
        /// </summary>
        public const string DAY_HUMAN_RATIO_FIELD = "计日工劳务利税率";
        /// <summary>
        /// These rate columns, like DAY_HUMAN_RATIO_FIELD, are written only by
        /// BidProjectProperty_PropertyChanged. The plain ProjectProperty handler leaves them as
        /// they are.
        /// </summary>
        public const string DAY_MATERIAL_RATIO_FIELD = "计日工材料利税率";
        public const string DAY_MACHINE_RATIO_FIELD = "计日工机械利税率";

		public static readonly string FILE_VERSION = "1.0.0";
		private ProjectProperty _property;
		/// <summary>
		/// An untyped list, created empty in the constructor and returned as-is by ActiveReports.
		/// Nothing in this class adds to it or reads it, so its contents are whatever callers put
		/// there.
		/// </summary>
		private ArrayList _activeReports;
        /// <summary>
        /// Gate for the project tree handlers. It starts false, so tree edits are ignored until
        /// SwitchEvents(true) runs or a property handler finishes.
        /// </summary>
        private bool _eventOpen=false;

		/// <summary>
		/// 构造函数
		/// </summary>
		public ProjectFile()
		{
			this.DataSetName = PROJECT;
			_activeReports = new ArrayList();
			_property = new ProjectProperty();
			// The constructor always starts with a plain ProjectProperty. Only UpdateProperty can
			// switch to the bid variant, and it needs a settings row to exist first.
			_property.PropertyChanged += new EventHandler(ProjectProperty_PropertyChanged);
			// Builds the tables after _property exists. The property handler does nothing until
			// the settings table has a row, so this order does not matter for it.
			this.BuildDataTables();
		}


		/// <summary>
		/// 初始化所有的数据表
		/// </summary>
		private void BuildDataTables()
		{
			#region 工程属性表
			DataTable pptable = new DataTable(PROJECT_PROPERTY_TABLE);
			DataColumnCollection pptColumns = pptable.Columns;
			pptColumns.Add(NAME_FIELD,typeof(string));
			pptColumns.Add(BUDGET_SYSTEM_FIELD,typeof(string));
			pptColumns.Add(PROJECT_TYPE_FIELD,typeof(string));
			pptColumns.Add(EDITING_SCOPE_FIELD,typeof(string));
			pptColumns.Add(BUILDING_COMPANY_FIELD,typeof(string));
			pptColumns.Add(WORKING_COMPANY_FIELD,typeof(string));
			pptColumns.Add(EDITOR_FIELD,typeof(string));
			// Typed DateTime. The 编制日期 value assigned by the property handlers must convert to
			// DateTime, or the DataRow indexer throws.
			pptColumns.Add(EDITING_DATE_FIELD,typeof(DateTime));
			pptColumns.Add(CHECKER_FIELD,typeof(string));
			pptColumns.Add(WORK_TECH_EQUIP_RATIO_FIELD,typeof(double));
			pptColumns.Add(PLAN_PROFIT_RATIO_FIELD,typeof(double));
			pptColumns.Add(TOTAL_TAXT_RATIO_FIELD,typeof(double));
			pptColumns.Add(RATION_FILE_FIELD,typeof(string));
			pptColumns.Add(PRICE_FILE_FIELD,typeof(string));
			pptColumns.Add(RATIO_FILE_FIELD,typeof(string));
			pptColumns.Add(DESCRIPTION_FIELD,typeof(string));
			pptColumns.Add(PROJECT_TREE_FILE_FIELD,typeof(string));
			pptColumns.Add(REPORT_TREE_FILE_FIELD,typeof(string));
            pptColumns.Add(CONSTRUCT_MANAGEMENT_STANDARD_FIELD, typeof(string));
            pptColumns.Add(YEAR_ADDITION_RATIO_FIELD, typeof(double));
            // Typed int, unlike the double ratio columns around it. 上涨计费年限 values must convert to
            // int.
            pptColumns.Add(YEAR_ADDITION_COUNT_FIELD, typeof(int));
            pptColumns.Add(DAY_HUMAN_RATIO_FIELD, typeof(double));
            pptColumns.Add(DAY_MATERIAL_RATIO_FIELD, typeof(double));
            pptColumns.Add(DAY_MACHINE_RATIO_FIELD, typeof(double));
			this.Tables.Add(pptable);
			#endregion
            // Must be added before the 工程树 lookup below finds ProjectTreeTable by name.
            this.Tables.Add(new ValueTable());
            this.Tables.Add(new AmortizeTable());
            this.Tables.Add(new ProjectTreeTable());
			this.Tables.Add(new RationComputeTable());
			this.Tables.Add(new QuantityComputeTable());
			this.Tables.Add(new FormulaComputeTable());
			this.Tables.Add(new RationTable());
			this.Tables.Add(new RationParamTable());
			this.Tables.Add(new RationResourceTable());
			this.Tables.Add(new MixtureRatioTable());
			this.Tables.Add(new RationMixtureRationTable());
			this.Tables.Add(new ResourceCategoryTable());
			this.Tables.Add(new ResourceTable());
			this.Tables.Add(new AssistantRationTable());
			this.Tables.Add(new ResourceRegulateTable());
			this.Tables.Add(new MixtureRationRegulateTable());

			// The name must match ProjectTreeTable's TableName. An unknown name returns null from
			// the collection, and subscribing to it then throws.
			this.Tables["工程树"].RowChanged += new DataRowChangeEventHandler(ProjectTreeTable_RowChanged);
			this.Tables["工程树"].RowDeleted += new DataRowChangeEventHandler(ProjectTreeTable_RowDeleted);
		}

		
		#region 项目树数据表处理
		/// <summary>
		/// 项目树数据表行数据改变
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void ProjectTreeTable_RowChanged(object sender,DataRowChangeEventArgs args)
		{
			// Skips the commit notifications (state Unchanged) and rows not in a table (Detached).
			// Any other add or edit sets the changed flag and calls Notify.
			if(!_eventOpen)
				return;
			if(args.Row.RowState==DataRowState.Unchanged||args.Row.RowState==DataRowState.Detached)
				return;
			_isChanged = true;
			this.Notify();
		}

		/// <summary>
		/// 项目树数据表行数据被删除
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void ProjectTreeTable_RowDeleted(object sender,DataRowChangeEventArgs args)
		{
			// Sets the changed flag and commits the deletion, which removes the row from the
			// table. Unlike the change handler, it does not call Notify.
			if(!_eventOpen)
				return;
			_isChanged = true;
			args.Row.AcceptChanges();
		}
		#endregion
		
		public ProjectProperty Property
		{
			get
			{
				return _property;
			}
		}

        public void UpdateProperty()
        {
            // Needs at least one settings row: Rows[0] on an empty table throws. The budget system
            // is compared as text with BudgetSystem.BudgetStandard.ToString().
            string budgetType = this.Tables[PROJECT_PROPERTY_TABLE].Rows[0][BUDGET_SYSTEM_FIELD].ToString();
            // Any other text, including an empty or DBNull cell (which ToString turns into an
            // empty string), selects the plain ProjectProperty. Only an exact match selects the
            // bid variant.
            if (budgetType != BudgetSystem.BudgetStandard.ToString())
            {
                // Each call creates a new object. References obtained earlier from Property keep
                // pointing at the previous instance.
                _property = new ProjectProperty();
                this._property.PropertyChanged += new System.EventHandler(this.ProjectProperty_PropertyChanged);
            }
            else
            {
                // BidProjectProperty can be stored in the ProjectProperty field, so code that
                // reads Property always gets the base type. Only the handler subscribed here knows
                // about the bid-only fields.
                _property = new BidProjectProperty();
                this._property.PropertyChanged += new System.EventHandler(this.BidProjectProperty_PropertyChanged);
            }

        }

		/// <summary>
		/// 当前浏览的报表窗口
		/// </summary>
		public ArrayList ActiveReports
		{
			get
			{
				return _activeReports;
			}
		}

		/// <summary>
		/// 工程文件扩展名
		/// </summary>
		public static string ExtName
		{
			get
			{
				return ".rbprj";
			}
		}
		
		/// <summary>
		/// 将null值转化为双精度型
		/// </summary>
		/// <param name="o"></param>
		/// <returns></returns>
		private double ConvertDoubleType(object o)
		{
			if(o==System.DBNull.Value)
				return 0;
			return Convert.ToDouble(o);
		}

		/// <summary>
		/// 工程属性更改处理句柄
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void ProjectProperty_PropertyChanged(object sender,EventArgs args)
		{
			// Copies 17 of the 24 columns. 测算体系, 工程类别, 工程树文件, 报表树文件 and the three 计日工 rates are
			// not touched here. The 工程名称 column receives property.名称.
			ProjectProperty property = sender as ProjectProperty;
			if(this.Tables[PROJECT_PROPERTY_TABLE].Rows.Count>0)
			{
				// Events are switched off while writing and set to true at the end, regardless of
				// their earlier state. So saving a property change also enables the tree handlers.
				_eventOpen = false;
				DataRow row = this.Tables[PROJECT_PROPERTY_TABLE].Rows[0];
				row[NAME_FIELD] = property.名称;
				row[EDITING_SCOPE_FIELD] = property.编制范围;
				row[BUILDING_COMPANY_FIELD] = property.建设单位;
				row[WORKING_COMPANY_FIELD] = property.施工单位;
				row[EDITOR_FIELD] = property.编制人;
				row[EDITING_DATE_FIELD] = property.编制日期;
				row[CHECKER_FIELD] = property.复核人;
				row[WORK_TECH_EQUIP_RATIO_FIELD] = property.施工技术装备费率;
				row[PLAN_PROFIT_RATIO_FIELD] = property.计划利润率;
				row[TOTAL_TAXT_RATIO_FIELD] = property.综合税率;
				row[RATION_FILE_FIELD] = property.定额文件;
				row[PRICE_FILE_FIELD] = property.价格文件;
				row[RATIO_FILE_FIELD] = property.费率文件;
				row[DESCRIPTION_FIELD] = property.说明;
                row[CONSTRUCT_MANAGEMENT_STANDARD_FIELD] = property.建管费累进办法;
                row[YEAR_ADDITION_RATIO_FIELD] = property.年造价上涨率;
                row[YEAR_ADDITION_COUNT_FIELD] = property.上涨计费年限;
				// Commits the row so it stays Unchanged; the change is signalled through
				// _isChanged and Notify instead.
				row.AcceptChanges();

				_isChanged = true;
				this.Notify();
				_eventOpen = true;
			}
		}

        /// <summary>
        /// 招标文件属性更改处理句柄
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void BidProjectProperty_PropertyChanged(object sender, EventArgs args)
        {
            // Writes the same 17 columns as ProjectProperty_PropertyChanged plus the three 计日工
            // rates, 20 in all. 测算体系, 工程类别 and the two tree file columns are still left alone.
            BidProjectProperty property = sender as BidProjectProperty;
            if (this.Tables[PROJECT_PROPERTY_TABLE].Rows.Count > 0)
            {
                _eventOpen = false;
                DataRow row = this.Tables[PROJECT_PROPERTY_TABLE].Rows[0];
                row[NAME_FIELD] = property.名称;
                row[EDITING_SCOPE_FIELD] = property.编制范围;
                row[BUILDING_COMPANY_FIELD] = property.建设单位;
                row[WORKING_COMPANY_FIELD] = property.施工单位;
                row[EDITOR_FIELD] = property.编制人;
                row[EDITING_DATE_FIELD] = property.编制日期;
                row[CHECKER_FIELD] = property.复核人;
                row[WORK_TECH_EQUIP_RATIO_FIELD] = property.施工技术装备费率;
                row[PLAN_PROFIT_RATIO_FIELD] = property.计划利润率;
                row[TOTAL_TAXT_RATIO_FIELD] = property.综合税率;
                row[RATION_FILE_FIELD] = property.定额文件;
                row[PRICE_FILE_FIELD] = property.价格文件;
                row[RATIO_FILE_FIELD] = property.费率文件;
                row[DESCRIPTION_FIELD] = property.说明;
                row[CONSTRUCT_MANAGEMENT_STANDARD_FIELD] = property.建管费累进办法;
                row[YEAR_ADDITION_RATIO_FIELD] = property.年造价上涨率;
                row[YEAR_ADDITION_COUNT_FIELD] = property.上涨计费年限;
                // These three double columns exist in every project file, but only this handler
                // fills them. With a plain ProjectProperty they keep whatever value they already
                // had.
                row[DAY_HUMAN_RATIO_FIELD] = property.计日工劳务利税率;
                row[DAY_MATERIAL_RATIO_FIELD] = property.计日工材料利税率;
                row[DAY_MACHINE_RATIO_FIELD] = property.计日工机械利税率;
                row.AcceptChanges();

                _isChanged = true;
                this.Notify();
                _eventOpen = true;
            }
        }

		#region IEventSwitch 成员

		/// <summary>
		/// Sets the gate read by the 工程树 handlers. Both property handlers also set it to true when
		/// they finish writing.
		/// </summary>
		public void SwitchEvents(bool open)
		{
			this._eventOpen = open;
		}

		#endregion
	}
}
