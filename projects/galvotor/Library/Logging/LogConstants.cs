namespace galvotor.Library.Logging
{
	public static class LogConstants
	{
		/// <summary>
		/// {0} is the application name, {1} the UTC start time and {2} the process id, e.g.
		/// "Shell Logging_log_2024-Jan-05_1234.txt", so the name matches <see cref="LogFileRegex"/>
		/// and the "*log*" search of the log cleanup.
		/// </summary>
		public static string LogFileFormat = "{0}_log_{1:yyyy-MMM-dd}_{2}.txt";

		public static string LogFileRegex = @"(\d{4}-\w{3}-\d{2})_(\d)+\.";
	}
}
