/*
 * Recomputes every price in a PriceFile data set and collects the results into its 价格汇总表 table.
 * RefreshPrices switches the file's events off and replaces DBNull numeric and boolean cells with
 * column defaults. It then computes material prices from the quarry and freight ration tables, and
 * fills each machine row with assistant resource prices and the 不变费用系数 factor. Finally it copies
 * each computed row's 定额单价 and 预算单价 onto the summary row with the same 序号. ConvertDoubleType reads
 * DBNull as zero throughout, and the Check methods count rows whose 预算单价 is still zero.
 */
using System;
using System.Data;
using CyvaNo.SystemTracer;
using CyvaNo.RoadBudgetApp;
using RoadBudget.BusinessObjects;
using RoadBudget.DataAccess;

namespace RoadBudget.BusinessServices{
	public class PriceFileComputeEngine{
		public PriceFileComputeEngine(){			
		}

        /// <summary>
        /// Writes both prices onto the first row of resources whose 序号 equals id. A null table or
        /// an id with no matching row leaves the table unchanged, and only the first row is updated
        /// if several share the id.
        /// </summary>
        protected void SetPrice(int id, double rationPrice, double budgetPrice, DataTable resources) {            
            if (resources == null)
                return;

			DataRow[] rows = resources.Select("序号=" + id);
			if (rows.Length == 0) 
				return;
            
            rows[0]["定额单价"] = rationPrice;
            rows[0]["预算单价"] = budgetPrice;
        }		

        /// <summary>
        /// Scans the rows in order and stops at the first exact, case-sensitive match on both 名称
        /// and 单位. The out values stay 0 whenever false is returned, including when a missing
        /// column or a non-numeric cell throws and the error is logged.
        /// </summary>
        public bool GetPrice(string name, string unit, DataTable prices, out double rationPrice, out double budgetPrice)
        {
			rationPrice = 0;
            budgetPrice = 0;
			if (prices == null || prices.Rows.Count == 0)
				return false;

			if (name == null || unit == null)
				return false;

			try
			{
				foreach (DataRow row in prices.Rows)
				{
					if (name == row["名称"].ToString() && unit == row["单位"].ToString())
					{
						rationPrice = ConvertDoubleType(row["定额单价"]);
						budgetPrice = ConvertDoubleType(row["预算单价"]);
						return true;
					}
				}
			}
			catch(Exception ex)
			{
				TracerLog.WriteError("获取指定资源单价时发生错误,错误信息：" + ex.Message);
			}

			return false;
        }

        /// <summary>
        /// For double, int, short, long and bool columns only, DBNull cells are replaced with the
        /// column's DefaultValue. Expression columns are skipped because their computed values are
        /// read-only. If an exception stops the loop partway, cells already filled stay filled.
        /// </summary>
        public void ResetDefaultValue(DataTable table)
        {
            if (table == null)
                return;

            try
            {                
                int count = table.Columns.Count;
                foreach (DataRow row in table.Rows)
                {
                    for (int col = 0; col < count; col++)
                    {
                        if (table.Columns[col].DataType == typeof(System.Double) ||
                            table.Columns[col].DataType == typeof(int) ||
                            table.Columns[col].DataType == typeof(System.Int16) ||
                            table.Columns[col].DataType == typeof(System.Int64) ||
                            table.Columns[col].DataType == typeof(System.Boolean))
                        {
                            if (row[col] == DBNull.Value && table.Columns[col].Expression == string.Empty)
                                row[col] = table.Columns[col].DefaultValue;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                TracerLog.WriteError("将DBNull设置为默认值时发生错误,错误信息：" + e.Message);
            }
        }

        public bool RefreshPrices(PriceFile price)
        {
            if (price == null)
                return false;

            // Events stay off while the cells below are rewritten, and they are switched back on
            // both at the end of the try block and in the catch.
            IEventSwitch priceEvent = (IEventSwitch)price;
            priceEvent.SwitchEvents(false);

            DataTable human = price.Tables["人工价格计算表"];
            DataTable material = price.Tables["材料价格计算表"];
            DataTable machine = price.Tables["机械价格计算表"];
            DataTable resources = price.Tables["价格汇总表"];
            
            if (human == null || material == null || machine == null || resources == null)
                return false;

            try
            {
				ResetDefaultValue(human);
				ResetDefaultValue(material);
				ResetDefaultValue(machine);
				ResetDefaultValue(resources);

                // The as casts give null for a table of another type. ComputeMaterialPrices then
                // returns early, while a null machine table throws inside ComputeMachinePrices,
                // lands in the catch, and makes this method return false.
                ComputeHumanPrices(human as HumanPriceComputeTable);
                ComputeMaterialPrices(price, material as MaterialPriceComputeTable);                

				// Only the first row of 价格属性 is read, and the factor stays 1 when that table has
				// no rows.
				DataTable factorTable = price.Tables["价格属性"];
				double factor = 1;
				if (factorTable.Rows.Count > 0)
					factor = ConvertDoubleType(factorTable.Rows[0]["不变费用系数"]);

                ResourceTable assistant = price.Tables["资源"] as ResourceTable;                
                ComputeMachinePrices(assistant, machine as MachinePriceComputeTable, factor);                
				
                // The three copy loops run human, material, then machine. If two tables share a
                // 序号, the later loop's prices win in 价格汇总表.
                foreach (DataRow row in human.Rows)
                {
                    int id = Convert.ToInt32(row["序号"]);
                    double rationPrice = Convert.ToDouble(row["定额单价"]);
                    double budgetPrice = Convert.ToDouble(row["预算单价"]);
                    SetPrice(id, rationPrice, budgetPrice, resources);
                }

                foreach (DataRow row in material.Rows)
                {
                    int id = Convert.ToInt32(row["序号"]);
                    double rationPrice = Convert.ToDouble(row["定额单价"]);
                    double budgetPrice = Convert.ToDouble(row["预算单价"]);                    
                    SetPrice(id, rationPrice, budgetPrice, resources);
                }

                foreach (DataRow row in machine.Rows)
                {
                    int id = Convert.ToInt32(row["序号"]);
                    double rationPrice = Convert.ToDouble(row["定额单价"]);
                    double budgetPrice = Convert.ToDouble(row["预算单价"]);
                    SetPrice(id, rationPrice, budgetPrice, resources);
                }
				
				// AcceptChanges marks every row as unchanged, so the recomputed values do not show
				// up as pending edits once events are back on.
				price.AcceptChanges();
				priceEvent.SwitchEvents(true);
            }
            catch (Exception e)
            {
                priceEvent.SwitchEvents(true);
				TracerLog.WriteError("重新计算价格文件的所有价格时发生错误,错误信息：" + e.Message);
                return false;                
            }

            return true;
        }

        protected void ComputeHumanPrices(HumanPriceComputeTable human)        	
        {            
        }

        /// <summary>
        /// Quarry prices must run before freights, since both feed 原价 and 运杂费 in 材料价格计算表 ahead of
        /// the 计算单价 copy below. A zero or DBNull 计算单价 leaves the existing 预算单价 as it is.
        /// </summary>
        protected void ComputeMaterialPrices(PriceFile price, MaterialPriceComputeTable material)
        {
            if (material == null || price == null)
                return;

			//料场价格和运输价格由单独的方法计算
			ComputeMaterialStopePrices(price);
			ComputeMaterialFreights(price);		
		
			foreach (DataRow row in material.Rows)
                if (ConvertDoubleType(row["计算单价"]) != 0)
                    row["预算单价"] = row["计算单价"];
        }

        /// <summary>
        /// Each of the eight helper prices is looked up once by exact name and unit, and a missing
        /// resource gives 0. Every machine row then gets the same prices and ratio, and its 预算单价 is
        /// replaced by 计算单价 only when the latter is nonzero.
        /// </summary>
        protected void ComputeMachinePrices(ResourceTable assistant, MachinePriceComputeTable machine, double ratio)
        {         		
            double worker = GetAssistantPrice("机械工", "工日", assistant);//机械工
            double heavyOil = GetAssistantPrice("重油", "kg", assistant);//重油
            double gasoline = GetAssistantPrice("汽油", "kg", assistant);//汽油
            double dieselOil = GetAssistantPrice("柴油", "kg", assistant);//柴油
            double coal = GetAssistantPrice("煤", "t", assistant);//煤
            double power = GetAssistantPrice("电", "kW·h", assistant);//电
            double water = GetAssistantPrice("水", "m3", assistant);//水
            double firewood = GetAssistantPrice("木柴", "kg", assistant);//木柴

            foreach (DataRow row in machine.Rows)
            {
                row["机械工单价"] = worker;
                row["重油单价"] = heavyOil;
                row["汽油单价"] = gasoline;
                row["柴油单价"] =  dieselOil;
                row["煤单价"] =  coal;
                row["电单价"] =  power;
                row["水单价"] = water;
                row["木柴单价"] = firewood;
                row["不变费用系数"] = ratio;

                if (ConvertDoubleType(row["计算单价"]) != 0)
                    row["预算单价"] = row["计算单价"];                
            }
        }

		/// <summary>
		/// For each ration row, the ration with that 序号 has its budget fees scaled by 工程量. If the
		/// ration is missing or Calculate fails, the old fee cells are kept. Worked example for 金额:
		/// 直接费 100, 人工费 40 at 5%, 定额直接费 80 at 10% gives 100 + 2 + 8 = 110.
		/// </summary>
		private void ComputeMaterialStopePrices(PriceFile price)		
		{
			if (price == null) 
				return;
			
			try
			{
				PriceManager manager = new PriceManager();
				DataTable table = price.Tables["料场价格定额计算表"];
				ResetDefaultValue(table);				
				foreach (DataRow row in table.Rows)
				{
					int id = Convert.ToInt32( row["序号"]);
					double factor = ConvertDoubleType(row["工程量"]);
					Ration ration = manager.ReadRation(price, id);
					if (ration != null && ration.Calculate())
					{
						row["人工费"] = ration.BudgetHumanFee * factor;
						row["材料费"] = ration.BudgetMaterialFee * factor;
						row["机械使用费"] = ration.BudgetMachineFee * factor;
						row["定额直接费"] = ration.RationHumanFee * factor + ration.RationMaterialFee *factor + ration.RationMachineFee * factor;
					}
					row["金额"] = ConvertDoubleType(row["直接费"]) + ConvertDoubleType(row["人工费"]) * ConvertDoubleType(row["辅助生产间接费费率(%)"])/100.0
						+ ConvertDoubleType(row["定额直接费"]) * ConvertDoubleType(row["高原增加费费率(%)"])/100.0;
				}

				// 供应价格 becomes the sum of 金额 over ration rows whose 计算表序号 matches this row's 序号.
				// Rows with no match keep their existing 供应价格.
				DataTable originalTable = price.Tables["材料原价计算表"];
				ResetDefaultValue(originalTable);
				foreach (DataRow row in originalTable.Rows)
				{
					DataRow[] rows = table.Select("计算表序号=" + row["序号"].ToString());
					double money = 0;
					foreach(DataRow subRow in rows)
						money += ConvertDoubleType(subRow["金额"]);
					if (rows.Length > 0)
						row["供应价格"] = money;
				}

				// 原价 is a weighted sum over source rows with the same 名称 and 单位, with single
				// quotes doubled so the Select filter parses. Worked example: 50 at weight 0.6
				// plus 60 at weight 0.4 gives 54.
				DataTable priceTable = price.Tables["材料价格计算表"];
				foreach (DataRow row in priceTable.Rows)
				{
					DataRow[] rows = originalTable.Select("名称='" + row["名称"].ToString().Replace("'", "''") + "' AND 单位='" + row["单位"].ToString().Replace("'", "''") + "'");
					double money = 0;
					foreach(DataRow subRow in rows)
						money += ConvertDoubleType(subRow["供应价格"]) * ConvertDoubleType(subRow["加权系数"]);
					if (rows.Length > 0)
						row["原价"] = money;
				}
			}
			catch (Exception e)
			{
				TracerLog.WriteError("计算料场价格的定额计算表时发生错误,错误信息：" + e.Message);
			}
		}

		/// <summary>
		/// Unlike the quarry formula, both rates here multiply the summed fees. Worked example:
		/// fees 20+10+10 = 40 at 5% and 10% give 40 × 1.05 × 1.1 = 46.2.
		/// </summary>
		private void ComputeMaterialFreights(PriceFile price)
		{
			if (price == null) 
				return;
			
			try
			{
				PriceManager manager = new PriceManager();
				DataTable table = price.Tables["材料运价定额计算表"];
				ResetDefaultValue(table);
				foreach (DataRow row in table.Rows)
				{
					int id = Convert.ToInt32( row["序号"]);
					double factor = ConvertDoubleType(row["工程量"]);
					Ration ration = manager.ReadRation(price, id);
					if (ration != null && ration.Calculate())
					{
						row["人工费"] = ration.BudgetHumanFee * factor;
						row["材料费"] = ration.BudgetMaterialFee * factor;
						row["机械使用费"] = ration.BudgetMachineFee * factor;
					}

					row["金额"] = (ConvertDoubleType(row["人工费"]) 
									+ ConvertDoubleType(row["材料费"]) 
									+ ConvertDoubleType(row["机械使用费"]))
									* (1 + ConvertDoubleType(row["辅助生产间接费费率(%)"])/100.0)
									* (1 + ConvertDoubleType(row["高原增加费费率(%)"])/100.0);
				}

				DataTable freightTable = price.Tables["材料运费计算表"];
				ResetDefaultValue(freightTable);
				foreach (DataRow row in freightTable.Rows)
				{
					DataRow[] rows = table.Select("计算表序号=" + row["序号"].ToString());
					double freight = 0;
					double load = 0;
					bool isFreight = false, isLoad = false;
					// Sub-rows are split by comparing 属性 with the string form of the two
					// constants, and rows with any other 属性 are ignored.
					foreach(DataRow subRow in rows)
					{
						if (subRow["属性"].ToString() == MaterialFreightRationComputeTable.P_LOAD_UNLOAD.ToString())
						{
							isLoad = true;
							load += ConvertDoubleType(subRow["金额"]);
						}
						else if (subRow["属性"].ToString() == MaterialFreightRationComputeTable.P_FREIGHT.ToString())
						{
							isFreight = true;
							freight += ConvertDoubleType(subRow["金额"]);
						}
					}
					
					//装卸费的单位直接由输入的人工费、材料费、机械使用费计算
					//运费的单位依据运价的属性而定
					//如果运价是"装卸运费综合"，那么单位运费直接由输入的人工费、材料费、机械使用费等三项计算
					//如果运价是"运费",那么单位运费还需要乘以单位毛重、运距等因子，
					double rate = ConvertDoubleType(row["运价率"]);
					double distance = ConvertDoubleType(row["运距"]);
					double loadunload = ConvertDoubleType(row["单位毛重"]);
					double ratio = ConvertDoubleType(row["运价增加率(%)"]);
				
					// With freight rows, unit freight comes from their sum and 运价率 is derived back
					// from it. For example, 12 at 0% over distance 10 and weight 1.2 gives 运价率 1,
					// and zero distance or weight sets it to 0. Without freight rows, the entered
					// rate is used instead: 0.5 × 20 × 1.1 × 1.1 = 12.1.
					if (isFreight)
					{
						row["单位运费"] = freight * (1 + ratio/100.0);
						if (distance != 0 && loadunload != 0)
							row["运价率"] = freight * (1 + ratio/100.0)/(distance * loadunload);
						else
							row["运价率"] = 0;
					}
					else
						row["单位运费"] = rate * distance * loadunload * (1 + ratio/100.0);
					
					// 单位装卸费 is written only when at least one load/unload sub-row exists, even if
					// its sum is 0.
					if (isLoad)
						row["单位装卸费"] = load;
				}
				
				// 运杂费 is the 加权系数-weighted sum of 单位运杂费 over freight rows with the same 名称 and 单位,
				// and it is left unchanged when none match.
				DataTable priceTable = price.Tables["材料价格计算表"];
				foreach (DataRow row in priceTable.Rows)
				{
					DataRow[] rows = freightTable.Select("名称='" + row["名称"].ToString().Replace("'", "''") + "' AND 单位='" + row["单位"].ToString().Replace("'", "''") + "'");
					double cost = 0;
					foreach(DataRow subRow in rows)
						cost += ConvertDoubleType(subRow["单位运杂费"]) * ConvertDoubleType(subRow["加权系数"]);
					if (rows.Length > 0)
						row["运杂费"] = cost;
				}
			}
			catch (Exception e)
			{
				TracerLog.WriteError("计算运费价格的定额计算表时发生错误,错误信息：" + e.Message);
			}
		}

        /// <summary>
        /// Counts 价格汇总表 rows whose 预算单价 is zero or DBNull, and returns -1 for a null file.
        /// </summary>
        public int CheckPriceFile(PriceFile price)
        {
            if (price == null)
                return -1;

            int count = 0;
			DataTable resources = price.Tables["价格汇总表"];
            foreach (DataRow row in resources.Rows)            
                if (ConvertDoubleType(row["预算单价"]) == 0)
                    count++;

            return count;
        }        

        /// <summary>
        /// Counts the same way over the 资源 table, so a nonzero result means some helper price used
        /// by ComputeMachinePrices reads as 0.
        /// </summary>
        public int CheckAssistanceResource(PriceFile price)
        {
            if (price == null)
                return -1;
            ResourceTable assistance = price.Tables["资源"] as ResourceTable;            

            int count = 0;
            foreach (DataRow row in assistance.Rows)
                if (ConvertDoubleType(row["预算单价"]) == 0)
                    count++;

            return count;            
        }

        /// <summary>
        /// Matches on 名称 only and ignores the unit. A null name never equals a cell string, so it
        /// also returns 0, which cannot be told apart from a real zero price.
        /// </summary>
        public double GetMaterialPrice(string name, MaterialPriceComputeTable material)
        {
            if (name == string.Empty || material == null)
                return 0;

            foreach (DataRow row in material.Rows)
                if (row["名称"].ToString() == name)
                    return ConvertDoubleType(row["预算单价"]);

            return 0;
        }

        /// <summary>
        /// Same lookup as GetMaterialPrice, applied to the human price table.
        /// </summary>
        public double GetHumanPrice(string name, HumanPriceComputeTable human)
        {
            if (name == string.Empty || human == null)
                return 0;

            foreach (DataRow row in human.Rows)
                if (row["名称"].ToString() == name)
                    return ConvertDoubleType(row["预算单价"]);

            return 0;
        }

        protected double ConvertDoubleType(object o)
        {
            if (o == DBNull.Value)
                return 0;
            else
                return Convert.ToDouble(o);
        }

        /// <summary>
        /// The price text is parsed with double.Parse using the current culture. A DBNull cell
        /// renders as an empty string, so it fails, is logged, and yields 0. The loop stops at the
        /// first name and unit match whether or not parsing succeeds.
        /// </summary>
        protected double GetAssistantPrice(string name, string unit, ResourceTable assistant)
        {
            double price = 0;
            foreach (DataRow row in assistant.Rows)
            {
                if (row["名称"].ToString() == name && row["单位"].ToString() == unit)
                {
                    try
                    {
                        price = double.Parse(row["预算单价"].ToString());
                        break;
                    }
                    catch (Exception e)
                    {
						TracerLog.WriteError("获取指定辅助资源单价时发生错误,错误信息：" + e.Message);
						break;
					}
                }
            }

            return price;
        }
	}
}
