namespace galvotor.OffSite.UI.Controls {
	/// <summary>
	/// Fail is the zero value, so an unset result reads as a failure.
	/// </summary>
	public enum LoginResult {
		Fail,
		Success,
		Cancel,
		/// <summary>
		/// The name the main form uses for Success.
		/// </summary>
		LoggedIn = Success
	}
}
