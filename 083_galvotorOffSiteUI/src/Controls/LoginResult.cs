namespace galvotor.OffSite.UI.Controls {
	/// <summary>
	/// Fail is the zero value, so an unset result reads as a failure.
	/// </summary>
	public enum LoginResult {
		Fail,
		Success,
		Cancel
	}
}
