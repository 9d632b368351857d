namespace galvotor.Library.Logging
{
	public static class LogConstants
	{
		/// <summary>
		/// Placeholder {1} comes first in the file name, then {0}.
		/// </summary>
		public static string LogFileFormat = "{1}_{0}.txt";

		public static string LogFileRegex = @"(\d{4}-\w{3}-\d{2})_(\d)+\.";
	}
}
