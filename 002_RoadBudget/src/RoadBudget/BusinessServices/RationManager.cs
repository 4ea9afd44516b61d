/*
 * Loads ration (定额) data from a database through RationVisitor and ResourceVisitor, and edits a
 * ration held in memory as a Ration DataSet of named tables. Each database read calls
 * _coder.Decode first and _coder.Encode in a finally block, so Encode runs even when the visitor
 * throws. Most edits change a resource quantity through ModifyResourceQuantity, which writes 定额资源
 * and 资源调整表 and then calls RefreshResource to recompute the 调整结果 values and the summed row.
 * Adjustments that must be undone later record a 定额参数表 row; undo reads that row back and deletes
 * it. ReadRation copies one ration out of an XmlFile, and WriteRation writes it back by deleting
 * the old rows and then copying the new ones in.
 */
using System;
using System.Collections;
using System.Data;

using RoadBudget.BusinessObjects;
using RoadBudget.DataAccess;



namespace RoadBudget.BusinessServices
{
	/// <summary>
	/// Instance methods share _connectionString and _coder, so one instance serves one ration
	/// database; the static members use only what they are passed or the global configuration.
	/// </summary>
	public class RationManager
	{
		//定义成员变量
		private string				_connectionString;
		/// <summary>
		/// Set to an empty string on construction and exposed read-only through ChangedStatus;
		/// LogChangedStatus writes to the Ration's own ChangedStatus, not to this field.
		/// </summary>
		private string				_changedStatus;


		/// <summary>
		/// Its ConnectionString is kept equal to _connectionString by InternalConstruct and the
		/// ConnectionString setter.
		/// </summary>
		private DbCoder				_coder = new DbCoder();


		public RationManager(string connectionString)
		{
			InternalConstruct(connectionString);
		}


		/// <summary>
		/// Shared setup for the constructor: clears the status and gives the same connection string
		/// to this manager and to its coder.
		/// </summary>
		private void InternalConstruct(string connectionString)
		{
			_changedStatus		=	"";

			_connectionString	=	connectionString;

			_coder.ConnectionString = connectionString;
		}

		public string ChangedStatus 
		{
			get	{
					return	_changedStatus;
				}
		}

		public string ConnectionString
		{
			get	{
					return	_connectionString;
				}
			// Assigning here also updates _coder, so the visitors and the coder keep working
			// against the same database.
			set	{
					_connectionString	=	value;

					_coder.ConnectionString = _connectionString;
				}
		}


		/// <summary>
		/// 列出所有定额库文件
		/// </summary>
		public static void InitializeRationFileList()
		{
			// Rebuilds the static RationFileList from the connection table in the configuration:
			// the list is emptied first, then filled with the 名称 of every row whose 类型 text equals
			// DBFileType.Ration.ToString().
			try	{
					RationFileList.Values.Clear();

					XmlFile file = BusinessServicesConfiguration.DBConnectionFile;
                

					foreach (DataRow row in file.Tables["数据库连接表"].Rows)
					{
						if	(row["类型"].ToString() == DBFileType.Ration.ToString())
						{
							RationFileList.Values.Add(row["名称"].ToString());
						}
					}
				}
			catch (Exception e)
			{
				// Any failure is rethrown as a plain Exception that carries only the original
				// message text.
				throw	new	Exception("InitializeRationPropertyList " + e.Message);
			}
		}

		/// <summary>
		/// A null price file gives an empty string. Otherwise the 定额文件 value in the first 价格属性 row
		/// is handed to DBConnectionManager to get its connection string.
		/// </summary>
		public static string		GetConnectionStringFromPrice(PriceFile file)
		{
			if	(file == null)
				return	string.Empty;


			// Needs at least one row in 价格属性; an empty table throws here.
			string	targetFile	= file.Tables["价格属性"].Rows[0]["定额文件"].ToString();

			DBConnectionManager manager = new DBConnectionManager();
			return	manager.GetConnectionString(targetFile);
		}
		/// <summary>
		/// 获得定额文件连接字符串
		/// </summary>
		public static string		GetConnectionStringFromProject(ProjectFile file)
		{
			if   (file == null)
				return	string.Empty;

					
			string	targetFile	=	file.Tables["工程属性"].Rows[0]["定额文件"].ToString();
			
			DBConnectionManager		manager	=	new DBConnectionManager();
			return	manager.GetConnectionString(targetFile);
		}
		/// <summary>
		/// Every database read below follows one pattern: Decode the coder, open a visitor on
		/// _connectionString inside using so it is disposed, read, and Encode in finally. This one
		/// returns the visitor's project name for the given ration number.
		/// </summary>
		public	string					GetRationProjectNameByNo(string rationNo)
		{
			_coder.Decode("USER_PLACEHOLDER", "PASSWORD_PLACEHOLDER", "KEY_PLACEHOLDER");
			

			string	projectName	=	string.Empty;

			try
			{
				using (RationVisitor visitor = new RationVisitor(_connectionString))
				{
					projectName	=	visitor.GetRationProjectNameByNo(rationNo);
				}
			}
			finally
			{
				_coder.Encode();
			}

			return	projectName;
		}
		/// <summary>
		/// Returns whatever RationVisitor.GetRation gives for the number; the return value stays
		/// null only if the visitor call throws, in which case the exception propagates after
		/// Encode.
		/// </summary>
		public	Ration					GetRation(string rationNo)
		{
			_coder.Decode("USER_PLACEHOLDER", "PASSWORD_PLACEHOLDER", "KEY_PLACEHOLDER");
			

			Ration			ration	=	null;

			try
			{
				using (RationVisitor visitor = new RationVisitor(_connectionString))
				{
					ration		=	visitor.GetRation(rationNo);
				}
			}
			finally
			{
				_coder.Encode();
			}

			return	ration;

		}
		/// <summary>
		/// Existence check through the visitor; false is the default and is returned only when the
		/// visitor says so.
		/// </summary>
		public	bool					FindRation(string rationNo)
		{
			_coder.Decode("USER_PLACEHOLDER", "PASSWORD_PLACEHOLDER", "KEY_PLACEHOLDER");
			

			bool			isFind	=	false;

			try
			{
				using (RationVisitor visitor = new RationVisitor(_connectionString))
				{
					isFind	=	visitor.FindRation(rationNo);
				}
			}
			finally
			{
				_coder.Encode();
			}

			return	isFind;
		}
		/// <summary>
		/// Reads through RationVisitor.GetRations; GetAllRations below uses a separate visitor
		/// method.
		/// </summary>
		public	RationTable				GetRations()
		{
			_coder.Decode("USER_PLACEHOLDER", "PASSWORD_PLACEHOLDER", "KEY_PLACEHOLDER");
			

			RationTable		rations	=	null;

			try
			{
				using (RationVisitor visitor = new RationVisitor(_connectionString))
				{
					rations			=	visitor.GetRations();
				}
			}
			finally
			{
				_coder.Encode();
			}

			return	rations;
		}
		/// <summary>
		/// Takes the numeric ration id, unlike the lookups above that take a ration number string.
		/// </summary>
		public	RationResourceTable		GetRationResourceById(int id)
		{
			_coder.Decode("USER_PLACEHOLDER", "PASSWORD_PLACEHOLDER", "KEY_PLACEHOLDER");
			

			RationResourceTable resources	=	null;

			try
			{
				using (RationVisitor visitor = new RationVisitor(_connectionString))
				{
					resources		=	visitor.GetRationResourceById(id);
				}
			}
			finally
			{
				_coder.Encode();
			}

			return	resources;
		}
		/// <summary>
		/// Uses ResourceVisitor rather than RationVisitor, opened on the same connection string.
		/// </summary>
		public	ResourceTable			GetResources()
		{
			_coder.Decode("USER_PLACEHOLDER", "PASSWORD_PLACEHOLDER", "KEY_PLACEHOLDER");
			

			ResourceTable resources	=	null;

			try
			{
				using (ResourceVisitor visitor = new ResourceVisitor(_connectionString))
				{
					resources		=	visitor.GetResources();
				}
			}
			finally
			{
				_coder.Encode();
			}

			return	resources;
		}
		public	ResourceTable			GetResourceByNo(string no)
		{
			_coder.Decode("USER_PLACEHOLDER", "PASSWORD_PLACEHOLDER", "KEY_PLACEHOLDER");
			

			ResourceTable resources	=	null;

			try
			{
				using (ResourceVisitor visitor = new ResourceVisitor(_connectionString))
				{
					resources		=	visitor.GetResourceByNo(no);
				}
			}
			finally
			{
				_coder.Encode();
			}

			return	resources;
		}
		/// <summary>
		/// Same Decode, visitor, Encode sequence, returning the visitor's index table.
		/// </summary>
		public	RationIndexTable		GetRationIndex()
		{
			_coder.Decode("USER_PLACEHOLDER", "PASSWORD_PLACEHOLDER", "KEY_PLACEHOLDER");
			

			RationIndexTable indexes	=	null;

			try
			{
				using (RationVisitor visitor = new RationVisitor(_connectionString))
				{
					indexes			=	visitor.GetRationIndex();
				}
			}
			finally
			{
				_coder.Encode();
			}

			return	indexes;
		}
		/// <summary>
		/// Reads through RationVisitor.GetAllRations.
		/// </summary>
		public	RationTable				GetAllRations()
		{
			_coder.Decode("USER_PLACEHOLDER", "PASSWORD_PLACEHOLDER", "KEY_PLACEHOLDER");
			

			RationTable		rations	=	null;

			try
			{
				using (RationVisitor visitor = new RationVisitor(_connectionString))
				{
					rations			=	visitor.GetAllRations();
				}
			}
			finally
			{
				_coder.Encode();
			}

			return	rations;
		}



		/// <summary>
		/// Applies or undoes one adjustment on an in-memory ration. Forward, each category-1
		/// resource whose name contains "人工" gains factor/10*3.5 (unit factor 1000 gives +350).
		/// Each category-3 resource whose name contains "搅拌机" is set to 0, and its earlier quantity
		/// is saved in a PARAM_MIXTURE parameter row. Undo restores the saved quantities, subtracts
		/// the same labour amount and deletes the parameter row. Nothing happens for a null ration
		/// or an empty 定额 table.
		/// </summary>
		public void MassMixMixture(Ration ration, bool undo)
		{
			if	((ration == null) || (ration.Tables["定额"].Rows.Count == 0))
				return;


			DataRow[]		rows	=	null;
			DataTable		paramTable	=	ration.Tables["定额参数表"];

			if	(undo == true)
			{
				string			unit		=	ration.Tables["定额"].Rows[0]["单位"].ToString();
				// The unit factor comes from the first number in the 单位 text, for example "1000
				// m3" gives 1000, so the labour change scales with the unit.
				double			factor		=	new ProjectManager().GetUnitFactor(unit);
				DataTable		resTable	=	ration.Tables["资源"];
				DataTable		resRation	=	ration.Tables["定额资源"];


				string			param		=	"";
				rows	=	paramTable.Select("标识=" + RationParamTable.PARAM_MIXTURE);
				if	(rows.Length > 0)
				{
					param	=	rows[0]["参数"].ToString();
				}

				// 参数 holds "id,qty," pairs. For example "12,0.5,13,0.8," splits into 5 parts, the
				// trailing empty part is ignored by Length/2 = 2, and resource 12 is set to 0.5
				// and resource 13 to 0.8. With no parameter row, "" gives zero pairs.
				string[]		resValues	=	param.Split(",".ToCharArray());
				for (int i = 0; i < resValues.Length/2; i++)
				{
					int				id		=	Convert.ToInt32(resValues[i*2]);
					double			qty		=	Convert.ToDouble(resValues[i*2 + 1]);


					ModifyResourceQuantity(ration, id, qty);
				}


				// Runs after the mixer quantities are restored and reads 资源数量 from 定额资源 again, so
				// it subtracts from the current quantity.
				foreach (DataRow row in resTable.Rows)
				{
					int				resTypeID	=	Convert.ToInt32(row["资源类别序号"].ToString());
					string			resName		=	row["名称"].ToString();


					if	((resTypeID == 1) && (resName.IndexOf("人工") != -1))
					{
						int			resId	=	Convert.ToInt32(row["序号"].ToString());
						DataRow[]	resRows	=	resRation.Select("资源序号=" + resId);


						if	(resRows.Length > 0)
						{
							double		qty		=	Convert.ToDouble(resRows[0]["资源数量"].ToString());

							qty		=	qty - factor / 10 * 3.5;


							ModifyResourceQuantity(ration, resId, qty);
						}
					}
				}


				// Deletes every PARAM_MIXTURE row so that a later forward call starts from a clean
				// state.
				rows	=	paramTable.Select("标识=" + RationParamTable.PARAM_MIXTURE);
				if	(rows.Length > 0)
				{
					foreach (DataRow row in rows)
					{
						row.Delete();
					}
				}

			}
			else
			{
				string			unit		=	ration.Tables["定额"].Rows[0]["单位"].ToString();
				double			factor		=	new ProjectManager().GetUnitFactor(unit);
				DataTable		resTable	=	ration.Tables["资源"];
				DataTable		resRation	=	ration.Tables["定额资源"];
				// A scratch table that collects a copy of each mixer resource row before its
				// quantity is zeroed.
				ResourceTable	resTmp		=	new ResourceTable();


				foreach (DataRow row in resTable.Rows)
				{
					int				resTypeID	=	Convert.ToInt32(row["资源类别序号"].ToString());
					string			resName		=	row["名称"].ToString();


					if	((resTypeID == 1) && (resName.IndexOf("人工") != -1))
					{
						int			resId	=	Convert.ToInt32(row["序号"].ToString());
						DataRow[]	resRows	=	resRation.Select("资源序号=" + resId);


						if	(resRows.Length > 0)
						{
							double		qty		=	Convert.ToDouble(resRows[0]["资源数量"].ToString());

							qty		=	qty + factor / 10 * 3.5;
						

							ModifyResourceQuantity(ration, resId, qty);
						}
					}
					else if	((resTypeID == 3) && (resName.IndexOf("搅拌机") != -1))
					{
						int			resId	=	Convert.ToInt32(row["序号"].ToString());
						DataRow[]	resRows	=	resRation.Select("资源序号=" + resId);


						if	(resRows.Length > 0)
						{
							double		qty		=	Convert.ToDouble(resRows[0]["资源数量"].ToString());
							// The 预算单价 column of the copy is used only to carry the old quantity
							// into the parameter string built below.
							DataRow		newRow	=	resTmp.Rows.Add(row.ItemArray);
							newRow["预算单价"]		=	qty;

							ModifyResourceQuantity(ration, resId, 0);
						}
					}
				}


				// Builds "id,qty," for each saved mixer, ending with a trailing comma; the undo
				// branch reads this exact format.
				string			paramRes	=	"";
				foreach (DataRow row in resTmp.Rows)
				{
					paramRes	=	paramRes + row["序号"].ToString() + ",";

					paramRes	=	paramRes + row["预算单价"].ToString() + ",";
				}

				DataRow			paramRow	=	paramTable.NewRow();
				paramRow["定额序号"]			=	ration.Tables["定额"].Rows[0]["序号"];
				paramRow["标识"]				=	RationParamTable.PARAM_MIXTURE;
				paramRow["名称"]				=	RationParamTable.NAME_MIXTURE;
				paramRow["参数"]				=	paramRes;
				paramTable.Rows.Add(paramRow);

			}

			// Commits every change, including the deleted parameter rows, so none stays pending.
			ration.AcceptChanges();
		}
		/// <summary>
		/// Forward, every resource in category 1 or 3 is multiplied by 1.26 and a PARAM_INSIDE row
		/// with an empty 参数 is added. Undo divides the same resources by 1.26 and deletes the row.
		/// For example 10 becomes 12.6, and undo turns 12.6 back into 10. Unlike MassMixMixture
		/// there is no name filter.
		/// </summary>
		public void InsideUseOutside(Ration ration, bool undo)
		{
			if	((ration == null) || (ration.Tables["定额"].Rows.Count == 0))
				return;

			DataRow[]		rows	=	null;
			DataTable		paramTable	=	ration.Tables["定额参数表"];

			if	(undo == true)
			{
				DataTable		resTable	=	ration.Tables["资源"];
				DataTable		resRation	=	ration.Tables["定额资源"];


				foreach (DataRow row in resTable.Rows)
				{
					int				resTypeID	=	Convert.ToInt32(row["资源类别序号"].ToString());


					if	((resTypeID == 1) || (resTypeID == 3))
					{
						int			resId	=	Convert.ToInt32(row["序号"].ToString());
						DataRow[]	resRows	=	resRation.Select("资源序号=" + resId);


						if	(resRows.Length > 0)
						{
							double		qty		=	Convert.ToDouble(resRows[0]["资源数量"].ToString());

							// Divides whatever quantity is current, so any other edit made after
							// the forward call is divided too.
							qty		=	qty / 1.26;


							ModifyResourceQuantity(ration, resId, qty);
						}
					}
				}



				rows	=	paramTable.Select("标识=" + RationParamTable.PARAM_INSIDE);
				if	(rows.Length > 0)
				{
					foreach (DataRow row in rows)
					{
						row.Delete();
					}
				}

			}
			else
			{
				DataTable		resTable	=	ration.Tables["资源"];
				DataTable		resRation	=	ration.Tables["定额资源"];


				foreach (DataRow row in resTable.Rows)
				{
					int				resTypeID	=	Convert.ToInt32(row["资源类别序号"].ToString());


					if	((resTypeID == 1) || (resTypeID == 3))
					{
						int			resId	=	Convert.ToInt32(row["序号"].ToString());
						DataRow[]	resRows	=	resRation.Select("资源序号=" + resId);


						if	(resRows.Length > 0)
						{
							double		qty		=	Convert.ToDouble(resRows[0]["资源数量"].ToString());

							qty		=	qty * 1.26;


							ModifyResourceQuantity(ration, resId, qty);
						}
					}
				}



				DataRow			paramRow	=	paramTable.NewRow();
				paramRow["定额序号"]			=	ration.Tables["定额"].Rows[0]["序号"];
				paramRow["标识"]				=	RationParamTable.PARAM_INSIDE;
				paramRow["名称"]				=	RationParamTable.NAME_INSIDE;
				paramRow["参数"]				=	"";
				paramTable.Rows.Add(paramRow);
			}

			ration.AcceptChanges();
		}
		/// <summary>
		/// Only marks the ration: forward adds a PARAM_GRAVEL parameter row and undo deletes every
		/// such row; no resource quantities change here.
		/// </summary>
		public void UseGravel(Ration ration, bool undo)
		{
			if	((ration == null) || (ration.Tables["定额"].Rows.Count == 0))
				return;

			DataRow[]		rows	=	null;
			DataTable		paramTable	=	ration.Tables["定额参数表"];

			if	(undo == true)
			{
				rows	=	paramTable.Select("标识=" + RationParamTable.PARAM_GRAVEL);
				if	(rows.Length > 0)
				{
					foreach (DataRow row in rows)
					{
						row.Delete();
					}
				}

			}
			else
			{
				DataRow			paramRow	=	paramTable.NewRow();
				paramRow["定额序号"]			=	ration.Tables["定额"].Rows[0]["序号"];
				paramRow["标识"]				=	RationParamTable.PARAM_GRAVEL;
				paramRow["名称"]				=	RationParamTable.NAME_GRAVEL;
				paramRow["参数"]				=	"";
				paramTable.Rows.Add(paramRow);

			}

			ration.AcceptChanges();
		}
		/// <summary>
		/// Sets the factor relative to the factor stored in the PARAM_PRESS row, which is 1.0 when
		/// there is no row or it does not parse. Forward adds 3*(factor-oriFactor)*unit/1000 to the
		/// resource named exactly "人工" and multiplies tractor, grader and roller resources by
		/// factor/oriFactor. For example unit 1000, old 1.0, new 1.2: labour +0.6 and machines
		/// ×1.2. Calling again with 1.5 adds 0.9 and multiplies by 1.5/1.2.
		/// </summary>
		public void MixAndPress(Ration ration, double factor, bool undo)
		{
			if	((ration == null) || (ration.Tables["定额"].Rows.Count == 0))
				return;

			DataRow[]		rows	=	null;
			DataTable		paramTable	=	ration.Tables["定额参数表"];
			// Uses this class's own GetUnitFactor, unlike the methods above that call
			// ProjectManager.
			double			unit		=	GetUnitFactor(ration.Tables["定额"].Rows[0]["单位"].ToString());

			double			oriFactor	=	1.0;
			rows		=	paramTable.Select("标识=" + RationParamTable.PARAM_PRESS);
			if	(rows.Length > 0)
			{
				try
				{
					oriFactor	=	Convert.ToDouble(rows[0]["参数"].ToString());
				}
				catch
				{
					oriFactor	=	1.0;
				}
			}

			// The labour amount added since the baseline of 1.0. Undo subtracts it in one step;
			// for example stored 1.5 with unit 1000 gives 1.5.
			double			oriQty		=	3 * (oriFactor - 1) * unit / 1000;
			double			qty			=	3 * (factor - oriFactor) * unit / 1000;


			if	(undo == true)
			{
				foreach (DataRow row in ration.Tables["资源"].Rows)
				{
					if	(row["名称"].ToString() == "人工")
					{
						rows	=	ration.Tables["定额资源"].Select("资源序号=" + row["序号"].ToString());
						if	(rows.Length > 0)
						{
							double			oldRes	=	ConvertDoubleType(rows[0]["资源数量"]);
							oldRes				=	oldRes - oriQty;
				
							ModifyResourceQuantity(ration, (int)row["序号"], oldRes);
						}
					}
					else if	((row["名称"].ToString().IndexOf("拖拉机") != -1) || (row["名称"].ToString().IndexOf("平地机") != -1)
						     || (row["名称"].ToString().IndexOf("压路机") != -1))
					{
						rows	=	ration.Tables["定额资源"].Select("资源序号=" + row["序号"].ToString());
						if	(rows.Length > 0)
						{
							double			oldRes	=	ConvertDoubleType(rows[0]["资源数量"]);
							// Undo divides machines by the stored factor, which returns them to
							// the baseline only when each forward step multiplied them by
							// factor/oriFactor.
							oldRes				=	oldRes / oriFactor;
				
							ModifyResourceQuantity(ration, (int)row["序号"], oldRes);
						}
					}
				}


				rows	=	paramTable.Select("标识=" + RationParamTable.PARAM_PRESS);
				if	(rows.Length > 0)
				{
					foreach (DataRow row in rows)
					{
						row.Delete();
					}
				}
			}
			else
			{
				foreach (DataRow row in ration.Tables["资源"].Rows)
				{
					if	(row["名称"].ToString() == "人工")
					{
						rows	=	ration.Tables["定额资源"].Select("资源序号=" + row["序号"].ToString());
						if	(rows.Length > 0)
						{
							double			oldRes	=	ConvertDoubleType(rows[0]["资源数量"]);
							oldRes				=	oldRes + qty;
				
							ModifyResourceQuantity(ration, (int)row["序号"], oldRes);
						}
					}
					else if	((row["名称"].ToString().IndexOf("拖拉机") != -1) || (row["名称"].ToString().IndexOf("平地机") != -1)
						|| (row["名称"].ToString().IndexOf("压路机") != -1))
					{
						rows	=	ration.Tables["定额资源"].Select("资源序号=" + row["序号"].ToString());
						if	(rows.Length > 0)
						{
							double			oldRes	=	ConvertDoubleType(rows[0]["资源数量"]);
							oldRes				=	oldRes * factor / oriFactor;
				
							ModifyResourceQuantity(ration, (int)row["序号"], oldRes);
						}
					}
				}

				// Keeps one PARAM_PRESS row holding the latest factor: an existing row is
				// overwritten, otherwise one is created.
				rows	=	paramTable.Select("标识=" + RationParamTable.PARAM_PRESS);
				if	(rows.Length > 0)
				{
					rows[0]["参数"]	=	factor.ToString();
				}
				else
				{
					DataRow			paramRow	=	paramTable.NewRow();
					paramRow["定额序号"]			=	ration.Tables["定额"].Rows[0]["序号"];
					paramRow["标识"]				=	RationParamTable.PARAM_PRESS;
					paramRow["名称"]				=	RationParamTable.NAME_PRESS;
					paramRow["参数"]				=	factor.ToString();
					paramTable.Rows.Add(paramRow);
				}
			}

			ration.AcceptChanges();
		}



		/// <summary>
		/// Builds a comma-separated summary of every adjustment on the ration and stores it in
		/// ration.ChangedStatus and, when present, in ration.ParentRow["调整状态"]. For example 人工系数
		/// 1.2 plus a parameter row named N gives "工x1.2,N". A null ration or an empty 定额 table
		/// leaves both untouched.
		/// </summary>
		public void LogChangedStatus(Ration ration)
		{
			if	((ration == null) || (ration.Tables["定额"].Rows.Count == 0))
				return;

			string		status		=	"";
			bool		isChanged	=	false;
			DataTable	parentTable	=	ration.Tables["定额"];

			// These casts need the coefficient columns to hold a double; DBNull or another type
			// throws InvalidCastException.
			if	((double)parentTable.Rows[0]["人工系数"] != 1.0)
			{
				status		=	status + "工x" + parentTable.Rows[0]["人工系数"].ToString() + ",";
			}
			if	((double)parentTable.Rows[0]["材料系数"] != 1.0)
			{
				status		=	status + "料x" + parentTable.Rows[0]["材料系数"].ToString() + ",";
			}
			if	((double)parentTable.Rows[0]["机械系数"] != 1.0)
			{
				status		=	status + "机x" + parentTable.Rows[0]["机械系数"].ToString() + ",";
			}
				
			foreach (DataRow row in ration.Tables["辅助定额"].Rows)
			{
				status		=	status + row["定额代号"].ToString() + "x" + row["消耗量"].ToString() + ",";
			}
				
			// Only rows with an 最优调整 value are listed, as code + "量" + value.
			foreach (DataRow row in ration.Tables["资源调整表"].Rows)
			{
				if	(row["最优调整"] != System.DBNull.Value)
				{
					status		=	status + row["资源代号"].ToString() + "量" + row["最优调整"].ToString() + ",";
				}
			}


			// All adjusted ratios are written only if at least one 调整结果 differs from its 定额配比
			// text. They are joined by ":" and the last ":" becomes ",", for example "30:70,".
			foreach (DataRow row in ration.Tables["混合料配比视图"].Rows)
			{
				if	(row["定额配比"].ToString() != row["调整结果"].ToString())
				{
					isChanged		=	true;
					break;
				}
			}

			if	(isChanged == true)
			{
				foreach (DataRow row in ration.Tables["混合料配比视图"].Rows)
				{
					status	=	status + row["调整结果"].ToString() + ":";
				}

				status	=	status.Substring(0, status.Length - 1) + ",";
			}



			DataTable	origTable	=	ration.Tables["混合料定额视图"];
			DataTable	changedTable=	ration.Tables["混合料定额调整表"];

			// Rows are compared by position, so 混合料定额调整表 must have at least as many rows as
			// 混合料定额视图, in the same order.
			for (int i = 0; i < origTable.Rows.Count; i++)
			{
				if	((origTable.Rows[i]["定额代号"].ToString() != changedTable.Rows[i]["定额代号"].ToString())
					||(origTable.Rows[i]["消耗量"].ToString() != changedTable.Rows[i]["消耗量"].ToString()))
				{
					status	=	status + origTable.Rows[i]["定额代号"].ToString() + "改" 
								+ changedTable.Rows[i]["定额代号"].ToString() + "量" + changedTable.Rows[i]["消耗量"].ToString() + ",";
				}
			}

			// Every parameter row contributes its name, so each adjustment that was recorded with
			// a parameter row appears by name.
			foreach (DataRow row in ration.Tables["定额参数表"].Rows)
			{
				status	=	status + row["名称"].ToString() + ",";
			}


			// Removes the trailing comma; with no adjustments the status stays empty.
			if	(status.Length > 0)
				status	=	status.Substring(0, status.Length - 1);

			if	(ration.ParentRow != null)
			{
				ration.ParentRow["调整状态"]	=	status;

				ration.ParentRow.AcceptChanges();
			}

			ration.ChangedStatus	=	status;


			ration.AcceptChanges();
		}
		/// <summary>
		/// Returns the first space-separated word that parses as a number. "1000 m2" gives 1000;
		/// "m2" or "" gives 1.0. A null unit throws on Split before the try is reached.
		/// </summary>
		public double GetUnitFactor(string unit)
		{
			double			factor	=	1.0;

			string[]		words	=	unit.Split(" ".ToCharArray());
			try
			{
				for (int i = 0; i < words.Length; i++)
				{
					if	(IsRealNumber(words[i]) == true)
					{
						factor	=	double.Parse(words[i]);

						break;
					}
				}
			}
			catch
			{
			}

			return	factor;
		}
		/// <summary>
		/// Uses double.Parse with the current culture and reports false on any parse exception, so
		/// GetUnitFactor's Parse call does not throw for the words it accepts.
		/// </summary>
		private bool IsRealNumber(string num)
		{
			bool				isRealNumber	=	false;

			try
			{
				double			d	=	double.Parse(num);

				isRealNumber	=	true;
			}
			catch
			{
				return	isRealNumber;
			}

			return	isRealNumber;
		}
		/// <summary>
		/// Adds each resource of addend into summand. Each quantity is first scaled by summand's
		/// own coefficient for its category (1 人工系数, 2 材料系数, 3 机械系数) and then passed to
		/// AddResource. summand is changed in place and returned; null for either argument returns
		/// null.
		/// </summary>
		public Ration Plus(Ration summand, Ration addend)
		{
			if	((summand == null) || (addend == null))
				return	null;


			DataRow			row			= summand.Tables["定额"].Rows[0];
			int				rationId	= (int)row["序号"];

			double			humanFactor = ConvertDoubleType(row["人工系数"]);
			double			materialFactor = ConvertDoubleType(row["材料系数"]);
			double			machineFactor = ConvertDoubleType(row["机械系数"]);

			foreach (DataRow rationRow in addend.Tables["定额资源"].Rows)
			{
				// A new table for each 定额资源 row, so AddResource normally receives only the
				// resource that matches that row.
				ResourceTable		resSummand		=	new ResourceTable();

				foreach (DataRow resRow in addend.Tables["资源"].Rows)
				{
					if	(resRow["序号"].ToString() == rationRow["资源序号"].ToString())
					{
						resSummand.Rows.Add(resRow.ItemArray);

						double		qty		=	ConvertDoubleType(rationRow["资源数量"]);
						if	((int)resRow["资源类别序号"] == 1)
						{
							qty		= qty * humanFactor;
						}
						else if	((int)resRow["资源类别序号"] == 2)
						{
							qty		= qty * materialFactor;
						}
						else if	((int)resRow["资源类别序号"] == 3)
						{
							qty		= qty * machineFactor;
						}

						AddResource(summand, resSummand, qty);
					}
				}
			}


			return	summand;
		}
		/// <summary>
		/// Multiplies every 资源数量 in 定额资源 in place and commits. The same object is returned, so
		/// callers that pass it to Plus have also changed the ration they passed in. Only 定额资源
		/// changes, not 资源调整表.
		/// </summary>
		public Ration Multiply(Ration faciend, double factor)
		{
			if	(faciend == null)
				return	null;


			DataRow			row			= faciend.Tables["定额"].Rows[0];

			foreach (DataRow rationRow in faciend.Tables["定额资源"].Rows)
			{
				// A direct cast, so a DBNull quantity throws here, unlike ConvertDoubleType.
				double		qty		=	(double)rationRow["资源数量"];

				rationRow["资源数量"]	=	qty * factor;
			}

			faciend.AcceptChanges();

			return	faciend;
		}
		/// <summary>
		/// Stores the new 人工系数 and rescales each category-1 resource's 非最优调整 by new/old. For
		/// example 5 with old 1.0 and new 1.2 becomes 6; an old coefficient of 0 sets it to 0,
		/// which avoids dividing by zero. AjustMaterialFactor and AjustMachineFactor do the same
		/// for categories 2 and 3.
		/// </summary>
		public	void AjustHumanFactor(Ration ration, double human)
		{
			if	(ration == null)
				return;


			DataRow			row			= ration.Tables["定额"].Rows[0];
			double			originalHuman	= ConvertDoubleType(row["人工系数"]);
			row["人工系数"]					= human;


			foreach (DataRow resRow in ration.Tables["资源"].Rows)
			{
				if	((int)resRow["资源类别序号"] == 1)
				{
					foreach (DataRow rationRow in ration.Tables["资源调整表"].Rows)
					{
						if	(rationRow["序号"].ToString() == resRow["序号"].ToString())
						{
							double		qty		=	ConvertDoubleType(rationRow["非最优调整"]);
							if	(originalHuman == 0)
							{
								qty = 0;
							}
							else
							{
								qty = qty * human / originalHuman;
							}

							ModifyResourceQuantity(ration, (int)rationRow["序号"], qty);
						}
					}
				}
			}


			// ModifyResourceQuantity already calls RefreshResource; this call runs once more after
			// the loop, with no zero removal.
			RefreshResource(ration, false);
		}
		/// <summary>
		/// Same steps as AjustHumanFactor, applied to 材料系数 and category-2 resources.
		/// </summary>
		public	void AjustMaterialFactor(Ration ration, double material)
		{
			if	(ration == null)
				return;


			DataRow			row			= ration.Tables["定额"].Rows[0];
			double			originalMaterial= ConvertDoubleType(row["材料系数"]);
			row["材料系数"]					= material;

			foreach (DataRow resRow in ration.Tables["资源"].Rows)
			{
				if	((int)resRow["资源类别序号"] == 2)
				{
					foreach (DataRow rationRow in ration.Tables["资源调整表"].Rows)
					{
						if	(rationRow["序号"].ToString() == resRow["序号"].ToString())
						{
							double		qty		=	ConvertDoubleType(rationRow["非最优调整"]);
							if	(originalMaterial == 0)
							{
								qty = 0;
							}
							else
							{
								qty = qty * material / originalMaterial;
							}
						
							ModifyResourceQuantity(ration, (int)rationRow["序号"], qty);
						}
					}
				}
			}


			RefreshResource(ration, false);
		}
		/// <summary>
		/// Same steps as AjustHumanFactor, applied to 机械系数 and category-3 resources.
		/// </summary>
		public	void AjustMachineFactor(Ration ration, double machine)
		{
			if	(ration == null)
				return;


			DataRow			row			= ration.Tables["定额"].Rows[0];
			double			originalMachine= ConvertDoubleType(row["机械系数"]);
			row["机械系数"]					= machine;

			foreach (DataRow resRow in ration.Tables["资源"].Rows)
			{
				if	((int)resRow["资源类别序号"] == 3)
				{
					foreach (DataRow rationRow in ration.Tables["资源调整表"].Rows)
					{
						if	(rationRow["序号"].ToString() == resRow["序号"].ToString())
						{
							double		qty		=	ConvertDoubleType(rationRow["非最优调整"]);
							if	(originalMachine == 0)
							{
								qty = 0;
							}
							else
							{
								qty = qty * machine / originalMachine;
							}
						
							ModifyResourceQuantity(ration, (int)rationRow["序号"], qty);
						}
					}
				}
			}


			RefreshResource(ration, false);
		}









		/// <summary>
		/// 基本功能：addend加到summand上，其操作对象是系统资源数据表
		/// 特例说明：无
		/// </summary>
		public void AddAssistantRation(Ration summand, Ration addend, double qty)
		{
			if	((summand == null) || (addend == null))
				return;


			Ration			ass	=	Plus(summand, Multiply(addend, qty));

			DataRow			parent		= ass.Tables["定额"].Rows[0];
			int				parentId	= (int)parent["序号"];

			foreach (DataRow row in addend.Tables["定额"].Rows)
			{
				DataRow		newRow	=	ass.Tables["辅助定额"].NewRow();

				newRow["父序号"]		=	parentId;
				newRow["定额代号"]		=	row["定额代号"];
				newRow["名称"]			=	row["名称"];
				newRow["单位"]			=	row["单位"];
				newRow["消耗量"]		=	qty;
			
				ass.Tables["辅助定额"].Rows.Add(newRow);
			}

			ass.AcceptChanges();
		}
		/// <summary>
		/// Applies only the difference: old 2 and new 3 adds 1× assRation, while old 3 and new 0
		/// subtracts 3×. assRation is scaled in place by Multiply.
		/// </summary>
		public void ModifyAssistantRationQuantity(Ration ration, Ration assRation, double oldQty, double newQty)
		{
			if	((ration == null) || (assRation == null))
				return;


			Plus(ration, Multiply(assRation, newQty - oldQty));

			RefreshResource(ration, false);


			ration.AcceptChanges();
		}
		/// <summary>
		/// Deletes the first 辅助定额 row whose 序号 matches rationId, then subtracts oldQty × assRation
		/// through ModifyAssistantRationQuantity with a new quantity of 0.
		/// </summary>
		public void RemoveAssistantRation(Ration ration, Ration assRation, int rationId, double oldQty)
		{
			if	((ration == null) || (assRation == null))
				return;


			DataTable		assTable	=	ration.Tables["辅助定额"];

			foreach (DataRow row in assTable.Rows)
			{
				if	(row["序号"].ToString() == rationId.ToString())
				{
					row.Delete();

					break;
				}
			}
			assTable.AcceptChanges();


			ModifyAssistantRationQuantity(ration, assRation, oldQty, 0);

			
			ration.AcceptChanges();
		}



		public double ConvertDoubleType(object o)
		{
			if	(o == Convert.DBNull)
				return	0;

			return	Convert.ToDouble(o);
		}
		/// <summary>
		/// With removeZero, first drops resources whose 定额消耗 and 调整结果 are both 0. Then each 资源调整表
		/// row's 调整结果 and matching 资源数量 are set from 最优调整 when it is present, otherwise from 非最优调整.
		/// A set 最优调整 therefore overrides any quantity written by ModifyResourceQuantity. Last, the
		/// row whose 资源代号 is "999" receives the sum of 调整结果 × 定额基价 over all other rows.
		/// </summary>
		public void RefreshResource(Ration ration, bool removeZero)
		{
			if	(ration == null)
				return;


			if	(removeZero == true)
			{
				// Ids are collected first and removed afterwards, so the rows are not deleted
				// while 资源调整表 is being enumerated.
				ArrayList			del		=	new ArrayList();

				foreach (DataRow row in ration.Tables["资源调整表"].Rows)
				{
					if	((ConvertDoubleType(row["定额消耗"]) == 0)
						&& (ConvertDoubleType(row["调整结果"]) == 0))
					{
						del.Add(row["序号"]);
					}
				}

				foreach (int id in del)
				{
					RemoveResource(ration, id);
				}
			}

			foreach (DataRow row in ration.Tables["资源调整表"].Rows)
			{
				if	(row["最优调整"] != System.DBNull.Value)
				{
					// Direct casts: 最优调整 is checked for DBNull, but 非最优调整 below must hold a
					// double.
					double	qty		=	(double)row["最优调整"];

					row["调整结果"] =	qty;

					foreach (DataRow rationRow in ration.Tables["定额资源"].Rows)
					{
						if	(rationRow["资源序号"].ToString() == row["序号"].ToString())
						{
							rationRow["资源数量"]	=	qty;
						}
					}
				}
				else
				{
					double	qty		=	(double)row["非最优调整"];

					row["调整结果"] =	qty;

					foreach (DataRow rationRow in ration.Tables["定额资源"].Rows)
					{
						if	(rationRow["资源序号"].ToString() == row["序号"].ToString())
						{
							rationRow["资源数量"]	=	qty;
						}
					}
				}
			}


			double			costFromRes = 0;
			// Stays "-1" when no "999" row exists, in which case no 定额资源 row is updated with the
			// sum.
			string			sumResId	= "-1";
			string			tmp			= "999";
			foreach (DataRow row in ration.Tables["资源调整表"].Rows)
			{
				if	(row["资源代号"].ToString() != tmp)
				{
					// Example: rows (2 × 10) and (0.5 × 40) give 40, which is written into the
					// "999" row and its 定额资源 row.
					costFromRes		= costFromRes + ConvertDoubleType(row["调整结果"])
						* ConvertDoubleType(row["定额基价"]);
				}
			}
			foreach (DataRow row in ration.Tables["资源调整表"].Rows)
			{
				if	(row["资源代号"].ToString() == tmp)
				{
					sumResId		=	row["序号"].ToString();
					row["调整结果"] = costFromRes;

					break;
				}
			}


			foreach (DataRow row in ration.Tables["定额资源"].Rows)
			{
				if	(row["资源序号"].ToString() == sumResId)
				{
					row["资源数量"]	=	costFromRes;

					break;
				}
			}


			ration.AcceptChanges();
		}
		/// <summary>
		/// Rescales one mixture component from its base consumption by the ratio change. For
		/// example 定额消耗 0.6, 定额配比 30 and 调整结果 25 give 0.5. A 定额配比 of 0 returns at once to avoid
		/// dividing by zero. A null 调整结果 is written back as 0, which sets the quantity to 0.
		/// </summary>
		public void ModifyMixtureRatioQuantity(Ration ration, DataRow ratioRow)
		{
			if	(ration == null)
				return;


			double			orgRatio		=	(double)ratioRow["定额配比"];
			if	(orgRatio == 0)
			{
				return;
			}

			int				resId			=	(int)ratioRow["资源序号"];
			double			changedRatio	=	0;
			if	(ratioRow["调整结果"] == System.DBNull.Value)
			{
				ratioRow["调整结果"]	=	0;
			}
			else
			{
				changedRatio	=	(double)ratioRow["调整结果"];
			}


			foreach (DataRow row in ration.Tables["混合料配比视图"].Rows)
			{
				if	(row["资源序号"].ToString() == resId.ToString())
				{
					// Starts from the 定额消耗 in 资源调整表, not the current quantity, so repeated edits
					// do not build on each other.
					double		qty		=	GetResourceRationQuantity(ration, resId);

					qty		=	qty * changedRatio / orgRatio;

					ModifyResourceQuantity(ration, resId, qty);

					break;
				}
			}
		}
		/// <summary>
		/// Adds mixRation × (new − original 消耗量) to the ration and refreshes. The original value
		/// comes from DataRowVersion.Original, so changedRow must have an original version; a newly
		/// added row without one throws.
		/// </summary>
		public void ModifyMixtureRationQuantity(Ration ration, Ration mixRation, DataRow changedRow)
		{
			if	(ration == null)
				return;


			string			changedRatioId	=	changedRow["定额代号"].ToString();
			double			orgQty			=	ConvertDoubleType(changedRow["消耗量", DataRowVersion.Original]);
			double			changedQty		=	0;
			if	(changedRow["消耗量"] == System.DBNull.Value)
			{
				changedRow["消耗量"]	=	0;
			}
			else
			{
				changedQty		=	(double)changedRow["消耗量"];
			}


			Plus(ration, Multiply(mixRation, changedQty - orgQty));
			RefreshResource(ration, false);


			ration.AcceptChanges();
		}
		/// <summary>
		/// Replaces one mixture ration by another in 混合料定额调整表 and moves the resources: the old
		/// ration's resources are subtracted and the new ration's added at the same 消耗量. Both
		/// oldRation and newRation are scaled in place. When no row matches the old code, ratio
		/// stays 0 and the resource quantities do not change.
		/// </summary>
		public	void ExchangeMixtureRation(Ration ration, Ration oldRation, Ration newRation)
		{
			if	((ration == null) || (oldRation == null) || (newRation == null))
				return;


			double			ratio	=	0;
			string			rationCode	=	oldRation.Tables["定额"].Rows[0]["定额代号"].ToString();
			foreach (DataRow row in ration.Tables["混合料定额调整表"].Rows)
			{
				if	(row["定额代号"].ToString() == rationCode)
				{
					ratio	=	(double)row["消耗量"];


					DataRow		newRatio	=	newRation.Tables["定额"].Rows[0];

					row["配比定额序号"]		=	newRatio["序号"];
					row["定额代号"]			=	newRatio["定额代号"];
					row["名称"]				=	newRatio["名称"];
					row["单位"]				=	newRatio["单位"];


					// Commits the new code and name on this row only; the resource changes below
					// commit through AddResource.
					row.AcceptChanges();

					break;
				}
			}


			Multiply(oldRation, ratio * -1);
			Plus(ration, oldRation);
			Multiply(newRation, ratio);
			Plus(ration, newRation);
		}
		/// <summary>
		/// Returns 定额消耗 (the base consumption) of the first matching 资源调整表 row, or 0 when there is
		/// none.
		/// </summary>
		private double GetResourceRationQuantity(Ration ration, int resourceId)
		{
			if	(ration == null)
				return	0;


			double			qty	=	0;
			foreach (DataRow row in ration.Tables["资源调整表"].Rows)
			{
				if	(row["序号"].ToString() == resourceId.ToString())
				{
					qty	=	ConvertDoubleType(row["定额消耗"]);
					break;
				}
			}
		
			return	qty;
		}
		/// <summary>
		/// Writes qty to the first matching 定额资源 row and to the first matching 资源调整表 row as both
		/// 调整结果 and 非最优调整, then refreshes. A resource with 最优调整 set keeps that value after the
		/// refresh.
		/// </summary>
		public void ModifyResourceQuantity(Ration ration, int resourceId, double qty)
		{
			if	(ration == null)
				return;


			foreach (DataRow row in ration.Tables["定额资源"].Rows)
			{
				if	(row["资源序号"].ToString() == resourceId.ToString())
				{
					row["资源数量"]			=	qty;

					break;
				}
			}

			foreach (DataRow row in ration.Tables["资源调整表"].Rows)
			{
				if	(row["序号"].ToString() == resourceId.ToString())
				{
					row["调整结果"]		=	qty;
					row["非最优调整"]		=	qty;

					break;
				}
			}

			RefreshResource(ration, false);

			ration.AcceptChanges();
		}
		/// <summary>
		/// Removes the resource id from 定额资源, 资源 and 资源调整表, committing each table so the deleted
		/// rows are removed at once.
		/// </summary>
		public void RemoveResource(Ration ration, int resourceId)
		{
			if	(ration == null)
				return;


			DataRow[]		rows	=	ration.Tables["定额资源"].Select("资源序号=" + resourceId.ToString());
			foreach (DataRow row in rows)
			{
				row.Delete();
			}
			ration.Tables["定额资源"].AcceptChanges();

			rows	=	ration.Tables["资源"].Select("序号=" + resourceId.ToString());
			foreach (DataRow row in rows)
			{
				row.Delete();
			}
			ration.Tables["资源"].AcceptChanges();

			rows	=	ration.Tables["资源调整表"].Select("序号=" + resourceId.ToString());
			foreach (DataRow row in rows)
			{
				row.Delete();
			}
			ration.Tables["资源调整表"].AcceptChanges();
		}
		/// <summary>
		/// Needs a primary key on the 资源 table for Rows.Contains. A new resource gets rows in 资源,
		/// 定额资源 and 资源调整表 with 定额消耗 0 and the given quantity. For a resource already present,
		/// quantity is added to 资源数量 only when its 最优调整 is null; otherwise nothing changes.
		/// </summary>
		public void AddResource(Ration ration, ResourceTable res, double quantity)
		{
			if	((ration == null) || (res == null))
				return;

			if	(ration.Tables["定额"].Rows.Count == 0)
				return;

			int				rationId	= (int)ration.Tables["定额"].Rows[0]["序号"];

			foreach (DataRow row in res.Rows)
			{
				if	(!ration.Tables["资源"].Rows.Contains(row["序号"]))
				{
					ration.Tables["资源"].Rows.Add(row.ItemArray);

					DataRow			res1	=	ration.Tables["定额资源"].NewRow();
					res1["定额序号"]		=	ration.Tables["定额"].Rows[0]["序号"];
					res1["资源序号"]		=	row["序号"];
					res1["资源数量"]		=	quantity;
					ration.Tables["定额资源"].Rows.Add(res1);

					DataRow			adj	=	ration.Tables["资源调整表"].NewRow();
					adj["定额序号"]		=	rationId;
					adj["序号"]			=	row["序号"];
					adj["资源代号"]		=	row["资源代号"];
					adj["名称"]			=	row["名称"];
					adj["单位"]			=	row["单位"];
					adj["定额基价"]		=	row["定额单价"];
					adj["定额消耗"]		=	0;
					adj["调整结果"]		=	quantity;
					adj["非最优调整"]		=	quantity;
					ration.Tables["资源调整表"].Rows.Add(adj);
				}
				else
				{
					foreach (DataRow rationRow in ration.Tables["定额资源"].Rows)
					{
						if	(rationRow["资源序号"].ToString() == row["序号"].ToString())
						{
							// Reads the current quantity with a direct cast, so a DBNull 资源数量
							// throws here.
							double			qty		=	(double)rationRow["资源数量"] + quantity;

							foreach (DataRow resRow in ration.Tables["资源调整表"].Rows)
							{
								if	((resRow["序号"].ToString() == rationRow["资源序号"].ToString())
									&& (resRow["最优调整"] == System.DBNull.Value))
								{
									resRow["非最优调整"]		=	qty;
									resRow["调整结果"]		=	qty;
									rationRow["资源数量"]	=	qty;
								}
							}
						}
					}
				}
			}


			ration.AcceptChanges();
		}














		/// <summary>
		/// 基本功能：删除单个定额的关联资源记录
		/// 特例说明：当单个定额更新时，则必须清除独立定额文件或工程定额文件中的单个定额记录
		/// </summary>
		public void DeleteRelativeTables(XmlFile file, int rationId)
		{
			DataRow[]	rows = null;

			rows = file.Tables["定额"].Select("序号=" + rationId.ToString());
			foreach (DataRow row in rows)
			{
				row.Delete();
			}
			file.Tables["定额"].AcceptChanges();

			rows = file.Tables["定额参数表"].Select("定额序号=" + rationId.ToString());
			foreach (DataRow row in rows)
			{
				row.Delete();
			}
			file.Tables["定额参数表"].AcceptChanges();

			rows = file.Tables["定额资源"].Select("定额序号=" + rationId.ToString());
			foreach (DataRow row in rows)
			{
				row.Delete();
			}
			file.Tables["定额资源"].AcceptChanges();

			rows = file.Tables["混合料配比视图"].Select("定额序号=" + rationId.ToString());
			foreach (DataRow row in rows)
			{
				row.Delete();
			}
			file.Tables["混合料配比视图"].AcceptChanges();

			rows = file.Tables["混合料定额视图"].Select("定额序号=" + rationId.ToString());
			foreach (DataRow row in rows)
			{
				row.Delete();
			}
			file.Tables["混合料定额视图"].AcceptChanges();



			// Runs after the 定额资源 rows are deleted and committed, so resources used only by this
			// ration now have no referencing row and are removed. Rows.Find needs a primary key on
			// 资源.
			ArrayList	unused	=	new ArrayList();
			foreach (DataRow row in file.Tables["资源"].Rows)
			{
				rows = file.Tables["定额资源"].Select("资源序号=" + row["序号"].ToString());
				if	(rows.Length == 0)
				{
					unused.Add(row);
				}
			}
			foreach (DataRow row in unused)
			{
				DataRow		found	=	file.Tables["资源"].Rows.Find(row["序号"]);
				if	(found != null)
				{
					found.Delete();
				}
			}
			file.Tables["资源"].AcceptChanges();


			rows = file.Tables["辅助定额"].Select("父序号=" + rationId.ToString());
			foreach (DataRow row in rows)
			{
				row.Delete();
			}
			file.Tables["辅助定额"].AcceptChanges();

			rows = file.Tables["资源调整表"].Select("定额序号=" + rationId.ToString());
			foreach (DataRow row in rows)
			{
				row.Delete();
			}
			file.Tables["资源调整表"].AcceptChanges();

			rows = file.Tables["混合料定额调整表"].Select("定额序号=" + rationId.ToString());
			foreach (DataRow row in rows)
			{
				row.Delete();
			}
			file.Tables["混合料定额调整表"].AcceptChanges();
		}

		/// <summary>
		/// 基本功能：用指定的定额填充关联表
		/// 特例说明：文件资源表及方案资源表中已存在的资源不重复添加
		/// </summary>
		public void FillRelativeTables(SolutionFile solFile, XmlFile file, Ration ration)
		{
			foreach (DataRow row in ration.Tables["定额"].Rows)
			{
				file.Tables["定额"].Rows.Add(row.ItemArray);
			}

			foreach (DataRow row in ration.Tables["定额参数表"].Rows)
			{
				file.Tables["定额参数表"].Rows.Add(row.ItemArray);
			}

			foreach (DataRow row in ration.Tables["定额资源"].Rows)
			{
				file.Tables["定额资源"].Rows.Add(row.ItemArray);
			}

			foreach (DataRow row in ration.Tables["混合料配比视图"].Rows)
			{
				file.Tables["混合料配比视图"].Rows.Add(row.ItemArray);
			}

			foreach (DataRow row in ration.Tables["混合料定额视图"].Rows)
			{
				file.Tables["混合料定额视图"].Rows.Add(row.ItemArray);
			}



			foreach (DataRow row in ration.Tables["资源"].Rows)
			{
				bool		isFound	=	false;

				foreach (DataRow tmp in file.Tables["资源"].Rows)
				{
					if	(tmp["序号"].ToString() == row["序号"].ToString())
					{
						isFound	=	true;
						break;
					}
				}

				if	(!isFound)
				{
					file.Tables["资源"].Rows.Add(row.ItemArray);
				}
			}


			foreach (DataRow row in ration.Tables["辅助定额"].Rows)
			{
				file.Tables["辅助定额"].Rows.Add(row.ItemArray);
			}

			foreach (DataRow row in ration.Tables["资源调整表"].Rows)
			{
				file.Tables["资源调整表"].Rows.Add(row.ItemArray);
			}

			foreach (DataRow row in ration.Tables["混合料定额调整表"].Rows)
			{
				file.Tables["混合料定额调整表"].Rows.Add(row.ItemArray);
			}


			foreach (DataRow row in ration.Tables["资源"].Rows)
			{
				bool		isFound	=	false;

				foreach (DataRow tmp in solFile.Tables["资源"].Rows)
				{
					if	(tmp["序号"].ToString() == row["序号"].ToString())
					{
						isFound	=	true;
						break;
					}
				}

				if	(!isFound)
				{
					solFile.Tables["资源"].Rows.Add(row.ItemArray);
				}
			}
		}

		/// <summary>
		/// 基本功能：当前定额序号
		/// 特例说明：无
		/// </summary>
		public int GetRationId(Ration ration)
		{
			if	(ration == null)
				return	-1;


			int				id	=	-1;
			if	(ration.Tables["定额"].Rows.Count > 0)
			{
				id			=	(int)ration.Tables["定额"].Rows[0]["序号"];
			}

			return	id;
		}
		/// <summary>
		/// Renames a resource id in 资源, 资源调整表 and 定额资源. It refuses and returns false when newId
		/// already exists in 资源, which needs a primary key there for Find; a null ration also gives
		/// false.
		/// </summary>
		public bool ChangeResourceId(Ration ration, int oldId, int newId)
		{
			if	(ration == null)
				return	false;


			DataTable		adjTable	=	ration.Tables["资源调整表"];
			DataTable		resRation	=	ration.Tables["定额资源"];
			DataTable		resources	=	ration.Tables["资源"];
			if	(resources.Rows.Find(newId) != null)
				return	false;

			DataRow[]		rows		=resources.Select("序号=" + oldId.ToString());
			foreach (DataRow row in rows)
			{
				row["序号"]			=	newId;
			}

			rows					=	adjTable.Select("序号=" + oldId.ToString());
			foreach (DataRow row in rows)
			{
				row["序号"]			=	newId;
			}

			rows					=	resRation.Select("资源序号=" + oldId.ToString());
			foreach (DataRow row in rows)
			{
				row["资源序号"]		=	newId;
			}


			ration.AcceptChanges();


			return	true;
		}
		/// <summary>
		/// Rewrites the ration id in every table of the ration, including 父序号 in 辅助定额. A null
		/// ration throws here.
		/// </summary>
		public void ChangeRationId(Ration ration, int newId)
		{
			foreach (DataRow row in ration.Tables["定额"].Rows)
			{
				row["序号"]		=	newId;
			}

			foreach (DataRow row in ration.Tables["定额参数表"].Rows)
			{
				row["定额序号"]	=	newId;
			}

			foreach (DataRow row in ration.Tables["定额资源"].Rows)
			{
				row["定额序号"]	=	newId;
			}

			foreach (DataRow row in ration.Tables["混合料配比视图"].Rows)
			{
				row["定额序号"]	=	newId;
			}

			foreach (DataRow row in ration.Tables["混合料定额视图"].Rows)
			{
				row["定额序号"]	=	newId;
			}

			
			foreach (DataRow row in ration.Tables["辅助定额"].Rows)
			{
				row["父序号"]	=	newId;
			}

			foreach (DataRow row in ration.Tables["资源调整表"].Rows)
			{
				row["定额序号"]	=	newId;
			}

			foreach (DataRow row in ration.Tables["混合料定额调整表"].Rows)
			{
				row["定额序号"]	=	newId;
			}



			ration.AcceptChanges();
		}
		/// <summary>
		/// Maps each incoming resource onto a solution resource: first a name and unit match in
		/// solRes, then in sysRes, copying 序号 and 资源代号. With no match, a new solRes row is added,
		/// and its code is replaced by a new GUID string when the code is already used in either
		/// table. Returns false if any table is null.
		/// </summary>
		public bool RegisteResources(DataTable res, DataTable sysRes, DataTable solRes)
		{
			if	((res == null) || (solRes == null) || (sysRes == null))
				return	false;


			foreach (DataRow row in res.Rows)
			{
				string		rcode	=	row["资源代号"].ToString();
				string		name	=	row["名称"].ToString();
				string		unit	=	row["单位"].ToString();

				// Single quotes are doubled so names such as "a'b" keep the DataTable.Select
				// filter valid.
				string		filterName	=	name.Replace("'", "''");
				string		filterUnit	=	unit.Replace("'", "''");
				string		filterCode	=	rcode.Replace("'", "''");

				DataRow[]	rows	=	solRes.Select("名称='" + filterName + "' AND 单位='" + filterUnit + "'");
				if	(rows.Length > 0)
				{
					row["序号"]		=	rows[0]["序号"];
					row["资源代号"]	=	rows[0]["资源代号"];
				}
				else
				{
					rows	=	sysRes.Select("名称='" + filterName + "' AND 单位='" + filterUnit + "'");
					if	(rows.Length > 0)
					{
						row["序号"]		=	rows[0]["序号"];
						row["资源代号"]	=	rows[0]["资源代号"];
					}
					else
					{
						string	resCode	=	rcode;
						rows		=	solRes.Select("资源代号='" + filterCode + "'");
						if	(rows.Length > 0)
						{
							resCode	=	System.Guid.NewGuid().ToString();
						}
						else
						{
							rows	=	sysRes.Select("资源代号='" + filterCode + "'");
							if	(rows.Length > 0)
							{
								resCode	=	System.Guid.NewGuid().ToString();
							}
						}

						DataRow newRow		= solRes.NewRow();
						newRow["资源代号"]	= resCode;
						newRow["名称"]		= name;
						newRow["单位"]		= unit;
						newRow["资源类别序号"]	= row["资源类别序号"];
						newRow["定额单价"]	= row["定额单价"];
						newRow["预算单价"]	= row["预算单价"];

						solRes.Rows.Add(newRow);

						// 序号 is read back from the added row, so the resource takes whatever value
						// solRes gives new rows.
						row["序号"]		=	newRow["序号"];
					}
				}
			}

			return	true;
		}
		/// <summary>
		/// A lighter read than ReadRation: copies only the matching 定额 row, its 定额资源 rows and the
		/// 资源 rows they reference. An id that is not found gives an empty Ration. The file needs a
		/// 工程属性 row.
		/// </summary>
		public Ration ReadRationForCalculation(XmlFile file, int rationId)
		{
			Ration			ration	=	new Ration();

			if	(file == null)
				return	ration;

			DBConnectionManager		manager	=	new DBConnectionManager();

			string	connectionString	=	manager.GetConnectionString(file.Tables["工程属性"].Rows[0]["定额文件"].ToString());


			foreach (DataRow row in file.Tables["定额"].Rows)
			{
				if	(row["序号"].ToString() == rationId.ToString())
				{
					ration	=	new Ration();

					ration.Tables["定额"].Rows.Add(row.ItemArray);


					foreach (DataRow tmp in (file.Tables["定额资源"].Rows))
					{
						if	(tmp["定额序号"].ToString() == rationId.ToString())
						{
							ration.Tables["定额资源"].Rows.Add(tmp.ItemArray);
						}
					}



					foreach (DataRow row1 in ration.Tables["定额资源"].Rows)
					{
						foreach (DataRow row2 in  file.Tables["资源"].Rows)
						{
							// Rows.Contains needs a primary key on the Ration's 资源 table; it keeps
							// a resource from being added twice.
							if	((row1["资源序号"].ToString() == row2["序号"].ToString())
							&& (!ration.Tables["资源"].Rows.Contains(row1["资源序号"])))
							{
								ration.Tables["资源"].Rows.Add(row2.ItemArray);
							}
						}
					}
				}
			}

			return	ration;
		}
		/// <summary>
		/// Copies the matching ration and all its related rows out of file and stops at the first
		/// match. It then builds 资源调整表 and 混合料定额调整表 when the file had none, fills null 调整结果 ratios,
		/// and commits. An id that is not found gives an empty Ration, for which the refresh
		/// helpers do nothing.
		/// </summary>
		public Ration ReadRation(XmlFile file, int rationId)
		{
			Ration			ration	=	new Ration();

			if	(file == null)
				return	ration;

			DBConnectionManager		manager	=	new DBConnectionManager();

			string	connectionString	=	manager.GetConnectionString(file.Tables["工程属性"].Rows[0]["定额文件"].ToString());


			foreach (DataRow row in file.Tables["定额"].Rows)
			{
				if	(row["序号"].ToString() == rationId.ToString())
				{
					DataRow[]	rows	=	null;


					ration	=	new Ration();

					ration.Tables["定额"].Rows.Add(row.ItemArray);


					rows	=	file.Tables["定额参数表"].Select("定额序号=" + rationId);
					foreach (DataRow tmp in rows)
					{
						ration.Tables["定额参数表"].Rows.Add(tmp.ItemArray);
					}


					foreach (DataRow tmp in (file.Tables["定额资源"].Rows))
					{
						if	(tmp["定额序号"].ToString() == rationId.ToString())
						{
							ration.Tables["定额资源"].Rows.Add(tmp.ItemArray);
						}
					}


					foreach (DataRow tmp in (file.Tables["混合料配比视图"].Rows))
					{
						if	(tmp["定额序号"].ToString() == rationId.ToString())
						{
							ration.Tables["混合料配比视图"].Rows.Add(tmp.ItemArray);
						}
					}

					foreach (DataRow tmp in (file.Tables["混合料定额视图"].Rows))
					{
						if	(tmp["定额序号"].ToString() == rationId.ToString())
						{
							ration.Tables["混合料定额视图"].Rows.Add(tmp.ItemArray);
						}
					}



					foreach (DataRow row1 in ration.Tables["定额资源"].Rows)
					{
						foreach (DataRow row2 in  file.Tables["资源"].Rows)
						{
							if	((row1["资源序号"].ToString() == row2["序号"].ToString())
							&& (!ration.Tables["资源"].Rows.Contains(row1["资源序号"])))
							{
								ration.Tables["资源"].Rows.Add(row2.ItemArray);
							}
						}
					}



					foreach (DataRow tmp in (file.Tables["辅助定额"].Rows))
					{
						if	(tmp["父序号"].ToString() == rationId.ToString())
						{
							ration.Tables["辅助定额"].Rows.Add(tmp.ItemArray);
						}					
					}

					foreach (DataRow tmp in (file.Tables["资源调整表"].Rows))
					{
						if	(tmp["定额序号"].ToString() == rationId.ToString())
						{
							ration.Tables["资源调整表"].Rows.Add(tmp.ItemArray);
						}					
					}

					foreach (DataRow tmp in (file.Tables["混合料定额调整表"].Rows))
					{
						if	(tmp["定额序号"].ToString() == rationId.ToString())
						{
							ration.Tables["混合料定额调整表"].Rows.Add(tmp.ItemArray);
						}					
					}

					break;
				}
			}


			// Runs after all copying, because each helper only fills in what the file did not
			// supply.
			RefreshResourceRegulateTable(ration);
			RefreshMixtureRatioTable(ration);
			RefreshMixtureRationRegulateTable(ration);


			ration.AcceptChanges();


			return	ration;
		}
		/// <summary>
		/// Builds 资源调整表 only when it is empty, so adjustments already saved in the file are kept.
		/// 定额消耗, 调整结果 and 非最优调整 all start at the 资源数量 value.
		/// </summary>
		private void RefreshResourceRegulateTable(Ration ration)
		{
			if	(ration == null)
				return;

			if	((ration.Tables["定额"].Rows.Count == 0) || (ration.Tables["资源调整表"].Rows.Count > 0))
				return;


			int				rationID	=	(int)ration.Tables["定额"].Rows[0]["序号"];

			foreach (DataRow row1 in ration.Tables["定额资源"].Rows)
			{
				foreach (DataRow row2 in ration.Tables["资源"].Rows)
				{
					if	(row2["序号"].ToString() == row1["资源序号"].ToString())
					{
						DataRow			newRow	=	ration.Tables["资源调整表"].NewRow();

						newRow["定额序号"]		=	rationID;

						newRow["序号"]			=	row2["序号"];
						newRow["资源代号"]		=	row2["资源代号"];
						newRow["名称"]			=	row2["名称"];
						newRow["单位"]			=	row2["单位"];
						newRow["定额基价"]		=	row2["定额单价"];

						newRow["定额消耗"]		=	row1["资源数量"];
						newRow["调整结果"]		=	row1["资源数量"];
						newRow["非最优调整"]	=	row1["资源数量"];


						ration.Tables["资源调整表"].Rows.Add(newRow);
					}
				}
			}


			ration.AcceptChanges();
		}
		/// <summary>
		/// Builds the editable copy of 混合料定额视图 only when 混合料定额调整表 is empty; LogChangedStatus
		/// compares the two by position.
		/// </summary>
		private void RefreshMixtureRationRegulateTable(Ration ration)
		{
			if	(ration == null)
				return;

			if	((ration.Tables["定额"].Rows.Count == 0) || (ration.Tables["混合料定额调整表"].Rows.Count > 0))
				return;


			foreach (DataRow row1 in ration.Tables["混合料定额视图"].Rows)
			{
				DataRow 			newRow	=	ration.Tables["混合料定额调整表"].NewRow();

				newRow["定额序号"]			=	row1["定额序号"];
				newRow["配比定额序号"]		=	row1["配比定额序号"];
				newRow["定额代号"]			=	row1["定额代号"];
				newRow["名称"]				=	row1["名称"];
				newRow["单位"]				=	row1["单位"];
				newRow["消耗量"]			=	row1["消耗量"];


				ration.Tables["混合料定额调整表"].Rows.Add(newRow);
			}


			ration.AcceptChanges();
		}
		/// <summary>
		/// Fills each null 调整结果 with its 定额配比, so an untouched ratio matches and is not listed as
		/// changed. There is no commit here; ReadRation commits afterwards.
		/// </summary>
		private void RefreshMixtureRatioTable(Ration ration)
		{
			if	(ration == null)
				return;

			if	((ration.Tables["定额"].Rows.Count == 0))
				return;


			foreach (DataRow row in ration.Tables["混合料配比视图"].Rows)
			{
				if	(row["调整结果"] == System.DBNull.Value)
				{
					row["调整结果"]		=	row["定额配比"];
				}
			}
		}

		/// <summary>
		/// 基本功能：根据编制专用的关联表值写入定额库文件的相应关联表
		/// 特例说明：无
		/// </summary>
		public void WriteRation(SolutionFile solFile, XmlFile file, Ration ration)
		{

			if	((solFile == null) || (file == null) || (ration == null))
				return;


			int				rationId;

			foreach (DataRow row in ration.Tables["定额"].Rows)
			{
				rationId		=	(int)row["序号"];

				DeleteRelativeTables(file, rationId);
			}


			FillRelativeTables(solFile, file, ration);	
		}
	}
}
