/*
 * Prices a project estimate in stages over the DataTables of Project, driven by Calculate.
 * Calculate turns Project events off, loads the variable table, copies the estimate rates into the
 * work lines and prices each work line. It then fills fixed ValueTable slots with totals,
 * evaluates formula rows against ValueTable, and rolls leaf amounts up the 工程树 tree. The methods
 * share state through ValueTable rows addressed by index and through tree rows keyed by 序号, so
 * their order matters. The formula and tree passes run twice so that the second pass sees slot 8
 * and the tree amounts written by the first.
 */
using System;
using System.Data;
using System.Collections;
using RoadBudget.BusinessObjects;
using CyvaNo.SystemTracer;
using static CyvaNo.RoadBudgetApp.Controls.CalculatorControl;

namespace RoadBudget.BusinessServices{
	//建安估算费计算引擎
	public class ProposeAssessComputeEngine : BaseComputeEngine	{
		/// <summary>
		/// Each of these is matched against the 标识号 column of a 工程树 row. GUID1 picks the branch
		/// whose rows feed FillVariableTable and the tax subtraction. GUID4 receives the summed
		/// tax. The others fix positions 0 to 7 of the items array in CalculateProjectTree.
		/// </summary>
		string GUID1 = "BE89F426-FDA9-42FA-8983-071EEDC0949A";	//工程费用
		string GUID4 = "D38DC473-31B1-4E0B-87F5-42E2AA67F0C3";	//增值税
		string GUID5 = "31D0C13D-0CFC-4C96-985D-C3EABB36B2C6";	//设备及工器具购置费
		string GUID6 = "78337CE1-8D47-4B77-A71D-99B477912B61";	//建筑安装工程费
		string GUID7 = "3A9F0FED-4F16-487D-A4D5-694773B71284";	//建设其他费用
		string GUID8 = "CB9919EE-AE89-458E-8F37-7FE6D94500D3";	//预备费
		string GUID9 = "1C3619E9-DF96-4579-A564-81C7BC6FB850";	//建设期贷款利息
		string GUID10 = "3DC06756-06FE-4DFA-892E-9CA5AD986B3F";	//建设项目总投资
		string GUID11 = "6958C259-ADF1-4B5F-8137-AA1077EDE56C";	//铺底流动资金

		public ProposeAssessComputeEngine()
			: base()
		{
		}

		public ProposeAssessComputeEngine(ProjectFile project, PriceFile price, RatioFile ratio)
			: base(project, price, ratio)
		{ 
		}
		#region 计算方法
		//计算定额计算表
		private bool ComputeRationTable()
		{
			ProjectManager ProjectMgr;
			DataTable dt, dtValue;
			int rationId;
			Ration ration;
			try
			{
				ProjectMgr = new ProjectManager();
				dt = Project.Tables["定额计算表"];
				dtValue = Project.Tables["ValueTable"];
				//计算每一行定额
				foreach (DataRow row in dt.Rows)
				{
					rationId = Convert.ToInt32(row["定额序号"]);
					//读取定额
					ration = ProjectMgr.ReadRationForCalculation(this.Project, rationId);
					if (ration != null && ration.Calculate())
					{
						//计算 
						row["人工费"] = ration.BudgetHumanFee * ConvertDoubleType(row["工程量"]);
						row["材料费"] = ration.BudgetMaterialFee * ConvertDoubleType(row["工程量"]);
						row["机械使用费"] = ration.BudgetMachineFee * ConvertDoubleType(row["工程量"]);
						// The unit price is the sum of the three ration fees and is not scaled by
						// 工程量.
						row["定额单价"] = ration.RationHumanFee + ration.RationMachineFee + ration.RationMaterialFee;

						// Slot 9 accumulates the labour quantity across all work lines. It relies
						// on LoadVariableTable having reset the table from the template
						// beforehand.
						dtValue.Rows[9][1] = ConvertDoubleType(dtValue.Rows[9][1]) + ration.HumanQuantity;
					}
					else {
						// One work line that cannot be read or calculated stops the whole run, as an
						// exception does, and rows already priced keep their new values.
						return false;
					}
				}

			}
			catch (Exception e)
			{
				string errorMessage = "计算建安工程费的定额计算表时发生错误,错误信息：";	
				TracerLog.WriteError(errorMessage + e.Message);
				return false;
			}
			return true;
		}
		//计算公式计算表
		protected bool ComputeFormulaTable()
		{
			if (Project == null)
			{
				return false;
			}
			// 从参数表中获取变量的值
			ValueTable variableTable = (Project.Tables["ValueTable"] as ValueTable);
			// isError and errString are passed by ref on every row. The first formula that fails
			// turns into an exception, so rows already evaluated keep their new 金额 and the rest
			// are left as they were.
			bool isError = false;
			string errString = "";
			DataTable dt = Project.Tables["公式计算表"];
			string formula;
			double sum;
			try
			{
				//计算数量计算表
				foreach (DataRow row in dt.Rows)
				{
					//获取行计算公式
					formula = row["计算公式"].ToString();
					//解析公式并返回价格
					sum = CyvaNo.RoadBudgetApp.Controls.CalculatorControl.Calculate(variableTable, formula, ref isError, ref errString);
					// 公式无法计算时停止计算
					if (isError)
					{
						throw new Exception(errString);
					}
					// 把得到的价格放回数据行的金额字段
					row["金额"] = sum;
				}
			}
			catch (Exception e)
			{
				string errorMessage = "计算建安工程费的公式计算表时发生错误,错误信息：";
				TracerLog.WriteError(errorMessage + e.Message);
				return false;
			}
			return true;
		}
		//计算第一部分：建筑安装工程费
		private bool FillVariableTable()
		{
			if (Project == null)
			{
				return false;
			}
			XmlFileManager xmlMgr = new XmlFileManager();
			try
			{
				XmlFile xmlFile = null;
				//复制参数表
				DataTable dtValueTable = Project.Tables["ValueTable"];

				// The quantity rows are read from 数量计算表 here, not from 公式计算表.
				DataTable dtRation = Project.Tables["定额计算表"];
				DataTable dtFormula = Project.Tables["数量计算表"];
				double zjgcfTotal = 0;
				double zjfTotal = 0;	//直接费
				double jjfTotal = 0;	//间接费
				double sgjsTotal = 0;
				double jhllTotal = 0;
				double sjTotal = 0;
				double djTotal = 0;
				double jzTotal = 0;
				foreach (DataRow rowRation in dtRation.Rows)
				{
					//如果该行对应节点的TopParent是工程费用，才进行计算
					int itemId = (int) rowRation["树节点序号"];
					// Only rows whose tree node has the GUID1 node as its top ancestor are
					// counted. GetTopParentGuid walks the tree again for every row.
					if (GetTopParentGuid(itemId) == GUID1)
					{
						zjgcfTotal += ConvertDoubleType(rowRation["直接工程费"]);
						zjfTotal += ConvertDoubleType(rowRation["定额直接工程费"]);
						jjfTotal += ConvertDoubleType(rowRation["间接费"]);
						sgjsTotal += ConvertDoubleType(rowRation["施工技术装备费"]);
						jhllTotal += ConvertDoubleType(rowRation["计划利润"]);
						sjTotal += ConvertDoubleType(rowRation["税金"]);
						djTotal += ConvertDoubleType(rowRation["定额建安工程费"]);
						jzTotal += ConvertDoubleType(rowRation["建安工程费"]);
					}
				}

				foreach (DataRow rowFormula in dtFormula.Rows)
				{
					int itemId = (int)rowFormula["树节点序号"];
					if (GetTopParentGuid(itemId) == GUID1)
					{
						zjgcfTotal += ConvertDoubleType(rowFormula["直接工程费"]);
						// For quantity rows, 直接工程费 feeds both direct-cost totals and 金额 feeds both
						// construction-fee totals. Ration rows draw these from separate columns.
						zjfTotal += ConvertDoubleType(rowFormula["直接工程费"]);
						jjfTotal += ConvertDoubleType(rowFormula["间接费"]);
						sgjsTotal += ConvertDoubleType(rowFormula["施工技术装备费"]);
						jhllTotal += ConvertDoubleType(rowFormula["计划利润"]);
						sjTotal += ConvertDoubleType(rowFormula["税金"]);
						djTotal += ConvertDoubleType(rowFormula["金额"]);
						jzTotal += ConvertDoubleType(rowFormula["金额"]);
					}
				}
				// Slots 0 to 7 of ValueTable are addressed by row index, so the template's row
				// order must match this mapping.
				dtValueTable.Rows[0][1] = zjfTotal;		
				dtValueTable.Rows[1][1] = zjgcfTotal;		
				dtValueTable.Rows[2][1] = jjfTotal;		
				dtValueTable.Rows[3][1] = sgjsTotal;		
				dtValueTable.Rows[4][1] = jhllTotal;		
				dtValueTable.Rows[5][1] = sjTotal;		
				dtValueTable.Rows[6][1] = djTotal;		
				dtValueTable.Rows[7][1] = jzTotal;

				//计算建设单位管理费
				DataRow rowProject = Project.Tables["工程属性"].Rows[0];
				// The management-fee rate template is loaded from the Templates folder under the
				// application root.
				string filePath = TracerConfiguration.AppRoot + @"\Templates\ConstructManagementRatio.xml";
				xmlFile = xmlMgr.Open(new FileConstructManagementRatio(), filePath);
				TableConstructManagementRatio gljRatioTable = null;
				if (xmlFile != null)
				{
					gljRatioTable = xmlFile.Tables["建设单位管理费费率表"] as TableConstructManagementRatio;
				}
				string ruleName = rowProject["建管费累进办法"].ToString();
				// gljRatioTable is null when the template fails to open. The resulting exception
				// is caught below, logged and reported, and the remaining slots are left unfilled.
				dtValueTable.Rows[10][1] = gljRatioTable.GetConstructManagementFee(ruleName, djTotal);
				//计算涨价预备费
				int round = 0;
				// A missing year count or rate leaves round at 0 or ratestep at 0, which makes
				// zsyb 1 and slot 11 zero. For example, 2 years at 0.05 give a zsyb of 1.1025, so
				// a jzTotal of 1,000,000 yields 102,500.
				if (rowProject["上涨计费年限"] != DBNull.Value)
				{
					round = (int)rowProject["上涨计费年限"];
				}
				double ratestep = 0;
				if (rowProject["年造价上涨率"] != DBNull.Value)
				{
					ratestep = (double)rowProject["年造价上涨率"];
				}
				double zsyb = 1;
				for (int i = 0; i < round; i++)
				{
					zsyb = zsyb * (1 + ratestep);
				}
				dtValueTable.Rows[11][1] = jzTotal*(zsyb - 1);

				// Committing here marks the ValueTable slots as unchanged before the formula pass
				// reads them.
				dtValueTable.AcceptChanges();
			}
			catch (Exception e)
			{
				string errorMessage = "计算第一部分变量表时发生错误,错误信息：";
				TracerLog.WriteError(errorMessage + e.Message);
				return false;
			}
			return true;
		}
		//计算工程树指标
		private bool ComputeProjectTree()
		{
			DataTable dt = Project.Tables["工程树"];
			int itemId;
			DataRow[] rows;
			double sum;
			double profit;
			double work;
			double tax;
			try{
				//计算工程树费用
				foreach (DataRow row in dt.Rows)
				{
					//得到编辑项的序列号
					itemId = Convert.ToInt32(row["序号"]);
					//得到子项目个数
					rows = dt.Select ("父序号=" + itemId);
					//子项目个数为０
					if (rows.Length == 0)
					{
						sum = 0;
						work = 0;
						profit = 0;
						tax = 0;
						// ComputeProjectItemFee zeroes work and profit and never adds to them, so
						// this call writes both columns as 0.
						ComputeProjectItemFee(itemId, ref sum, ref work, ref profit, ref tax);
						// The leaf amount is scaled by CalculateSeed from the base engine. Tax,
						// profit and equipment are stored unscaled.
						row["金额"] = sum * CalculateSeed;
						row["税金"] = tax;
						row["计划利润"] = profit;
						row["施工技术装备费"] = work;
					}
				}
				CalculateProjectTree();
			}
			catch (Exception e)
			{
				string errorMessage = "统计工程树节点金额时发生错误,错误信息：";
				TracerLog.WriteError(errorMessage + e.Message);
				return false;
			}
			return true;
		}

		//计算指定节点下的工程树费用，包括子节点
		private void ComputeProjectItemFee(int itemId, ref double sum, ref double work, ref double profit, ref double tax)
		{
			DataTable dt1 = Project.Tables["定额计算表"];
			DataTable dt2 = Project.Tables["数量计算表"];
			DataTable dt3 = Project.Tables["公式计算表"];
			sum = 0;
			work = 0;
			profit = 0;
			tax = 0;
			try
			{
				//计算工程树费用
				string where = "树节点序号" + "=" + itemId;
				//--汇总定额计算表
				string expression;
				//汇总建安费
				expression = "Sum(" + "建安工程费" + ")";
				// Each total is a DataTable.Compute Sum over rows of that table tagged with this
				// tree node.
				sum = ConvertDoubleType(dt1.Compute(expression, where));
				//汇总综合利税
				expression = "Sum(" + "综合利税" + ")";
				tax = ConvertDoubleType(dt1.Compute(expression, where));

				//统计数量计算
				where = "树节点序号" + "=" + itemId;
				expression = "Sum(" + "金额" + ")";
				sum += ConvertDoubleType(dt2.Compute(expression, where));

				//统计出其它费用
				//建立汇总条件
				where = "树节点序号" + "=" + itemId;
				expression = "Sum(" + "金额" + ")";
				sum += ConvertDoubleType(dt3.Compute(expression, where));

				// For nodes under GUID1 the tax summed from the ration table is taken out of the
				// amount. Because work and profit are still zero, only tax changes the sum.
				if (GetTopParentGuid(itemId) == GUID1)
				{
					//设备购置费和建筑安装工程费中不含计划利润,施工技术装备费和税金
					sum = sum - tax - work - profit;
				}
			}
			catch (Exception e)
			{
				// On an exception the ref values keep whatever had been summed before the failure,
				// and the caller still writes them.
				string errorMessage = "获取指定分项工程的费用发生错误,错误信息：";
				TracerLog.WriteError(errorMessage + e.Message);
			}
		}

		//获取树节点的topParent
		private string GetTopParentGuid(int itemId)
		{
			if (Project == null)
			{
				return "";
			}
			DataTable dtProjectTree = Project.Tables["工程树"];
			string parentGuid = "";
			foreach (DataRow row in dtProjectTree.Rows)
			{
				// Ids are compared as strings. A node with 父序号 0 is the top, and otherwise the
				// search recurses on the parent. An id with no matching row yields an empty
				// string.
				if(row["序号"].ToString() == itemId.ToString())
				{
					int parentId = (int)row["父序号"];
					if (parentId == 0)
					{
						parentGuid= row["标识号"].ToString();
						break;
					}
					else
					{
						parentGuid = GetTopParentGuid(parentId);
						break;
					}
				}
			}
			return parentGuid;
		}

		//根据树节点序号获取GUID
		private string GetItemGuid(int itemId)
		{
			if (Project == null)
			{
				return "";
			}
			DataTable dtProjectTree = Project.Tables["工程树"];
			string parentGuid = "";
			foreach (DataRow row in dtProjectTree.Rows)
			{
				if (row["序号"].ToString() == itemId.ToString())
				{
					parentGuid = row["标识号"].ToString();
					break;
				}
			}
			return parentGuid;
		}

		//获取树节点的排序号
		private int GetSortId(int itemId)
		{
			if (Project == null)
			{
				return -1;
			}
			DataTable dtProjectTree = Project.Tables["工程树"];
			// -1 is returned both when Project is null and when no row has this id.
			int sortId = -1;
			foreach (DataRow row in dtProjectTree.Rows)
			{
				if (row["序号"].ToString() == itemId.ToString())
				{
					sortId = (int)row["排序号"];
					break;
				}
			}
			return sortId;

		}
		/// <summary>
		/// 计算工程树指标
		/// <para>按工程树的层次依次计算各节点费用</para>
		/// </summary>
		private void CalculateProjectTree()
		{
			DataTable dt = Project.Tables["工程树"];
			//计算一些特殊的值
			CaculateSpecialTreeNodes();
			// arr collects the top-level rows, those whose 父序号 is 0.
			ArrayList arr = new ArrayList();
			int i;
			foreach (DataRow row in dt.Rows)
			{
				string strEdit = row["父序号"].ToString();
				int iTop = 0;
				if (strEdit == iTop.ToString())
				{
					arr.Add(row);
				}
				// Each row's 金额 becomes the sum of its leaf descendants' 金额, and a leaf keeps its
				// own amount.
				row["金额"] = CalculateNodeValue((int)row["序号"], "金额");
			}
			// values[i] holds the rolled-up amount of the top row whose 标识号 is items[i].
			double[] values = new double[8];
			double quantity = 0d;
			string[] items = new string[8]{GUID1, GUID5, GUID6, GUID7, GUID8, GUID9, GUID10, GUID11};
			//设置基准数据
			foreach (DataRow row in arr)
			{
				for (i = 0; i < values.Length; i++)
				{
					if (items[i] == row["标识号"].ToString())
					{
						values[i] = (double)row["金额"];
					}
				}
				if (GUID10 == row["标识号"].ToString())
				{
					quantity = ConvertDoubleType(row["数量"]);
				}
			}
			
			// Three slots are then recomputed, overriding the roll-up: GUID7 from the first three,
			// GUID10 from that plus GUID8 and GUID9, and GUID11 from GUID10 per unit. For example,
			// 100+20+30 gives 150, 150+10+5 gives 165, and a quantity of 55 gives 3. With a
			// quantity of 0, values[7] keeps its rolled-up amount.
			values[3] = values[0] + values[1] + values[2];
			values[6] = values[3] + values[4] + values[5];
			if (quantity != 0)
			{
				values[7] = values[6] / quantity;
			}

			//根据基准数据设置工程树
			foreach (DataRow row in arr)
			{
				for (i = 0; i < values.Length; i++)
				{
					if (items[i] == row["标识号"].ToString())
					{
						row["金额"] = values[i];
					}
				}
			}
			//填充价格统计表
			DataTable dtValue = Project.Tables["ValueTable"];
			// Slot 8 holds values[3], which formulas can read on the second formula pass in
			// Calculate.
			dtValue.Rows[8][1] = values[3];

			//统计节点的技术经济指标
			foreach (DataRow row in Project.Tables["工程树"].Rows)
			{
				//工程量
				double quantity1 = 0;
				//左侧单位工程量
				double quantityLeft = 0;
				//右侧单位工程量
				double quantityRight = 0;
				//技术经济指标
				string strIdex = "";
				//单位项目值
				double valueProject = (double)row["金额"];
				// A failed cast, for example on DBNull, leaves that quantity and the ones after it
				// at 0.
				try
				{
					quantity1 = (double)row["数量"];
					quantityLeft = (double)row["数量1"];
					quantityRight = (double)row["数量2"];
				}
				catch {}
				// An amount of 1000 with 数量1 of 4 and 数量2 of 8 shows as "250.00 / 125.00". A zero
				// 数量1 shows as "0.00".
				if (quantityLeft != 0)
				{
					double value = valueProject / quantityLeft;
					strIdex = value.ToString("F2");
				}
				else { strIdex = "0.00"; }
				if (quantityRight != 0)
				{
					double value = valueProject / quantityRight;
					strIdex = strIdex + " / " + value.ToString("F2");
				}
				row["技术经济指标显示"] = strIdex;

				//计算经济技术指标
				if (quantity1 != 0)
				{
					row["技术经济指标"] = valueProject / quantity1;
				}
				else
				{
					row["技术经济指标"] = 0;
				}
			}

			//工程各项费用比例
			if (values[6] != 0)
			{
				foreach (DataRow row in Project.Tables["工程树"].Rows)
				{
					row["各项费用比例"] = (double)row["金额"] / values[6];
				}
			}
		}

		//获取指定节点或其子节点的金额
		private double CalculateNodeValue(int id, string field)
		{
			double ret = 0d;
			DataRow[] rows = Project.Tables["工程树"].Select("父序号=" + id.ToString());
			if (rows.Length == 0)
			{
				// Rows.Find looks up the primary key of 工程树.
				DataRow r = Project.Tables["工程树"].Rows.Find(id);
				if (r != null)
				{
					ret = (double)r[field];
				}
			}
			else
			{ 
				// The value is a recursive sum over all leaf descendants, so intermediate nodes
				// contribute nothing of their own.
				for (int i = 0; i < rows.Length; i++)
				{
					ret += CalculateNodeValue((int)rows[i]["序号"], field);
				}
			}
			return ret;
		}

		//根据规定计算一些类型的值,比如增值税
		private void CaculateSpecialTreeNodes()
		{
			double value = 0d;
			DataTable dtDataTree = Project.Tables["工程树"];
			ResetDefaultValue(dtDataTree);
			int id;
			foreach (DataRow row in dtDataTree.Rows)
			{
				id = (int)row["序号"];
				// Tax is rolled up the tree the same way as 金额.
				row["税金"] = CalculateNodeValue(id, "税金");
			}
			// The tax of the children of node 1 is summed and written as the 金额 of the GUID4 row.
			// This runs before the 金额 roll-up in CalculateProjectTree, so that roll-up includes
			// it.
			string where = "父序号=1";
			string expression = "Sum(税金)";
			value = ConvertDoubleType(dtDataTree.Compute(expression, where));
			foreach (DataRow row in dtDataTree.Rows)
			{
				if (row["标识号"].ToString() == GUID4)
				{
					row["金额"] = value;
				}
			}
		}

		/// <summary>
		/// 更新估算费率
		/// </summary>
		/// <para>用估算费率中的指标更新定额计算表中的指标值</para>
		protected override void RefreshRatios()
		{
			try
			{
				if ((Project == null) || (Ratio == null))
				{
					return;
				}
				// Ratio events are switched off while values are copied and switched back on
				// afterwards, also when an exception occurs.
				Ratio.SwitchEvents(false);
				DataTable dtProject = Project.Tables["定额计算表"];
				DataTable dtRatio = Ratio.Tables["估算费率"];
				ResetDefaultValue(dtProject);
				ResetDefaultValue(dtRatio);
				DataRow rowRatio;
				foreach (DataRow rowProject in dtProject.Rows)
				{
					// Every work line gets the rates of the first 估算费率 row. An empty rate table
					// throws here, and the exception is logged with events turned back on.
					rowRatio = dtRatio.Rows[0];
					rowProject["综合费率"] = rowRatio["综合费率"];
					rowProject["其他工程指标"] = rowRatio["其他工程指标"];
					rowProject["综合利税率"] = rowRatio["综合利税率"];

				}
				// Only the Ratio changes are accepted here. The new values in 定额计算表 stay pending
				// until Calculate accepts Project.
				Ratio.AcceptChanges();
				Ratio.SwitchEvents(true);
			}
			catch (Exception e)
			{
				Ratio.SwitchEvents(true);
				TracerLog.WriteError(e.Message);
			}			
		}

		public override bool Calculate()
		{
			// Project events stay off for the whole run. An early false return leaves the changes
			// unaccepted.
			Project.SwitchEvents(false);
			try
			{
			//统计树的节点数量
			CalculateProjectTreeQuantity(Project.Tables["工程树"] );
			//填充变量表,在这里 关联到费率重计算; its sums are taken after the ration pass
			if (!LoadVariableTable()) { return false; }
			RefreshRatios();
			//计算定额计算表和公式计算表
			if (!ComputeRationTable()) { return false; }
			if (!FillVariableTable()) { return false; }
			if (!ComputeFormulaTable()) { return false; }
			//计算工程树
			if (!ComputeProjectTree()) { return false; }

			// The second formula and tree pass uses ValueTable slot 8 and the tree amounts
			// produced by the first pass.
			if (!ComputeFormulaTable()) { return false; }
			if (!ComputeProjectTree()) { return false; }
			Project.AcceptChanges();
			return true;
			}
			finally
			{
				// The finally block turns Project events back on for every exit, whether the run
				// succeeds, returns false early or throws.
				Project.SwitchEvents(true);
			}
		}

		#endregion
	}
}
