using System;

namespace galvotor.Library.Logging
{
	/// <summary>
	/// Provides the ability to log to the Trace provider in .NET.
	/// </summary>
	public class Logger : ILogger
	{
		internal string applicationName;

		private static ILogger instance;

		/// <summary>
		/// When no logger has been set, each access builds a new TraceLogger named "Application",
		/// and it is not stored.
		/// </summary>
		public static ILogger Instance
		{
			get
			{
				if (Logger.instance == null)
				{
					return new TraceLogger("Application");
				}
				return Logger.instance;
			}
		}

		/// <summary>
		/// Initializes the this instance of <see cref="Logger" />.
		/// </summary>
		public static void InitInstance(string applicationName, LogLevelEnum level = LogLevelEnum.Error)
		{
			// Replaces any logger set earlier.
			Logger.instance = new TraceLogger(applicationName);
		}

		/// <summary>
		/// Initializes the this instance of <see cref="Logger" /> using <paramref name="instance" /> as logger.
		/// </summary>
		/// <param name="instance">The logger to be instantiated as the <see cref="Logger" />.</param>
		public static void InitInstance(ILogger instance, LogLevelEnum level = LogLevelEnum.Error)
		{
			// A null logger falls back to a TraceLogger named "Application".
			if (instance == null)
			{
				Logger.InitInstance("Application", level);
			}
			else
			{
				Logger.instance = instance;
			}
		}

		/// <summary>
		/// <inherits/>
		/// </summary>
		public void Debug(string message)
		{
			// Instance methods forward to the static Instance, so each call goes to whichever
			// logger was set last, not to one fixed at construction.
			Logger.Instance.Debug(message);
		}

		/// <summary>
		/// <inherits/>
		/// </summary>
		public void Debug(string message, Exception exception)
		{
			Logger.Instance.Debug(message, exception);
		}

		/// <summary>
		/// <inherits/>
		/// </summary>
		public void DebugFormat(string message, params object[] args)
		{
			Logger.Instance.DebugFormat(message, args);
		}

		/// <summary>
		/// <inherits/>
		/// </summary>
		public void Error(string message)
		{
			Logger.Instance.Error(message);
		}

		/// <summary>
		/// <inherits/>
		/// </summary>
		public void Error(string message, Exception exception)
		{
			Logger.Instance.Error(message, exception);
		}

		/// <summary>
		/// <inherits/>
		/// </summary>
		public void ErrorFormat(string message, params object[] args)
		{
			Logger.Instance.ErrorFormat(message, args);
		}

		/// <summary>
		/// <inherits/>
		/// </summary>
		public void Fatal(string message)
		{
			Logger.Instance.Fatal(message);
		}

		/// <summary>
		/// <inherits/>
		/// </summary>
		public void Fatal(string message, Exception exception)
		{
			Logger.Instance.Fatal(message, exception);
		}

		/// <summary>
		/// <inherits/>
		/// </summary>
		public void FatalFormat(string message, params object[] args)
		{
			Logger.Instance.FatalFormat(message, args);
		}

		/// <summary>
		/// <inherits/>
		/// </summary>
		public void Info(string message)
		{
			Logger.Instance.Info(message);
		}

		/// <summary>
		/// <inherits/>
		/// </summary>
		public void InfoFormat(string message, params object[] args)
		{
			Logger.Instance.InfoFormat(message, args);
		}

		/// <summary>
		/// <inherits/>
		/// </summary>
		public void Warn(string message)
		{
			Logger.Instance.Warn(message);
		}

		/// <summary>
		/// <inherits/>
		/// </summary>
		public void WarnFormat(string message, params object[] args)
		{
			Logger.Instance.WarnFormat(message, args);
		}
	}
}
