/*
 * Checks the shared groundwork one piece at a time: trace logging, the tracer timer, the
 * calculator, MetaObject property strings, ration resource totals, project file saving and
 * opening, and building connection strings. The log test and the connection test both use
 * TestRoot.Path as the application root. The connection test writes the Data folder and the
 * encoded connection file under that root before BusinessServicesConfiguration.Configure runs,
 * because DBConnectionManager reads that file.
 */
using System;
using System.Data;
using System.IO;
using CyvaNo.ApplicationFramework.Budget;
using CyvaNo.ApplicationFramework.Common;
using CyvaNo.RoadBudgetApp.Controls;
using CyvaNo.SystemTracer;
using RoadBudget.BusinessObjects;
using RoadBudget.BusinessServices;
using RoadBudget.DataAccess;
using RoadBudget.DataAccess.Common;
using CyvaNo.Security.FileServices;
using Xunit;

namespace RoadBudget.Tests
{
	public class FoundationTests
	{
		[Fact]
		public void TracerLogWritesToTheLogUnderTheAppRoot()
		{
			string root = TestRoot.Path;
			// A fresh Guid keeps the mark unique, so a match cannot come from text that earlier
			// runs appended to the same log.
			string mark = "trace-" + Guid.NewGuid();
			TracerLog.WriteError(mark);
			// Buffered trace output has to reach the file before it is read back.
			System.Diagnostics.Trace.Flush();
			string log = Path.Combine(root, "Application.log");
			// FileShare.ReadWrite lets the log be read while the trace listener still holds it
			// open for writing.
			using (var reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
				Assert.Contains(mark, reader.ReadToEnd());
		}

		[Fact]
		public void TracerTimerMeasuresADelay()
		{
			TracerTimer timer = new TracerTimer();
			Assert.True(timer.GetTimerResolution() > 0);
			Assert.True(timer.Start());
			timer.Delay(30);
			Assert.True(timer.Stop());
			// The delay argument and Count share units. The upper bound is wide so that a slow
			// machine does not fail the test.
			Assert.InRange(timer.Count, 30.0, 3000.0);
		}

		[Fact]
		public void CalculatorReplacesNamedVariables()
		{
			CalculatorControl.ValueTable values = new CalculatorControl.ValueTable();
			values.Rows.Add("长度", "12.5");
			values.Rows.Add("宽度", "4");
			// hasError starts as true, so the assert below proves that Calculate clears it on
			// success.
			bool hasError = true;
			string error = null;
			// Each {name} is replaced by its row's value: 12.5*4+10 = 60.
			double v = CalculatorControl.Calculate(values, "{长度}*{宽度}+10", ref hasError, ref error);
			Assert.False(hasError);
			Assert.Equal(60.0, v, 6);

			// An unbalanced parenthesis is reported through hasError rather than by an exception.
			CalculatorControl.Calculate(values, "{长度}*(", ref hasError, ref error);
			Assert.True(hasError);
		}

		[Fact]
		public void MetaObjectPropertiesRoundTripAndRationSumsItsResources()
		{
			MetaObject meta = new MetaObject();
			meta.Properties.Add("名称", "水泥{32.5}");
			meta.Properties.Add("单位", "t=吨");
			MetaObject copy = new MetaObject();
			// The round trip drops the braces and the '=' from the values: "水泥{32.5}" comes back
			// as "水泥32.5" and "t=吨" as "t吨".
			Assert.True(copy.LoadPropertiesFromString(meta.GetPropertiesString()));
			Assert.Equal("水泥32.5", copy.GetProperty("名称"));
			Assert.Equal("t吨", copy.GetProperty("单位"));

			RationObject ration = new RationObject();
			ResourceObject cement = new ResourceObject("r1");
			// Adding the same resource twice adds to its quantity, 1.5 + 2.0 = 3.5. An id the
			// ration does not use yields 0.
			ration.IncreaseResource(cement, 1.5);
			ration.IncreaseResource(cement, 2.0);
			Assert.Equal(3.5, ration.GetResourceQuantity("r1"));
			Assert.Equal(0, ration.GetResourceQuantity("none"));
		}

		[Fact]
		public void ProjectFileSurvivesSaveAndOpen()
		{
			string path = Path.Combine(TestRoot.NewFolder(), "a.rbprj");
			ProjectFile file = new ProjectFile();
			file.Tables["文件描述"].Rows.Add("guid-1", "Project", "1.0");
			DataRow node = file.Tables["工程树"].NewRow();
			node["名称"] = "路基工程";
			node["金额"] = 1234.5;
			file.Tables["工程树"].Rows.Add(node);
			XmlFileManager manager = new XmlFileManager();
			manager.Save(file, path);

			ProjectFile read = (ProjectFile)manager.Open(new ProjectFile(), path);
			Assert.Equal("guid-1", read.FileDescriptor.Rows[0]["标识"]);
			DataRow back = read.Tables["工程树"].Rows[0];
			Assert.Equal("路基工程", back["名称"]);
			// After the file is reopened, 金额 is still a double, so the saved XML keeps the column
			// types.
			Assert.IsType<double>(back["金额"]);
			// The test never sets 序号, yet it reads 500 after the file is reopened.
			Assert.Equal(500, back["序号"]);

			manager.Delete(path);
			Assert.False(File.Exists(path));
		}

		[Fact]
		public void ConnectionStringComesFromTheEncodedConnectionFile()
		{
			string root = TestRoot.Path;
			DataAccessConfiguration.Configure();
			Assert.IsType<SqlDataProvider>(DataAccessConfiguration.DataProvider);

			string data = Path.Combine(root, "Data");
			Directory.CreateDirectory(data);
			// An empty file at Data\rates.mdb gives the Ratio row's relative Data Source something
			// on disk.
			File.WriteAllText(Path.Combine(data, "rates.mdb"), "");
			DBConnectionFile conn = new DBConnectionFile();
			conn.Tables["数据库连接表"].Rows.Add("Ratio", "Ratio", "Provider=Microsoft.Jet.OLEDB.4.0;", "Data Source=Data\\rates.mdb;", "User ID=admin;", "Password=;");
			conn.Tables["数据库连接表"].Rows.Add("Machine", "Ratio", "Server=127.0.0.1,14330;", "Database=机械;", "User ID=sa;", "Password=x;");
			// The configured path uses backslashes; they are swapped for the platform separator so
			// the file lands in the right place on any OS.
			string file = Path.Combine(root, DataAccessConfiguration.DBConnectionFile.Replace('\\', Path.DirectorySeparatorChar));
			// Attributes left over from an earlier run, such as read-only, are cleared so that
			// WriteXml can overwrite the file.
			if (File.Exists(file))
				File.SetAttributes(file, FileAttributes.Normal);
			conn.WriteXml(file);
			// The file is encoded in place. The last assert checks that the plain table name no
			// longer shows in it.
			new FileCrypto().EncodeFile(file, "KEY_PLACEHOLDER", "IV_PLACEHOLDER", "HASH_PLACEHOLDER");

			BusinessServicesConfiguration.Configure();
			DBConnectionManager manager = new DBConnectionManager();
			// The connection string is the row's four parts joined in column order.
			Assert.Equal("Server=127.0.0.1,14330;Database=机械;User ID=sa;Password=x;", manager.GetConnectionString("Machine"));
			// The relative Data Source gets the application root put in front of it. A name with
			// no row gives an empty string.
			Assert.Equal("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + root + "\\Data\\rates.mdb;User ID=admin;Password=;", manager.GetConnectionString("Ratio"));
			Assert.Equal("", manager.GetConnectionString("none"));
			Assert.DoesNotContain("数据库连接", File.ReadAllText(file));
		}
	}
}
