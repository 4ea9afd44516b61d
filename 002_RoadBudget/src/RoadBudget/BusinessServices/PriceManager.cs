/*
 * Edits a PriceFile dataset: exporting and importing whole files, adding and removing resources
 * and their categories, removing price computation rows in cascade, merging resource lists into
 * the summary and computation tables, and copying ration data in and out. Ration data comes from a
 * database whose connection name is the "定额文件" value of the first "价格属性" row, resolved through
 * DBConnectionManager. Removals cascade from material rows to 材料原价计算表 and 材料运费计算表 rows, then to
 * ration computation rows, then to DeleteRation. Most changing methods call AcceptChanges at once,
 * so deletions are committed rather than kept pending.
 */
using System;
using System.Collections;
using System.Data;
using CyvaNo.SystemTracer;
using RoadBudget.BusinessObjects;
using RoadBudget.DataAccess;

namespace RoadBudget.BusinessServices
{
	/// <summary>
	/// PriceManager 的摘要说明。
	/// </summary>
	public class PriceManager
	{
		/// <summary>
		/// Returns false only for a null file; otherwise saves through XmlFileManager and returns
		/// true, with no catch around the save.
		/// </summary>
		public bool ExportPriceFile(PriceFile file,string desFileName)
		{ 
			if(file == null)
			{
				return false;
			}

			XmlFileManager manager = new XmlFileManager();
			manager.Save(file,desFileName);
			return true;
		}

		/// <summary>
		/// Replaces the rows of every desFile table except "文件描述" with the rows of the same-named
		/// srcFile table, keeping desFile's own "名称" in its first "价格属性" row.
		/// </summary>
		public bool ImportPriceFile(PriceFile desFile,PriceFile srcFile)
		{ 
			if(desFile == null || srcFile == null)
			{
				return false;
			}
			desFile.SwitchEvents(false);

			DataTable propTable = desFile.Tables["价格属性"];
			// Read before the tables are cleared, because "价格属性" is itself replaced by source
			// rows; a desFile with no row there throws here.
			string name = propTable.Rows[0]["名称"].ToString();
			foreach(DataTable priceTable in desFile.Tables)
			{
				if(priceTable.TableName != "文件描述")
				{
					// Clearing and accepting first makes the copied rows the table's only rows; a
					// table missing from srcFile ends up empty.
					priceTable.Rows.Clear();
					priceTable.AcceptChanges();
					foreach(DataTable table in srcFile.Tables)
					{
						if(table.TableName == priceTable.TableName)
						{
							foreach(DataRow row in table.Rows)
							{
								// ItemArray is positional, so source and target tables need the
								// same column order.
								priceTable.Rows.Add(row.ItemArray);
							}
						}
					}
				}
			}

			propTable.Rows[0]["名称"] = name;	//保持原名
			desFile.AcceptChanges();
			desFile.SwitchEvents(true);
			return true;
		}

		/// <summary>
		/// 向文件中添加资源
		/// </summary>
		/// <param name="file"></param>
		/// <param name="no"></param>
		/// <returns></returns>
		public void AddResource(PriceFile file,string no)
		{
			TracerAssert.CheckCondition(file != null,"PriceFile instance is required.",0);

			DataView view = file.Tables["资源"].DefaultView;
			// The code is quoted in the filter, so a quote inside `no` breaks the expression. The
			// filter stays set on the table's DefaultView after this call.
			view.RowFilter = "资源代号='" + no + "'";
			// Nothing happens when the code is already present. Otherwise the first database match
			// is appended, and its category too when "资源类别" does not yet hold its "序号";
			// Rows.Contains needs a primary key on that table.
			if(view.Count == 0)	//资源文件中无此项资源
			{
				try
				{
					string connectionString = new DBConnectionManager().GetConnectionString(
						file.Tables["价格属性"].Rows[0]["定额文件"].ToString());
					using(ResourceVisitor visitor = new ResourceVisitor(connectionString))
					{
						ResourceTable resourceTable = visitor.GetResourceByNo(no);
						if(resourceTable.Rows.Count > 0)
						{
							file.Tables["资源"].Rows.Add(resourceTable.Rows[0].ItemArray);
							file.Tables["资源"].AcceptChanges();

							ResourceCategoryTable categoryTable = visitor.GetResourceCategoryById((int)resourceTable.Rows[0]["资源类别序号"]);
							if(categoryTable.Rows.Count > 0 && (!file.Tables["资源类别"].Rows.Contains(categoryTable.Rows[0]["序号"])))
							{
								file.Tables["资源类别"].Rows.Add(categoryTable.Rows[0].ItemArray);
								file.Tables["资源类别"].AcceptChanges();
							}
						}
					}
				}
				catch(Exception ex)
				{
					// Only the message is kept, so the original exception type and stack trace are
					// lost to callers; the other methods here rethrow the same way.
					throw new Exception(ex.Message);
				}
			}
		}

		/// <summary>
		/// Deletes the first "资源" row with the given code, then every "资源类别" row whose "序号" no
		/// remaining resource references through "资源类别序号".
		/// </summary>
		public void RemoveResource(PriceFile file,string no)
		{
			TracerAssert.CheckCondition(file != null,"PriceFile instance is required.",0);
			try
			{
				foreach(DataRow row in file.Tables["资源"].Rows)
				{
					if(row["资源代号"].ToString() == no)
					{
						row.Delete();
						break;
					}
				}

				// Accepting here drops the deleted row before the category scan; reading a column
				// of a row still marked deleted would throw.
				file.Tables["资源"].AcceptChanges();

				//同步删除无用的资源类别
				foreach(DataRow row in file.Tables["资源类别"].Rows)
				{
					bool delete = true;
					foreach(DataRow resRow in file.Tables["资源"].Rows)
					{
						if(row["序号"].ToString() == resRow["资源类别序号"].ToString())
						{
							delete = false;
							break;
						}
					}

					// Rows are only marked here and removed by the AcceptChanges after the loop.
					if(delete)
						row.Delete();
				}
				file.Tables["资源类别"].AcceptChanges();
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		#region RemoveXXXPriceComputeItem
		/// <summary>
		/// 去除人力资源价格计算项
		/// </summary>
		/// <param name="file"></param>
		/// <param name="no"></param>
		public void RemoveHumanPriceComputeItem(PriceFile file,string no)
		{
			// Only the first row with a matching code is removed.
			TracerAssert.CheckCondition(file != null,"PriceFile instance is required.",0);
			
			try
			{
				foreach(DataRow row in file.Tables["人工价格计算表"].Rows)
				{
					if(row["资源代号"].ToString() == no)
					{
						row.Delete();
						break;
					}
				}
				
				file.Tables["人工价格计算表"].AcceptChanges();
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// 去除材料存货与运费计算项
		/// </summary>
		/// <param name="file"></param>
		/// <param name="no"></param>
		public void RemoveMaterialPriceComputeItem(PriceFile file,string no)
		{
			// Removes every "材料价格计算表" row with the given code and, for each, the "材料原价计算表" and
			// "材料运费计算表" rows with the same 名称 and 单位, which in turn remove their ration
			// computation rows.
			TracerAssert.CheckCondition(file != null,"PriceFile instance is required.",0);
			try
			{
				DataTable table = file.Tables["材料价格计算表"];
				DataRow[] rows = table.Select("资源代号='" + no + "'");
				string name,unit;
				foreach(DataRow row in rows)
				{
					// Read before Delete, since a deleted row's current values can no longer be
					// read.
					name = row["名称"].ToString();
					unit = row["单位"].ToString();
					row.Delete();
					//删除材料存货计算项
					RemoveMaterialStopePriceComputeItem(file,name,unit);
					//删除材料运费计算项
					RemoveMaterialFreightComputeItem(file,name,unit);
				}

				table.AcceptChanges();
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// 去除材料存货计算项
		/// </summary>
		/// <param name="file"></param>
		/// <param name="id"></param>
		public void RemoveMaterialStopePriceComputeItem(PriceFile file,int id)
		{
			// Rows are selected by 序号, so computeId always equals id; it is passed on as the 计算表序号
			// of the linked ration computation rows.
			TracerAssert.CheckCondition(file != null,"PriceFile instance is required.",0);
			try
			{
				DataTable table = file.Tables["材料原价计算表"];
				DataRow[] rows = table.Select("序号=" + id.ToString());
				int computeId;
				foreach(DataRow row in rows)
				{
					computeId = (int)row["序号"];
					row.Delete();
					//删除相关材料存货定额项
					RemoveMaterialStopePriceRationComputeItem(file,computeId);
				}

				table.AcceptChanges();
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// 去除材料存货计算项
		/// </summary>
		/// <param name="file"></param>
		/// <param name="resName"></param>
		/// <param name="resUnit"></param>
		public void RemoveMaterialStopePriceComputeItem(PriceFile file,string resName, string resUnit)
		{
			// Matches on both 名称 and 单位; each match's 序号 becomes the 计算表序号 whose ration
			// computation rows are removed next.
			TracerAssert.CheckCondition(file != null,"PriceFile instance is required.",0);
			try
			{
				DataTable table = file.Tables["材料原价计算表"];
				DataRow[] rows = table.Select("名称='" + resName + "' AND 单位='" + resUnit + "'");
				int computeId;
				foreach(DataRow row in rows)
				{
					computeId = (int)row["序号"];
					row.Delete();
					//删除材料存货定额项
					RemoveMaterialStopePriceRationComputeItem(file,computeId);
				}

				table.AcceptChanges();
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// 去除材料运费计算项
		/// </summary>
		/// <param name="file"></param>
		/// <param name="id"></param>
		public void RemoveMaterialFreightComputeItem(PriceFile file,int id)
		{
			// Freight counterpart of the id overload: computeId equals id and drives the 材料运价定额计算表
			// removal.
			TracerAssert.CheckCondition(file != null,"PriceFile instance is required.",0);
			try
			{
				DataTable table = file.Tables["材料运费计算表"];
				DataRow[] rows = table.Select("序号=" + id.ToString());
				int computeId;
				foreach(DataRow row in rows)
				{
					computeId = (int)row["序号"];
					row.Delete();
					//删除相关材料运费定额项
					RemoveMaterialFreightRationComputeItem(file,computeId);
				}

				table.AcceptChanges();
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// 去除材料运费计算项
		/// </summary>
		/// <param name="file"></param>
		/// <param name="resName"></param>
		/// <param name="resUnit"></param>
		public void RemoveMaterialFreightComputeItem(PriceFile file,string resName, string resUnit)
		{
			// Freight counterpart of the name and unit overload, matching both 名称 and 单位.
			TracerAssert.CheckCondition(file != null,"PriceFile instance is required.",0);
			try
			{
				DataTable table = file.Tables["材料运费计算表"];
				DataRow[] rows = table.Select("名称='" + resName + "' AND 单位='" + resUnit + "'");
				int computeId;
				foreach(DataRow row in rows)
				{
					computeId = (int)row["序号"];
					row.Delete();
					//删除相关材料运费定额项
					RemoveMaterialFreightRationComputeItem(file,computeId);
				}

				table.AcceptChanges();
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// 去除材料存货定额计算项
		/// </summary>
		/// <param name="file"></param>
		/// <param name="computeId"></param>
		public void RemoveMaterialStopePriceRationComputeItem(PriceFile file,int computeId)
		{
			// Deletes every "料场价格定额计算表" row linked by 计算表序号 and calls DeleteRation with each row's
			// own 序号, so that 序号 serves as the ration id in the 定额 tables.
			TracerAssert.CheckCondition(file != null,"PriceFile instance is required.",0);
			try
			{
				DataTable table = file.Tables["料场价格定额计算表"];
				DataRow[] rows = table.Select("计算表序号=" + computeId.ToString());
				int id;
				foreach(DataRow row in rows)
				{
					id = (int)row["序号"];
					row.Delete();
					//删除定额项及相关
					DeleteRation(file,id);
				}

				table.AcceptChanges();
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// 去除材料存货定额计算项
		/// </summary>
		/// <param name="file"></param>
		/// <param name="id"></param>
		public void RemoveMaterialStopePriceRationComputeItemById(PriceFile file,int id)
		{
			// Unlike the computeId overload, selects by the row's own 序号 and uses id directly as
			// the ration id.
			TracerAssert.CheckCondition(file != null,"PriceFile instance is required.",0);
			try
			{
				DataTable table = file.Tables["料场价格定额计算表"];
				DataRow[] rows = table.Select("序号=" + id.ToString());
				foreach(DataRow row in rows)
				{
					row.Delete();
					//删除定额项及相关
					DeleteRation(file,id);
				}

				table.AcceptChanges();
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}
		/// <summary>
		/// 去除材料运费定额计算项
		/// </summary>
		/// <param name="file"></param>
		/// <param name="computeId"></param>
		public void RemoveMaterialFreightRationComputeItem(PriceFile file,int computeId)
		{
			// Same cascade as the stope version, over "材料运价定额计算表".
			TracerAssert.CheckCondition(file != null,"PriceFile instance is required.",0);
			try
			{
				DataTable table = file.Tables["材料运价定额计算表"];
				DataRow[] rows = table.Select("计算表序号=" + computeId.ToString());
				int id;
				foreach(DataRow row in rows)
				{
					id = (int)row["序号"];
					row.Delete();
					//删除定额项及相关
					DeleteRation(file,id);
				}

				table.AcceptChanges();
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// 去除材料运费定额计算项
		/// </summary>
		/// <param name="file"></param>
		/// <param name="id"></param>
		public void RemoveMaterialFreightRationComputeItemById(PriceFile file,int id)
		{
			// Selects by the row's own 序号 and passes id straight to DeleteRation.
			TracerAssert.CheckCondition(file != null,"PriceFile instance is required.",0);
			try
			{
				DataTable table = file.Tables["材料运价定额计算表"];
				DataRow[] rows = table.Select("序号=" + id.ToString());
				foreach(DataRow row in rows)
				{
					row.Delete();
					//删除定额项及相关
					DeleteRation(file,id);
				}

				table.AcceptChanges();
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// 去除机械资源价格计算项
		/// </summary>
		/// <param name="file"></param>
		/// <param name="no"></param>
		public void RemoveMachinePriceComputeItem(PriceFile file,string no)
		{
			// Only the first row with a matching code is removed.
			TracerAssert.CheckCondition(file != null,"PriceFile instance is required.",0);
			try
			{
				foreach(DataRow row in file.Tables["机械价格计算表"].Rows)
				{
					if(row["资源代号"].ToString() == no)
					{
						row.Delete();
						break;
					}
				}
				file.Tables["机械价格计算表"].AcceptChanges();
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}
		#endregion

		/// <summary>
		/// Matches each incoming resource by 名称 only. An existing row in any of the four tables
		/// gets the incoming 单位; a missing row is added only where the category fits: 1 to 3 to
		/// 价格汇总表, 1 to 人工价格计算表, 2 to 材料价格计算表, 3 to 机械价格计算表. Example: a new category-2 row is added
		/// to 价格汇总表 and to 材料价格计算表, and the latter takes the summary row's 序号.
		/// </summary>
		public void Merge(PriceFile file,ResourceTable table)
		{
			if(table == null) return;

			string name, unit;
			int categoryId;
			DataRow row1, row2, row3, row4;
			int synId;
			foreach(DataRow row in table.Rows)
			{
				name = row["名称"].ToString();
				unit = row["单位"].ToString();
				categoryId = Convert.ToInt32(row["资源类别序号"]);
				//价格汇总
				row1 = GetResourceRow(file.Tables["价格汇总表"], name);
				if(row1 == null)
				{
					if(categoryId <= 3 && categoryId >= 1)
					{
                        // Passing -1 leaves 序号 unassigned by this code, so the summary table's own
                        // column setup supplies it.
                        AddResourceRow(file.Tables["价格汇总表"], row, -1);
					}
				}
				else
				{
					row1["单位"] = unit;
				}

				// Read after the summary insert so a new row's 序号 is found; -1 when the name is
				// absent, and AddResourceRow then leaves 序号 unset.
				synId = GetResourceId(file.Tables["价格汇总表"], name);
				
				//人工计算表
				row2 = GetResourceRow(file.Tables["人工价格计算表"], name);
				if(row2 == null)
				{
					if(categoryId == 1)
					{
						AddResourceRow(file.Tables["人工价格计算表"], row, synId);
					}
				}
				else
				{
					row2["单位"] = unit;
				}

				//材料计算表
				row3 = GetResourceRow(file.Tables["材料价格计算表"], name);
				if(row3 == null)
				{
					if(categoryId == 2)
					{
						AddResourceRow(file.Tables["材料价格计算表"], row, synId);
					}
				}
				else
				{
					row3[ "单位"] = unit;
				}

				//机械计算表
				row4 = GetResourceRow(file.Tables["机械价格计算表"], row["名称"].ToString());
				if(row4 == null)
				{
					if(categoryId == 3)
					{
						// Machine rows also get cost columns from the machine database.
						AddMachineRow(file.Tables["机械价格计算表"], row, synId);
					}
				}
				else
				{
					row4["单位"] = unit;
				}
			}

			// Inserts and unit edits are committed together once all rows are processed.
			file.AcceptChanges(); 
		}

		#region PrivateMethods
		/// <summary>
		/// Scans every row and keeps the last one whose 名称 matches; null when none does.
		/// </summary>
		private DataRow GetResourceRow(DataTable table, string name)
		{
			DataRow result = null;

			foreach(DataRow r in table.Rows)
			{
				if(r["名称"].ToString() == name)
				{
					result = r;
				}
			}

			return result;
		}

		/// <summary>
		/// Returns the first match's 序号, unlike GetResourceRow which keeps the last; -1 for a null
		/// table or no match.
		/// </summary>
		private int GetResourceId(DataTable table,string name)
		{
			if(table == null)
			{
				return -1;
			}
			foreach(DataRow row in table.Rows)
			{
				if(row["名称"].ToString() == name)
				{
					return Convert.ToInt32(row["序号"]);;
				}
			}
			return -1;
		}

		/// <summary>
		/// Copies six columns by name, so the target may have more or differently ordered columns
		/// than the source; a negative id leaves 序号 unassigned.
		/// </summary>
		private DataRow AddResourceRow(DataTable table, DataRow row, int id)
		{
			DataRow result;
			result = table.NewRow();
			if(id >= 0)
				result["序号"] = id;
			result["资源代号"] = row["资源代号"];
			result["名称"] = row["名称"];
			result["资源类别序号"] = row["资源类别序号"];
			result["单位"] = row["单位"];
			result["定额单价"] = row["定额单价"];
			result["预算单价"] = row["预算单价"];

			table.Rows.Add(result);
			
			return result;
		}

		/// <summary>
		/// Always sets 序号, even when it is -1. Cost columns come from the first row found for the
		/// resource code in the database named by DataAccessConfiguration.MachineDataBaseName and
		/// keep their defaults when none is found; source column 养路费及车船税 fills target 养路费和车船使用税.
		/// </summary>
		private DataRow AddMachineRow(DataTable table, DataRow row, int id)
		{
			DataRow result;
			result = table.NewRow();
			result["序号"] = id;
			result["资源代号"] = row["资源代号"];
			result["名称"] = row["名称"];
			result["资源类别序号"] = row["资源类别序号"];
			result["单位"] = row["单位"];
			result["定额单价"] = row["定额单价"];
			result["预算单价"] = row["预算单价"];

			string connectionString = new DBConnectionManager().GetConnectionString(DataAccessConfiguration.MachineDataBaseName);
			MachinePriceTable machinePriceTable = (new ResourceManager(connectionString)).GetMachinePriceByNo(row["资源代号"].ToString());
			if(machinePriceTable.Rows.Count > 0)
			{
				result["折旧费"] = machinePriceTable.Rows[0]["折旧费"];
				result["经常修理费"] = machinePriceTable.Rows[0]["经常修理费"];
				result["大修理费"] = machinePriceTable.Rows[0]["大修理费"];
				result["安装拆卸及辅助设施费"] = machinePriceTable.Rows[0]["安装拆卸及辅助设施费"];
				result["不变费用"] = machinePriceTable.Rows[0]["不变费用"];
				result["机械工"] = machinePriceTable.Rows[0]["机械工"];
				result["汽油"] = machinePriceTable.Rows[0]["汽油"];
				result["柴油"] = machinePriceTable.Rows[0]["柴油"];
				result["重油"] = machinePriceTable.Rows[0]["重油"];
				result["煤"] = machinePriceTable.Rows[0]["煤"];
				result["电"] = machinePriceTable.Rows[0]["电"];
				result["水"] = machinePriceTable.Rows[0]["水"];
				result["木柴"] = machinePriceTable.Rows[0]["木柴"];
				result["养路费和车船使用税"] = machinePriceTable.Rows[0]["养路费及车船税"];
				result["可变费用"] = machinePriceTable.Rows[0]["可变费用"];
			}
			table.Rows.Add(result);
			return result;
		}
		#endregion

		#region	Operate Ration

		/// <summary>
		/// Returns false for a null file or an empty connection string. The ration read by rationNo
		/// is renumbered to rationId and appended to the file; these additions are not accepted
		/// here.
		/// </summary>
		public bool AddRation(PriceFile file,int rationId, string rationNo)
		{
			if(file == null)
			{
				return false;
			}

			string connectionString = new DBConnectionManager().GetConnectionString(
				file.Tables["价格属性"].Rows[0]["定额文件"].ToString());
			if(connectionString == "")
			{
				return false;
			}

			RationManager ration = new RationManager(connectionString);
			Ration rationTmp = ration.GetRation(rationNo);
			ration.GetRationProjectNameByNo(rationNo);

			ChangeRationId(rationTmp,rationId);
			FillRationRelativeTables(file,rationTmp);

			return true;
		}

		/// <summary>
		/// Returns true for any non-null file, whether or not rows were removed.
		/// </summary>
		public bool DeleteRation(PriceFile file,int rationId)
		{
			if(file == null)
			{
				return false;
			}
			DeleteRationRelativeTables(file,rationId);
			return true;
		}

		/// <summary>
		/// Overwrites 序号 in 定额 and 定额序号 in the three linked tables so the copied rows point at the
		/// new id.
		/// </summary>
		private void ChangeRationId(Ration ration, int newId)
		{
			foreach(DataRow row in ration.Tables["定额"].Rows)
			{
				row["序号"] = newId;
			}

			foreach(DataRow row in ration.Tables["定额资源"].Rows)
			{
				row["定额序号"] = newId;
			}

			foreach(DataRow row in ration.Tables["混合料配比视图"].Rows)
			{
				row["定额序号"] = newId;
			}

			foreach(DataRow row in ration.Tables["混合料定额视图"].Rows)
			{
				row["定额序号"] = newId;
			}
			ration.AcceptChanges();
		}

		/// <summary>
		/// The four ration tables are appended by position with no duplicate check. A resource is
		/// added only when no file row has the same 名称 and the name is not 定额基价.
		/// </summary>
		private void FillRationRelativeTables(PriceFile file, Ration ration)
		{
			foreach(DataRow row in ration.Tables["定额"].Rows)
			{
				file.Tables["定额"].Rows.Add(row.ItemArray);
			}

			foreach(DataRow row in ration.Tables["定额资源"].Rows)
			{
				file.Tables["定额资源"].Rows.Add(row.ItemArray);
			}

			foreach(DataRow row in ration.Tables["混合料配比视图"].Rows)
			{
				file.Tables["混合料配比视图"].Rows.Add(row.ItemArray);
			}

			foreach(DataRow row in ration.Tables["混合料定额视图"].Rows)
			{
				file.Tables["混合料定额视图"].Rows.Add(row.ItemArray);
			}

			bool exist;
			string rowName;
			foreach(DataRow row in ration.Tables["资源"].Rows)
			{
				exist = false;
				rowName = row["名称"].ToString();
				foreach(DataRow r in file.Tables["资源"].Rows)
				{
					if(r["名称"].ToString() == row["名称"].ToString())
					{
						exist = true;
						break;
					}
				}

				if(!exist && rowName != "定额基价")
				{
					file.Tables["资源"].Rows.Add(row.ItemArray);
				}
			}
		}

		/// <summary>
		/// Deletes the ration's rows from 定额 by 序号 and from the three linked tables by 定额序号,
		/// committing each table, then drops 资源 rows no 定额资源 row references unless their 名称 is in
		/// MachineAssistantResources.
		/// </summary>
		private void DeleteRationRelativeTables(PriceFile file, int rationId)
		{
			DataRow[] rows = file.Tables["定额"].Select("序号=" + rationId.ToString());
			foreach(DataRow row in rows)
			{
				row.Delete();
			}
			file.Tables["定额"].AcceptChanges();

			rows = file.Tables["定额资源"].Select("定额序号=" + rationId.ToString());
			foreach(DataRow row in rows)
			{
				row.Delete();
			}
			file.Tables["定额资源"].AcceptChanges();

			rows = file.Tables["混合料配比视图"].Select("定额序号=" + rationId.ToString());
			foreach(DataRow row in rows)
			{
				row.Delete();
			}
			file.Tables["混合料配比视图"].AcceptChanges();

			rows = file.Tables["混合料定额视图"].Select("定额序号=" + rationId.ToString());
			foreach(DataRow row in rows)
			{
				row.Delete();
			}
			file.Tables["混合料定额视图"].AcceptChanges();

			//资源可能属于机械组成部分
			ArrayList deletedRows = new ArrayList();
			bool filter;
			foreach(DataRow row in file.Tables["资源"].Rows)
			{
				// Checked against the remaining 定额资源 rows of every ration, so a resource another
				// ration uses is kept.
				rows = file.Tables["定额资源"].Select("资源序号=" + row["序号"].ToString());
				if(rows.Length == 0)
				{
					filter = true;
					foreach(string resName in MachineAssistantResources)
					{
					    if(row["名称"].ToString() == resName)
						{
							filter = false;
							break;
						}
					}
					if(filter)
					{
						deletedRows.Add(row);			
					}
				}
				
			}

			foreach(DataRow row in deletedRows)
			{
				// Rows.Find needs a primary key on 资源; rows not found are skipped.
				DataRow removeRow = file.Tables["资源"].Rows.Find(row["序号"]);
				if(removeRow != null)
				{
					removeRow.Delete();
				}
			}
			file.Tables["资源"].AcceptChanges();
		}

		/// <summary>
		/// Builds a new Ration from the file: the 定额 row for the id, its 定额资源 and mixture-view
		/// rows, mixture ration resources fetched per 配比定额序号, and the file's 资源 rows those 定额资源
		/// rows reference. Ids are compared as strings, e.g. 12 matches "12". A null file or
		/// unknown id gives an empty Ration.
		/// </summary>
		public Ration ReadRation(PriceFile file, int rationId)
		{
			Ration ration = new Ration();
			if(file == null)
			{
				return ration;
			}

			string connectionString = new DBConnectionManager().GetConnectionString(
				file.Tables["价格属性"].Rows[0]["定额文件"].ToString());

			foreach(DataRow row in file.Tables["定额"].Rows)
			{
				if(row["序号"].ToString() == rationId.ToString())
				{
					ration = new Ration();
					ration.Tables["定额"].Rows.Add(row.ItemArray);

					foreach(DataRow resRow in file.Tables["定额资源"].Rows)
					{
						if(resRow["定额序号"].ToString() == rationId.ToString())
						{
							ration.Tables["定额资源"].Rows.Add(resRow.ItemArray);
						}
					}

					foreach(DataRow mixRow in file.Tables["混合料配比视图"].Rows)
					{
						if(mixRow["定额序号"].ToString() == rationId.ToString())
						{
							ration.Tables["混合料配比视图"].Rows.Add(mixRow.ItemArray);
						}
					}
					foreach(DataRow mixMerRow in file.Tables["混合料定额视图"].Rows)
					{
						if(mixMerRow["定额序号"].ToString() == rationId.ToString())
						{
							ration.Tables["混合料定额视图"].Rows.Add(mixMerRow.ItemArray);

							//混合料定额资源
							DataTable mixTable = new RationManager(connectionString).GetRationResourceById((int)mixMerRow["配比定额序号"]);
							foreach(DataRow mixResRow in mixTable.Rows)
							{
								if(mixResRow["定额序号"].ToString() == mixMerRow["配比定额序号"].ToString())
								{
									ration.Tables["混合料定额资源"].Rows.Add(mixResRow.ItemArray);
								}
							}
						}
					}

					foreach(DataRow resRow in ration.Tables["定额资源"].Rows)
					{
						foreach(DataRow priceResRow in file.Tables["资源"].Rows)
						{
							if(resRow["资源序号"].ToString() == priceResRow["序号"].ToString() &&
								(!ration.Tables["资源"].Rows.Contains(resRow["资源序号"])))
							{
								ration.Tables["资源"].Rows.Add(priceResRow.ItemArray);
							}
						}
					}
				}
			}

			return ration;
		}

		/// <summary>
		/// Only ration ids already in the file's 定额 table are written: their old rows are deleted
		/// and the ration's tables appended. Ids not in the file are ignored.
		/// </summary>
		public void WriteRation(PriceFile file, Ration ration)
		{
			if(file == null || ration == null)
			{
				return;
			}

			int rationId;
			foreach(DataRow row in ration.Tables["定额"].Rows)
			{
				rationId = (int)(row["序号"]);
				if(file.Tables["定额"].Rows.Contains(rationId))
				{
					DeleteRationRelativeTables(file, rationId);

					FillRationRelativeTables(file,ration);
				}
			}

		}

		#endregion

		/// <summary>
		/// Names kept in 资源 by DeleteRationRelativeTables even when no ration uses them; they match
		/// fuel and labour columns filled in AddMachineRow.
		/// </summary>
		string[] MachineAssistantResources = 
		{
			"机械工", "重油", "汽油", "柴油", "煤", "电", "水", "木柴"
		};
	}
}
