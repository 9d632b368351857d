/*
 * Holds the user-facing texts for the plugin manager's workflow progress and error messages. Each
 * text is a settable string property, so other text can be assigned at run time, and its
 * LanguageItem attribute carries the default English wording.
 */
using System;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.OffSite.ServiceLayer.PluginManager
{
    public class LanguageItems : LanguageItemsBase
    {
        /// <summary>
        /// Constructs an object of type LanguageItems
        /// </summary>
        public LanguageItems()
        {
        }

        [LanguageItem("There are tasks that must be completed before continuing the workflow")]
        public string PluginManagerTasksExist { get; set; }

        [LanguageItem("Initializing")]
        public string ManageProgressInitializing { get; set; }

        [LanguageItem("Importing...")]
        public string ManageProgressImporting { get; set; }

        [LanguageItem("Exporting...")]
        public string ManageProgressExporting { get; set; }

        [LanguageItem("Sending...")]
        public string ManageProgressSending { get; set; }

        [LanguageItem("Executing extract")]
        public string ServiceLayerPluginManagerPluginManagerExecutingImport { get; set; }

        [LanguageItem("Executing validation")]
        public string ServiceLayerPluginManagerPluginManagerExecutingValidation { get; set; }

        [LanguageItem("Executing actions")]
        public string ServiceLayerPluginManagerPluginManagerExecutingExport { get; set; }

        /// <summary>
        /// The {0} placeholder expects exactly one format argument when this text is formatted.
        /// </summary>
        [LanguageItem("Executing workflow {0}")]
        public string ServiceLayerPluginManagerPluginManagerExecutingWorkflow { get; set; }

        [LanguageItem("Error in action")]
        public string ActionExecutionErrorInAction { get; set; }

        /// <summary>
        /// The verbatim string changes nothing here because the text holds no backslashes; the {0}
        /// placeholder takes one argument, as in the shorter message below.
        /// </summary>
        [LanguageItem(@"Action {0} could not be executed because an action it depends on was not executed")]
        public string PluginManagerUnableToExecuteActionsDependenciesNotSatisfied { get; set; }

        /// <summary>
        /// This is the general failure text, next to the more specific one above, which is used
        /// when a dependency did not run.
        /// </summary>
        [LanguageItem("Action {0} could not be executed")]
        public string PluginManagerUnableToExecuteActions { get; set; }
    }
}
