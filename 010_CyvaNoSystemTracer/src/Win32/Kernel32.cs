using System.Diagnostics;

namespace CyvaNo.Win32.API
{
	/// <summary>
	/// The high-resolution performance counter that TracerTimer reads, served by Stopwatch,
	/// which uses the counter of whatever system it runs on.
	/// </summary>
	public sealed class Kernel32
	{
		private Kernel32()
		{
		}

		public static bool QueryPerformanceFrequency(ref long frequency)
		{
			frequency = Stopwatch.Frequency;
			return true;
		}

		public static bool QueryPerformanceCounter(ref long count)
		{
			count = Stopwatch.GetTimestamp();
			return true;
		}
	}
}
