using System;
using System.Diagnostics;

namespace galvotor.Library.Logging
{
	/// <summary>
	/// Logger implementation that delegates to the .NET Framework <see cref="Trace"/> class.
	/// </summary>
	public class TraceLogger : ILogger
	{
		private string applicationName = string.Empty;

		/// <summary>
		/// Initializes a new instance of <see cref="TraceLogger" /> for the application named
		/// <paramref name="applicationName" />.
		/// </summary>
		/// <param name="applicationName">The name of the application that logs.</param>
		public TraceLogger(string applicationName)
		{
			this.applicationName = applicationName;
		}

		/// <summary>
		/// <inheritdoc />
		/// </summary>
		public void Debug(string message)
		{
			// Debug and Info both write at information level, so they cannot be told apart in the
			// trace.
			Trace.TraceInformation(message);
		}

		/// <summary>
		/// <inheritdoc />
		/// </summary>
		public void Debug(string message, Exception exception)
		{
			// Flattens the exception and its inner exceptions into one entry. A null exception
			// gives a null text.
			Trace.TraceInformation(ExceptionToStringParser.Parse(message, exception));
		}

		/// <summary>
		/// <inheritdoc />
		/// </summary>
		public void Info(string message)
		{
			Trace.TraceInformation(message);
		}

		/// <summary>
		/// <inheritdoc />
		/// </summary>
		public void Warn(string message)
		{
			Trace.TraceWarning(message);
		}

		/// <summary>
		/// <inheritdoc />
		/// </summary>
		public void Fatal(string message)
		{
			// Fatal and Error share the error level.
			Trace.TraceError(message);
		}

		/// <summary>
		/// <inheritdoc />
		/// </summary>
		public void Error(string message)
		{
			Trace.TraceError(message);
		}

		/// <summary>
		/// <inheritdoc />
		/// </summary>
		public void DebugFormat(string message, params object[] args)
		{
			// Follows string.Format rules: null arguments or a bad placeholder throw before
			// anything is written.
			this.Debug(string.Format(message, args));
		}

		/// <summary>
		/// <inheritdoc />
		/// </summary>
		public void Error(string message, Exception exception)
		{
			this.Error(ExceptionToStringParser.Parse(message, exception));
		}

		/// <summary>
		/// <inheritdoc />
		/// </summary>
		public void ErrorFormat(string message, params object[] args)
		{
			this.Error(string.Format(message, args));
		}

		/// <summary>
		/// <inheritdoc />
		/// </summary>
		public void Fatal(string message, Exception exception)
		{
			this.Fatal(ExceptionToStringParser.Parse(message, exception));
		}

		/// <summary>
		/// <inheritdoc />
		/// </summary>
		public void FatalFormat(string message, params object[] args)
		{
			this.Fatal(string.Format(message, args));
		}

		/// <summary>
		/// <inheritdoc />
		/// </summary>
		public void InfoFormat(string message, params object[] args)
		{
			this.Info(string.Format(message, args));
		}

		/// <summary>
		/// <inheritdoc />
		/// </summary>
		public void WarnFormat(string message, params object[] args)
		{
			this.Warn(string.Format(message, args));
		}
	}
}
