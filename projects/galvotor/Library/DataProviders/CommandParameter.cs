namespace galvotor.Library.DataProviders
{
	/// <summary>
	/// command parameters
	/// </summary>
	public class CommandParameter
	{
        /// <summary>
        /// ctor
        /// </summary>
        public CommandParameter()
        { }

		private string _parameterName;

		/// <summary>
		/// name of the parameter
		/// </summary>
		public string ParameterName {
			get { return _parameterName; }
			set { _parameterName = value; }
		}

		private object _value;

		/// <summary>
		/// value for the parameter
		/// </summary>
		public object Value {
			get { return _value; }
			set { _value = value; }
		}

        public override string ToString()
        {
            // The name is shown when a parameter is printed or displayed in lists.
            return this.ParameterName;
        }


    }
}
