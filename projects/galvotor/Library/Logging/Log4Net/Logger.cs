/*
 * Wraps log4net behind the application's ILogger interface and sets up the default repository in
 * code. Construction sets the root level from the verbose-logging setting. It then attaches two
 * appenders to the root: a rolling file in the log folder, and an in-process appender whose
 * rendered text is raised again as this object's LogCreated event. Level methods forward to the
 * log4net logger named after the application, so each message that passes the root level reaches
 * both appenders. Instances come from InitInstance, which logs a start line, and a ProcessExit
 * hook logs the matching shutdown line.
 */
namespace galvotor.Library.Logging.Log4Net
{
    using galvotor.Library.OffSiteEnvironment;
    using log4net;
    using log4net.Appender;
    using log4net.Config;
    using log4net.Core;
    using log4net.Layout;
    using System;
    using System.IO;
    using System.Reflection;
    using System.Runtime.Remoting;

    public partial class Logger : galvotor.Library.Logging.ILogger
    {
        /// <summary>
        /// Named after applicationName; the null-checking level methods skip logging while it is
        /// null.
        /// </summary>
        private ILog _log4Net;

        private string _logDir;

        internal string applicationName;

        /// <summary>
        /// Occurs when new message is logged.
        /// </summary>
        public event LogCreatedEventHandler LogCreated;

        private Logger() : this("Logger")
        {
        }

        private Logger(string applicationName)
        {
            // The static ProcessExit event holds a reference to this instance, so it stays alive
            // until the process ends and can write the shutdown line.
            AppDomain.CurrentDomain.ProcessExit += ApplicationExit;

            this.applicationName = applicationName;
            _log4Net = LogManager.GetLogger(applicationName);
            _logDir = GalvotorFolders.LogFolder.FullName;
            // Casts the default repository to Hierarchy to reach its root logger. Every Logger
            // built in the process configures this same root, so each construction adds another
            // file appender and event appender.
            var repository = (log4net.Repository.Hierarchy.Hierarchy)LogManager.GetRepository();

            // Verbose logging lowers the root threshold to Debug; otherwise Debug messages are
            // dropped and only Info and above are written.
            if (GalvotorSettings.IsVerboseLogging)
            {
                repository.Root.Level = log4net.Core.Level.Debug;
            }
            else
            {
                repository.Root.Level = log4net.Core.Level.Info;
            }

            repository.Configured = true;

            // The process id goes into the file name, so two processes with the same application
            // name write separate files.
            ConfigureFileLog(repository, applicationName, Convert.ToString(System.Diagnostics.Process.GetCurrentProcess().Id));
            ConfigureLogCreated(repository);
        }

        /// <summary>
        /// The constructors here are private, so this is the way to obtain a Logger; it writes the
        /// start line before returning the instance.
        /// </summary>
        public static galvotor.Library.Logging.ILogger InitInstance(string applicationName)
        {
            var logger = new Logger(applicationName);
            logger.Info(string.Format("Application {0} stared from {1}", applicationName, Assembly.GetEntryAssembly().Location));
            return logger;
        }

        private void ApplicationExit(object sender, EventArgs e)
        {
            Info(string.Format("Application {0} shutted down from {1}", applicationName, Assembly.GetEntryAssembly().Location));
        }

        public string LogDir
        {
            get
            {
                return _logDir;
            }
        }

        public void Debug(string message)
        {
            if (_log4Net != null)
            {
                _log4Net.Debug(message);
            }
        }

        public void Debug(string message, Exception exception)
        {
            _log4Net.Debug(ExceptionToStringParser.Parse(message, exception, 0));
        }

        /// <summary>
        /// Formats before delegating, so the string is built even when Debug is filtered out by the
        /// root level. A placeholder index beyond args throws FormatException.
        /// </summary>
        public void DebugFormat(string message, params object[] args)
        {
            Debug(string.Format(message, args));
        }

        public void Info(string message)
        {
            if (_log4Net != null)
            {
                _log4Net.Info(message);
            }
        }

        public void InfoFormat(string message, params object[] args)
        {
            Info(string.Format(message, args));
        }

        public void Warn(string message)
        {
            if (_log4Net != null)
            {
                _log4Net.Warn(message);
            }
        }

        public void WarnFormat(string message, params object[] args)
        {
            Warn(string.Format(message, args));
        }

        public void Error(string message)
        {
            if (_log4Net != null)
            {
                _log4Net.Error(message);
            }
        }

        public void Error(string message, Exception exception)
        {
            if (_log4Net != null)
            {
                _log4Net.Error(message, exception);
            }
        }

        public void ErrorFormat(string message, params object[] args)
        {
            Error(string.Format(message, args));
        }

        public void Fatal(string message)
        {
            if (_log4Net != null)
            {
                _log4Net.Fatal(message);
            }
        }

        public void Fatal(string message, Exception exception)
        {
            if (_log4Net != null)
            {
                _log4Net.Fatal(message, exception);
            }
        }

        public void FatalFormat(string message, params object[] args)
        {
            if (_log4Net != null)
            {
                Fatal(string.Format(message, args));
            }
        }

        private sealed partial class LogCreatedAppender : AppenderSkeleton
        {
            public event LogCreatedEventHandler LogCreated;

            /// <summary>
            /// Renders the event with the layout set in ConfigureLogCreated and hands the resulting
            /// text, not the raw LoggingEvent, to OnLogCreated.
            /// </summary>
            protected override void Append(LoggingEvent loggingEvent)
            {
                var message = base.RenderLoggingEvent(loggingEvent);
                OnLogCreated(message);
            }
        }

        private void ConfigureFileLog(log4net.Repository.Hierarchy.Hierarchy repository, string applicationName, string processId)
        {
            var fileAppender = new RollingFileAppender();
            fileAppender.AppendToFile = true;
            // The arguments to LogConstants.LogFileFormat are, in order, application name, current
            // UTC time and process id. They are formatted with the invariant culture, so the file
            // name does not vary with regional settings.
            fileAppender.File = Path.Combine(_logDir, string.Format(System.Globalization.CultureInfo.InvariantCulture, LogConstants.LogFileFormat, applicationName, DateTime.UtcNow, processId));
            fileAppender.Layout = BuildLayout("%date{yyyy-MM-dd HH:mm:ss.fffzzz} DEBUG [%logger{3}] [%-5level] - %message%newline");
            fileAppender.MaxFileSize = 10;
            fileAppender.RollingStyle = RollingFileAppender.RollingMode.Date;
            fileAppender.StaticLogFileName = true;
            // ActivateOptions applies the properties set above, and the appender is added to the
            // root only after that.
            fileAppender.ActivateOptions();
            repository.Root.AddAppender(fileAppender);
        }

        private void ConfigureLogCreated(log4net.Repository.Hierarchy.Hierarchy repository)
        {
            var inMemoryAppender = new LogCreatedAppender();
            // Links the appender to this Logger, whose LogAppender_Event raises each message again
            // on the public LogCreated event.
            inMemoryAppender.LogCreated += LogAppender_Event;
            inMemoryAppender.Layout = BuildLayout("%date{yyyy-MM-dd HH:mm:ss.fffzzz}  [%logger{3}] [%-5level] - %message%newline");
            inMemoryAppender.ActivateOptions();
            repository.Root.AddAppender(inMemoryAppender);
        }
        private PatternLayout BuildLayout(string conversionPattern)
        {
            var layout = new PatternLayout
            {
                ConversionPattern = conversionPattern
            };
            // A PatternLayout's conversion pattern takes effect only after ActivateOptions, so
            // both appenders get activated layouts from here.
            layout.ActivateOptions();
            return layout;
        }

        private void LogAppender_Event(object sender, string message)
        {
            OnLogCreated(message);
        }

        private void OnLogCreated(string message)
        {
            // With no subscribers the message is dropped; subscribers receive this Logger, not the
            // appender, as sender.
            if (LogCreated != null)
            {
                LogCreated(this, message);
            }
        }
    }
}
