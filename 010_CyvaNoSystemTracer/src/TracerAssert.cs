/*
 * Offers two checks on a condition: Check logs a warning through TracerLog when the condition is
 * false, while CheckCondition throws ApplicationException carrying the given text.
 */
using System;
using System.Diagnostics;
using System.Text;

namespace CyvaNo.SystemTracer
{
	/// <summary>
	///  Summary description for TracerAssert.
	/// </summary>
	public class TracerAssert
	{
		public const int LineNumber = 0;

		/// <summary>
		/// The Conditional attribute drops calls to Check from callers compiled without DEBUG, so
		/// release builds neither evaluate nor log the check.
		/// </summary>
		[Conditional("DEBUG")]
		public static void Check(bool condition, string errorText, int lineNumber)
		{
			if (!condition)
			{
				string currentTrace = string.Empty;

				// Build error trace
				StringBuilder builder = new StringBuilder();
				builder.Append("Assert: ").Append("\r\n");
				builder.Append(errorText).Append("\r\n");
				builder.Append(currentTrace);

				// Log the error
				TracerLog.WriteWarning(builder.ToString());
			}
		}

		public static void CheckCondition(bool condition, string errorText, int lineNumber)
		{
			if (!condition)
			{
				// Throw an error exception
				throw new System.ApplicationException(errorText);
			}
		}

		private static void GenerateStackTrace(int lineNumber, out string currentTrace)
		{
			currentTrace = string.Empty;
		}
	}
}
