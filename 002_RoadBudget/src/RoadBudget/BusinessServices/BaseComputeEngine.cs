/*
 * An abstract base for the project compute engines. It holds the project, price and ratio files,
 * which are set by the constructor or the Attach methods, and most methods return early or report
 * false when a file they need is missing. Derived engines override Calculate, and AnalyseSubentry
 * can run it before summing fees and resource quantities for tree nodes. Price checks, price
 * refresh and price lookup are handed to one shared PriceFileComputeEngine. Bulk edits turn off
 * the owning file's events with SwitchEvents(false) and turn them back on afterwards, including on
 * failure.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using RoadBudget.BusinessObjects;
using CyvaNo.SystemTracer;

namespace RoadBudget.BusinessServices
{
	/// <summary>
	/// BaseComputeEngine is a common class that to provide interface to refresh
	/// 定额计算表,数量计算表,公式计算表,资源,资源分析计算表
	/// at any change that happen on the project,相应地同步更新取费1、2的管理费费率、施工技术装备费费率,取费费率1、2。
	/// </summary>
	public abstract class BaseComputeEngine:IComputeEngine
    {
        #region Public Project/Price Property
        /// <summary>
        /// Read-only to derived engines; only the constructor or AttachProject changes the
        /// reference.
        /// </summary>
        protected ProjectFile Project
        {
            get{ return _project; }
        }
        protected PriceFile Price
        {
            get{ return _price; }
        }
        protected RatioFile Ratio
        {
            get{ return _ratio; }
        }
        
        /// <summary>
        /// All three files start null, and each method checks the ones it uses before touching
        /// them.
        /// </summary>
        private ProjectFile _project=null;
        private PriceFile _price=null;
        private RatioFile _ratio=null;
		/// <summary>
		/// Starts at 1; this class only stores the value and hands it back through CalculateSeed.
		/// </summary>
		private double _calculateSeed=1d;       
		/// <summary>
		/// One helper per engine, used by CheckPriceFile, RefreshPrices and AnalyseResources.
		/// </summary>
		private PriceFileComputeEngine _pe=new PriceFileComputeEngine();
		#endregion
		
		#region Constructors
		/// <summary>
		/// To create a new instance of BaseComputeEngine object。
		/// </summary>
		public BaseComputeEngine()
		{
		}
		
		/// <summary>
		/// To create a new instance of BaseComputeEngine object.
		/// </summary>
		/// <param name="project">项目文件对象</param>
		/// <param name="price">价格文件对象</param>
		/// <param name="ratio">费率文件对象</param>
		public BaseComputeEngine(ProjectFile project,PriceFile price,RatioFile ratio)
		{
			// Only references are stored, so later edits to these objects are seen by the engine.
			_project=project;
			_price=price;
			_ratio=ratio;
		}
		#endregion
		
		#region Convert Value
        /// <summary>
        /// Convert db value to double value.
        /// </summary>
        /// <param name="o">value to convert</param>
        /// <returns>double value</returns>
        protected double ConvertDoubleType(object o)
        {
            if(o==System.Convert.DBNull)
                return 0d;
            return Convert.ToDouble(o);
        }
        #endregion
        
		#region Project Operations
		/// <summary>
		/// Calulate the numeical sum of two columns(数量1 and 数量2) in 工程项目树结构计算表.
		/// </summary>
		/// <param name="treeTable">工程项目树结构计算表对象</param>
		protected void CalculateProjectTreeQuantity(DataTable treeTable)
		{
			// A null table is ignored.
			if(treeTable==null)
				return;
			foreach(DataRow tempRow in treeTable.Rows)
			{
				// Nulls become 0 before the copy, so 数量 never receives DBNull. For example,
				// 数量1=DBNull and 数量2=3 give 数量1=0, 数量2=3 and 数量=0, because 数量 takes only 数量1.
				if(tempRow["数量1"]==System.DBNull.Value)
					tempRow["数量1"]=0d;
				if(tempRow["数量2"]==System.DBNull.Value)
					tempRow["数量2"]=0d;
				tempRow["数量"]=tempRow["数量1"];
			}
		}

		/// <summary>
		/// 把定义表复制到工程数据库的计算表中: reloads ValueTable from Templates\VariableTable.xml, so
		/// values left from an earlier run, such as the labour quantity in row 9, start again from
		/// the template. Formulas refer to its rows by index. Returns false when the template
		/// cannot be read.
		/// </summary>
		protected bool LoadVariableTable()
		{
			// Without a project the template is not opened at all.
			if(_project==null)
				return false;
			try
			{
				string fileName=TracerConfiguration.AppRoot+@"\Templates\VariableTable.xml";
				XmlFile file=new XmlFileManager().Open(new VariableTableFile(),fileName);
				DataTable table=_project.Tables["ValueTable"];
				// Rows are cleared first so the template replaces the old rows rather than adding
				// to them. ItemArray copies the values by column position into the project table.
				table.Rows.Clear();
				foreach(DataRow row in file.Tables["ValueTable"].Rows)
					table.Rows.Add(row.ItemArray);
				// Marks the reloaded rows as unchanged, so they become the starting state for
				// change tracking.
				table.AcceptChanges();
			}
			catch(Exception ex)
			{
				// If the failure comes after the clear, the table can be left with only part of
				// the template.
				string tempMessage="计算第一部分变量表时发生错误,错误信息：";
				TracerLog.WriteError(tempMessage+ex.Message);
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Refresh the fee ratios in 定额计算表 and 数量单价计算表
		/// </summary>
		protected virtual void RefreshRatios()
		{
			try
			{
				if(_project==null||_ratio==null)
				    return ;
				
				// Events stay off while many cells change, and come back on at the end or in the
				// catch block.
				_ratio.SwitchEvents(false);
				
				//refresh 定额计算表
				DataTable tempProjectTable=_project.Tables["定额计算表"];
				DataTable tempRatioTable=_ratio.Tables["费率计算表"];
				// Numeric DBNull cells are set to their column defaults before any rate is copied.
				ResetDefaultValue(tempProjectTable);
				ResetDefaultValue(tempRatioTable);
				foreach(DataRow tempProjectRow in tempProjectTable.Rows)
				{
					string tempFeeRatioItem=tempProjectRow["取费类别"].ToString();
					// Apostrophes are doubled so the filter stays valid. For example, 取费类别 A'B
					// becomes 费率项目='A''B'.
					DataRow[] tempRatioRows=tempRatioTable.Select(@"费率项目='"+tempFeeRatioItem.Replace("'","''")+"'");
					// Only the first matching ratio row is used. A category with no match gets all
					// three rates set to 0.
					if(tempRatioRows.Length>0)
					{
						tempProjectRow["现场经费综合费率"]=tempRatioRows[0]["现场经费费率"];
	                 	tempProjectRow["其他直接费综合费率"]=tempRatioRows[0]["其他直接费费率"];
	                	tempProjectRow["间接费综合费率"]=tempRatioRows[0]["间接费费率"];
					}
					else
					{
						tempProjectRow["现场经费综合费率"]=0d;
	                 	tempProjectRow["其他直接费综合费率"]=0d;
	                	tempProjectRow["间接费综合费率"]=0d;
					}
				}
				
				//refresh 数量计算表
				tempProjectTable=_project.Tables["数量计算表"];
				foreach(DataRow tempProjectRow in tempProjectTable.Rows)
				{
					string tempFeeRatioItem=tempProjectRow["取费类别"].ToString();
					DataRow[] tempRatioRows=tempRatioTable.Select(@"费率项目='"+tempFeeRatioItem.Replace("'","''")+"'");
					if(tempRatioRows.Length>0)
					{
						tempProjectRow["现场经费费率"]=tempRatioRows[0]["现场经费费率"];
	                 	tempProjectRow["其他直接费费率"]=tempRatioRows[0]["其他直接费费率"];
	                	tempProjectRow["间接费费率"]=tempRatioRows[0]["间接费费率"];
					}
					else
					{
						tempProjectRow["现场经费费率"]=0d;
	                 	tempProjectRow["其他直接费费率"]=0d;
	                	tempProjectRow["间接费费率"]=0d;
					}
				}
				
				// Commits the default values written into the ratio file. Changes to the project
				// tables are not accepted here.
				_ratio.AcceptChanges();
				_ratio.SwitchEvents(true);
			}
			catch(Exception ex)
			{
				// The error is logged and swallowed, so the caller is not told that the refresh
				// stopped partway.
				_ratio.SwitchEvents(true);
				string tempMessage="更新定额计算表和数量单价表中的取费综合费率发生错误,错误信息：";
				TracerLog.WriteError(tempMessage+ex.Message);
			}
		}
		#endregion
        
		#region IComputeEngine 成员
		/// <summary>
		/// 计算种子.
		/// </summary>
		public double CalculateSeed {
			get { return _calculateSeed; }
			set { _calculateSeed=value; } 
		}

		/// <summary>
		/// 根据项目树节点的序号分析相关资源并统计金额.
		/// </summary>
		/// <param name="entryIDs">节点的序号集合</param>
		/// <param name="resources">结果输出为资源分析数据表.</param>
		/// <param name="fees">结果输出为费用汇总集合.</param>
		/// <param name="reCompute">指出如何检索数据的计算出根据.</param>
		public virtual void AnalyseSubentry(int[] entryIDs, out ResourceAnalyseTable resources, out NameValueCollection fees, bool reCompute)
		{
			// The result of Calculate is ignored. The base version does nothing and returns false.
			if (reCompute)
			{
				Calculate();
			}
			// 初始化输出变量.
			resources = new ResourceAnalyseTable();
			// Each 定额序号 is read from the project through this manager.
			ProjectManager tempProjectManager = new ProjectManager();
			// The fee name each total is reported under is set by the fees.Add calls at the end,
			// not by the variable name. For example, tempXianchang collects Sum(间接费) and is
			// reported as 间接费.
			double tempDingeJijia = 0d;
			double tempZijianfei = 0d;
			double tempZhijiegongchengfei = 0d;
			double tempQitazhijiefei = 0d;
			double tempXianchang = 0d;
			double tempJianjiefei = 0d;
			double tempRengongfei = 0d;
			double tempCailiaofei = 0d;
			double tempJixiefei = 0d;
			double tempDingeZhijiegongcheng = 0d;
			double tempSuiji = 0d;
			double tempLirun = 0d;
			double tempShigong = 0d;
			string filter;
			string strCompute;
			
			// 遍历每一个条目, 进行相关数据的计算.
			foreach (int i in entryIDs)
			{
				// The tables are fetched again for each id. When a table is missing or of another
				// type, the cast gives null and that table is skipped.
				RationComputeTable rationComputeTable=_project.Tables["定额计算表"] as RationComputeTable;
				QuantityComputeTable quantityComputeTable=_project.Tables["数量计算表"] as QuantityComputeTable;
				FormulaComputeTable formulaComputeTable=_project.Tables["公式计算表"] as FormulaComputeTable;
				
				// 对于定额计算表.
				if(rationComputeTable!=null)
				{
					DataRow[] projectRowArray = rationComputeTable.Select("树节点序号=" + i);
					// 对于该节点下的每一个条目, 都要进行资源的统计.
					foreach (DataRow dataRow in projectRowArray)
					{
						// 对应的定额计算条目.
						int rationID = Convert.ToInt32(dataRow["定额序号"].ToString());
						
						// 对应项目表中的工程数量.
						double rationContainingQuantity = ConvertDoubleType(dataRow["工程量"]);
						
						// 定额资源 gives the per-unit quantities of the ration, and 资源 gives the
						// details of each resource.
						Ration dataSetRation= tempProjectManager.ReadRation(_project, rationID);
						DataTable dataSetRationTable = dataSetRation.Tables["定额资源"];
						if (dataSetRation != null && dataSetRationTable != null)
						{
							DataTable dataSetResourceTable = dataSetRation.Tables["资源"];
							
							foreach (DataRow dataRow2 in dataSetResourceTable.Rows)
							{
								int resourceID = Convert.ToInt32(dataRow2["序号"].ToString());
								double Quantity = 0;
								// A resource that has no 定额资源 row counts with quantity 0.
								DataRow[] dataRows = dataSetRationTable.Select("资源序号=" + resourceID);
								if (dataRows.Length > 0)
								{
									Quantity = ConvertDoubleType(
									    dataRows[0]["资源数量"]);
								}

								string resourceCategeory = dataRow2["资源代号"].ToString();
								// Resources whose code is 999 are left out of the resource
								// analysis.
								if (resourceCategeory != "999")
								{
									// 查找 "资源分析计算表"
									DataRow resourceRow = resources.Rows.Find(resourceID);
									if (resourceRow == null)
									{
										DataRow newResourceRow = resources.NewRow();
										newResourceRow["序号"] = resourceID;
										newResourceRow["名称"] = dataRow2["名称"];
										newResourceRow["资源代号"] = dataRow2["资源代号"];
										newResourceRow["单位"] = dataRow2["单位"];
										newResourceRow["定额单价"] = dataRow2["定额单价"];
										newResourceRow["预算单价"] = dataRow2["预算单价"];
										newResourceRow["数量"] =Quantity* rationContainingQuantity ;
										resources.Rows.Add(newResourceRow);
									}
									else
									{   
										resourceRow["数量"] = ConvertDoubleType(resourceRow["数量"])+ Quantity*rationContainingQuantity;
									}
								}
							}
						}
					}

					// Each fee is summed over this node's rows and added to the running totals.
					filter = "树节点序号=" + i;
					strCompute = "Sum(定额基价)";
					tempDingeJijia += ConvertDoubleType(rationComputeTable.Compute(strCompute, filter));
					strCompute = "Sum(直接费)";
					tempZijianfei += ConvertDoubleType(rationComputeTable.Compute(strCompute, filter));
					strCompute = "Sum(其他直接费)";
					tempZhijiegongchengfei += ConvertDoubleType(rationComputeTable.Compute(strCompute, filter));
					strCompute = "Sum(现场经费)";
					tempQitazhijiefei += ConvertDoubleType(rationComputeTable.Compute(strCompute, filter));
					strCompute = "Sum(间接费)";
					tempXianchang += ConvertDoubleType(rationComputeTable.Compute(strCompute, filter));
					
					// Sum(人工费) is reported as 人工费, Sum(材料费) as 材料费, Sum(机械使用费) as 机械费 and
					// Sum(直接工程费) as 直接工程费.
					strCompute = "Sum(人工费)";
					tempJianjiefei += ConvertDoubleType(rationComputeTable.Compute(strCompute, filter));
					strCompute = "Sum(材料费)";
					tempRengongfei += ConvertDoubleType(rationComputeTable.Compute(strCompute, filter));
					strCompute = "Sum(机械使用费)";
					tempCailiaofei += ConvertDoubleType(rationComputeTable.Compute(strCompute, filter));
					strCompute = "Sum(直接工程费)";
					tempJixiefei += ConvertDoubleType(rationComputeTable.Compute(strCompute, filter));
					strCompute = "Sum(定额直接工程费)";
					tempDingeZhijiegongcheng += ConvertDoubleType(rationComputeTable.Compute(strCompute, filter));
					strCompute = "Sum(税金)";
					tempSuiji += ConvertDoubleType(rationComputeTable.Compute(strCompute, filter));
					strCompute = "Sum(计划利润)";
					tempLirun += ConvertDoubleType(rationComputeTable.Compute(strCompute, filter));
					strCompute = "Sum(施工技术装备费)";
					tempShigong += ConvertDoubleType(rationComputeTable.Compute(strCompute, filter));
				}
				
				// 对于数量计算表.
				if(quantityComputeTable!=null)
				{
					// Sum(直接费) feeds both 定额基价 and 直接费, and Sum(直接工程费) feeds both 直接工程费 and
					// 定额直接工程费. This table adds nothing to labour, material or machine fees.
					filter = "树节点序号=" + i;
					strCompute = "Sum(直接费)";
					tempDingeJijia += ConvertDoubleType(quantityComputeTable.Compute(strCompute, filter));
					strCompute = "Sum(直接费)";
					tempZijianfei += ConvertDoubleType(quantityComputeTable.Compute(strCompute, filter));
					strCompute = "Sum(其他直接费)";
					tempZhijiegongchengfei += ConvertDoubleType(quantityComputeTable.Compute(strCompute, filter));
					strCompute = "Sum(现场经费)";
					tempQitazhijiefei += ConvertDoubleType(quantityComputeTable.Compute(strCompute, filter));
					strCompute = "Sum(间接费)";
					tempXianchang += ConvertDoubleType(quantityComputeTable.Compute(strCompute, filter));
					
					strCompute = "Sum(直接工程费)";
					tempJixiefei += ConvertDoubleType(quantityComputeTable.Compute(strCompute, filter));
					strCompute = "Sum(直接工程费)";
					tempDingeZhijiegongcheng += ConvertDoubleType(quantityComputeTable.Compute(strCompute, filter));
					strCompute = "Sum(税金)";
					tempSuiji += ConvertDoubleType(quantityComputeTable.Compute(strCompute, filter));
					strCompute = "Sum(计划利润)";
					tempLirun += ConvertDoubleType(quantityComputeTable.Compute(strCompute, filter));
					strCompute = "Sum(施工技术装备费)";
					tempShigong += ConvertDoubleType(quantityComputeTable.Compute(strCompute, filter));
				}
				
				// 对于公式计算表.
				if(formulaComputeTable!=null)
				{
					// Each node's formula 金额 is added to 定额基价, 直接费, 直接工程费 and 定额直接工程费.
					filter = "树节点序号=" + i;
					strCompute = "Sum(金额)";
					double formulaAmount=ConvertDoubleType(formulaComputeTable.Compute(strCompute, filter));
					tempDingeJijia +=formulaAmount;
					tempZijianfei +=formulaAmount;
					tempJixiefei +=formulaAmount;
					tempDingeZhijiegongcheng +=formulaAmount;
				}
			}
			// Totals are stored as strings in the current culture. An empty entryIDs gives
			// thirteen zero fees and an empty resources table.
			fees = new NameValueCollection();
			fees.Add("定额基价", tempDingeJijia.ToString());
			fees.Add("直接费", tempZijianfei.ToString());
			fees.Add("其他直接费", tempZhijiegongchengfei.ToString());
			fees.Add("现场经费", tempQitazhijiefei.ToString());
			fees.Add("间接费", tempXianchang.ToString());
			fees.Add("人工费", tempJianjiefei.ToString());
			fees.Add("材料费", tempRengongfei.ToString());
			fees.Add("机械费", tempCailiaofei.ToString());
			fees.Add("直接工程费", tempJixiefei.ToString());
			fees.Add("定额直接工程费", tempDingeZhijiegongcheng.ToString());
			fees.Add("计划利润", tempLirun.ToString());
			fees.Add("税金", tempSuiji.ToString());
			fees.Add("施工技术装备费", tempShigong.ToString());
		}

		/// <summary>
		/// 检测价格文件的可用性.
		/// </summary>
		/// <returns>检测结果, 0: 可用,1: 索引文件缺失,2: 价格文件缺失.</returns>
		public int CheckPriceFile(PriceFile price)
		{
	        return _pe.CheckPriceFile(price);
		}

		/// <summary>
		/// 挂接项目文件.
		/// </summary>
		/// <param name="project"></param>
		public void AttachProject(ProjectFile project)
		{
			// Replaces the project reference; later calls work on the new file.
			_project=project;
		}
		
		/// <summary>
		/// 挂接费率文件.
		/// </summary>
		/// <param name="ratio"></param>
		public void AttachRatio(RatioFile ratio)
		{
			_ratio=ratio;
		}

		/// <summary>
		/// 计算.
		/// </summary>
		/// <returns>计算结果, true:成功; false:失败</returns>
		public virtual bool Calculate()
		{
			// Derived engines override this. The base version reports failure.
			return false;
		}

		/// <summary>
		/// 根据项目文件的资源列表从指定价格文件获取对应项目的定额价格和预算价格.
		/// </summary>
		/// <param name="price">价格文件对象</param>
		/// <returns>返回给项目计算的结果，true:成功；false:失败</returns>
		public bool RefreshPrices(PriceFile price)
		{
        	// Delegated to the shared helper, which is given only the price file.
        	return _pe.RefreshPrices(price);
		}

		/// <summary>
		/// 根据项目文件的资源列表从指定价格文件获取对应项目的定额价格和预算价格，并返回备料指标和指数.
		/// </summary>
		/// <param name="resourcesNoPrice">备料指标文件对象</param>
		/// <returns>返回给项目计算的结果，true:成功；false:失败</returns>
		public bool AnalyseResources(out ResourceTable resourcesNoPrice)
		{
			// Both files are needed. resourcesNoPrice is set to null so the out parameter is
			// always assigned.
			if (_price==null||_project==null)
			{
				resourcesNoPrice=null;
				return false;
			}
			// Events come back on at the catch block or just before the return.
			_project.SwitchEvents(false);
			// Collects copies of the resources for which no price was found.
			ResourceTable unMatch=new ResourceTable();
			ResourceTable resourceTable;
			ResourcePriceComputeTable resourcePriceComputeTable;
            try
            {
                resourceTable=_project.Tables["资源"] as ResourceTable;
                resourcePriceComputeTable=_price.Tables["价格汇总表"] as ResourcePriceComputeTable;
                
                ResetDefaultValue(resourceTable);
                ResetDefaultValue(resourcePriceComputeTable);
                
            	foreach(DataRow rrow in resourceTable.Rows)
            	{
            		string tempName=rrow["名称"].ToString();
			    	string tempUnit=rrow["单位"].ToString();
    				double q=0.0;
    				double o=0.0;
            		// The else belongs to the inner if. For example, category 2 found gets both
            		// prices, category 2 not found is copied to unMatch, and category 5 is left
            		// untouched and never counted.
            		if(Convert.ToInt32(rrow["资源类别序号"])<4)
    					if(_pe.GetPrice(tempName,tempUnit,resourcePriceComputeTable,out q,out o))
    					{
    						rrow["定额单价"]=q;
    						rrow["预算单价"]=o;
			    		}
			            else
			            	unMatch.Rows.Add(rrow.ItemArray);
    			}
    			// The new prices become the unchanged state of the resource table.
    			resourceTable.AcceptChanges();
            }
            catch(Exception ex)
            {
                _project.SwitchEvents(true);
                string tempMessage="从价格文件获取价格更新指定项目文件的预算价格发生错误,错误信息：";
                TracerLog.WriteError(tempMessage+ex.Message);
                // On failure the caller gets only the unmatched rows collected so far, together
                // with false.
                resourcesNoPrice=unMatch;
                return false;
            }            
            resourcesNoPrice=unMatch;
            _project.SwitchEvents(true);
			// True only when every resource that was looked up got a price.
			return unMatch.Rows.Count==0;
		}

		/// <summary>
		/// 挂接价格文件.
		/// </summary>
		/// <param name="price">价格文件对象</param>
		public void AttachPrice(PriceFile price)
		{
			// Replaces the price file that AnalyseResources uses.
			_price=price;
		}

		/// <summary>
		/// 将指定DataTable中的多有数值为DBNull的记录重置为相应数值类型的默认值.
		/// </summary>
		/// <param name="table">将要重置记录的DataTable对象</param>
        public void ResetDefaultValue(DataTable table)
        {
            // A null table is ignored.
            if (table == null)
            {
                return;
            }
            
            try
            {
                int colCount=table.Columns.Count;
                foreach (DataRow row in table.Rows)
                {
                    for (int i = 0; i < colCount; i++)
                    {
        					// Only double and bool columns are filled; cells of any other type
        					// keep DBNull.
        					if(table.Columns[i].DataType==typeof(double)||table.Columns[i].DataType ==typeof(bool))
        					{
            					// Expression columns are read-only, so they are skipped. If a
            					// column's DefaultValue was never set it is itself DBNull, and the
            					// cell stays null.
            					if (row[i] == System.Convert.DBNull&&table.Columns[i].Expression==string.Empty)
            						row[i] = table.Columns[i].DefaultValue;
        					}
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and the loop stops; cells already reset keep their new
                // values.
                string tempMessage="将DBNull设置为默认值时发生错误,错误信息：";
                TracerLog.WriteError(tempMessage+ex.Message);
            }
        }
		#endregion
	}
}
