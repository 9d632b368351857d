using System;
using System.Linq;

namespace galvotor.Library.Profile
{
	/// <summary>
	/// Helpers for the SFTP settings of a transfer profile.
	/// </summary>
	public static class SftpHelpers
	{
		/// <summary>
		/// The server fingerprint setting may hold several accepted fingerprints, one a line or
		/// separated by ';' or ','. Returns them trimmed, without empty entries.
		/// </summary>
		public static string[] FingerPrintSplitter(string fingerPrints)
		{
			if (string.IsNullOrWhiteSpace(fingerPrints))
				return new string[0];
			return fingerPrints.Split(new[] { '\r', '\n', ';', ',' }, StringSplitOptions.RemoveEmptyEntries)
				.Select(f => f.Trim())
				.Where(f => f.Length > 0)
				.ToArray();
		}
	}
}
