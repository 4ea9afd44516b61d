using System;
using System.Data;
using System.IO;
using CyvaNo.RoadBudgetApp.Reports.ReportEngines;
using CyvaNo.SystemTracer;
using RoadBudget.BusinessObjects;
using RoadBudget.BusinessServices;
using RoadBudget.DataAccess;

namespace BudgetExample
{
	/// <summary>
	/// The host program's part, which the libraries leave to their caller: configure the app root,
	/// open a solution with the files its 文件集合 lists, and compute a project with the engine of
	/// its 测算体系 on the price and rate files its 工程属性 names.
	/// </summary>
	public static class BudgetHost
	{
		/// <summary>
		/// Start-up as the program does it: log and templates under appRoot, data access from the
		/// config file, and the DB connection list from appRoot\Data\DBConnection.xml.
		/// </summary>
		public static void Configure(string appRoot)
		{
			TracerConfiguration.Configure(appRoot);
			DataAccessConfiguration.Configure();
			BusinessServicesConfiguration.Configure();
			RatioManager.InitializeConstructManagementStandardList();
		}

		/// <summary>
		/// Opens the solution file and each project, price and rate file its 文件集合 lists (paths
		/// relative to the solution), with their property objects loaded and events switched on.
		/// </summary>
		public static Solution Open(string solutionPath)
		{
			XmlFileManager files = new XmlFileManager();
			Solution solution = new Solution();
			solution.WorkingDirectory = Path.GetDirectoryName(Path.GetFullPath(solutionPath));
			solution.SolutionFileName = Path.GetFileName(solutionPath);
			SolutionFile solutionFile = (SolutionFile)files.Open(new SolutionFile(), solutionPath);
			solution.SolutionFile = solutionFile;
			solution.Property.InitProperty(solution);
			PriceFileList.Values.Clear();
			RatioFileList.Values.Clear();

			foreach (DataRow row in solutionFile.Tables[FileCollectionTable.FILE_COLLECTION_TABLE].Rows)
			{
				string guid = row[FileCollectionTable.GUID_FIELD].ToString();
				string path = solution.WorkingDirectory + "\\" + row[FileCollectionTable.REL_PATH_FIELD];
				switch ((FileType)Enum.Parse(typeof(FileType), row[FileCollectionTable.TYPE_FIELD].ToString()))
				{
					case FileType.Project:
						ProjectFile project = (ProjectFile)files.Open(new ProjectFile(), path);
						project.UpdateProperty();
						project.Property.InitProperty(solution, guid, project.Tables[ProjectFile.PROJECT_PROPERTY_TABLE].Rows[0]);
						project.SwitchEvents(true);
						solution.ProjectFiles.Add(project);
						break;
					case FileType.Price:
						PriceFile price = (PriceFile)files.Open(new PriceFile(), path);
						price.Property.InitProperty(solution, guid, price.Tables[PriceFile.PRICE_PROPERTY_TABLE].Rows[0]);
						price.SwitchEvents(true);
						solution.PriceFiles.Add(price);
						PriceFileList.Values.Add(price.Property.名称);
						break;
					case FileType.Ratio:
						RatioFile ratio = (RatioFile)files.Open(new RatioFile(), path);
						ratio.Property.InitProperty(solution, guid, ratio.Tables[RatioFile.RATIO_PROPERTY_TABLE].Rows[0]);
						ratio.SwitchEvents(true);
						solution.RatioFiles.Add(ratio);
						RatioFileList.Values.Add(ratio.Property.名称);
						break;
				}
			}
			solutionFile.SwitchEvents(true);
			return solution;
		}

		/// <summary>The engine that fits the project's 测算体系.</summary>
		public static IComputeEngine CreateEngine(ProjectFile project, PriceFile price, RatioFile ratio)
		{
			string system = project.Tables[ProjectFile.PROJECT_PROPERTY_TABLE].Rows[0][ProjectFile.BUDGET_SYSTEM_FIELD].ToString();
			switch ((BudgetSystem)Enum.Parse(typeof(BudgetSystem), system))
			{
				case BudgetSystem.BudgetStandard:
					return new StandardComputeEngine(project, price, ratio);
				case BudgetSystem.BudgetFeasibilityAssess:
					return new FeasibilityAssessComputeEngine(project, price, ratio);
				case BudgetSystem.BudgetProposeAssess:
					return new ProposeAssessComputeEngine(project, price, ratio);
				default:
					return new ComputeEngine(project, price, ratio);
			}
		}

		/// <summary>
		/// Builds every report of the project with the report engine of its 测算体系 (the bid
		/// reports for the standard one); the documents land in the project's ActiveReports.
		/// </summary>
		public static bool BuildReports(Solution solution, ProjectFile project)
		{
			string system = project.Tables[ProjectFile.PROJECT_PROPERTY_TABLE].Rows[0][ProjectFile.BUDGET_SYSTEM_FIELD].ToString();
			IReportEngine engine;
			switch ((BudgetSystem)Enum.Parse(typeof(BudgetSystem), system))
			{
				case BudgetSystem.BudgetStandard:
					engine = new ReportEngineBid(solution);
					break;
				case BudgetSystem.BudgetFeasibilityAssess:
					engine = new ReportEngineFeasibilityAssess(solution);
					break;
				case BudgetSystem.BudgetProposeAssess:
					engine = new ReportEngineProposeAssess(solution);
					break;
				default:
					engine = new ReportEngineBudget(solution);
					break;
			}
			engine.ReportFileId = project.FileGuid;
			engine.ReportNo = "";
			return engine.BuildReports();
		}

		/// <summary>
		/// Computes the price file the project names, takes the project's resource prices from it
		/// and computes the project; the engine is left on the solution.
		/// </summary>
		public static bool Compute(Solution solution, ProjectFile project)
		{
			PriceFile price = null;
			foreach (PriceFile file in solution.PriceFiles)
				if (file.Property.名称 == project.Property.价格文件)
					price = file;
			RatioFile ratio = null;
			foreach (RatioFile file in solution.RatioFiles)
				if (file.Property.名称 == project.Property.费率文件)
					ratio = file;

			IComputeEngine engine = CreateEngine(project, price, ratio);
			solution.ComputeEngine = engine;
			if (price != null && !engine.RefreshPrices(price))
				return false;
			ResourceTable unpriced;
			engine.AnalyseResources(out unpriced);
			return engine.Calculate();
		}
	}
}
