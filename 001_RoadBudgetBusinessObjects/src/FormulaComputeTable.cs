/*
 * Sets up a DataTable of named formulas tied to project tree node IDs, holding each formula's
 * text, an amount and a note. The constructor sets the table name and adds the columns, and the
 * table adds no behavior of its own.
 */
using System;
using System.Data;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// FormulaComputeTable 的摘要说明。
	/// </summary>
	[Serializable]
	[System.ComponentModel.DesignerCategory("Code")]
	public class FormulaComputeTable : DataTable 
	{
		
		public const String FORMULA_COMPUTE_TABLE = "公式计算表";

		public const String ID_FIELD = "序号";
		public const String PROJECT_TREE_NODE_ID_FIELD = "树节点序号";		
		public const String NAME_FIELD = "名称";
		public const String FORMULA_FIELD = "计算公式";     
		public const String SUM_FIELD = "金额";     
		public const String NOTE_FIELD = "备注";     
		
		public FormulaComputeTable()
		{
			TableName = FormulaComputeTable.FORMULA_COMPUTE_TABLE;
			BuildDataTableColumns();
		}

		private void BuildDataTableColumns()
		{
			DataColumnCollection columns = Columns;
			columns.Add(ID_FIELD, typeof(int));
			columns.Add(PROJECT_TREE_NODE_ID_FIELD, typeof(int));
			columns.Add(NAME_FIELD, typeof(string));
			columns.Add(FORMULA_FIELD, typeof(string));			
			// Only the amount has a default, 0, so a new row starts with a number there while the
			// other columns start null.
			columns.Add(SUM_FIELD, typeof(double)).DefaultValue = 0d;
			columns.Add(NOTE_FIELD, typeof(string));			
		}
	}
}
