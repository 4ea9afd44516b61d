/*
 * Loads tracing and event-log settings from the TracerConfiguration section of the application
 * configuration into static fields, falling back to built-in defaults per key or for the whole
 * section. Configure stores the application root and fills every field, and the read-only
 * properties then expose them. TracerLog reads these properties once in its static constructor, so
 * Configure needs to run before the first TracerLog call, or it sees the type defaults false, null
 * and TraceLevel.Off.
 */
using System;
using System.Diagnostics;
using System.Configuration;
using System.Collections.Specialized;

namespace CyvaNo.SystemTracer
{
	/// <summary>
	///  Summary description for TracerConfiguration.
	/// </summary>
	public class TracerConfiguration
	{
		//Constants
		private const string TRACING_ENABLED = "SystemTracer.Tracing.Enabled";
		private const string TRACING_TRACEFILE = "SystemTracer.Tracing.TraceFile";
		private const string TRACING_TRACELEVEL = "SystemTracer.Tracing.TraceLevel";
		private const string TRACING_SWITCHNAME = "SystemTracer.Tracing.SwitchName";
		private const string TRACING_SWITCHDESCRIPTION = "SystemTracer.Tracing.SwitchDescription";
		private const string EVENTLOG_ENABLED = "SystemTracer.EventLog.Enabled";
		private const string EVENTLOG_MACHINENAME = "SystemTracer.EventLog.Machine";
		private const string EVENTLOG_SOURCENAME = "SystemTracer.EventLog.SourceName";
		private const string EVENTLOG_TRACELEVEL = "SystemTracer.EventLog.LogLevel";

		//Defaults
		private const bool TRACING_ENABLED_DEFAULT = true;
		private const string TRACING_TRACEFILE_DEFAULT = "Application.log";
		private const TraceLevel TRACING_TRACELEVEL_DEFAULT = TraceLevel.Verbose;
		private const string TRACING_SWITCHNAME_DEFAULT = "ApplicationTraceSwitch";
		private const string TRACING_SWITCHDESCRIPTION_DEFAULT = "Application error and tracing information";
		private const bool EVENTLOG_ENABLED_DEFAULT = true;
		private const string EVENTLOG_MACHINENAME_DEFAULT = ".";
		private const string EVENTLOG_SOURCENAME_DEFAULT = "Application";
		/// <summary>
		/// By default the event log only receives Error messages, while tracing defaults to
		/// Verbose, the most detailed level.
		/// </summary>
		private const TraceLevel EVENTLOG_TRACELEVEL_DEFAULT = TraceLevel.Error;

		//Private members
		private static bool _tracingEnabled;
		private static string _tracingTraceFile;
		private static TraceLevel _tracingTraceLevel;
		private static string _tracingSwitchName;
		private static string _tracingSwitchDescription;
		private static bool _eventLogEnabled;
		private static string _eventLogMachineName;
		private static string _eventLogSourceName;
		private static TraceLevel _eventLogTraceLevel;
		/// <summary>
		/// Directory prefix joined to the trace file name by TracingTraceFile; set only by
		/// Configure.
		/// </summary>
		private static string _appRoot;

		/// <summary>
		/// Convenience function to read a configuration setting of string type
		/// </summary>
		/// <param name="settings">NameValueCollection</param>
		/// <param name="key">string</param>
		/// <param name="defaultValue">string</param>
		/// <returns>string</returns>
		public static string ReadSetting(NameValueCollection settings, string key, string defaultValue)
		{
			// The catch also turns a null settings collection into the default.
			try
			{
				// NameValueCollection returns null for a missing key, which selects the default.
				object setting = settings[key];
				return (null == setting ? defaultValue : (string)setting);
			}
			catch
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Convenience function to read a configuration setting of boolean type
		/// </summary>
		/// <param name="settings">NameValueCollection</param>
		/// <param name="key">string</param>
		/// <param name="defaultValue">bool</param>
		/// <returns>bool</returns>
		public static bool ReadSetting(NameValueCollection settings, string key, bool defaultValue)
		{
			try
			{
				object setting = settings[key];
				// Convert.ToBoolean accepts only "true" or "false" in any letter case; other text
				// such as "yes" throws FormatException and yields the default.
				return (null == setting ? defaultValue : Convert.ToBoolean((string)setting));
			}
			catch
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Convenience function to read a configuration setting of integer type
		/// </summary>
		/// <param name="settings">NameValueCollection</param>
		/// <param name="key">string</param>
		/// <param name="defaultValue">int</param>
		/// <returns>int</returns>
		public static int ReadSetting(NameValueCollection settings, string key, int defaultValue)
		{
			try
			{
				object setting = settings[key];
				// Text that is not an integer or lies outside the int range throws and yields the
				// default, e.g. "12" gives 12 and "abc" gives defaultValue.
				return (null == setting ? defaultValue : Convert.ToInt32((string)setting));
			}
			catch
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Convenience function to read a configuration setting of TraceLevel type
		/// </summary>
		/// <param name="settings">NameValueCollection</param>
		/// <param name="key">string</param>
		/// <param name="defaultValue">TraceLevel</param>
		/// <returns>TraceLevel</returns>
		public static TraceLevel ReadSetting(NameValueCollection settings, string key, TraceLevel defaultValue)
		{
			try
			{
				object setting = settings[key];
				// The setting must be the numeric value, not the name: "2" gives
				// TraceLevel.Warning, while "Warning" throws FormatException and falls back to the
				// default. A number outside 0 to 4 is cast through unchanged.
				return (TraceLevel)(null == setting ? (int)defaultValue : Convert.ToInt32((string)setting));
			}
			catch
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Retrieves all the configuration settings.
		/// The method attempts to use reasonable deafults in cases where a setting
		/// does not exist as requested.
		/// </summary>
		/// <param name="myAppPath">string</param>
		public static void Configure(string myAppPath)
		{
			// Stored before the section is read, so AppRoot is set even when the defaults are
			// used.
			_appRoot = myAppPath;

			NameValueCollection tracerSettings;
			try
			{
				// Any exception while loading the section, or a section that is not a
				// NameValueCollection, leaves tracerSettings null and selects the full defaults
				// below.
				tracerSettings = (NameValueCollection)ConfigurationSettings.GetConfig("TracerConfiguration");
			}
			catch
			{
				tracerSettings =null;
			}

			// Missing section: every field gets its default, the two Enabled flags written as
			// true, matching their default constants.
			if (null == tracerSettings)
			{
				// No settings present, use default settings
				_tracingEnabled = true;
				_tracingTraceFile = TRACING_TRACEFILE_DEFAULT;
				_tracingTraceLevel = TRACING_TRACELEVEL_DEFAULT;
				_tracingSwitchName = TRACING_SWITCHNAME_DEFAULT;
				_tracingSwitchDescription = TRACING_SWITCHDESCRIPTION_DEFAULT;
				_eventLogEnabled = true;
				_eventLogMachineName = EVENTLOG_MACHINENAME_DEFAULT;
				_eventLogSourceName = EVENTLOG_SOURCENAME_DEFAULT;
				_eventLogTraceLevel = EVENTLOG_TRACELEVEL_DEFAULT;

			}
			else
			{
				// Attempt to read settings
				_tracingEnabled = ReadSetting(tracerSettings, TRACING_ENABLED, TRACING_ENABLED_DEFAULT);
				// Each key is read separately, so a missing or malformed value falls back to its
				// own default without affecting the others.
				_tracingTraceFile = ReadSetting(tracerSettings, TRACING_TRACEFILE, TRACING_TRACEFILE_DEFAULT);
				_tracingTraceLevel = ReadSetting(tracerSettings, TRACING_TRACELEVEL, TRACING_TRACELEVEL_DEFAULT);
				_tracingSwitchName = ReadSetting(tracerSettings, TRACING_SWITCHNAME, TRACING_SWITCHNAME_DEFAULT);
				_tracingSwitchDescription = ReadSetting(tracerSettings, TRACING_SWITCHDESCRIPTION, TRACING_SWITCHDESCRIPTION_DEFAULT);
				_eventLogEnabled = ReadSetting(tracerSettings, EVENTLOG_ENABLED, EVENTLOG_ENABLED_DEFAULT);
				_eventLogMachineName = ReadSetting(tracerSettings, EVENTLOG_MACHINENAME, EVENTLOG_MACHINENAME_DEFAULT);
				_eventLogSourceName = ReadSetting(tracerSettings, EVENTLOG_SOURCENAME, EVENTLOG_SOURCENAME_DEFAULT);
				_eventLogTraceLevel = ReadSetting(tracerSettings, EVENTLOG_TRACELEVEL, EVENTLOG_TRACELEVEL_DEFAULT);
			}
		}

		public static string AppRoot
		{
			get
			{
				return _appRoot;
			}
		}

		/// <summary>
		/// This and the other getters return what Configure last stored, without reading the
		/// configuration again.
		/// </summary>
		public static bool TracingEnabled
		{
			get
			{
				return _tracingEnabled;
			}
		}

		public static string TracingTraceFile
		{
			get
			{
				// Joins the root and file name with a backslash, e.g. root "logs" and the default
				// file give "logs\Application.log"; a null root yields "\Application.log".
				return (_appRoot + "\\" + _tracingTraceFile);
			}
		}

		/// <summary>
		/// TracerLog assigns this to its trace switch, which filters what reaches the trace file.
		/// </summary>
		public static TraceLevel TracingTraceLevel
		{
			get
			{
				return _tracingTraceLevel;
			}
		}

		public static string TracingSwitchName
		{
			get
			{
				return _tracingSwitchName;
			}
		}

		public static string TracingSwitchDescription
		{
			get
			{
				return _tracingSwitchDescription;
			}
		}

		public static bool EventLogEnabled
		{
			get
			{
				return _eventLogEnabled;
			}
		}

		public static string EventLogMachineName
		{
			get
			{
				return _eventLogMachineName;
			}
		}

		public static string EventLogSourceName
		{
			get
			{
				return _eventLogSourceName;
			}
		}

		/// <summary>
		/// TracerLog uses this as the event-log threshold only when EventLogEnabled is true;
		/// messages at this level or more severe are written there.
		/// </summary>
		public static TraceLevel EventLogTraceLevel
		{
			get
			{
				return _eventLogTraceLevel;
			}
		}
	}
}
