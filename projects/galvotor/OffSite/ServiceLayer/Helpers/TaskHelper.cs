/*
 * Builds the to-do tasks for a user by asking the contract service's sub-services what needs
 * attention: invalid configuration items, code mappings without a mapped record, profiles that are
 * missing or invalid, and the lack of any workflow. Each collector runs a fresh query and returns
 * its own list. Task descriptions are LanguageManager translations filled in with the item's name
 * and details. GetAllTasks merges the four lists, and because the collectors share no state they
 * can also be called alone or in any order.
 */
using System.Collections.Generic;
using System.Linq;

using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Language;
using galvotor.Library.Language.Objects;
using galvotor.OffSite.Objects.Mapping;
using galvotor.OffSite.Objects.Tasks;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;

namespace galvotor.OffSite.ServiceLayer.Helpers {
    public static class TaskHelper {
        /// <summary>
        /// All four collectors run as soon as this is called, since their lists are passed as
        /// arguments. Union then yields config, code mapping, profile and workflow tasks in that
        /// order and drops any task equal to one already yielded under BaseTask's equality.
        /// </summary>
        public static IEnumerable<BaseTask> GetAllTasks(IContractService contractService) {
            return GetConfigItemTasks(contractService).Union<BaseTask>(GetCodeMappingTasks(contractService)).Union(GetProfileTasks(contractService)).Union(GetWorkflowTasks(contractService));
        }

        private static IEnumerable<BaseTask> GetWorkflowTasks(IContractService contractService) {
            List<WorkflowTask> result = new List<WorkflowTask>();

            var workflows = contractService.WorkflowService.GetWorkflows();
            // A task is made only when no workflow exists at all, so once one exists this list is
            // empty.
            if(!workflows.Any()) {
                WorkflowTask task = new WorkflowTask() { 
                    Description = LanguageManager.GetLanguageItemTranslation((LanguageItems lib) => lib.NoWorkflowTaskDescription)
                };
                result.Add(task);
            }

            return result;
        }

        private static IEnumerable<BaseTask> GetProfileTasks(IContractService contractService) {
            List<ProfileTask> profileTasks = new List<ProfileTask>();

            var profiles = contractService.ProfileService.GetUserManagedProfiles();
            // With no profiles, a single placeholder task with a null Profile is added; the
            // validation loop below then has nothing to check, so this is the only profile task.
            if(!profiles.Any()) {
                ProfileTask task = new ProfileTask() {
                    Description = LanguageManager.GetLanguageItemTranslation((LanguageItems lib) => lib.ProfileTaskDescriptionNoProfiles), 
                    Profile = null
                };
                profileTasks.Add(task);
            }
            
            // Every profile is validated once and paired with its result; only pairs whose result
            // is not valid become tasks below.
            var invalidProfiles = profiles.Select(profile => new { profile, result = contractService.ProfileService.Validate(profile.ContextId, profile.ProfileObject) }).ToList();
            foreach(var invalidProfilePair in invalidProfiles) {
                if(!invalidProfilePair.result.IsValid) {
                    var profile = invalidProfilePair.profile;
                    var result = invalidProfilePair.result;

                    // The description gets the profile's display name and all of its validation
                    // messages joined by newlines, so two messages give a two-line detail text.
                    ProfileTask task = new ProfileTask() {
                        Description = LanguageManager.GetLanguageItemTranslation((LanguageItems lib) => lib.ProfileTaskDescription).Format(profile.DisplayName, LocalizedString.Join("\n", result.ProfileValidationMessages.Select(m => m.ValidationMessage).ToArray())), 
                        Profile = profile
                    };
                    profileTasks.Add(task);
                }
            }

            return profileTasks;
        }

        public static IEnumerable<ConfigItemTask> GetConfigItemTasks(IContractService contractService) {
            List<ConfigItemTask> result = new List<ConfigItemTask>();
            Configuration relevantConfigItems = new Configuration();

            foreach (var configItem in contractService.PluginSettingsManager.Configuration.GetAllConfigItems())
            {
                ILocalizedString message = null;
                // IsValid reports its reason through message, which goes into the description
                // beside the item's display name; valid items add no task.
                if(!configItem.IsValid(out message))
                {
                    ConfigItemTask task = new ConfigItemTask() { ConfigItem = configItem, Description = LanguageManager.GetLanguageItemTranslation((LanguageItems lib) => lib.ConfigItemTaskDescription).Format(configItem.DisplayName, message) };
                    result.Add(task);
                }
            }

            return result;
        }

        public static IEnumerable<CodeMappingTask> GetCodeMappingTasks(IContractService contractService) {
            List<CodeMappingTask> tasks = new List<CodeMappingTask>();

            // Only mappings that point to no record count as unmapped; they are counted per mapped
            // table, e.g. three unmapped rows of one table give one task with amount 3.
            var codeGroups = contractService.CodeMappingService.GetAllCodeMappingsFromDb().AsEnumerable().Where(x => x.MappedTableRecordId == null).GroupBy(x => x.MappedTableDefinition).Select(x => new {sectionName = x.Key, amount = x.Count()}).ToList();

            var codeTables = contractService.MappingRegistrationService.ListOfCodeListTables;

            foreach (var codeGroup in codeGroups) {
                // The group key is compared with each registered code list's object id and the
                // first match wins; a group with no registered code list gives no task.
                var codeConfig = codeTables.Select(x => x.Value).FirstOrDefault(x => x.CodeListObjectTypeDescriptor.ObjectId == codeGroup.sectionName);

                if(codeConfig != null) {

                    CodeMappingTask task = new CodeMappingTask() {
                        CodeListType = codeConfig,
                        Description = LanguageManager.GetLanguageItemTranslation((LanguageItems lib) => lib.CodeMappingTaskDescription).Format(codeGroup.amount, LanguageManager.GetDisplayName(codeConfig.CodeListObjectTypeDescriptor.TypeHolder))
                    };
                    tasks.Add(task);
                }
            }
            return tasks;
        }
    }
}
