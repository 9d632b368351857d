/*
 * Holds what a controller action returns to its client: data and definition payloads as strings, a
 * navigation hint, a menu level, a popup id, and caching and history flags. The background tasks
 * and the validation state are marked JsonIgnore, so only the payload and hints reach the
 * serialized JSON. Validation is created on first read, and Messages is written only when it has
 * entries.
 */
using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using System.Threading.Tasks;
using galvotor.Library.UI.Enumerations;
using galvotor.Library.BaseModels;
using galvotor.Library.Web.Validation;

namespace galvotor.Library.Controllers
{
    public class ControllerResult
    {

        /// <summary>
        /// For performance optimization, allow to load the data in the background
        /// </summary>
        [JsonIgnore]
        public Task DataTask { get; set; }

        public string Data { get; set; }


        /// <summary>
        /// For performance optimization, allow to load the data in the background
        /// </summary>
        [JsonIgnore]
        public Task DefinitionTask { get; set; }

        public string Definition { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public NavigationOptionsEnum NavigationHint { get; set; }

        public int? MenuLevel { get; set; }

        public string PopupId { get; set; }

        public bool DoNotCache { get; set; }
        public bool IsExcludedFromHistory { get; set; }
        public bool ClearHistory { get; set; }

        public bool CanContainDefinition { get; set; }
        public bool CanContainData { get; set; }


        private ModelStateGalvotor _validation;
        [JsonIgnore]
        public ModelStateGalvotor Validation
        {
            get
            {
                // Creating the instance on first read means the getter never returns null.
                // Assigning null only makes the next read create a fresh empty instance.
                return this._validation ?? (this._validation = new ModelStateGalvotor());
            }

            set
            {
                this._validation = value;
            }
        }
        public List<dtoKeyValuePair<string, string>> Messages { get; set; }

        /// <summary>
        /// Newtonsoft calls this method by its ShouldSerialize naming convention. It leaves
        /// Messages out of the JSON when the list is null or empty.
        /// </summary>
        public bool ShouldSerializeMessages()
        {
            return this.Messages != null && this.Messages.Count > 0;
        }

    }

}
