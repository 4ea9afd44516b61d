using System;
using System.Diagnostics;
using System.Text;
using System.IO;
using System.Threading;

namespace CyvaNo.SystemTracer
{
	/// <summary>
	///  Summary description for TracerLog.
	/// </summary>
	public class TracerLog
	{
		// Private memebers
		private static TraceSwitch _traceSwitch;
		private static StreamWriter _traceWriter;
		private static TraceLevel _eventLogTraceLevel;

		// Constructor performs static initialization of class members
		static TracerLog()
		{
			Type TracerLogType = typeof(TracerLog);

			try
			{
				// The class constructor runs once per application domain, so the lock normally
				// succeeds; if it is busy, the other branch blocks until it is free and then skips
				// every setting.
				if (!Monitor.TryEnter(typeof(TracerLog)))
				{
					// Wait forever for lock to be freed
					Monitor.Enter(TracerLogType);
				}
				else
				{
					bool fallback = true;
					try
					{
						if (TracerConfiguration.TracingEnabled)
						{
							// Attempt to establish trace file

							string fileName = TracerConfiguration.TracingTraceFile;
							// TracingTraceFile always contains a backslash, so this comparison
							// never stops the setup.
							if (string.Empty != fileName)
							{
								// Attempt to establish trace switch
								string traceSwitch = TracerConfiguration.TracingSwitchName;

								// With an empty switch name no writer is opened, yet fallback
								// still clears, leaving tracing to file off.
								if (string.Empty != traceSwitch)
								{
									FileInfo traceFile = new FileInfo(fileName);

									// Stream writer used to output messages to trace file
									_traceWriter = new StreamWriter(traceFile.Open(FileMode.Append, FileAccess.Write, FileShare.ReadWrite));

									// Add trace file to the trace listener collection
									Trace.Listeners.Add(new TextWriterTraceListener(_traceWriter));

									// Configure trace switch
									_traceSwitch = new TraceSwitch(traceSwitch, TracerConfiguration.TracingSwitchDescription);
									_traceSwitch.Level = TracerConfiguration.TracingTraceLevel;

								}

								// Reached only when setup did not throw; any failure leaves
								// fallback true so both fields are reset to null.
								fallback = false;
							}

						}
					}
					catch
					{
						// Do nothing:  if the trace switching fails, we still want to use the event log
					}

					if (fallback)
					{
						_traceSwitch = null;
						_traceWriter = null;
					}

					if (TracerConfiguration.EventLogEnabled)
					{
						_eventLogTraceLevel = TracerConfiguration.EventLogTraceLevel;
					}
					else
					{
						// Off is the lowest level, so no message level passes the check in
						// WriteLog.
						_eventLogTraceLevel = TraceLevel.Off;
					}
				}
			}
			finally
			{
				// Release lock that was taken for class initializer
				Monitor.Exit(TracerLogType);
			}
		}

		/// <summary>
		/// Log an error message.
		/// </summary>
		/// <param name="message">The message text</param>
		public static void WriteError(string message)
		{
			WriteLog(TraceLevel.Error,message);
		}

		/// <summary>
		/// Log a waning message
		/// </summary>
		/// <param name="message">The message text</param>
		public static void WriteWarning(string message)
		{
			WriteLog(TraceLevel.Warning,message);
		}

		/// <summary>
		/// Log an informational message.
		/// </summary>
		/// <param name="message">The message text</param>
		public static void WriteInfo(string message)
		{
			WriteLog(TraceLevel.Info,message);
		}

		/// <summary>
		/// Log a trace message.
		/// </summary>
		/// <param name="message">The message text</param>
		public static void WriteTrace(string message)
		{
			WriteLog(TraceLevel.Verbose,message);
		}

		/// <summary>
		/// Format an string message with information useful for logging an error.
		/// This function uses the message and stack trace information present in the specified
		/// Exception object, and a caller supplied string
		/// </summary>
		/// <param name="ex">System.Exception</param>
		/// <param name="catchInfo">string</param>
		/// <returns>string</returns>
		public static string FormatException(Exception ex, string catchInfo)
		{
			StringBuilder builder = new StringBuilder();
			if (catchInfo != string.Empty)
			{
				builder.Append(catchInfo).Append("\r\n");
			}
			builder.Append(ex.Message).Append("\r\n").Append(ex.StackTrace);
			return (builder.ToString());
		}

		/// <summary>
		/// Reasonably thread-safe mechanism for logging messages involving listerners
		/// and trace swiches
		/// </summary>
		/// <param name="level"></param>
		/// <param name="messageText"></param>
		private static void WriteLog(TraceLevel level, string messageText)
		{
			try
			{
				// Log a message to the trace file if configured
				if (null != _traceWriter && level <= _traceSwitch.Level)
				{
					StreamWriter writer;

					// Ensure integrity of writes to the trace file
					Monitor.Enter(writer = _traceWriter);
					try
					{
						// Goes to every registered Trace listener, not only the file listener
						// added above.
						Trace.WriteLine(System.DateTime.Now.ToString() + " " + level.ToString() + " " + messageText);
						// Flushed after each message so the file stays current if the process ends
						// unexpectedly.
						_traceWriter.Flush();
					}
					finally { Monitor.Exit(writer); }
				}

				// Log a message to the event log if configured
				if (level <= _eventLogTraceLevel)
				{
					EventLogEntryType logType;
					switch (level)
					{
						case TraceLevel.Error:
							logType = EventLogEntryType.Error;
							break;
						case TraceLevel.Warning:
							logType = EventLogEntryType.Warning;
							break;
						case TraceLevel.Info:
							logType = EventLogEntryType.Information;
							break;
						case TraceLevel.Verbose:
							// Verbose has no matching event entry type, so it is written as
							// SuccessAudit.
							logType = EventLogEntryType.SuccessAudit;
							break;
						default:
							logType = EventLogEntryType.SuccessAudit;
							break;
					}

					EventLog log = new EventLog("Application", TracerConfiguration.EventLogMachineName, TracerConfiguration.EventLogSourceName);
					log.WriteEntry(messageText, logType);
				}
			}
			catch {}
		}
	}
}
