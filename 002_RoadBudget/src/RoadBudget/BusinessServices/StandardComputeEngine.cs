/*
 * Computes the construction cost of an open road-budget project: it fills the derived columns of
 * the ration (定额), quantity (数量) and formula (公式) calculation tables, then rolls their amounts up
 * the project tree (工程树). Calculate is the entry point. With change events off, it runs
 * quantities, then the variable table, ratios, ration rows, quantity rows, variable totals and
 * formulas in that order. After that it computes the tree, and runs the formulas and the tree a
 * second time so each can read the other's new amounts. The field _specificTempFee is built by
 * ComputeProjectTree and read later in the same pass by CalculateProjectTree. AnalyseSubentry can
 * recalculate first, then merges resource quantities and fee sums for a chosen set of tree nodes.
 */
using System;
using System.Collections;
using System.Data;

using RoadBudget.BusinessObjects;
using CyvaNo.SystemTracer;
using CyvaNo.RoadBudgetApp;
using CyvaNo.RoadBudgetApp.Controls;
using System.Collections.Specialized;

namespace RoadBudget.BusinessServices
{
	/// <summary>
	/// StandardComputeEngine 的计算方法实现.建安工程费计算引擎. 
	/// 实现目前的公路工程造价加罗定额计价模式；
	/// 用途：计算各张计算表的数据项，并更新工程树对应节点的相关金额
	/// </summary>
	/// <remarks>
	/// 建安工程费=直接工程费+间接费+设备、工器具购置费+利润+税金+场地使用费
	/// 直接工程费=直接费+其他直接费+现场经费
	/// 间接费=规费+企业管理费
	/// 直接费=人工费+材料费+机械费
	/// 设备、工器具购置费
	/// 场地使用费
	/// </remarks>
	public class StandardComputeEngine : BaseComputeEngine
	{
		#region 工程项目树节点的GUID常量(源于Schema)
		/// <summary>
		/// These identifiers are compared with the 标识号 column of root rows in 工程树.
		/// CalculateProjectTree puts them into a seven-slot array in the order GUID0, GUID8 to
		/// GUID13, and FillVariableTable only counts rows whose top ancestor carries GUID0.
		/// </summary>
		private readonly string GUID0 = "20F2151D-CBAD-4507-A383-0D306E990E3B";	//工程总费用GUID
		private readonly string GUID8 = "DCA80CDC-2C8E-48C9-BC73-D56D895447BE";	//第一部分、建设项目管理费GUID
		private readonly string GUID9 = "421F6DF6-F213-403E-B2B0-801C9A854167";	//第二部分、独立大桥工程GUID
		private readonly string GUID10 = "9AE2D571-C019-42CA-A27D-7022244ACEA0";	//第三部分、独立隧道工程GUID
		private readonly string GUID11 = "B4A69780-118D-4AD0-8344-1F7A4FB64E18";	//第四部分、预备费GUID
		private readonly string GUID12 = "76797FB6-FBA3-4849-BDE2-FAA795762EDB";	//第五部分、专项资金GUID
		private readonly string GUID13 = "19F000F4-CF4C-4CB3-BCCD-9D06B64CBF73";	//第六部分、回收金额GUID
		#endregion

		#region 私有变量
		/// <summary>
		/// Sum of the scaled 金额 of the leaf nodes that GetSpecificTempFee flags. It is reset at the
		/// start of each ComputeProjectTree pass and written into root slot 2 by
		/// CalculateProjectTree, so it must be built before that rollup runs.
		/// </summary>
		private double _specificTempFee=0.0;	//临时占地费,这个来自对工程树节点摊销费的计算
		#endregion



		/// <summary>
		/// 无参数的构造函数
		/// </summary>
		public StandardComputeEngine()
			: base()
		{
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="project">工程数据表集包装类对象</param>
		/// <param name="price">预算单价数据表集包装类对象</param>
		/// <param name="ratio">取费费率数据表表集包装类对象</param>
		public StandardComputeEngine(ProjectFile project, PriceFile price, RatioFile ratio)
			: base(project, price, ratio)
		{
		}

		/// <summary>
		/// 根据取费名字查询费率数据表，返回指定的费率
		/// </summary>
		/// <param name="ratioProject">取费名字</param>
		/// <param name="feeField">费率字段名</param>
		/// <returns>成功返回指定费率标值</returns>
		private double GetRatio(string ratioProject, string feeField)
		{
			// Without ratio data every rate is 0, so ComputeTotalFee then yields 0 instead of
			// failing.
			if(Ratio == null)
				return 0.0;

			double ret=0.0;
			DataTable dt=Ratio.Tables["费率计算表"];
			// Single quotes are doubled so a fee name with an apostrophe still forms a valid
			// DataTable filter literal; for example ab'c becomes 'ab''c'. A null name is matched
			// as the empty string.
			string filter="费率项目='" + (ratioProject ?? "").Replace("'", "''") + "'";
			DataRow[] drs=dt.Select(filter);

			// Only the first matching row is used. The stored value is a percentage, so 3.5 comes
			// back as 0.035; no matching row gives 0.
			if(drs.Length>0)
				ret=ConvertDoubleType(drs[0][feeField])*0.01;

			return ret;
		}

		/// <summary>
		/// 计算指定工程节点某个费用字段(作为参数传进来)的总费用
		/// 定额计算表和数量计算表需要参与计算；
		/// 人工费、材料费、机械费、间接费、其他直接费等共有的字段可以
		/// 使用这个统一方法来计算
		/// 计算方法是：定额计算表和数量计算表中当前节点(树节点序号)的定额费用数值之和，
		/// 这两个表中需要进行计算的数值为：
		/// 定额单价、直接费、其他直接费、现场经费、间接费、施工技术装备费、计划利润、税金、建安工程费
		/// </summary>
		/// <param name="treeId">工程树的节点序号</param>
		/// <param name="feeField">筛选的定额费用字段或数量费用字段</param>
		/// <returns>得到指定节点的总费用</returns>
		public double ComputeTotalFee(int treeId, String feeField)
		{
			double fee = 0.0;
			DataTable dt;

			#region 定额计算表
			// Each ration row contributes 定额基价 times the rate of its own 取费类别 for feeField; for
			// example a base price of 1000 with a rate of 5 adds 50. GetRatio runs one table
			// select per row.
			dt = Project.Tables["定额计算表"];
			DataRow[] drs = dt.Select("树节点序号=" + treeId);
			foreach (DataRow dataRow in drs)
			{
				fee += ConvertDoubleType(dataRow["定额基价"]) * GetRatio(dataRow["取费类别"].ToString(), feeField);
			}
			#endregion

			#region 数量计算表
			// Quantity rows use 直接费 instead of 定额基价 as the base that the category rate multiplies.
			dt = Project.Tables["数量计算表"];
			DataRow[] drs1 = dt.Select("树节点序号=" + treeId);
			foreach (DataRow dataRow in drs1)
			{
				fee += ConvertDoubleType(dataRow["直接费"]) * GetRatio(dataRow["取费类别"].ToString(), feeField);
			}
			#endregion

			return fee;
		}


		/// <summary>
		/// 计算某一工程树节点下各子结点上述某个费用字段累计值
		/// </summary>
		/// <param name="prjTree">工程树</param>
		/// <param name="treeId">工程树节点ID</param>
		/// <param name="feeField">费用字段名</param>
		/// <returns>某一工程树节点下各子结点上述某个费用字段累计值</returns>
		public double ComputeFieldFee(ProjectTreeTable prjTree, int treeId, String feeField)
		{
			double fee = 0.0;
			int itemID;

			// A node with no children sums feeField over its ration rows only; quantity and
			// formula rows are not counted. A parent returns the sum of its children, so the
			// recursion goes one level deeper per tree depth.
			DataRow[] drs = prjTree.Select("父序号=" + treeId);
			if (drs.Length == 0)
			{
				DataTable dt;

				#region 定额计算表
				dt = Project.Tables["定额计算表"];
				DataRow[] drr = dt.Select("树节点序号=" + treeId);
				foreach (DataRow dataRow in drr)
				{
					fee += ConvertDoubleType(dataRow[feeField]);
				}
				#endregion
			}
			else
			{
				foreach (DataRow dataRow in drs)
				{
					// The direct cast needs 序号 to be stored as Int32; another numeric type throws
					// InvalidCastException.
					itemID = (int)dataRow["序号"];
					fee += ComputeFieldFee(prjTree, itemID, feeField);
				}
			}
			return fee;
		}

		/// <summary>
		/// 计算数量计算表
		/// </summary>
		/// <returns></returns>
		private bool ComputeQuantityTable()
		{
			if (Project == null)
				return false;

			try
			{
				DataTable dt = Project.Tables["数量计算表"];
				ResetDefaultValue(dt);

				double tax, plan, supply;

				// The project rates are percentages, so each product below is scaled by 0.01.
				tax = Project.Property.综合税率;
				plan = Project.Property.计划利润率;
				supply = Project.Property.施工技术装备费率;

				foreach (DataRow dataRow in dt.Rows)
				{
					#region 计算此条目的施工技术装备费、利润、税金
					double sum1, sum2, sum3, sum4;
					double planSum, supplySum;
					sum1 = ConvertDoubleType(dataRow["直接费"]);
					sum2 = ConvertDoubleType(dataRow["其他直接费"]);
					sum3 = ConvertDoubleType(dataRow["现场经费"]);
					sum4 = ConvertDoubleType(dataRow["间接费"]);

					if (Convert.ToBoolean(dataRow["计算施工技术装备费"]))
					{
						// Equipment fee = (直接费 + 其他直接费 + 现场经费 + 间接费) × rate%. For example, 1000 +
						// 100 + 50 + 80 = 1230 at a rate of 2 gives 24.6.
						supplySum = (sum1 + sum2 + sum3 + sum4) * supply * 0.01;
						dataRow["施工技术装备费"] = supplySum;
					}
					else
						dataRow["施工技术装备费"] = 0.0;

					if (Convert.ToBoolean(dataRow["计算计划利润"]))
					{
						// Profit is stored already scaled, and the tax step reads it back from the
						// row, so this step must come first. For example, 1230 at 7% gives 86.1,
						// and tax at 3.41% of 1316.1 gives about 44.88.
						planSum = (sum1 + sum2 + sum3 + sum4) * plan;
						dataRow["计划利润"] = planSum * 0.01;
					}
					else
						dataRow["计划利润"] = 0.0;

					if (Convert.ToBoolean(dataRow["计算税金"]))
					{
						double planFee;
						// The profit cell was just assigned either a value or 0.0, so it is never
						// DBNull here.
						planFee = Convert.ToDouble(dataRow["计划利润"]);
						dataRow["税金"] = (sum1 + sum2 + sum3 + sum4 + planFee) * tax * 0.01;
					}
					else
						dataRow["税金"] = 0.0;
					#endregion	//计算此条目的施工技术装备费、利润、税金
				}
			}
			catch (Exception ex)
			{
				// A missing column or a DBNull flag, which Convert.ToBoolean rejects, lands here.
				// Rows already processed keep their new values, and Calculate stops.
				string msg = "计算建安工程费的数量单价计算表时发生错误,错误信息：";
				TracerLog.WriteError(msg + ex.Message);
				return false;
			}
			return true;
		}

		/// <summary>
		/// 计算定额计算表
		/// </summary>
		/// <returns></returns>
		private bool ComputeRationTable()
		{
			try
			{
				//调用此引擎前，工程项目已经打开，不需要重新读取数据库数据，而是根据序号定位
				ProjectManager prjMgr = new ProjectManager();
				DataTable dt = Project.Tables["定额计算表"];
				double tax, plan, supply;

				tax = Project.Property.综合税率;
				plan = Project.Property.计划利润率;
				supply = Project.Property.施工技术装备费率;

				foreach (DataRow dataRow in dt.Rows)
				{
					#region 计算定额计算表
					int rationId = Convert.ToInt32(dataRow["定额序号"]);
					// If a ration cannot be read or its Calculate returns false, the method
					// returns false at once. Earlier rows stay updated, later rows are untouched,
					// and the whole calculation stops.
					Ration ration = prjMgr.ReadRationForCalculation(Project, rationId);

					if (ration != null && ration.Calculate())
					{
						// Budget fees are per-unit values multiplied by 工程量; for example, 12.5 per
						// unit times 40 gives 500. 定额单价 is the sum of the three ration unit fees
						// and is not multiplied by quantity.
						dataRow["人工费"] = ration.BudgetHumanFee * ConvertDoubleType(dataRow["工程量"]);
						dataRow["材料费"] = ration.BudgetMaterialFee * ConvertDoubleType(dataRow["工程量"]);
						dataRow["机械使用费"] = ration.BudgetMachineFee * ConvertDoubleType(dataRow["工程量"]);
						dataRow["定额单价"] = ration.RationHumanFee + ration.RationMachineFee + ration.RationMaterialFee;
					}
					else
						return false;

					// The project percentage rates are copied onto every row as they are, without
					// the 0.01 scaling that the quantity table applies.
					dataRow["施工技术装备费费率"] = supply;
					dataRow["综合税率"] = tax;
					dataRow["计划利润率"] = plan;

					#endregion
				}
			}
			catch (Exception ex)
			{
				string msg = "计算建安工程费的定额计算表时发生错误,错误信息：";
				TracerLog.WriteError(msg + ex.Message);
				return false;
			}


			return true;
		}

		/// <summary>
		/// 处理公式计算表
		/// </summary>
		/// <returns></returns>
		private bool ComputeFormulaTable()
		{
			if (Project == null)
				return false;

			try
			{
				// The variables that formulas can reference are filled before this runs:
				// LoadVariableTable first, then FillVariableTable.
				CalculatorControl.ValueTable valueTable = Project.Tables["ValueTable"] as CalculatorControl.ValueTable;
				bool isSucceed = false;
				string errMessage = "";
				DataTable dt = Project.Tables["公式计算表"];

				foreach (DataRow dataRow in dt.Rows)
				{
					string formula = dataRow["计算公式"].ToString();
					double result = CalculatorControl.Calculate(valueTable, formula, ref isSucceed, ref errMessage);
					// isSucceed is set when the formula fails; the pass stops there
					if (isSucceed)
						throw new Exception(errMessage);
					// The result goes into 金额, which ComputeProjectItemFee adds into the leaf
					// node's total.
					dataRow["金额"] = result;
				}
			}
			catch (Exception ex)
			{
				// Processing stops at the first failing formula. Rows before it keep their new
				// amounts, and rows after it keep their old ones.
				string msg = "计算建安工程费的公式计算表时发生错误,错误信息：";
				TracerLog.WriteError(msg + ex.Message);
				return false;
			}
			return true;
		}

		/// <summary>
		/// 计算摊销费和临时占地费，其中临时占地费需要在工程树节点中进行•
		/// 统计，这样放在摊销表中不好计算
		/// </summary>
		private void CalculateAmortizeFee()
		{
			// Each tree node flagged as amortized has its 金额 split across the target rows that 摊销表
			// lists for it by 源序号. The split follows each target's share of the total, by amount
			// in sum mode and by 数量1 otherwise. For example, a source of 900 with target amounts
			// 100 and 200 gives shares of 300 and 600. The shares are then added to the targets'
			// tree amounts.
			DataTable dtAmortize = Project.Tables["摊销表"];
			ProjectTreeTable projectTree = Project.Tables["工程树"] as ProjectTreeTable;
			ArrayList amortizedRows = new ArrayList();

			#region 首先检索出被分摊的节点
			// The flagged rows are collected first and split in a second loop.
			foreach (DataRow prjRow in projectTree.Rows)
			{
				if (projectTree.GetAmortized(prjRow))
					amortizedRows.Add(prjRow);
			}

			foreach (DataRow dataRow in amortizedRows)
			{
				// 金额 is cast directly, so a DBNull amount throws, and the exception is caught by
				// ComputeProjectTree.
				double itemMoney = (double)dataRow["金额"];
				DataRow[] drsAmortize = dtAmortize.Select("源序号=" + dataRow["序号"]);

				if (projectTree.GetAmortizedMode(dataRow) == ProjectTreeTable.AMORTIZE_MODE_SUM)
				{
					double sumMoney = GetSumMoney(projectTree, drsAmortize);
					// When the targets total 0, that source's 摊销值 cells are left as they were,
					// which avoids a division by zero.
					if (sumMoney != 0.0)
					{
						foreach (DataRow drAmortize in drsAmortize)
						{
							int targetId = (int)drAmortize["目标序号"];
							double targetMoney = GetItemMoney(targetId, projectTree);
							drAmortize["摊销值"] = itemMoney * targetMoney / sumMoney;
						}
					}
				}
				else
				{
					double sumQuantity = GetSumQuantity(projectTree, drsAmortize);
					if (sumQuantity != 0.0)
					{
						foreach (DataRow drAmortize in drsAmortize)
						{
							int targetId = (int)drAmortize["目标序号"];
							double targetQuantity = GetItemQuantity(targetId, projectTree);
							drAmortize["摊销值"] = itemMoney * targetQuantity / sumQuantity;
						}
					}
				}
			}
			#endregion

			#region 收集摊销值到被分摊的节点
			// Every 摊销表 row adds its 摊销值 to the tree row named by 目标序号. Targets not found in the
			// tree are skipped, and a DBNull 摊销值 throws on the cast.
			foreach (DataRow dataRow in dtAmortize.Rows)
			{
				DataRow drTree;
				drTree = projectTree.Rows.Find(dataRow["目标序号"]);

				if (drTree != null)
				{
					drTree["金额"] = (double)drTree["金额"] + (double)dataRow["摊销值"];
				}

			}
			#endregion	//收集摊销值到被分摊的节点

			// Commits the tree edits, so the changed rows return to the Unchanged state.
			projectTree.AcceptChanges();

		}

		/// <summary>
		/// Total of the target rows' 金额 in the tree; DBNull amounts are skipped. Together with
		/// GetItemMoney it forms the ratio target ÷ total used for sum-mode shares.
		/// </summary>
		private double GetSumMoney(System.Data.DataTable treeTable, System.Data.DataRow[] amortizedRows)
		{
			double sumMoney = 0.0;
			foreach (System.Data.DataRow drAmortize in amortizedRows)
			{
				DataRow dr = treeTable.Rows.Find(drAmortize["目标序号"]);
				object money = dr["金额"];

				if (money != System.DBNull.Value)
				{
					sumMoney += (double)money;
				}
			}

			return sumMoney;
		}

		/// <summary>
		/// Returns 0 when the id is not in the tree; a DBNull 金额 on a found row throws on the cast.
		/// </summary>
		private double GetItemMoney(int ID, ProjectTreeTable treeTable)
		{
			double money = 0.0;
			DataRow dr = treeTable.Rows.Find(ID);
			if (dr != null)
			{
				money = (double)dr["金额"];
			}

			return money;
		}

		/// <summary>
		/// Total of 数量1 over the target rows, skipping DBNull. The per-target value that divides it
		/// comes from GetItemQuantity.
		/// </summary>
		private double GetSumQuantity(DataTable treeTable, System.Data.DataRow[] amortizedRows)
		{
			double sumQuantity = 0.0;
			foreach (DataRow drAmortize in amortizedRows)
			{
				DataRow dr = treeTable.Rows.Find(drAmortize["目标序号"]);
				object quantity = dr["数量1"];

				if (quantity != System.DBNull.Value)
				{
					sumQuantity += (double)quantity;
				}
			}

			return sumQuantity;
		}

		/// <summary>
		/// Returns 0 for an id not in the tree; otherwise the value comes from
		/// ProjectTreeTable.GetQuantity1.
		/// </summary>
		private double GetItemQuantity(int ID, ProjectTreeTable treeTable)
		{
			double quantity = 0.0;
			DataRow dr = treeTable.Rows.Find(ID);
			if (dr != null)
			{
				quantity = treeTable.GetQuantity1(ID);
			}

			return quantity;
		}


		/// <summary>
		/// 计算工程树节点的各项费用，主要是直接统计定额计算表和数量计算表的费用项，并加上计划利润和 施工技术装备费。
		/// 工程树节点表是只具备树型层次的表，这张表中与效用有关的字段从数量计算表和定额计算表统计得到。
		/// </summary>
		/// <returns>计算是否成功</returns>
		private bool ComputeProjectTree()
		{
			try
			{
				// Reset so each pass accumulates the temporary-land fee afresh.
				_specificTempFee = 0.0;
				ProjectTreeTable dtItem = Project.Tables["工程树"] as ProjectTreeTable;
				foreach (DataRow drItem in dtItem.Rows)
				{
					int itemID = Convert.ToInt32(drItem["序号"]);
					// 只有叶子节点才需要统计
					DataRow[] drs1 = dtItem.Select("父序号=" + itemID);
					// The leaf test runs one Select per tree row, so the work grows with the
					// square of the node count.
					if (drs1.Length == 0)
					{
						double sum = 0.0, work = 0.0, profit = 0.0, tax = 0.0;
						ComputeProjectItemFee(itemID, ref sum, ref work, ref profit, ref tax);
						// A missing 调价系数 counts as 1 and is written back as 1.0. Amount = sum ×
						// coefficient × CalculateSeed; for example, 1000 × 1.05 × 1 = 1050. Tax,
						// profit and equipment fee are stored unscaled.
						double seed = 1.0;
						if (drItem["调价系数"] != System.DBNull.Value)
						{
							seed = (double)drItem["调价系数"];
						}
						else
						{
							drItem["调价系数"] = 1.0;
						}

						drItem["金额"] = sum * seed * base.CalculateSeed;
						drItem["税金"] = tax;
						drItem["计划利润"] = profit;
						drItem["施工技术装备费"] = work;

						if (dtItem.GetSpecificTempFee(drItem))
						{
							// The scaled amount is what accumulates here.
							_specificTempFee += (double)drItem["金额"];
						}
					}
				}

				// 计算摊销费
				CalculateAmortizeFee();

				// 递归父结点求和
				CalculateProjectTree();
			}
			catch (System.Exception ex)
			{
				string msg = "统计工程树节点金额时发生错误,错误信息：";
				TracerLog.WriteError(msg + ex.Message);
				return false;
			}
			return true;
		}

		/// <summary>
		/// 填充变量表的第一部分合计
		/// </summary>
		/// <returns>计算是否成功</returns>
		private bool FillVariableTable()
		{
			// Sums eight fee columns over ration and quantity rows whose top ancestor is GUID0 and
			// writes them to fixed rows of ValueTable, column 1. It then adds a management fee and
			// a price-increase fee in rows 10 and 11. A missing row in ValueTable raises an
			// exception, which is logged, and the method returns false.
			if (Project == null)
				return false;

			XmlFileManager xmlFile = new XmlFileManager();

			try
			{
				XmlFile dataFile = null;

				DataTable tableValue = Project.Tables["ValueTable"];

				// 读取工程树，统计变量所需要的数值
				DataTable dtRatio = Project.Tables["定额计算表"];
				DataTable dtQuantity = Project.Tables["数量计算表"];
				double direct = 0, ration = 0, manage = 0;
				double supply = 0, plan = 0, tax = 0;
				double ration_fee = 0, construction_fee = 0;

				foreach (DataRow dataRow in dtRatio.Rows)
				{
					// GetTopParentGuid walks up one level per call and scans every tree row at
					// each level.
					int itemID = (int)dataRow["树节点序号"];
					// 第一部分变量的统计
					if (GetTopParentGuid(itemID) == GUID0)
					{
						direct += ConvertDoubleType(dataRow["直接工程费"]);
						ration += ConvertDoubleType(dataRow["定额直接工程费"]);
						manage += ConvertDoubleType(dataRow["间接费"]);
						supply += ConvertDoubleType(dataRow["施工技术装备费"]);
						plan += ConvertDoubleType(dataRow["计划利润"]);
						tax += ConvertDoubleType(dataRow["税金"]);
						ration_fee += ConvertDoubleType(dataRow["定额建安工程费"]);
						construction_fee += ConvertDoubleType(dataRow["建安工程费"]);
					}
				}

				foreach (DataRow dataRow in dtQuantity.Rows)
				{
					int itemID = (int)dataRow["树节点序号"];
					// 第一部分变量的统计
					if (GetTopParentGuid(itemID) == GUID0)
					{
						// Quantity rows feed 直接工程费 into both direct totals and 金额 into both
						// construction totals.
						direct += ConvertDoubleType(dataRow["直接工程费"]);
						ration += ConvertDoubleType(dataRow["直接工程费"]);
						manage += ConvertDoubleType(dataRow["间接费"]);
						supply += ConvertDoubleType(dataRow["施工技术装备费"]);
						plan += ConvertDoubleType(dataRow["计划利润"]);
						tax += ConvertDoubleType(dataRow["税金"]);
						ration_fee += ConvertDoubleType(dataRow["金额"]);
						construction_fee += ConvertDoubleType(dataRow["金额"]);
					}
				}

				//直接工程费参考值
				//定额直接工程费参考值
				//间接费参考值
				//施工技术装备费参考值
				//计划利润参考值
				//税金参考值
				//定额建安工程费参考值
				//建安工程费参考值

				tableValue.Rows[0][1] = ration;
				// Rows 0 to 7 are fixed slots read by formulas; rows 8 and 9 are not written here.
				tableValue.Rows[1][1] = direct;
				tableValue.Rows[2][1] = manage;
				tableValue.Rows[3][1] = supply;
				tableValue.Rows[4][1] = plan;
				tableValue.Rows[5][1] = tax;
				tableValue.Rows[6][1] = ration_fee;
				tableValue.Rows[7][1] = construction_fee;

				#region 建管费计算
				// The project's settings are read from the first 工程属性 row.
				DataRow drProperty = Project.Tables["工程属性"].Rows[0];
				// 事先把费率表添加到变量表中
				string strFile = TracerConfiguration.AppRoot + @"\Templates\ConstructManagementRatio.xml";
				dataFile = xmlFile.Open(new FileConstructManagementRatio(), strFile);
				TableConstructManagementRatio cmr = dataFile.Tables["建设单位管理费费率表"] as TableConstructManagementRatio;
				string ruleName = drProperty["建管费累进办法"].ToString();
				tableValue.Rows[10][1] = cmr.GetConstructManagementFee(ruleName, ration_fee);
				#endregion	//建管费的计算

				#region 计算造价增加费
				// Price-increase factor = (1 + rate)^year, with rate used as a fraction. For
				// example, rate 0.05 over 2 years gives 1.1025, so the fee is construction_fee ×
				// 0.1025. A DBNull, zero or negative year leaves the factor at 1 and the fee at 0.
				int year = 0;
				if (drProperty["上涨计费年限"] != System.DBNull.Value)
				{
					year = (int)drProperty["上涨计费年限"];
				}

				double rate = 0.0;
				if (drProperty["年造价上涨率"] != System.DBNull.Value)
				{
					rate = (double)drProperty["年造价上涨率"];
				}

				double ratio = 1;
				for (int i = 0; i < year; i++)
				{
					ratio *= 1 + rate;
				}

				tableValue.Rows[11][1] = construction_fee * (ratio - 1);
				#endregion	//计算造价增加费

				// Commits the variable values before formulas read them.
				tableValue.AcceptChanges();
			}
			catch (Exception ex)
			{
				string message = "计算第一部分变量表时发生错误,错误信息：";
				TracerLog.WriteError(message + ex.Message);
				return false;
			}
			return true;
		}

		/// <summary>
		/// 获取最顶层的父结点GUID，函数递归调用，把GUID从子结点向上找，一直找到根结点，
		/// 所以在传入的参数必须是一个正在处理的叶子结点。这个方法用于生成第一个变量表
		/// </summary>
		/// <param name="itemId">当前结点的id</param>
		/// <returns>当前结点的最顶层父结点的GUID</returns>
		private string GetTopParentGuid(int itemId)
		{
			// Returns "" when the project is missing or the id is not found. A row whose 父序号 is 0
			// is a root, and its 标识号 is returned.
			if (Project == null)
				return "";

			DataTable dt;
			dt = Project.Tables["工程树"];
			string guid = "";
			foreach (DataRow dataRow in dt.Rows)
			{
				if (dataRow["序号"].ToString() == itemId.ToString())
				{
					// A DBNull 父序号 throws here, and the exception surfaces through
					// FillVariableTable's catch.
					int parentId = (int)dataRow["父序号"];
					if (parentId == 0)
					{
						guid = dataRow["标识号"].ToString();
						break;
					}
					else
					{
						guid = GetTopParentGuid(parentId);
						break;
					}
				}
			}

			return guid;
		}

		/// <summary>
		/// 获取当前项的GUID，该方法用于街区第二部分以后各项的变量
		/// </summary>
		/// <param name="itemId">当前项工程树结点的id</param>
		/// <returns>返回GUID</returns>
		private string GetItemGuid(int itemId)
		{
			// Returns the node's own 标识号, or "" when the id is absent.
			if (Project == null)
				return "";

			DataTable dt;
			dt = Project.Tables["工程树"];
			string guid = "";
			foreach (DataRow dataRow in dt.Rows)
			{
				if (dataRow["序号"].ToString() == itemId.ToString())
				{
					guid = dataRow["标识号"].ToString();
					break;
				}
			}

			return guid;
		}

		/// <summary>
		/// 依次添加当前项各个统计表的费用
		/// </summary>
		/// <param name="itemId">当前项的工程树id</param>
		/// <param name="sum">工程费</param>
		/// <param name="work">施工技术装备费</param>
		/// <param name="profit">计划利润</param>
		/// <param name="tax">税金</param>
		private void ComputeProjectItemFee(int itemId, ref double sum, ref double work, ref double profit, ref double tax)
		{
			// All four outputs are zeroed first. If an exception occurs, it is logged and not
			// rethrown, so the caller goes on with whatever was summed before the failure.
			DataTable dtRatio = Project.Tables["定额计算表"];
			DataTable dtQuantity = Project.Tables["数量计算表"];
			DataTable dtFormula = Project.Tables["公式计算表"];
			sum = 0.0;
			work = 0.0;
			profit = 0.0;
			tax = 0.0;

			try
			{
				//---------- 定额计算表相关费用 ----------
				string filter = "树节点序号=" + itemId;
				string field;
				field = "Sum(建安工程费)";
				// The sum comes from ration 建安工程费, quantity 金额 and formula 金额. Profit, tax and
				// equipment fee come from ration and quantity rows only.
				sum = ConvertDoubleType(dtRatio.Compute(field, filter));

				field = "Sum(计划利润)";
				profit = ConvertDoubleType(dtRatio.Compute(field, filter));

				field = "Sum(税金)";
				tax = ConvertDoubleType(dtRatio.Compute(field, filter));

				field = "Sum(施工技术装备费)";
				work = ConvertDoubleType(dtRatio.Compute(field, filter));

				//---------- 数量计算表相关费用 ----------
				filter = "树节点序号=" + itemId;
				field = "Sum(金额)";
				sum += ConvertDoubleType(dtQuantity.Compute(field, filter));

				field = "Sum(计划利润)";
				profit += ConvertDoubleType(dtQuantity.Compute(field, filter));

				field = "Sum(税金)";
				tax += ConvertDoubleType(dtQuantity.Compute(field, filter));

				field = "Sum(施工技术装备费)";
				work += ConvertDoubleType(dtQuantity.Compute(field, filter));

				//---------- 公式计算表相关费用 ----------
				filter = "树节点序号=" + itemId;
				field = "Sum(金额)";
				sum += ConvertDoubleType(dtFormula.Compute(field, filter));
			}
			catch (System.Exception ex)
			{
				String msg = "获取指定分项工程的费用发生错误,错误信息：";
				TracerLog.WriteError(msg + ex.Message);
			}
		}

		/// <summary>
		/// 根据指定的序号得到指定的结点所在的段落序号
		/// </summary>
		/// <param name="itemId">当前项工程树id</param>
		/// <returns>返回指定的结点所在的段落序号</returns>
		private int GetTopParentSortId(int itemId)
		{
			if (Project == null)
				return -1;
			DataTable dt;
			dt = Project.Tables["工程树"];

			int sortId = -1;
			foreach (DataRow dataRow in dt.Rows)
			{
				int parentId = (int)dataRow["父序号"];
				if (parentId == 0)
				{
					sortId = GetSortId(itemId);
					break;
				}
				else
				{
					sortId = GetTopParentSortId(parentId);
					break;
				}
			}

			return sortId;
		}

		/// <summary>
		/// 得到指定结点的排序号
		/// </summary>
		/// <param name="itemId">当前项工程树id</param>
		/// <returns>返回指定结点的排序号</returns>
		private int GetSortId(int itemId)
		{
			// Returns the node's 排序号, or -1 when the project or the id is missing.
			if (Project == null)
				return -1;
			DataTable dt;
			dt = Project.Tables["工程树"];

			int sortID = -1;
			foreach (DataRow dataRow in dt.Rows)
			{
				if (dataRow["序号"].ToString() == itemId.ToString())
				{
					sortID = (int)dataRow["排序号"];
					break;
				}
			}

			return sortID;
		}

		/// <summary>
		/// 计算工程树，主要是统计叶子结点的各费用到根结点
		/// </summary>
		private void CalculateProjectTree()
		{
			// 重新统计特殊项目，有品他利润、税金、施工技术装备费.
			// 这是从下而上进行统计，不能务过族谱结点.
			CaculateSpecialTreeNodes();

			// The steps run in order: special fees, then non-leaf amounts, then the seven root
			// parts, then unit indicators, then proportions.
			ArrayList rootRow = new ArrayList();
			ProjectTreeTable dtItem = Project.Tables["工程树"] as ProjectTreeTable;

			// 统计根结点到各个节点
			foreach (DataRow drItem in dtItem.Rows)
			{
				string parentID = drItem["父序号"].ToString();
				int rootID = 0;
				// A row is a root when its 父序号 reads "0" as text.
				if (parentID == rootID.ToString())
				{
					rootRow.Add(drItem);
				}

				// 只有非叶子节点才需要统计
				DataRow[] drs1 = dtItem.Select("父序号=" + drItem["序号"]);
				if (drs1.Length > 0)
				{
					// A parent's amount is summed from its leaves, not from its children's stored
					// 金额, so the order of rows does not matter.
					drItem["金额"] = CalculateNodeValue((int)drItem["序号"], "金额");
				}
			}

			// 单独计算六个部分
			double[] money = new double[7];
			string[] guid = new string[7];
			guid[0] = GUID0;
			guid[1] = GUID8;
			guid[2] = GUID9;
			guid[3] = GUID10;
			guid[4] = GUID11;
			guid[5] = GUID12;
			guid[6] = GUID13;

			foreach (DataRow drItem in rootRow)
			{
				for (int i = 0; i < money.Length; i++)
				{
					if (guid[i] == drItem["标识号"].ToString())
						money[i] = (double)drItem["金额"];
				}
			}

			// 原标准规定,只显示2,3,5三个部分的数据
			money[1] = money[0];
			// 删除临时用地这个摊销项
			money[2] = _specificTempFee;
			// 1+2=3 删除临时用地项
			money[3] = money[1] - money[2];
			// 1-5相加
			money[6] = money[1] + money[4] + money[5];

			// The adjusted slots are written back to matching roots. For example, slot 0 = 5000,
			// temporary fee 300, slot 4 = 200 and slot 5 = 100 give slot 1 = 5000, slot 3 = 4700
			// and slot 6 = 5300.
			foreach (DataRow drItem in rootRow)
			{
				for (int i = 0; i < money.Length; i++)
				{
					if (guid[i] == drItem["标识号"].ToString())
						drItem["金额"] = money[i];
				}
			}

			// 计算单位指标和费用比例，单项指标和费用比例也同时计算出来
			foreach (DataRow drItem in Project.Tables["工程树"].Rows)
			{
				double quantity = 0.0;
				double quantity1 = 0.0;
				double quantity2 = 0.0;
				string expression = "";

				// 金额 is cast outside the try, so DBNull throws to ComputeProjectTree. The quantity
				// casts run in order, so a failure on 数量 leaves 数量1 and 数量2 at 0 as well.
				double money1 = (double)drItem["金额"];
				try
				{
					quantity = (double)drItem["数量"];
					quantity1 = (double)drItem["数量1"];
					quantity2 = (double)drItem["数量2"];
				}
				catch
				{ }

				// 如果数量1为0，则显示为0.00
				if (quantity1 != 0.0)
				{
					// For example, 金额 1000 and 数量1 400 give "2.50"; with 数量2 = 200 the text
					// becomes "2.50 / 5.00".
					double result = money1 / quantity1;
					expression = result.ToString("F2");
				}
				else
					expression = "0.00";

				// 如果数量2不为0，则进行计算，并且附加在表达式的后面，目前适用于隧道
				if (quantity2 != 0.0)
				{
					double result = money1 / quantity2;
					expression += " / " + result.ToString("F2");
				}

				drItem["技术经济指标显示"] = expression;

				// 统计整个项目的单位指标
				if (quantity != 0.0)
				{
					// The single-figure indicator divides by 数量, not by 数量1.
					drItem["技术经济指标"] = money1 / quantity;
				}
				else
				{
					drItem["技术经济指标"] = 0;
				}
			}

			// 各项费用比例
			if (money[6] != 0.0)
			{
				// Each node's share of slot 6. When slot 6 is 0, the loop is skipped and the
				// proportions keep their earlier values.
				foreach (DataRow drItem in Project.Tables["工程树"].Rows)
				{
					drItem["各项费用比例"] = (double)drItem["金额"] / money[6];
				}
			}
		}

		/// <summary>
		/// 计算某一条结点的费用
		/// </summary>
		/// <param name="id">结点的id</param>
		/// <param name="field">结点的字段.</param>
		/// <returns>返回该结点的费用</returns>
		private double CalculateNodeValue(int id, String field)
		{
			// Amortized leaves and ids not in the tree contribute 0, so a source's amount is
			// counted only through its targets' shares. A DBNull field on a counted leaf throws on
			// the cast.
			double ret = 0.0;

			ProjectTreeTable dt = Project.Tables["工程树"] as ProjectTreeTable;
			DataRow[] drs = dt.Select("父序号=" + id);
			//当前节点就是叶子节点
			if (drs.Length == 0)
			{
				DataRow dr = dt.Rows.Find(id);
				if (dr != null && dt.GetAmortized(dr) == false)
				{
					ret = (double)dr[field];
				}
			}
			else
			{
				for (int i = 0; i < drs.Length; i++)
				{
					//递归调用
					ret += CalculateNodeValue((int)drs[i]["序号"], field);
				}
			}

			return ret;
		}

		/// <summary>
		/// 单独计算特殊的结点，如的利润、税金和施工技术指标，这些结点是根据
		/// 需要，从底层一个个往上计算.
		/// </summary>
		private void CaculateSpecialTreeNodes()
		{
			// Profit, tax and equipment fee are recomputed for every node. A leaf keeps its own
			// values, or gets 0 if amortized, and a parent gets its leaves' sum. Each node
			// recurses to its leaves separately.
			DataTable dt = Project.Tables["工程树"];
			ResetDefaultValue(dt);

			foreach (DataRow dataRow in dt.Rows)
			{
				int itemID = (int)dataRow["序号"];
				dataRow["计划利润"] = CalculateNodeValue(itemID, "计划利润");
				dataRow["税金"] = CalculateNodeValue(itemID, "税金");
				dataRow["施工技术装备费"] = CalculateNodeValue(itemID, "施工技术装备费");
			}
		}

		public override bool Calculate()
		{
			// Events stay off for the whole run and come back on in finally. An early false return
			// leaves the tables partly updated and skips AcceptChanges.
			Project.SwitchEvents(false);
			try
			{

			// 计算工程树结点的工程量
			CalculateProjectTreeQuantity(Project.Tables["工程树"]);

			// 读取变量表
			// 有的公式计算表引用了变量，所以在这里提前填充变量表.但在变量表中填充各项数值必须在计算所有表的费用之后.
			if ((LoadVariableTable()) == false)
				return false;

			// 根据计算前的费率计算模式重新读取费率表
			RefreshRatios();

			// 计算定额计算表
			if ((ComputeRationTable()) == false)
				return false;

			// 计算数量计算表
			if ((ComputeQuantityTable()) == false)
				return false;

			// 填充变量表的各项数值
			if ((FillVariableTable()) == false)
				return false;

			// 计算公式计算表
			if ((ComputeFormulaTable()) == false)
				return false;

			// 计算工程树
			if ((ComputeProjectTree()) == false)
				return false;

			// 重新计算公式计算表，因为要引用到定额和数量的费用,计算工程树也主要是要引用到公式表的金额
			if ((ComputeFormulaTable()) == false)
				return false;
			// 如果要引用工程树的费用，再重新计算工程树一次
			if ((ComputeProjectTree()) == false)
				return false;

			// Changes are committed only when every step succeeded.
			Project.AcceptChanges();

			return true;
			}
			finally
			{
				// Events are switched back on whether or not a step fails.
				Project.SwitchEvents(true);
			}
		}

		/// <summary>
		/// 资源数量分析调价计算
		/// </summary>
		/// <param name="entryIDs">需要进行分析的条目ID数组</param>
		/// <param name="resources">资源数量统计表返回值</param>
		/// <param name="fees">各种费用统计</param>
		/// <param name="reCompute">是否该方法强制计算</param>
		public override void AnalyseSubentry(int[] entryIDs, out ResourceAnalyseTable resources, out NameValueCollection fees, bool reCompute)
		{
			// The result of Calculate is not checked, so analysis goes on even if the
			// recalculation stopped early.
			if (reCompute)
			{
				Calculate();
			}

			// 初始化返回值，资源数量分析表
			resources = new ResourceAnalyseTable();

			ProjectManager pm = new ProjectManager();

			//统计特定科目的资料使用数量
			double sumRati = 0.0, sumQuan = 0.0, sumDir = 0.0, sumItm = 0.0, sumSit = 0.0;
			double sumPer = 0.0, sumMatl = 0.0, sumMach = 0.0, sumWork = 0.0, sumFee = 0.0;
			double sumRatiFee = 0, sumPlan = 0, sumTax = 0, sumSupply = 0;
			double sumAmortizeFee = 0;

			foreach (int entryID in entryIDs)
			{
				// The tables are fetched again for each entry. The ration, quantity and formula
				// tables are checked for null; 摊销表 is used without a check.
				RationComputeTable dtRati = Project.Tables["定额计算表"] as RationComputeTable;
				QuantityComputeTable dtQuan = Project.Tables["数量计算表"] as QuantityComputeTable;
				FormulaComputeTable dtForm = Project.Tables["公式计算表"] as FormulaComputeTable;
				AmortizeTable amortize = Project.Tables["摊销表"] as AmortizeTable;

				if (dtRati != null)
				{
					DataRow[] drsRation = dtRati.Select("树节点序号=" + entryID);

					foreach (DataRow drRati in drsRation)
					{
						int rationID = Convert.ToInt32(drRati["定额序号"].ToString());
						double scale = ConvertDoubleType(drRati["工程量"]);
						// Each resource quantity is the per-unit amount times the row's 工程量,
						// merged into the result by resource 序号. For example, 0.3 per unit × 50 =
						// 15, added to any earlier total for that resource.
						Ration ration = pm.ReadRation(Project, rationID);
						DataTable dtResource = ration != null ? ration.Tables["定额资源"] : null;

						if (ration != null && dtResource != null)
						{
							DataTable dtRatRes = ration.Tables["资源"];
							foreach (DataRow drRes in dtRatRes.Rows)
							{
								int resID = Convert.ToInt32(drRes["序号"].ToString());
								double num = 0.0;
								// Only the first 定额资源 match is used. With no match the quantity is
								// 0, yet a new resource row is still created.
								DataRow[] drNum = dtResource.Select("资源序号=" + resID);

								if (drNum.Length > 0)
								{
									num = ConvertDoubleType(drNum[0]["资源数量"]);
								}
								string resCode = drRes["资源代号"].ToString();
								// Code 999 is the ration's base-price row (定额基价), no resource;
								// it is left out of the quantity analysis.
								if (resCode != "999")
								{
									DataRow drRes2 = resources.Rows.Find(resID);
									if (drRes2 == null)
									{
										DataRow drNew = resources.NewRow();
										drNew["序号"] = resID;
										drNew["名称"] = drRes["名称"];
										drNew["资源代号"] = drRes["资源代号"];
										drNew["单位"] = drRes["单位"];
										drNew["定额单价"] = drRes["定额单价"];
										drNew["预算单价"] = drRes["预算单价"];
										drNew["数量"] = num * scale;
										resources.Rows.Add(drNew);
									}
									else
									{
										drRes2["数量"] = ConvertDoubleType(drRes2["数量"]) + (num * scale);
									}
								}
							}
						}
					}

					// The sums accumulate per entry, so an id repeated in entryIDs is counted
					// twice.
					string filterRati = "树节点序号=" + entryID;
					string fieldRati;
					fieldRati = "Sum(定额基价)";
					sumRati += ConvertDoubleType(dtRati.Compute(fieldRati, filterRati));

					fieldRati = "Sum(直接费)";
					sumQuan += ConvertDoubleType(dtRati.Compute(fieldRati, filterRati));

					fieldRati = "Sum(其他直接费)";
					sumDir += ConvertDoubleType(dtRati.Compute(fieldRati, filterRati));

					fieldRati = "Sum(现场经费)";
					sumItm += ConvertDoubleType(dtRati.Compute(fieldRati, filterRati));

					fieldRati = "Sum(间接费)";
					sumSit += ConvertDoubleType(dtRati.Compute(fieldRati, filterRati));

					fieldRati = "Sum(人工费)";
					sumPer += ConvertDoubleType(dtRati.Compute(fieldRati, filterRati));

					fieldRati = "Sum(材料费)";
					sumMatl += ConvertDoubleType(dtRati.Compute(fieldRati, filterRati));

					fieldRati = "Sum(机械使用费)";
					sumMach += ConvertDoubleType(dtRati.Compute(fieldRati, filterRati));

					fieldRati = "Sum(直接工程费)";
					sumWork += ConvertDoubleType(dtRati.Compute(fieldRati, filterRati));

					fieldRati = "Sum(定额直接工程费)";
					sumRatiFee += ConvertDoubleType(dtRati.Compute(fieldRati, filterRati));

					fieldRati = "Sum(税金)";
					sumTax += ConvertDoubleType(dtRati.Compute(fieldRati, filterRati));

					fieldRati = "Sum(计划利润)";
					sumPlan += ConvertDoubleType(dtRati.Compute(fieldRati, filterRati));

					fieldRati = "Sum(施工技术装备费)";
					sumSupply += ConvertDoubleType(dtRati.Compute(fieldRati, filterRati));
				}

				if (dtQuan != null)
				{
					string filterRati = "树节点序号=" + entryID;
					string fieldRati;
					fieldRati = "Sum(直接费)";
					// Quantity rows feed 直接费 into both the base-price and direct-fee totals, and
					// 直接工程费 into both work totals. They add nothing to labour, material or machine
					// totals.
					sumRati += ConvertDoubleType(dtQuan.Compute(fieldRati, filterRati));

					fieldRati = "Sum(直接费)";
					sumQuan += ConvertDoubleType(dtQuan.Compute(fieldRati, filterRati));

					fieldRati = "Sum(其他直接费)";
					sumDir += ConvertDoubleType(dtQuan.Compute(fieldRati, filterRati));

					fieldRati = "Sum(现场经费)";
					sumItm += ConvertDoubleType(dtQuan.Compute(fieldRati, filterRati));

					fieldRati = "Sum(间接费)";
					sumSit += ConvertDoubleType(dtQuan.Compute(fieldRati, filterRati));

					fieldRati = "Sum(直接工程费)";
					sumWork += ConvertDoubleType(dtQuan.Compute(fieldRati, filterRati));

					fieldRati = "Sum(直接工程费)";
					sumRatiFee += ConvertDoubleType(dtQuan.Compute(fieldRati, filterRati));

					fieldRati = "Sum(税金)";
					sumTax += ConvertDoubleType(dtQuan.Compute(fieldRati, filterRati));

					fieldRati = "Sum(计划利润)";
					sumPlan += ConvertDoubleType(dtQuan.Compute(fieldRati, filterRati));

					fieldRati = "Sum(施工技术装备费)";
					sumSupply += ConvertDoubleType(dtQuan.Compute(fieldRati, filterRati));
				}

				if (dtForm != null)
				{
					string filterRati = "树节点序号=" + entryID;
					string fieldRati;
					fieldRati = "Sum(金额)";
					// The formula amount is added to four totals: base price, direct fee, direct
					// engineering fee and rated direct engineering fee.
					double sumFor = ConvertDoubleType(dtForm.Compute(fieldRati, filterRati));
					sumRati += sumFor;
					sumQuan += sumFor;
					sumWork += sumFor;
					sumRatiFee += sumFor;
				}

				// Amortization fees are read per entry from 摊销表 through GetItemAmortizeFee.
				sumAmortizeFee += amortize.GetItemAmortizeFee(entryID);
			}

			// Total = direct engineering + indirect + tax + profit + equipment + amortization; for
			// example, 1000 + 80 + 40 + 70 + 20 + 30 = 1240.
			double totalFee = sumWork + sumSit + sumTax + sumPlan + sumSupply + sumAmortizeFee;

			// 输出费用统计的内容
			fees = new NameValueCollection();
			// Values are stored as text using double.ToString with the current culture's format.
			fees.Add("定额基价", sumRati.ToString());
			fees.Add("直接费", sumQuan.ToString());
			fees.Add("其他直接费", sumDir.ToString());
			fees.Add("现场经费", sumItm.ToString());
			fees.Add("间接费", sumSit.ToString());
			fees.Add("人工费", sumPer.ToString());
			fees.Add("材料费", sumMatl.ToString());
			fees.Add("机械费", sumMach.ToString());
			fees.Add("直接工程费", sumWork.ToString());
			fees.Add("定额直接工程费", sumRatiFee.ToString());
			fees.Add("计划利润", sumPlan.ToString());
			fees.Add("税金", sumTax.ToString());
			fees.Add("施工技术装备费", sumSupply.ToString());
			fees.Add("摊销费", sumAmortizeFee.ToString());
			fees.Add("支付项总金额", totalFee.ToString());

			return;
		}
	}
}
