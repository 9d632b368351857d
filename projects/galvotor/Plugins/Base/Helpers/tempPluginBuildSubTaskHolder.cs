/*
 * JSON holder pairing a key with profile type holders, written under the short name "PH". Json.NET
 * calls ShouldSerializeProfileTypeHolders, so the list is left out when the backing field is null
 * or IsNotNullOrEmpty is false.
 */
using System.Collections.Generic;
using galvotor.Library.Generics;
using Newtonsoft.Json;

namespace galvotor.Plugins.Base.Helpers
{
    public class tempPluginBuildSubTaskHolder
    {
        private List<tempPluginBuildSubTaskProfileTypeHolder> _ProfileTypeHolders;

        public string Key { get; set; }
        [JsonProperty(PropertyName="PH", NullValueHandling=NullValueHandling.Ignore)]
        public List<tempPluginBuildSubTaskProfileTypeHolder> ProfileTypeHolders
        {
            // Reading never returns null: the first read creates and keeps an empty list.
            get => _ProfileTypeHolders ?? (_ProfileTypeHolders = new List<tempPluginBuildSubTaskProfileTypeHolder>());
            set => _ProfileTypeHolders = value;
        }
        public bool ShouldSerializeProfileTypeHolders()
        {
            return _ProfileTypeHolders != null && _ProfileTypeHolders.IsNotNullOrEmpty();
        }
    }
}
