/*
 * Maps the JSON envelope's top-level "d" property onto an ODataResultSet through Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace galvotor.Library.DataProviders.OData.SAPS4HanaCloud
{
    public class JSonResponse
    {
        private ODataResultSet _d;

        public JSonResponse() {}

        [JsonProperty("d")]
        public ODataResultSet Data
        {
            get => this._d;
            set { this._d = value; }
        }
    }
}
