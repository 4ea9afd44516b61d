using System;
using System.IO;
using CyvaNo.SystemTracer;

// The suite's configuration is static (tracer, data access, connection list), so tests run one
// at a time and each sets what it needs.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace RoadBudget.Tests
{
	/// <summary>
	/// The application root every test runs under: the test assembly's folder, as the program
	/// uses its own start-up folder. The tracer is configured once for the whole run.
	/// </summary>
	public static class TestRoot
	{
		private static readonly object _lock = new object();
		private static bool _configured;

		public static string Path
		{
			get
			{
				lock (_lock)
				{
					string root = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
					if (!_configured)
					{
						TracerConfiguration.Configure(root);
						_configured = true;
					}
					return root;
				}
			}
		}

		/// <summary>A new empty folder below the root.</summary>
		public static string NewFolder()
		{
			string dir = System.IO.Path.Combine(Path, "work", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}
	}
}
