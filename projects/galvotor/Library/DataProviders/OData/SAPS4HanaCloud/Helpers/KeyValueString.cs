using System;

namespace galvotor.Library.DataProviders.OData.SAPS4HanaCloud.Helpers
{
    /// <summary>
    /// Key value combinations that are seperated by two diffrent seperators
    /// </summary>
    public class KeyValueString
    {
        /// <summary>
        /// Splits the char value to a KeyValueString object
        /// </summary>
        /// <param name="value">string that contains a =</param>
        public KeyValueString(string value)
        {
            // Only the text between the first and second '=' is kept, so a value containing '=' is
            // cut off.
            string[] temp = value.Split('=');
            this.Key = temp[0];
            if (temp.Length > 1)
                this.Value = temp[1];
        }
        /// <summary>
        /// Constructs a new string for querysting usage
        /// </summary>
        /// <param name="key">The key of the keyvalue combination</param>
        /// <param name="value">the value of the keyvalue combination</param>
        public KeyValueString(string key, object value)
        {
            this.Key = key;
            if (value != null)
                if(!value.ToString().Equals(" ") && value.ToString().Length > 0)
                    this.Value = value.ToString();
        }
        /// <summary>
        /// gets or sets the key of the keyvalue combination
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// gets or sets the value of the keyvalue combination
        /// </summary>
        public string Value { get; set; }

        public override string ToString()
        {
            // An empty value makes the pair render as an empty string, so the builder leaves it
            // out.
            if(string.IsNullOrEmpty(Value))
            {
                return string.Empty;
            }
    
            return Key + "=" + Value + "";
        }
    }
}
