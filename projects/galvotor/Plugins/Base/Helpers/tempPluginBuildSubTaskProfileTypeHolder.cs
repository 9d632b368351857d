/*
 * Holds one profile type full name, written to JSON as "PT" and left out when null.
 */
using Newtonsoft.Json;

namespace galvotor.Plugins.Base.Helpers
{
    public class tempPluginBuildSubTaskProfileTypeHolder
    {
        [JsonProperty(PropertyName="PT", NullValueHandling=NullValueHandling.Ignore)]
        public string ProfileTypeFullName { get; set; }
    }
}
