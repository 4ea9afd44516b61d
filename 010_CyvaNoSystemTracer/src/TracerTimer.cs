/*
 * Measures elapsed time and busy-waits using the Windows high-resolution performance counter;
 * calling Start then Stop leaves the interval in milliseconds in Count.
 */
using CyvaNo.Win32.API;

namespace CyvaNo.SystemTracer
{
	/// <summary>
	///  Summary description for TracerTimer.
	/// </summary>
	public class TracerTimer
	{
		// Private Members
		private double _count = 0.0;
		private long _start = 0;
		private long _stop = 0;

		public double Count
		{
			get
			{
				return _count;
			}
		}

		public double GetTimerResolution()
		{
			long freq = 0;

			if (Kernel32.QueryPerformanceFrequency(ref freq))
			{
				// Milliseconds per counter tick, e.g. a frequency of 10,000,000 ticks per second
				// gives 0.0001; the result is 0.0 if the frequency query fails.
				return ((double)(1000.0 / freq));
			}
			else
			{
				return (0.0);
			}
		}

		public bool Start()
		{
			return (Kernel32.QueryPerformanceCounter(ref _start));
		}

		public bool Stop()
		{
			bool status = false;

			if (Kernel32.QueryPerformanceCounter(ref _stop))
			{
				// Tick difference times milliseconds per tick, using the _start recorded by the
				// last Start call.
				_count = (_stop-_start)*GetTimerResolution();
				status = true;
			}
			else
			{
				_count = 0.0;
				status = false;
			}

			return (status);
		}

		public void Delay(int milliseconds)
		{
			long start = 0;
			long stop = 0;
			double tres = GetTimerResolution();

			Kernel32.QueryPerformanceCounter(ref start);
			while (((stop-start)*tres) < milliseconds)
			{
				Kernel32.QueryPerformanceCounter(ref stop);
			}
		}

		public void DelayU(int microseconds)
		{
			long start = 0;
			long stop = 0;
			// Scaled by 1000 to give microseconds per tick.
			double tres = 1000.0 * GetTimerResolution();

			Kernel32.QueryPerformanceCounter(ref start);
			while (((stop-start)*tres) < microseconds)
			{
				Kernel32.QueryPerformanceCounter(ref stop);
			}
		}
	}
}
