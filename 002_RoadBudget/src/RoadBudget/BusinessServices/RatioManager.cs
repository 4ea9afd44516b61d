/*
 * Reads ratio reference data from the ratio database and writes it into an in-memory RatioFile.
 * Each query method creates a new RatioVisitor on the connection string resolved in the
 * constructor. It calls _coder.Decode before the query and _coder.Encode in a finally block, so
 * the two calls stay paired even when the query throws. The import, fill and renumbering methods
 * turn the file's events off while they edit its 费率计算表 and 估算费率 tables in bulk. Distance-based
 * rates use GetInterpolationSection to find the bounding standard distances, then interpolate
 * between them or extrapolate past the last one.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

using CyvaNo.SystemTracer;
using RoadBudget.BusinessObjects;
using RoadBudget.DataAccess;

namespace RoadBudget.BusinessServices
{
	public class RatioManager
	{
		/// <summary>
		/// Resolved once in the constructor and given both to _coder and to every RatioVisitor this
		/// instance creates.
		/// </summary>
		string _connectionString;
        /// <summary>
        /// Shared by every query method on this instance; each method calls Decode on it before
        /// opening a visitor and Encode afterwards.
        /// </summary>
        DbCoder _coder = new DbCoder();

        /// <summary>
        /// Looks up the connection string for DataAccessConfiguration.RatioDataBaseName and hands
        /// it to _coder before any query method can run.
        /// </summary>
        public RatioManager()
        {
            _connectionString = new DBConnectionManager().GetConnectionString(DataAccessConfiguration.RatioDataBaseName);
            _coder.ConnectionString = _connectionString;
        }

        /// <summary>
        /// Returns the whole standards table as the visitor loads it; the visitor is disposed
        /// before the method returns.
        /// </summary>
        public RatioStandardTable GetRatioStandards()
        {
            // Decode runs outside the try, so if it throws, the matching Encode in the finally
            // block is never reached.
            _coder.Decode(@"<coder-user>", @"<coder-password>", @"<coder-key>");
            RatioStandardTable standards = null;
            try
            {
                using (RatioVisitor visitor = new RatioVisitor(_connectionString))
                {
                    standards = visitor.GetRatioStandards();
                }
            }
            finally
            {
                _coder.Encode();
            }
            return standards;
        }

        /// <summary>
        /// Looks up a standard by exact match on its 名称 column and returns that row's 序号. It
        /// returns -1 when the table is null or no row matches. On duplicate names the first row in
        /// table order wins.
        /// </summary>
        public int GetRatioStandardId(string name)
        {
            _coder.Decode(@"<coder-user>", @"<coder-password>", @"<coder-key>");
            int idx = -1;
            RatioStandardTable table = null;
            try
            {
                using (RatioVisitor visitor = new RatioVisitor(_connectionString))
                {
                    table = visitor.GetRatioStandards();
                }
                if (table != null)
                {
                    foreach (DataRow r in table.Rows)
                    {
                        // The comparison is an ordinal string equality, so it is case and
                        // whitespace sensitive; a null name matches no row.
                        if (r["名称"].ToString() == name)
                        {
                            idx = (int)r["序号"];
                            break;
                        }
                    }
                }
            }
            finally
            {
                _coder.Encode();
            }
            return idx;
        }

        /// <summary>
        /// Loads the category table with the same Decode, visitor, Encode pattern as the other
        /// queries.
        /// </summary>
        public RatioCategoryTable GetRatioCategories()
        {
            _coder.Decode(@"<coder-user>", @"<coder-password>", @"<coder-key>");
            RatioCategoryTable categories = null;
            try
            {
                using (RatioVisitor visitor = new RatioVisitor(_connectionString))
                {
                    categories = visitor.GetRatioCategories();
                }
            }
            finally
            {
                _coder.Encode();
            }
            return categories;
        }

        /// <summary>
        /// Loads the project table with the same Decode, visitor, Encode pattern.
        /// </summary>
        public RatioProjectTable GetRatioProjects()
        {
            _coder.Decode(@"<coder-user>", @"<coder-password>", @"<coder-key>");
            RatioProjectTable projects = null;
            try
            {
                using (RatioVisitor visitor = new RatioVisitor(_connectionString))
                {
                    projects = visitor.GetRatioProjects();
                }
            }
            finally
            {
                _coder.Encode();
            }
            return projects;
        }

        /// <summary>
        /// Returns the distinct ratio names for one standard. InitializeRatioPropertyList later
        /// splits them by 费率类别序号 into the per-category lists.
        /// </summary>
        public NameFieldTable GetDistinctRatioName(int standardId)
        {
            _coder.Decode(@"<coder-user>", @"<coder-password>", @"<coder-key>");
            NameFieldTable names = null;
            try
            {
                using (RatioVisitor visitor = new RatioVisitor(_connectionString))
                {
                    names = visitor.GetDistinctRatioName(standardId);
                }
            }
            finally
            {
                _coder.Encode();
            }
            return names;
        }

        /// <summary>
        /// Returns the ratio rows for one standard, category and name. The fill methods match these
        /// rows to file rows by comparing 费率项目序号 with 序号.
        /// </summary>
        public RatioTable GetRatios(string ratioStandard, string ratioCategory, string ratioName)
        {
            _coder.Decode(@"<coder-user>", @"<coder-password>", @"<coder-key>");
            RatioTable ratios = null;
            try
            {
                using (RatioVisitor visitor = new RatioVisitor(_connectionString))
                {
                    ratios = visitor.GetRatios(ratioStandard, ratioCategory, ratioName);
                }
            }
            finally
            {
                _coder.Encode();
            }
            return ratios;
        }
        /// <summary>
        /// Returns the assessment ratio rows for one combination of the five project attributes.
        /// UpdateAssessRatioComputeTable reads only the first returned row.
        /// </summary>
        public AssessRatioDBTable GetAssessRatios(string area, string projectType, string roadClass, string constructCondition, string terrain)
        {
            _coder.Decode(@"<coder-user>", @"<coder-password>", @"<coder-key>");
            AssessRatioDBTable table = null;
            try
            {
                using (RatioVisitor visitor = new RatioVisitor(_connectionString))
                {
                    table = visitor.GetAssessRatios(area, projectType, roadClass, constructCondition, terrain);
                }
            }
            finally
            {
                _coder.Encode();
            }
            return table;
        }
	    /// <summary>
	    /// Replaces the destination file's ratio data with the source file's data while keeping the
	    /// destination's own 名称. It returns false only when either file is null. Both files must
	    /// have at least one row in 费率属性.
	    /// </summary>
	    public bool ImportRatioFile(RatioFile desFile, RatioFile srcFile)
        {
            if (desFile == null || srcFile == null)
                return false;

            desFile.SwitchEvents(false);
            DataTable desProperty = desFile.Tables["费率属性"];
            DataTable srcProperty = srcFile.Tables["费率属性"];
            // The destination name is saved before the ItemArray copy overwrites every column, and
            // it is written back right after.
            string name = desProperty.Rows[0]["名称"].ToString();
            desProperty.Rows[0].ItemArray = srcProperty.Rows[0].ItemArray;
            desProperty.Rows[0]["名称"] = name;


            DataTable desComputeTable = desFile.Tables["费率计算表"];
            DataTable srcComputeTable = srcFile.Tables["费率计算表"];

            // Rows.Clear removes the rows outright. The AcceptChanges that follows commits that
            // removal before the source rows are added.
            desComputeTable.Rows.Clear();
            desComputeTable.AcceptChanges();
            foreach (DataRow r in srcComputeTable.Rows)
            {
                // Each row is copied by value through ItemArray, because a DataRow that belongs to
                // another table cannot be added directly.
                desComputeTable.Rows.Add(r.ItemArray);
            }
            // Committing here leaves the copied rows in the Unchanged state instead of Added.
            desComputeTable.AcceptChanges();

            DataTable desAssessTable = desFile.Tables["估算费率"];
            DataTable srcAssessTable = srcFile.Tables["估算费率"];
            desAssessTable.Rows.Clear();
            desAssessTable.AcceptChanges();
            foreach (DataRow r in srcAssessTable.Rows)
            {
                desAssessTable.Rows.Add(r.ItemArray);
            }
            desAssessTable.AcceptChanges();
            desFile.SwitchEvents(true);
            return true;
        }

        /// <summary>
        /// Writes the file out with XmlFileManager. It returns false only for a null file; any
        /// error from Save is passed on to the caller.
        /// </summary>
        public bool ExportRatioFile(RatioFile ratio, string desFileName)
        {
            if (ratio == null)
                return false;
            XmlFileManager m = new XmlFileManager();
            m.Save(ratio, desFileName);
            return true;
        }

        /// <summary>
        /// Copies 数值 from each matching ratio row into the column named by ratioCategory, on every
        /// 费率计算表 row whose 序号 equals the ratio row's 费率项目序号. A null file does nothing.
        /// </summary>
        public void FillRatioComputeTable(RatioFile file, string ratioStandard, string ratioCategory, string ratioName)
        {
            if (file == null)
                return;

            // The query runs before events are switched off, so a failing query leaves the file's
            // event state as it was.
            RatioTable ratios = GetRatios(ratioStandard, ratioCategory, ratioName);
            file.SwitchEvents(false);
            foreach (DataRow srcRow in file.Tables["费率计算表"].Rows)
            {
                foreach (DataRow r in ratios.Rows)
                {
                    if (srcRow["序号"].ToString() == r["费率项目序号"].ToString())
                    {
                        // Any failure to assign, such as the file having no column named
                        // ratioCategory, is swallowed and that row is left as it was.
                        try
                        {
                            srcRow[ratioCategory] = r["数值"];
                        }
                        catch
                        {
                        }
                    }
                }
            }
            file.SwitchEvents(true);
        }

        /// <summary>
        /// Recomputes the first 估算费率 row after one property changes, and only for the categories
        /// tested below. Any other category value only commits the row.
        /// </summary>
        public void UpdateAssessRatioComputeTable(RatioFile rf, string changedCategory, string changedName)
        {
            if (rf == null)
                return;

            DataTable assessTable = rf.Tables["估算费率"];
            if (changedCategory == "年价格上涨率" ||
                changedCategory == "编制年度")
            {
                // ConvertDoubleType turns a DBNull year or rate into 0. With a year of 0 the
                // factor is 1.
                double year = ConvertDoubleType(rf.Property.编制年度);
                // The rate is stored as a percentage, so 5 becomes 0.05 before the factor is
                // computed.
                double ratio = ConvertDoubleType(rf.Property.年价格上涨率) / 100;
                assessTable.Rows[0]["价格上涨系数"] =
                    ComputeInflationFactor(ratio, year);
            }

            if (changedCategory == "工程所在地" ||
            changedCategory == "工程类型" ||
            changedCategory == "公路等级" ||
             changedCategory == "建设情况" ||
            changedCategory == "地形")
            {
                // Queries with all five current property values, not only the changed one, because
                // the assessment row depends on the whole combination.
                DataTable dt = GetAssessRatios(rf.Property.工程所在地, rf.Property.工程类型,
                    rf.Property.公路等级, rf.Property.建设情况, rf.Property.地形);

                // When no assessment row matches, the existing values in the file are kept.
                if (dt.Rows.Count > 0)
                {
                    // Several destination columns carry a 率 suffix that the source columns lack,
                    // such as 设备购置费率 taken from 设备购置费. Renaming a column on either side means
                    // updating this mapping.
                    assessTable.Rows[0]["其他工程指标"] = dt.Rows[0]["其他工程指标"];
                    assessTable.Rows[0]["综合费率"] = dt.Rows[0]["综合费率"];
                    assessTable.Rows[0]["设备购置费率"] = dt.Rows[0]["设备购置费"];
                    assessTable.Rows[0]["永久占地"] = dt.Rows[0]["永久占地"];
                    assessTable.Rows[0]["临时占地"] = dt.Rows[0]["临时占地"];
                    assessTable.Rows[0]["拆迁赔偿费率"] = dt.Rows[0]["拆迁赔偿费"];
                    assessTable.Rows[0]["研究试验费率"] = dt.Rows[0]["研究试验费"];
                    assessTable.Rows[0]["勘察设计费率"] = dt.Rows[0]["勘察设计费"];
                    assessTable.Rows[0]["供电贴费率"] = dt.Rows[0]["供电贴费"];
                }
            }
            // Commits the row even when nothing was recomputed, so the row is always left
            // Unchanged.
            assessTable.Rows[0].AcceptChanges();
        }

        /// <summary>
        /// Compounds the yearly rate from a base year of 1996; any year up to 1996 gives 1.
        /// Example: ratio 0.05 and year 1998 give 1.05 squared, which is 1.1025.
        /// </summary>
        private double ComputeInflationFactor(double ratio, double year)
        {
            if (year <= 1996)
                return 1;
            return Math.Pow((1 + ratio), (year - 1996));
        }

        /// <summary>
        /// Renumbers 序号 from 1 upward in the table's current row order, so gaps left by removed
        /// rows disappear.
        /// </summary>
        public void RefreshRatioComputeTableIds(RatioFile file)
        {
            if (file == null)
                return;

            file.SwitchEvents(false);
            // Committing first removes rows marked Deleted from the collection; writing to a
            // deleted row would throw.
            file.Tables["费率计算表"].AcceptChanges();
            int count = 1;
            foreach (DataRow r in file.Tables["费率计算表"].Rows)
            {
                r["序号"] = count++;
            }
            file.Tables["费率计算表"].AcceptChanges();
            file.SwitchEvents(true);
        }

        public double ConvertDoubleType(object o)
        {
            if (o == System.Convert.DBNull)
            {
                return 0;
            }
            else
            {
                return Convert.ToDouble(o);
            }
        }

        /// <summary>
        /// Rebuilds the shared ConstructManagementStandardList from the 标准 column of the
        /// ConstructManagementRatio.xml template under TracerConfiguration.AppRoot.
        /// </summary>
        public static void InitializeConstructManagementStandardList()
        {
            try
            {
                // The list is cleared before the file is read. Because every exception is
                // swallowed, a failed load can leave the list empty or only partly filled.
                ConstructManagementStandardList.Values.Clear();
                XmlFileManager m = new XmlFileManager();
                string fileName = TracerConfiguration.AppRoot + @"\Templates\ConstructManagementRatio.xml";
                XmlFile file = m.Open(new FileConstructManagementRatio(), fileName);
                TableConstructManagementRatio ratioTable = file.Tables["建设单位管理费费率表"] as TableConstructManagementRatio;
                foreach (DataRow r in ratioTable.Rows)
                    ConstructManagementStandardList.Values.Add(r["标准"].ToString());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rebuilds every shared property list. The standard list is filled from all standards, and
        /// each category list from the distinct names of standardId, filtered by 费率类别序号.
        /// </summary>
        public static void InitializeRatioPropertyList(int standardId)
        {
            try
            {
                RatioStandardList.Values.Clear();
                WinterList.Values.Clear();
                RainySeasonList.Values.Clear();
                NightList.Values.Clear();
                TableLandList.Values.Clear();
                CoastList.Values.Clear();
                TrafficDisturbanceList.Values.Clear();
                WorkAssistanceList.Values.Clear();
                TempEquipList.Values.Clear();
                FieldManagementList.Values.Clear();
                FoodFreightList.Values.Clear();
                EmployeeHolidayList.Values.Clear();
                WarmList.Values.Clear();
                BuildingSiteTransferList.Values.Clear();
                EnterpriseManagementList.Values.Clear();
                LeaderManagementFeeList.Values.Clear();
                FinanceList.Values.Clear();


                // Each query here uses its own new RatioManager, because this method is static and
                // has no instance coder or connection.
                RatioStandardTable standard = new RatioManager().GetRatioStandards();
                foreach (DataRow r in standard.Rows)
                    RatioStandardList.Values.Add(r["名称"].ToString());

                NameFieldTable names = new RatioManager().GetDistinctRatioName(standardId);

                // Category numbers 1 to 15 map one to one onto the lists in the order they are
                // cleared, with LeaderManagementFeeList inserted before 15.
                DataRow[] rows = names.Select("费率类别序号= 1");
                foreach (DataRow r in rows)
                    WinterList.Values.Add(r["名称"].ToString());

                rows = names.Select("费率类别序号= 2");
                foreach (DataRow r in rows)
                    RainySeasonList.Values.Add(r["名称"].ToString());

                rows = names.Select("费率类别序号= 3");
                foreach (DataRow r in rows)
                    NightList.Values.Add(r["名称"].ToString());

                rows = names.Select("费率类别序号= 4");
                foreach (DataRow r in rows)
                    TableLandList.Values.Add(r["名称"].ToString());

                rows = names.Select("费率类别序号= 5");
                foreach (DataRow r in rows)
                    CoastList.Values.Add(r["名称"].ToString());

                rows = names.Select("费率类别序号= 6");
                foreach (DataRow r in rows)
                    TrafficDisturbanceList.Values.Add(r["名称"].ToString());

                rows = names.Select("费率类别序号= 7");
                foreach (DataRow r in rows)
                    WorkAssistanceList.Values.Add(r["名称"].ToString());

                rows = names.Select("费率类别序号= 8");
                foreach (DataRow r in rows)
                    TempEquipList.Values.Add(r["名称"].ToString());

                rows = names.Select("费率类别序号= 9");
                foreach (DataRow r in rows)
                    FieldManagementList.Values.Add(r["名称"].ToString());

                rows = names.Select("费率类别序号= 10");
                foreach (DataRow r in rows)
                    FoodFreightList.Values.Add(r["名称"].ToString());

                rows = names.Select("费率类别序号= 11");
                foreach (DataRow r in rows)
                    EmployeeHolidayList.Values.Add(r["名称"].ToString());

                rows = names.Select("费率类别序号= 12");
                foreach (DataRow r in rows)
                    WarmList.Values.Add(r["名称"].ToString());

                rows = names.Select("费率类别序号= 13");
                foreach (DataRow r in rows)
                    BuildingSiteTransferList.Values.Add(r["名称"].ToString());

                rows = names.Select("费率类别序号= 14");
                foreach (DataRow r in rows)
                    EnterpriseManagementList.Values.Add(r["名称"].ToString());

                // This list is filled from two RatioFile constants instead of the database, so it
                // does not depend on standardId.
                LeaderManagementFeeList.Values.Add(RatioFile.NEED_LEADER_MANAGEMENT_FEE);
                LeaderManagementFeeList.Values.Add(RatioFile.NO_LEADER_MANAGEMENT_FEE);

                rows = names.Select("费率类别序号= 15");
                foreach (DataRow r in rows)
                    FinanceList.Values.Add(r["名称"].ToString());
            }
            catch (Exception e)
            {
                // Only the message is carried into the new exception, prefixed with the method
                // name.
                throw new Exception("InitializeRatioPropertyList " + e.Message);
            }
        }

        /// <summary>
        /// Linear interpolation between the points (x1, y1) and (x2, y2). Example: x1 10, x2 20, y1
        /// 2, y2 4 and x 12 give 2 + 2 * 2 / 10 = 2.4. When x1 equals x2, as when x lies below the
        /// first standard value, it returns y1.
        /// </summary>
        public double ComputeByInterpolation(double x1, double x, double x2, double y1, double y2)
        {
            if (x1 == x2)
                return y1;
            return y1 + (x - x1) * (y2 - y1) / (x2 - x1);
        }

        /// <summary>
        /// Picks the pair of neighbouring values in sortedVals that encloses x. The first matching
        /// pair wins, so a value equal to a boundary falls in the lower segment. Example: with {5,
        /// 10, 20}, x = 12 gives 10 and 20, and x = 10 gives 5 and 10. If x lies below the first
        /// value, both are the first value. If x lies above every pair, x1 is
        /// the last value and x2 is int.MaxValue, which callers read as "extrapolate past the
        /// table". An empty array returns int.MinValue for both.
        /// </summary>
        public void GetInterpolationSection(int[] sortedVals, double x, ref int x1, ref int x2)
        {
            if (sortedVals.Length == 0)
            {
                x1 = int.MinValue;
                x2 = int.MinValue;
                return;
            }
            if (x < sortedVals[0])
            {
                x1 = sortedVals[0];
                x2 = sortedVals[0];
                return;
            }
            for (int i = 0; i < sortedVals.Length - 1; i++)
            {
                x1 = sortedVals[i];
                x2 = sortedVals[i + 1];
                if (x1 <= x && x <= x2)
                {
                    return;
                }
            }
            x1 = sortedVals[sortedVals.Length - 1];
            x2 = int.MaxValue;
        }

        /// <summary>
        /// Fills the 工地转移 column of 费率计算表 for a distance given as text such as "12公里". It uses the
        /// standard distances in RatioFile.BuildingSiteTransferStd to choose between interpolation
        /// and extrapolation.
        /// </summary>
        public void FillBuildingSiteTransferByInterpolation(RatioFile file, string ratioStandard, string ratioName)
        {
            if (file == null)
                return;
            double x = 0;
            try
            {
                // If the text cannot be parsed, x stays 0. That normally falls below the first
                // standard distance, and the first distance's values are then used.
                x = double.Parse(ratioName.Replace("公里", ""));
            }
            catch
            {
            }
            int x1 = 0;
            int x2 = 0;

            GetInterpolationSection(RatioFile.BuildingSiteTransferStd, x, ref x1, ref x2);
            // This pair of values means the standard distance array is empty, so the file is left
            // unchanged.
            if (x1 == int.MinValue && x2 == int.MinValue)
                return;

            // Above the last standard distance: the value at the last distance is increased by the
            // per-increment addition row times the number of increments past it.
            if (x2 == int.MaxValue)
            {
                // Example: if the last distance were 50, x were 60 and the increment constant were
                // 10, rateX would be 1, so each item gets one full addition value added.
                double rateX = (x - x1) / RatioFile.BUILDING_SITE_TRANSFER_ADDITION_VALUE;
                RatioTable x1Table = GetRatios(ratioStandard,
                                              "工地转移",
                                              x1.ToString() + "公里");
                RatioTable x2Table = GetRatios(ratioStandard,
                                              "工地转移",
                                              RatioFile.BUILDING_SITE_TRANSFER_ADDITION);
                // The extrapolated values are written into the rows of x1Table in memory; that
                // table is then used as the source for the file.
                foreach (DataRow a in x1Table.Rows)
                {

                    foreach (DataRow b in x2Table.Rows)
                    {
                        if (a["费率项目序号"].ToString() == b["费率项目序号"].ToString())
                        {
                            a["数值"] = ConvertDoubleType(a["数值"]) +
                                ConvertDoubleType(b["数值"]) * rateX;
                            break;
                        }
                    }
                }

                file.SwitchEvents(false);
                // Every query row with a matching 费率项目序号 is applied, so if there are duplicates
                // the last match wins. File rows with no match keep their old value.
                foreach (DataRow fileRow in file.Tables["费率计算表"].Rows)
                {
                    foreach (DataRow computeRow in x1Table.Rows)
                    {
                        if (fileRow["序号"].ToString() == computeRow["费率项目序号"].ToString())
                        {
                            fileRow["工地转移"] = computeRow["数值"];
                        }
                    }
                }
                file.SwitchEvents(true);
            }
            else
            {
                // Between two standard distances, or below the first one where x1 and x2 are
                // equal: both bounding rows are fetched and each item is interpolated on its own.
                RatioTable x1Table = GetRatios(ratioStandard,
                                              "工地转移",
                                              x1.ToString() + "公里");
                RatioTable x2Table = GetRatios(ratioStandard,
                                               "工地转移",
                                              x2.ToString() + "公里");
                file.SwitchEvents(false);
                foreach (DataRow fileRow in file.Tables["费率计算表"].Rows)
                {
                    // A file row with no matching query row keeps 0 for that bound, so the
                    // interpolated value for it starts from 0.
                    double y1 = 0;
                    double y2 = 0; ;
                    foreach (DataRow computeRow in x1Table.Rows)
                    {
                        if (fileRow["序号"].ToString() == computeRow["费率项目序号"].ToString())
                        {
                            y1 = ConvertDoubleType(computeRow["数值"]);
                            break;
                        }
                    }
                    foreach (DataRow computeRow in x2Table.Rows)
                    {
                        if (fileRow["序号"].ToString() == computeRow["费率项目序号"].ToString())
                        {
                            y2 = ConvertDoubleType(computeRow["数值"]);
                            break;
                        }
                    }
                    fileRow["工地转移"] = ComputeByInterpolation(x1, x, x2, y1, y2);
                }
                file.SwitchEvents(true);
            }
        }

        /// <summary>
        /// Works the same way as FillBuildingSiteTransferByInterpolation, but for the 食品运费 column.
        /// It uses RatioFile.FoodFreightStd, FOOD_FREIGHT_ADDITION and FOOD_FREIGHT_ADDITION_VALUE.
        /// </summary>
        public void FillFoodFreightByInterpolation(RatioFile file, string ratioStandard, string ratioName)
        {
            if (file == null)
                return;
            double x = 0;
            try
            {
                // Text that cannot be parsed leaves x at 0, which normally selects the first
                // standard distance's values.
                x = double.Parse(ratioName.Replace("公里", ""));
            }
            catch
            {
            }
            int x1 = 0;
            int x2 = 0;

            GetInterpolationSection(RatioFile.FoodFreightStd, x, ref x1, ref x2);
            // An empty FoodFreightStd array gives int.MinValue for both bounds, and the file is
            // then left unchanged.
            if (x1 == int.MinValue && x2 == int.MinValue)
                return;

            if (x2 == int.MaxValue)
            {
                // (x - x1) counts the distance beyond the last standard value in units of
                // FOOD_FREIGHT_ADDITION_VALUE; a fractional part scales the addition
                // proportionally.
                double rateX = (x - x1) / RatioFile.FOOD_FREIGHT_ADDITION_VALUE;
                RatioTable x1Table = GetRatios(ratioStandard,
                                              "食品运费",
                                              x1.ToString() + "公里");
                RatioTable x2Table = GetRatios(ratioStandard,
                                              "食品运费",
                                              RatioFile.FOOD_FREIGHT_ADDITION);
                foreach (DataRow a in x1Table.Rows)
                {

                    foreach (DataRow b in x2Table.Rows)
                    {
                        if (a["费率项目序号"].ToString() == b["费率项目序号"].ToString())
                        {
                            // A missing 数值 on either side counts as 0 through ConvertDoubleType.
                            a["数值"] = ConvertDoubleType(a["数值"]) +
                                ConvertDoubleType(b["数值"]) * rateX;
                            break;
                        }
                    }
                }

                file.SwitchEvents(false);
                // Copies the extrapolated values from x1Table onto the file rows by matching 序号 to
                // 费率项目序号.
                foreach (DataRow fileRow in file.Tables["费率计算表"].Rows)
                {
                    foreach (DataRow computeRow in x1Table.Rows)
                    {
                        if (fileRow["序号"].ToString() == computeRow["费率项目序号"].ToString())
                        {
                            fileRow["食品运费"] = computeRow["数值"];
                        }
                    }
                }
                file.SwitchEvents(true);
            }
            else
            {
                // Fetches the rows for both bounding distances; when x is below the first standard
                // distance the two queries are identical.
                RatioTable x1Table = GetRatios(ratioStandard,
                                              "食品运费",
                                              x1.ToString() + "公里");
                RatioTable x2Table = GetRatios(ratioStandard,
                                               "食品运费",
                                              x2.ToString() + "公里");
                file.SwitchEvents(false);
                foreach (DataRow fileRow in file.Tables["费率计算表"].Rows)
                {
                    double y1 = 0;
                    double y2 = 0; ;
                    foreach (DataRow computeRow in x1Table.Rows)
                    {
                        if (fileRow["序号"].ToString() == computeRow["费率项目序号"].ToString())
                        {
                            y1 = ConvertDoubleType(computeRow["数值"]);
                            break;
                        }
                    }
                    foreach (DataRow computeRow in x2Table.Rows)
                    {
                        if (fileRow["序号"].ToString() == computeRow["费率项目序号"].ToString())
                        {
                            y2 = ConvertDoubleType(computeRow["数值"]);
                            break;
                        }
                    }
                    // ComputeByInterpolation returns y1 when x1 equals x2, so below the first
                    // standard distance the first distance's value is written.
                    fileRow["食品运费"] = ComputeByInterpolation(x1, x, x2, y1, y2);
                }
                file.SwitchEvents(true);
            }
        }
	}
}
