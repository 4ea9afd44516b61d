/*
 * Groups the ration tables into one DataSet and computes a ration's labour, material and machine
 * totals at both the ration price and the budget price. The constructor adds all ten tables.
 * Calculate reads resource rows from the table named "资源" and groups them by resource category 1,
 * 2 or 3. For each row it multiplies the two prices by the quantity GetResourceQuantity finds in
 * the "定额资源" table, and it stores the sums in fields that the read-only properties expose.
 * Observers attached through the ISubject members receive Update(this) when Notify is called.
 */
using System;
using System.Collections;
using System.Data;
using System.ComponentModel;

using System.Xml.Serialization;

namespace RoadBudget.BusinessObjects
{
	/// <summary>
	/// 定额类
	/// </summary>
    [DesignerCategory("Code")]
    [System.Serializable()]
    public class Ration : DataSet, ISubject
	{
		////////////////////////////////////////////////////////////////////////////////
		//// Declarations
        public const string RATION = "定额";

		////////////////////////////////////////////////////////////////////////////////
		//// Fields
        double _humanQuantity = 0;                  //总用工数
        double _rationHumanFee = 0;                 //人工费
        double _rationMaterialFee = 0;              //材料费
        double _rationMachineFee = 0;               //机械费

        double _budgetHumanFee = 0;                 //人工费
        double _budgetMaterialFee = 0;              //材料费
        double _budgetMachineFee = 0;               //机械费
        
        /// <summary>
        /// DataSet serialization does not carry this list, so the deserializing constructor creates
        /// an empty one and attached observers are not kept across serialization.
        /// </summary>
        ArrayList _observers;

        private string _fileGuid;
        private string _changedStatus;

        /// <summary>
        /// A reference that is set and read only through ParentRow; it is null until a caller
        /// assigns it.
        /// </summary>
        private DataRow _parentRow; // 父行

		//////////////////////////////////////////////////////////////////////////
		//// Constructor
        // Default constructor
		public Ration() 
		{
			this.DataSetName = RATION;
			this._changedStatus = "";
            this._fileGuid = "";

            this._parentRow = null;

            this._observers = new ArrayList();

            BuildDataTables();
		}

        /// <summary>
        /// Only the observer list is created here. The string fields stay null instead of the empty
        /// strings the public constructor sets, and the tables and their columns come from the
        /// stream.
        /// </summary>
        protected Ration(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
            this._observers = new ArrayList();
        }

        public bool Calculate()
        {
            // The table is looked up by name and type. If it is absent or is not a ResourceTable,
            // Calculate returns false before resetting anything, so totals from an earlier call
            // remain.
            ResourceTable resTable = this.Tables["资源"] as ResourceTable;
            if (resTable == null)
            {
                return false;
            }
            
            // The totals are reset before summing, so calling Calculate twice gives the same
            // totals rather than doubling them.
            _rationHumanFee = 0;
            _rationMaterialFee = 0;
            _rationMachineFee = 0;

            _budgetHumanFee = 0;
            _budgetMaterialFee = 0;
            _budgetMachineFee = 0;

            _humanQuantity = 0;

            RationTable rationTable = this.Tables[RATION] as RationTable;
            if (rationTable != null)
            {
                if (rationTable.Rows.Count > 0)
                {
                    double f = Convert.ToDouble(rationTable.Rows[0]["人工系数"]);
                    double b = Convert.ToDouble(rationTable.Rows[0]["材料系数"]);
                    double j = Convert.ToDouble(rationTable.Rows[0]["机械系数"]);
                }
            }

            DataRow[] rows;

            // 没有单价的行置零
            foreach (DataRow row in resTable.Rows)
            {
                if (row["定额单价"] == DBNull.Value)
                {
                    row["定额单价"] = 0;
                }
                if(row["预算单价"] == DBNull.Value)
                {
                    row["预算单价"] = 0;
                }
            }
            // AcceptChanges commits every pending change in the resource table, not only the
            // zeroed prices. Added and modified rows become Unchanged and deleted rows are
            // removed, so RowState no longer shows what was edited before the call.
            resTable.AcceptChanges();
            // Select returns only rows whose category index equals 1; rows with any other
            // category, or none, are left out of all three sums.
            rows = resTable.Select("资源类别序号=1");      // 人工
            for (int i = 0; i < rows.Length; i++)
            {
                double rationPrice = Convert.ToDouble(rows[i]["定额单价"]);
                double budgetPrice = Convert.ToDouble(rows[i]["预算单价"]);

                // Example: ration price 50, budget price 60 and quantity 3 add 150 to the ration
                // labour fee, 180 to the budget labour fee and 3 to the labour quantity.
                double quantity = GetResourceQuantity(Convert.ToInt32(rows[i]["序号"]));

                _rationHumanFee += rationPrice * quantity;
                _budgetHumanFee += budgetPrice * quantity;
                _humanQuantity += quantity;
            }

            // Material rows add to the two material fees only; unlike labour, their quantities are
            // not totalled.
            rows = resTable.Select("资源类别序号=2");      // 材
            for (int i = 0; i < rows.Length; i++)
            {
                double rationPrice = Convert.ToDouble(rows[i]["定额单价"]);
                double budgetPrice = Convert.ToDouble(rows[i]["预算单价"]);

                double quantity = GetResourceQuantity(Convert.ToInt32(rows[i]["序号"]));
                _rationMaterialFee += rationPrice * quantity;
                _budgetMaterialFee += budgetPrice * quantity;
            }

            rows = resTable.Select("资源类别序号=3");      // 机
            for (int i = 0; i < rows.Length; i++)
            {
                double rationPrice = Convert.ToDouble(rows[i]["定额单价"]);
                double budgetPrice = Convert.ToDouble(rows[i]["预算单价"]);

                double quantity = GetResourceQuantity(Convert.ToInt32(rows[i]["序号"]));
                _rationMachineFee += rationPrice * quantity;
                _budgetMachineFee += budgetPrice * quantity;
            }
            return true;
        }

        /// <summary>
        /// Looks up the quantity by resource index alone in the table named "定额资源". It returns 0
        /// when that table is missing, when no row matches or when the quantity is DBNull. If
        /// several rows share the index, only the first row Select returns is used; for example,
        /// rows for index 7 holding 2.5 and 4 yield 2.5.
        /// </summary>
        public double GetResourceQuantity(int id)
        {
            RationResourceTable rationResourceTable = this.Tables["定额资源"] as RationResourceTable;
            if (rationResourceTable == null)
            {
                return 0;
            }

            // The id is an int, so concatenation yields a numeric filter such as "资源序号=7" that
            // needs no quoting.
            string filter = "资源序号=" + id;

            DataRow[] rows = rationResourceTable.Select(filter);
            if (rows.Length == 0 || rows[0]["资源数量"] == DBNull.Value)
            {
                return 0;
            }
            return Convert.ToDouble(rows[0]["资源数量"]);
        }

		/// <summary>
		/// Tables.Add throws DuplicateNameException if a table with the same name is already in the
		/// set, so each of these tables must keep a distinct TableName.
		/// </summary>
		private void BuildDataTables()
		{
            // Ration Tables
            this.Tables.Add(new AssistantRationTable());
            this.Tables.Add(new ResourceRegulateTable());
            this.Tables.Add(new MixtureRationRegulateTable());
            this.Tables.Add(new RationTable());
            this.Tables.Add(new RationParamTable());
            this.Tables.Add(new RationResourceTable());
            this.Tables.Add(new MixtureRatioTable());
            this.Tables.Add(new RationMixtureRationTable());
            this.Tables.Add(new ResourceTable());
            this.Tables.Add(new MixtureRationResourceTable());
		}

        /// <summary>
        /// 预算人工费
        /// </summary>
        public double BudgetHumanFee
        {
            get { return _budgetHumanFee; }
        }

        public double BudgetMaterialFee
        {
            get { return _budgetMaterialFee; }
        }

        public double BudgetMachineFee
        {
            get { return _budgetMachineFee; }
        }

        public double RationMaterialFee
        {
            get { return _rationMaterialFee; }
        }

        public double RationHumanFee
        {
            get { return _rationHumanFee; }
        }

        public double RationMachineFee
        {
            get { return _rationMachineFee; }
        }

        public double HumanQuantity
        {
            get { return _humanQuantity; }
        }

        #region ISubject 成员

        public string ChangedStatus
        {
            get
            {
                return _changedStatus;
            }
            set
            {
                _changedStatus = value;
            }
        }

        public string FileGuid
        {
            get
            {
                return _fileGuid;
            }
            set
            {
                _fileGuid = value;
            }
        }

        public bool IsChanged
        {
            get
            {
                return false;
            }
            set
            {}
        }

        /// <summary>
        /// ArrayList accepts duplicates, so attaching one observer twice makes Notify update it
        /// twice; Detach removes only the first matching entry.
        /// </summary>
        public void Attach(IObserver o)
        {
            _observers.Add(o);
        }

        public void Detach(IObserver o)
        {
            _observers.Remove(o);
        }

        /// <summary>
        /// Observers are updated in the order they were attached, and each receives this DataSet.
        /// </summary>
        public void Notify()
        {
            for (int i = 0; i < _observers.Count; i++)
            {
                ((IObserver)_observers[i]).Update(this);
            }
        }

        public DataRow ParentRow
        {
            get
            {
                return _parentRow;
            }
            set
            {
                _parentRow = value;
            }
        }

        #endregion
    }//End of Class
}
