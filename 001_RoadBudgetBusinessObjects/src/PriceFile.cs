/*
 * Holds a price document as a set of named tables: a settings table plus computation, ration and
 * resource tables, all in the inherited Tables collection. A PriceProperty object is kept
 * alongside. Each time it raises PropertyChanged, its values are copied into the first settings
 * row and committed. Rows that change or are deleted in the human, material and machine
 * computation tables mark the document as changed and call Notify. They only do so while events
 * are switched on through SwitchEvents, and events start off. Deleting one of those rows also
 * removes the row with the same name from the 价格汇总表 summary table.
 */
using System;
using System.Data;
using System.ComponentModel;


namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 价格文件类。
	/// </summary>
	[DesignerCategory("Code"), Serializable()]
	public class PriceFile : RoadBudget.BusinessObjects.XmlFile, IEventSwitch
	{
		/// <summary>
		/// 价格
		/// </summary>
		public const string PRICE = "价格";
		/// <summary>
		/// 价格属性
		/// </summary>
		public const string PRICE_PROPERTY_TABLE = "价格属性";
		/// <summary>
		/// 名称
		/// </summary>
		public const string NAME_FIELD = "名称";
		/// <summary>
		/// 定额文件
		/// </summary>
		public const string RATION_FILE_FIELD = "定额文件";
		/// <summary>
		/// 不变费用系数
		/// </summary>
		public const string UNCHANGED_FEE_RATIO_FIELD = "不变费用系数";
		/// <summary>
		/// 辅助生产现场费率
		/// </summary>
		public const string FIELD_FEE_RATIO_FIELD = "辅助生产现场费率";
		/// <summary>
		/// 高原施工取费费率
		/// </summary>
		public const string TABLE_LAND_FEE_RATIO_FIELD = "高原施工取费费率";
		/// <summary>
		/// 养路费及车船税标准
		/// </summary>
		public const string MAINTAIN_RAOD_FEE_AND_VEHICLE_TAX_STANDARD_FIELD = "养路费及车船税标准";
		/// <summary>
		/// 说明
		/// </summary>
		public const string DESCRIPTION_FIELD = "说明";


		/// <summary>
		/// Declared static readonly rather than const, so other assemblies read this value at run
		/// time instead of keeping a copy fixed when they were compiled.
		/// </summary>
		public static readonly string FILE_VERSION = "1.0.0";
		private PriceProperty _property;
		/// <summary>
		/// Gate checked first by all six row handlers. It starts false, so edits made while the
		/// tables are built or filled are ignored until SwitchEvents(true) runs or the property
		/// handler finishes.
		/// </summary>
		private bool _eventOpen=false;


		/// <summary>
		/// 构造函数
		/// </summary>
		public PriceFile()
		{
			this.DataSetName = PRICE;
			_property = new PriceProperty();
			// The handler writes only when the settings table already has a row. Right after
			// construction that table is empty, so property changes made then are not copied
			// anywhere.
			_property.PropertyChanged += new EventHandler(PriceProperty_PropertyChanged);
			this.BuildDataTables();
		}


		/// <summary>
		/// 初始化所有的数据表
		/// </summary>
		private void BuildDataTables()
		{
			#region 价格属性表
			// This class reads and writes only row 0 of this table; any further rows are never
			// touched here.
			DataTable pptable = new DataTable(PRICE_PROPERTY_TABLE);
			DataColumnCollection pptColumns = pptable.Columns;
			pptColumns.Add(NAME_FIELD,typeof(string));
			pptColumns.Add(RATION_FILE_FIELD,typeof(string));
			// The three ratio columns are typed double. Assigning a value that cannot be converted
			// to double makes the DataRow indexer throw.
			pptColumns.Add(UNCHANGED_FEE_RATIO_FIELD,typeof(double));
            pptColumns.Add(FIELD_FEE_RATIO_FIELD, typeof(double));
            pptColumns.Add(TABLE_LAND_FEE_RATIO_FIELD, typeof(double));
			pptColumns.Add(MAINTAIN_RAOD_FEE_AND_VEHICLE_TAX_STANDARD_FIELD,typeof(string));
			pptColumns.Add(DESCRIPTION_FIELD,typeof(string));
			this.Tables.Add(pptable);
			#endregion
			// Every table must be added before the name lookups below, which find the tables by
			// TableName.
			this.Tables.Add(new ResourcePriceComputeTable());
			this.Tables.Add(new HumanPriceComputeTable());
			this.Tables.Add(new MaterialPriceComputeTable());
			this.Tables.Add(new MaterialStopePriceComputeTable());
			this.Tables.Add(new MaterialStopePriceRationComputeTable());
			this.Tables.Add(new MaterialFreightComputeTable());
			this.Tables.Add(new MaterialFreightRationComputeTable());
			this.Tables.Add(new MachinePriceComputeTable());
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
            this.Tables.Add(new CyvaNo.RoadBudgetApp.Data.Project.TableYLF());

			// Each lookup must match the TableName of a table added above. DataTableCollection
			// returns null for an unknown name, and subscribing to an event on null then throws.
			this.Tables["人工价格计算表"].RowChanged += new DataRowChangeEventHandler(HumanPriceComputeTable_RowChanged);
			this.Tables["人工价格计算表"].RowDeleted += new DataRowChangeEventHandler(HumanPriceComputeTable_RowDeleted);

			this.Tables["材料价格计算表"].RowChanged += new DataRowChangeEventHandler(MaterialPriceComputeTable_RowChanged);
			this.Tables["材料价格计算表"].RowDeleted += new DataRowChangeEventHandler(MaterialPriceComputeTable_RowDeleted);

			this.Tables["机械价格计算表"].RowChanged += new DataRowChangeEventHandler(MachinePriceComputeTable_RowChanged);
			this.Tables["机械价格计算表"].RowDeleted += new DataRowChangeEventHandler(MachinePriceComputeTable_RowDeleted);
		}

		#region 人工基价计算表行数据改变处理
		/// <summary>
		/// RowChanged also fires when a row is committed (state Unchanged) and for rows not in a
		/// table (Detached), so those cases are skipped. For example, the AcceptChanges call in the
		/// property handler never reaches this point.
		/// </summary>
		private void HumanPriceComputeTable_RowChanged(object sender,DataRowChangeEventArgs args)
		{
			if(!_eventOpen)
				return;
			if(args.Row.RowState==DataRowState.Unchanged||args.Row.RowState==DataRowState.Detached)
				return;
			_isChanged = true;
			base.Notify();
			HandleComputeTableRowChanged(args.Row);
		}
		/// <summary>
		/// The order matters. HandleComputeTableRowDeleted must run before AcceptChanges, because
		/// committing a Deleted row removes it from the table. Notify is called last, after the
		/// summary row is already gone.
		/// </summary>
		private void HumanPriceComputeTable_RowDeleted(object sender,DataRowChangeEventArgs args)
		{
			if(!_eventOpen)
				return;
			_isChanged = true;
			HandleComputeTableRowDeleted(args.Row);
			args.Row.AcceptChanges();
			base.Notify();
		}
		#endregion
		
		#region 材料乙基价计算表行数据改变处理
		/// <summary>
		/// Same gate and steps as the human-table change handler, applied to the material table.
		/// </summary>
		private void MaterialPriceComputeTable_RowChanged(object sender,DataRowChangeEventArgs args)
		{
			if(!_eventOpen)
				return;
			if(args.Row.RowState==DataRowState.Unchanged||args.Row.RowState==DataRowState.Detached)
				return;
			_isChanged = true;
			base.Notify();
			HandleComputeTableRowChanged(args.Row);
		}
		/// <summary>
		/// Same order as the human-table delete handler: remove the summary row, commit the
		/// deletion, then Notify.
		/// </summary>
		private void MaterialPriceComputeTable_RowDeleted(object sender,DataRowChangeEventArgs args)
		{
			if(!_eventOpen)
				return;
			_isChanged = true;
			HandleComputeTableRowDeleted(args.Row);
			args.Row.AcceptChanges();
			base.Notify();
		}
		#endregion
		
		#region 机械台班预算单价计算表行数据改变处理
		/// <summary>
		/// Same gate and steps as the human-table change handler, applied to the machine table.
		/// </summary>
		private void MachinePriceComputeTable_RowChanged(object sender,DataRowChangeEventArgs args)
		{
			if(!_eventOpen)
				return;
			if(args.Row.RowState==DataRowState.Unchanged||args.Row.RowState==DataRowState.Detached)
				return;
			_isChanged = true;
			base.Notify();
			HandleComputeTableRowChanged(args.Row);
		}
		/// <summary>
		/// Same order as the human-table delete handler, for the machine table.
		/// </summary>
		private void MachinePriceComputeTable_RowDeleted(object sender,DataRowChangeEventArgs args)
		{
			if(!_eventOpen)
				return;
			_isChanged = true;
			HandleComputeTableRowDeleted(args.Row);
			args.Row.AcceptChanges();
			base.Notify();
		}
		#endregion

		/// <summary>
		/// 行数据更改的处理
		/// </summary>
		/// <param name="changedRow">更改的数据行</param>
		private void HandleComputeTableRowChanged(DataRow changedRow)
		{
		}

		/// <summary>
		/// 删除行数据的处理
		/// </summary>
		/// <param name="changedRow">入参更改的数据行列表</param>
		private void HandleComputeTableRowDeleted(DataRow changedRow)
		{
			// A deleted row only has its Original version, so the name must be read from that
			// version.
			// A row added and deleted before AcceptChanges has no Original version and was never
			// summarised, so there is nothing to remove.
			if(!changedRow.HasVersion(DataRowVersion.Original))
				return;
			// The match is by name text only. Deleting a computation row named X removes the
			// summary row whose 名称 is also X, whichever computation table it came from.
			string code = changedRow[NAME_FIELD,DataRowVersion.Original].ToString();

			DataRow matchedRow = null;
			// Scans every summary row without stopping early. When several rows share the name,
			// matchedRow ends up as the last one, and only that row is deleted.
			foreach(DataRow row in Tables["价格汇总表"].Rows)
			{
				if(row[NAME_FIELD].ToString()==code)
					matchedRow = row;
			}

			if(matchedRow!=null)
			{
				// Delete followed by AcceptChanges removes the summary row from its table at once,
				// instead of leaving it in the Deleted state.
				matchedRow.Delete();
				matchedRow.AcceptChanges();
			}
				
		}
	
		public PriceProperty Property
		{
			get
			{
				return _property;
			}
		}

		/// <summary>
		/// 价格文件扩展名
		/// </summary>
		public static string ExtName
		{
			get
			{
				return ".rbprc";
			}
		}
		
		/// <summary>
		/// 价格属性更改处理句柄
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void PriceProperty_PropertyChanged(object sender,EventArgs args)
		{
			// Uses the as cast, so the handler depends on the event being raised by a
			// PriceProperty.
			PriceProperty property = sender as PriceProperty;
			if(this.Tables[PRICE_PROPERTY_TABLE].Rows.Count>0)
			{
				// Events are switched off while row 0 is written. They are set to true at the end
				// no matter what they were before, so a property change also switches the row
				// handlers on.
				_eventOpen = false;
				DataRow row = this.Tables[PRICE_PROPERTY_TABLE].Rows[0];
				row[NAME_FIELD] = property.名称;
				row[RATION_FILE_FIELD] = property.定额文件;
				row[UNCHANGED_FEE_RATIO_FIELD] = property.不变费用系数;
				row[FIELD_FEE_RATIO_FIELD] = property.辅助生产现场费率;
				row[TABLE_LAND_FEE_RATIO_FIELD] = property.高原施工取费费率;
				row[MAINTAIN_RAOD_FEE_AND_VEHICLE_TAX_STANDARD_FIELD] = property.养路费及车船税标准;
				row[DESCRIPTION_FIELD] = property.说明;
				// Commits the copied values so the settings row stays Unchanged rather than
				// pending; the change is reported through _isChanged and Notify instead.
				row.AcceptChanges();

				_isChanged = true;
				this.Notify();
				_eventOpen = true;
			}
		}

		/// <summary>
		/// Sets the gate read by the row handlers. PriceProperty_PropertyChanged also sets it to
		/// true whenever it writes the settings row.
		/// </summary>
		public void SwitchEvents(bool open)
		{
			this._eventOpen = open;
		}
	}
}
