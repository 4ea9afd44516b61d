/*
 * Holds an exception with its message and source text, filled by FromExcetion or copied from
 * another instance by Copy; Reset sets both strings empty and installs a fresh Exception.
 */
using System;

namespace CyvaNo.SystemTracer
{
	/// <summary>
	///  Summary description for ErrorTracer.
	/// </summary>
	public class ErrorTracer
	{
		/// <summary>
		/// Starts as a fresh Exception rather than null.
		/// </summary>
		private Exception _e = new Exception();
		private string _source;
		private string _message;

		//Properties
		public Exception InnerException
		{
			get
			{
				return(_e);
			}
			set
			{
				_e = value;
			}
		}
		public string Source
		{
			get
			{
				return(_source);
			}
			set
			{
				_source = value;
			}
		}
		public string Message
		{
			get
			{
				return(_message);
			}
			set
			{
				_message = value;
			}
		}

		//Methods
		public void FromExcetion(Exception e)
		{
			// A null argument leaves all three fields as they were.
			if (e!=null)
			{
				_message = e.Message;
				_source = e.Source;
				_e = e;
			}
		}

		public void Copy(ErrorTracer e)
		{
			Reset();

			Message = e.Message;
			Source = e.Source;
			InnerException = e.InnerException;
		}
		public void Reset()
		{
			_message = string.Empty;
			_source = string.Empty;
			_e = new Exception();
		}
	}
}
