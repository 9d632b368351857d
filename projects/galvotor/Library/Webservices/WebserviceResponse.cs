namespace galvotor.Library.Webservices
{
	/// <summary>
	/// Response for webservice
	/// </summary>
	public class WebserviceResponse
	{
		/// <summary>
		/// The default status is Error, the zero value, so a response counts as failed until
		/// Success is set.
		/// </summary>
		private WebserviceResponseStatus _status;
		private string _errorMessage;
		/// <summary>
		/// Severity and ErrorMessage are only meaningful when Status is Error.
		/// </summary>
		private galvotor.Library.BaseObjects.SeverityEnum _severity;

		/// <summary>
		/// Constructor
		/// </summary>
		public WebserviceResponse()
		{

		}

		/// <summary>
		/// Status of the response
		/// </summary>
		public WebserviceResponseStatus Status
		{
			get
			{
				return this._status;
			}

			set
			{
				this._status = value;
			}
		}

		/// <summary>
		/// Error message when Status is Error
		/// </summary>
		public string ErrorMessage
		{
			get
			{
				return this._errorMessage;
			}

			set
			{
				this._errorMessage = value;
			}
		}

		/// <summary>
		/// Severity when Status is Error
		/// </summary>
		public galvotor.Library.BaseObjects.SeverityEnum Severity
		{
			get
			{
				return this._severity;
			}

			set
			{
				this._severity = value;
			}
		}
	}

	/// <summary>
	/// Response status
	/// </summary>
	public enum WebserviceResponseStatus
	{
		/// <summary>
		/// An error occured
		/// </summary>
		Error = 0,
		/// <summary>
		/// Success
		/// </summary>
		Success = 1
	}
}
