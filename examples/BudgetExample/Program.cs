/*
 * Runs from the command line over one solution file. It configures BudgetHost from the program's
 * folder and opens the file named by the single argument. For each project in turn, it computes
 * the project, prints the matching price file's summary and the project tree, then builds the
 * reports and prints each page's text. The exit code is 2 for wrong arguments, 1 when any Compute
 * or BuildReports returned false, and 0 otherwise.
 */
using System;
using System.Data;
using System.Text;
using DataDynamics.ActiveReports.Document;
using RoadBudget.BusinessObjects;

namespace BudgetExample
{
	/// <summary>
	/// Opens a solution file (.rbs), computes each of its projects and prints the price file's
	/// computed prices, the project tree with its amounts and the text of every report page.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			// With no byte order mark, the output begins with the text itself.
			Console.OutputEncoding = new UTF8Encoding(false);
			if (args.Length != 1)
			{
				Console.Error.WriteLine("usage: BudgetExample <solution.rbs>");
				return 2;
			}
			BudgetHost.Configure(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'));
			Solution solution = BudgetHost.Open(args[0]);
			Console.WriteLine("建设项目 {0} ({1})", solution.Property.项目名称, solution.Property.测算类型);

			bool computed = true;
			foreach (ProjectFile project in solution.ProjectFiles)
			{
				// &= records a failure but still goes on with the printing and with the remaining
				// projects.
				computed &= BudgetHost.Compute(solution, project);
				foreach (PriceFile price in solution.PriceFiles)
				{
					// Price files are matched to the project by name only, so every price file
					// with that name is printed.
					if (price.Property.名称 != project.Property.价格文件)
						continue;
					Console.WriteLine("价格文件 {0}: 价格汇总表", price.Property.名称);
					foreach (DataRow row in price.Tables["价格汇总表"].Rows)
						Console.WriteLine("  {0,-6} {1,-12} {2,-6} 定额单价 {3,10:F2}  预算单价 {4,10:F2}",
							row["资源代号"], row["名称"], row["单位"], row["定额单价"], row["预算单价"]);
				}
				Console.WriteLine("工程 {0} [{1}, {2}, 费率文件 {3}]", project.Property.名称, project.Property.测算类型,
					solution.ComputeEngine.GetType().Name, project.Property.费率文件);
				PrintTree(project.Tables["工程树"], 0, 1);
				computed &= BudgetHost.BuildReports(solution, project);
				foreach (Document document in project.ActiveReports)
				{
					Console.WriteLine("报表 {0}: {1} 页", document.Name, document.Pages.Count);
					foreach (Page page in document.Pages)
						Console.WriteLine(page.GetText());
				}
			}
			return computed ? 0 : 1;
		}

		/// <summary>
		/// Prints the rows whose 父序号 equals parentId, ordered by 排序号 and indented two spaces per
		/// level, then recurses with each row's 序号; starting from 0 prints the rows with 父序号 0 as
		/// the top level.
		/// </summary>
		private static void PrintTree(DataTable tree, int parentId, int depth)
		{
			foreach (DataRow row in tree.Select("父序号=" + parentId, "排序号"))
			{
				Console.WriteLine("{0}{1} {2}{3,18:N2}", new string(' ', depth * 2), row["编号"], row["名称"], row["金额"]);
				PrintTree(tree, (int)row["序号"], depth + 1);
			}
		}
	}
}
