using System;
using System.Runtime.InteropServices;

namespace CyvaNo.Command.Win32
{
	/// <summary>The gdi32.dll functions the layered popup menus call (Windows API declarations).</summary>
	public sealed class Gdi32
	{
		private Gdi32()
		{
		}

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateCompatibleDC(IntPtr hDC);

		[DllImport("gdi32.dll")]
		public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

		[DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);

		[DllImport("gdi32.dll")]
		public static extern bool DeleteDC(IntPtr hDC);
	}
}
