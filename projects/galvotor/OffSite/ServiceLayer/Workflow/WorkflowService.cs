/*
 * Loads, saves and soft-deletes OffSite workflows together with their child rows (action sub-task
 * profiles, capabilities, post-import actions and the post-import actions' config items) through
 * the contract database session, and turns stored post-import actions into configured, registered
 * plugin objects. GetWorkflows fills each workflow's child lists. SaveWorkflow writes a row only
 * when it is new or a compared member changed, stamping LocalTimeStamp, and DeleteWorkflow reloads
 * the children, flags everything IsDeleted and hands the graph to SaveWorkflow. Every writing
 * method opens a transaction on the session, commits at the end, and rolls back and rethrows on
 * any exception. Post-import actions are created from their stored type name, configured from JSON
 * config item content, and registered in Ordinal order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using galvotor.Common.Objects.IoC;
using galvotor.Common.ServiceLayer;
using galvotor.Common.Tools;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Logging;
using galvotor.Library.Streams;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.Objects.OffSite.Enums;
using galvotor.OffSite.ServiceLayer.Base;
using galvotor.OffSite.ServiceLayer.Helpers;
using galvotor.OffSite.ServiceLayer.Interfaces;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Interfaces.Session;
using galvotor.OffSite.ServiceLayer.Interfaces.Workflow;
using galvotor.OffSite.ServiceLayer.PostImportActions.Base;
using galvotor.Library.Converters;
using galvotor.Library.Generics;
using System.Collections;
using galvotor.Library.ConfigItems;
using galvotor.Plugins.Base;
using galvotor.Plugins.Base.ConfigItemContainer;
using IQToolkit;

namespace galvotor.OffSite.ServiceLayer.Workflow
{
    /// <summary>
    /// Service for reading, saving and soft-deleting workflows and for building execution contexts
    /// and post-import action plugins from them; all data access and registration go through the
    /// injected contract service.
    /// </summary>
    public class WorkflowService : BaseService, IWorkflowService, IIoC
    {
        /// <summary>
        /// Source of the database session, the profile service, the mapping registration service
        /// and the account service used throughout the class.
        /// </summary>
        private IContractService _contractService;

        public WorkflowService(IContractService contractService)
        {
            _contractService = contractService;
        }

        /// <summary>
        /// Creates an <see cref="ActionExecutionContext"/> 
        /// </summary>
        /// <param name="actionId">Is the unique ID of the session action where to read the value from.
        /// The value of Context.BaseService.ActionId doesn't work here because for a new workflow action the sub-context don't exist yet</param>
        public ActionExecutionContext CreateActionExecutionContext(OffSiteWorkflow workflow, string actionId)
        {
            // Stays null when no profile of the workflow belongs to actionId, so callers get null
            // rather than an empty context in that case.
            ActionExecutionContext workflowContext = null;
            // Requires WorkflowActionSubTaskProfiles to be non-null, for example as filled by
            // GetWorkflows; a null list makes Where throw.
            if (workflow.WorkflowActionSubTaskProfiles.Where(x => x.ActionSubTaskId == actionId).ToList().Any())
            {
                workflowContext = new ActionExecutionContext();

                // Every profile here has ActionSubTaskId equal to actionId, so the context ends up
                // with a single SubTaskContext: the first iteration creates it and later
                // iterations find it by the lookup below and only add profiles.
                foreach (var profile in workflow.WorkflowActionSubTaskProfiles.Where(x => x.ActionSubTaskId == actionId).ToList())
                {
                    var subTaskContext =
                        workflowContext.SubTaskContexts.Where(x => x.ActionSubTaskId == profile.ActionSubTaskId).FirstOrDefault();
                    if (subTaskContext == null)
                    {

                        subTaskContext = new SubTaskContext();
                        subTaskContext.ActionSubTaskId = profile.ActionSubTaskId;

                        // The first capability with the same sub-task id supplies
                        // CreateAndRegisterHistory; without a matching capability the flag keeps
                        // the SubTaskContext default.
                        var capability =
                            workflow.WorkflowActionSubTaskCapabilities.Where(x =>
                                x.ActionSubTaskId == profile.ActionSubTaskId).FirstOrDefault();
                        if (capability != null)
                        {
                            subTaskContext.CreateAndRegisterHistory = capability.CreateAndRegisterHistory;
                        }

                        workflowContext.SubTaskContexts.Add(subTaskContext);
                    }

                    // A profile id that the profile service cannot resolve is skipped, so the
                    // sub-task context can hold fewer profiles than the workflow has rows for this
                    // sub-task.
                    var profileContext = _contractService.ProfileService.GetProfileById(profile.ProfileId);
                    if (profileContext != null)
                    {
                        subTaskContext.Profiles.Add(profileContext);
                    }
                }
            }

            return workflowContext;
        }


        /// <summary>
        /// Deletes the workflow based on the supplied workflow object
        /// </summary>
        /// <param name="workflow">Is the workflow to be deleted</param>
        public void DeleteWorkflow(OffSiteWorkflow workflow)
        {
            // SaveWorkflow, called below, opens its own transaction on the same session inside the
            // one begun here, and this method's rollback covers the whole delete.
            try
            {
                _contractService.ContractDatabase.Session().BeginTransaction();

                #region Delete the profiles for this workflow

                IEntityTable<OffSiteWorkflowActionSubTaskProfile> subTaskProfilesTable =
                    _contractService.ContractDatabase.Session().GetTable<OffSiteWorkflowActionSubTaskProfile>();

                // The in-memory child list is replaced with the non-deleted rows currently stored
                // for the workflow id, so the delete flags exactly what is in the database, not
                // what the caller's object happened to hold.
                workflow.WorkflowActionSubTaskProfiles = subTaskProfilesTable
                    .Where(x => x.IsDeleted == false && x.WorkflowId == workflow.Id).ToList();

                foreach (var profile in workflow.WorkflowActionSubTaskProfiles)
                {
                    // Soft delete: rows stay in the table with IsDeleted set, and SaveWorkflow
                    // later sees IsDeleted differ from the stored value and writes the row.
                    profile.IsDeleted = true;
                }

                #endregion

                #region Delete the capabilities for this workflow

                IEntityTable<OffSiteWorkflowActionSubTaskCapability> subTaskCapabilitiesTable =
                    _contractService.ContractDatabase.Session().GetTable<OffSiteWorkflowActionSubTaskCapability>();

                workflow.WorkflowActionSubTaskCapabilities = subTaskCapabilitiesTable
                    .Where(x => x.IsDeleted == false && x.WorkflowId == workflow.Id).ToList();

                foreach (var capability in workflow.WorkflowActionSubTaskCapabilities)
                {
                    capability.IsDeleted = true;
                }

                #endregion

                #region Delete all PostImportActions for this workflow

                IEntityTable<OffSiteWorkflowPostImportAction> postImportActionTable =
                    _contractService.ContractDatabase.Session().GetTable<OffSiteWorkflowPostImportAction>();
                IEntityTable<OffSiteWorkflowPostImportActionConfigItem> configItemTable =
                    _contractService.ContractDatabase.Session().GetTable<OffSiteWorkflowPostImportActionConfigItem>();

                workflow.OffSiteWorkflowPostImportActions = postImportActionTable
                    .Where(x => x.IsDeleted == false && x.WorkflowId == workflow.Id).ToList();

                foreach (var postImportAction in workflow.OffSiteWorkflowPostImportActions)
                {
                    // Config items are loaded per action so that SaveWorkflow's config item pass
                    // can match them by Id and write their new IsDeleted value.
                    postImportAction.OffSiteConfigItems = configItemTable.Where(x =>
                        x.IsDeleted == false && x.OffSiteWorkflowPostImportActionId == postImportAction.Id).ToList();

                    postImportAction.IsDeleted = true;

                    foreach (var configItem in postImportAction.OffSiteConfigItems)
                    {
                        configItem.IsDeleted = true;
                    }
                }

                #endregion

                #region Delete the workflow iself and save all related objects

                // The workflow itself is flagged last; SaveWorkflow then compares IsDeleted
                // against the stored row, finds it changed and writes the workflow before walking
                // the child lists.
                workflow.IsDeleted = true;
                SaveWorkflow(workflow);

                #endregion

                _contractService.ContractDatabase.Session().CommitTransaction();
            }
            catch (Exception ex)
            {
                // Undoes every flag written so far, then the bare throw rethrows the original
                // exception with its stack trace.
                _contractService.ContractDatabase.Session().RollBackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Marks the PostImportAction and all ConfigItems related to that post import action as deleted
        /// </summary>
        public void DeleteWorkflowPostImportAction(string id)
        {
            try
            {
                // The commit runs only when every change succeeded. On an exception the
                // transaction is rolled back and the exception is rethrown.
                _contractService.ContractDatabase.Session().BeginTransaction();

                IEntityTable<OffSiteWorkflowPostImportAction> postImportActionTable =
                    _contractService.ContractDatabase.Session().GetTable<OffSiteWorkflowPostImportAction>();
                IEntityTable<OffSiteWorkflowPostImportActionConfigItem> configItemTable =
                    _contractService.ContractDatabase.Session().GetTable<OffSiteWorkflowPostImportActionConfigItem>();
                IEntityTable<OffSiteWorkflow> workflowTable =
                    _contractService.ContractDatabase.Session().GetTable<OffSiteWorkflow>();

                // Filters on the id and IsDeleted, so calling this again for an already deleted
                // action finds nothing and changes nothing.
                var postImportActionsToDelete = postImportActionTable.Where(x => x.IsDeleted == false && x.Id == id).ToList();
                // Config items are selected by the action id on their own, so they are flagged
                // even when no matching non-deleted action row exists.
                var configItemsToDelete = configItemTable
                    .Where(x => x.IsDeleted == false && x.OffSiteWorkflowPostImportActionId == id).ToList();

                foreach (var postImportAction in postImportActionsToDelete)
                {
                    postImportAction.IsDeleted = true;

                    // The owning workflow gets a fresh LocalTimeStamp and is written too; a
                    // missing workflow row only skips that step.
                    var workflow = workflowTable.Where(x => x.Id == postImportAction.WorkflowId).FirstOrDefault();
                    if (workflow != null)
                    {
                        workflow.LocalTimeStamp = DateTime.UtcNow;
                        workflowTable.Update(workflow);
                    }
                    postImportActionTable.Update(postImportAction);
                }

                foreach (var configItem in configItemsToDelete)
                {
                    configItem.IsDeleted = true;
                    configItemTable.Update(configItem);
                }

                _contractService.ContractDatabase.Session().CommitTransaction();
            }
            catch
            {
                // Rolls back all flags set in this call before rethrowing.
                _contractService.ContractDatabase.Session().RollBackTransaction();
                throw;
            }
        }

        public OffSiteWorkflow GetDefaultWorkflow()
        {
            // Materialised once so the list can be searched and counted without querying again.
            var workflows = GetWorkflows().ToList();
            var defaultWorkflow = workflows.Where(x => x.IsDefault).FirstOrDefault();

            // Fallback when no workflow is marked default: a single workflow is used as default.
            // Example: one workflow with IsDefault false is returned; two workflows, both not
            // default, give null; with several defaults the first in query order wins.
            if (defaultWorkflow == null && workflows.Count == 1)
                defaultWorkflow = workflows.First();

            return defaultWorkflow;
        }
        
        /// <summary>
        /// Gets a list of all workflows that are not deleted, including their profiles, capabilities and post import actions
        /// </summary>
        public IEnumerable<OffSiteWorkflow> GetWorkflows()
        {
            // Each call reads fresh rows through the session and builds new child lists; deleted
            // workflows and deleted child rows are left out.
            var workflowsTable = _contractService.ContractDatabase.Session().GetTable<OffSiteWorkflow>();
            List<OffSiteWorkflow> workflows = workflowsTable.Where(x => x.IsDeleted == false).ToList();

            var subTaskProfilesTable = _contractService.ContractDatabase.Session().GetTable<OffSiteWorkflowActionSubTaskProfile>();
            var subTaskCapabilitiesTable = _contractService.ContractDatabase.Session().GetTable<OffSiteWorkflowActionSubTaskCapability>();
            var postImportActionTable = _contractService.ContractDatabase.Session().GetTable<OffSiteWorkflowPostImportAction>();
            var configItemTable = _contractService.ContractDatabase.Session().GetTable<OffSiteWorkflowPostImportActionConfigItem>();

            foreach (OffSiteWorkflow workflow in workflows)
            {
                var profiles = subTaskProfilesTable.Where(x =>
                    x.WorkflowId == workflow.Id &&
                    x.IsDeleted == false).ToList();
                // Profiles whose action sub-task is not registered, or whose config item container
                // is not registered for the same contract product, are dropped from the result but
                // stay in the database.
                profiles.RemoveAll(x => IsValidIDsForActionSubTaskProfile(x) == false);
                workflow.WorkflowActionSubTaskProfiles = profiles;

                var capabilities = subTaskCapabilitiesTable.Where(x =>
                    x.WorkflowId == workflow.Id &&
                    x.IsDeleted == false).ToList();
                // Same filter as for profiles: capabilities pointing at unregistered sub-tasks or
                // mismatched containers are hidden from callers.
                capabilities.RemoveAll(x => IsValidIDsForActionSubTaskCapability(x) == false);
                workflow.WorkflowActionSubTaskCapabilities = capabilities;

                // Post-import actions and their config items are loaded unfiltered by
                // registration, only by workflow id and IsDeleted.
                workflow.OffSiteWorkflowPostImportActions = postImportActionTable.Where(x =>
                    x.WorkflowId == workflow.Id &&
                    x.IsDeleted == false).ToList();
                foreach (var postImportAction in workflow.OffSiteWorkflowPostImportActions)
                {
                    postImportAction.OffSiteConfigItems = configItemTable.Where(x =>
                        x.OffSiteWorkflowPostImportActionId == postImportAction.Id &&
                        x.IsDeleted == false).ToList();

                }
            }

            return workflows;
        }

        /// <summary>
        /// Checks that the sub-task is registered and that the config item container with the given
        /// id belongs to the same contract product. Example: sub-task "S1" registered for product
        /// P, container "C1" registered for product P gives true; "C1" registered only for product
        /// Q, or "S1" not registered at all, gives false.
        /// </summary>
        private bool IsValidActionSubTask(string configItemContainerId, string actionSubTaskId)
        {
            ActionSubTaskHolder actionSubTaskHolder = _contractService.MappingRegistrationService.ActionSubTasks.
                Where(x => x.ActionSubTaskId == actionSubTaskId).FirstOrDefault();

            bool isValid = false;
            if (actionSubTaskHolder != null)
            {

                isValid = _contractService.MappingRegistrationService.ConfigItemContainerHolders.Any(x =>
                    x.ConfigItemContainer.Id == configItemContainerId &&
                    x.ContractProductId == actionSubTaskHolder.ContractProductId);
            }

            return isValid;
        }

        /// <summary>
        /// Determines whether a certain member of type T differs from another member of type T
        /// </summary>
        private bool IsValueOfMemberDifferent<T, TMember>(Expression<Func<T, TMember>> memberExpression, T item1, T item2)
        {
            // Only a plain member access such as x => x.Name is handled; any other lambda body,
            // for example one wrapped in a conversion, returns false and the member counts as
            // unchanged.
            if (memberExpression.Body is MemberExpression)
            {
                var convertedLambda = memberExpression.Compile();
                // The property info is taken from the lambda and used to build property accesses
                // on both objects below.
                var memberInfo = ReflectionHelper.GetPropertyInfoFromExpression(memberExpression);

                // The two objects are embedded as constants so the built expression reads and
                // writes their properties directly.
                var constant1 = Expression.Constant(item1);
                var constant2 = Expression.Constant(item2);

                var member1 = Expression.Property(constant1, memberInfo);
                var member2 = Expression.Property(constant2, memberInfo);

                var label = Expression.Label(typeof(bool));

                // Compares with the member type's equality operator; equal values return false and
                // leave both objects untouched.
                var ifBlock = Expression.IfThen(
                    Expression.Equal(member1, member2),
                    Expression.Return(label, Expression.Constant(false, typeof(bool))));

                // When the values differ the value of item1 is assigned into item2 before
                // returning true, so this method also copies the new value onto the second object.
                // Example: item1.Description "B", item2.Description "A" sets item2.Description to
                // "B" and returns true.
                var test = Expression.Block(
                    ifBlock,
                    Expression.Block(
                        Expression.Assign(member2, member1),
                        Expression.Return(label, Expression.Constant(true, typeof(bool)))),
                    Expression.Label(label, Expression.Constant(false, typeof(bool))));

                // The expression has no parameters, so it is compiled and run once per call; the
                // closing label with false is only the block's default value, as both branches
                // return.
                return (bool)Expression.Lambda(test).Compile().DynamicInvoke();
            }

            return false;
        }

        /// <summary>
        /// Saves or creates an <see cref="OffSiteWorkflow"/> by the supplied information
        /// </summary>
        public void SaveWorkflow(OffSiteWorkflow workflow)
        {
            try
            {

                #region Save the OffSiteWorkflow itself

                // All rows of the workflow graph are written inside this single transaction and
                // are committed together at the end.
                _contractService.ContractDatabase.Session().BeginTransaction();

                var workflowsTable = _contractService.ContractDatabase.Session().GetTable<OffSiteWorkflow>();

                // If the object does exist already in the database it is only saved when one of its values changed
                bool isConfigurationChanged = false;
                // Looks up by Id, including rows already flagged deleted, so a previously stored
                // workflow is always treated as existing.
                var workflowExisting = workflowsTable.Where(x => x.Id == workflow.Id).FirstOrDefault();
                if (workflowExisting != null)
                {
                    // The non-short-circuit | runs every comparison, so every changed member is
                    // copied onto workflowExisting; with || the comparisons after the first
                    // difference would be skipped and those members left uncopied.
                    isConfigurationChanged = IsValueOfMemberDifferent(x => x.AutoExecuteTypes, workflow, workflowExisting) |
                                         IsValueOfMemberDifferent(x => x.Description, workflow, workflowExisting) |
                                         IsValueOfMemberDifferent(x => x.DisplayName, workflow, workflowExisting) |
                                         IsValueOfMemberDifferent(x => x.IsDefault, workflow, workflowExisting) |
                                         IsValueOfMemberDifferent(x => x.SendPartnerUploadSuccessNotification, workflow, workflowExisting) |
                                         IsValueOfMemberDifferent(x => x.SendPartnerUploadNoSuccessNotification, workflow, workflowExisting) |
                                         IsValueOfMemberDifferent(x => x.IsDeleted, workflow, workflowExisting) |
                                         IsValueOfMemberDifferent(x => x.NumberOfSessionsToKeep, workflow, workflowExisting) |
                                         IsValueOfMemberDifferent(x => x.WorkflowType, workflow, workflowExisting);


                    if (isConfigurationChanged)
                    {
                        workflow.LocalTimeStamp = DateTime.UtcNow;
                        // The caller's object, not workflowExisting, is written, and only when at
                        // least one compared member changed; an unchanged workflow is not written
                        // and keeps its old LocalTimeStamp.
                        workflowsTable.InsertOrUpdate(workflow);
                    }
                }
                else
                {
                    // A workflow with an Id not yet in the table is written with a fresh
                    // timestamp.
                    var dummyWorkflow = workflow;
                    dummyWorkflow.LocalTimeStamp = DateTime.UtcNow;
                    workflowsTable.InsertOrUpdate(dummyWorkflow);
                }

                #endregion

                #region Save all action sub task profiles

                // A null or empty profile list skips this section, which leaves stored profiles
                // untouched; missing profiles are not deleted here.
                if (workflow.WorkflowActionSubTaskProfiles != null && workflow.WorkflowActionSubTaskProfiles.Count > 0)
                {
                    var subTaskProfilesTable = _contractService.ContractDatabase.Session().GetTable<OffSiteWorkflowActionSubTaskProfile>();
                    foreach (OffSiteWorkflowActionSubTaskProfile profile in workflow.WorkflowActionSubTaskProfiles)
                    {
                        var profileExisting =
                            subTaskProfilesTable.Where(x => x.Id == profile.Id).FirstOrDefault();
                        // isConfigurationChanged is reused from the workflow section but
                        // reassigned for each existing row before it is tested.
                        if (profileExisting != null)
                        {
                            // Check if something changed
                            isConfigurationChanged =
                                IsValueOfMemberDifferent(x => x.ActionSubTaskId, profile, profileExisting) |
                                IsValueOfMemberDifferent(x => x.ConfigItemContainerId, profile, profileExisting) |
                                IsValueOfMemberDifferent(x => x.IsDeleted, profile, profileExisting) |
                                IsValueOfMemberDifferent(x => x.ProfileId, profile, profileExisting) |
                                IsValueOfMemberDifferent(x => x.ProfileObjectType, profile, profileExisting) |
                                IsValueOfMemberDifferent(x => x.WorkflowId, profile, profileExisting);

                            if (isConfigurationChanged)
                            {
                                profileExisting.LocalTimeStamp = DateTime.UtcNow;
                                // Here the stored row is written after the changed members were
                                // copied onto it by IsValueOfMemberDifferent, so only the compared
                                // members of the caller's profile take effect.
                                subTaskProfilesTable.InsertOrUpdate(profileExisting);
                            }
                        }
                        else
                        {
                            var dummyProfile = profile;
                            dummyProfile.LocalTimeStamp = DateTime.UtcNow;
                            subTaskProfilesTable.InsertOrUpdate(dummyProfile);
                        }
                    }
                }

                #endregion

                #region Save all action subtask capabalities

                // A null or empty capability list skips this section, like the profile section
                // above.
                if (workflow.WorkflowActionSubTaskCapabilities != null && workflow.WorkflowActionSubTaskCapabilities.Count > 0)
                {
                    var subTaskCapabilitiesTable = _contractService.ContractDatabase.Session().GetTable<OffSiteWorkflowActionSubTaskCapability>();
                    foreach (OffSiteWorkflowActionSubTaskCapability capability in workflow.WorkflowActionSubTaskCapabilities)
                    {
                        var capabilityExisting =
                            subTaskCapabilitiesTable.Where(x => x.Id == capability.Id).FirstOrDefault();
                        if (capabilityExisting != null)
                        {
                            // Check if something changed
                            isConfigurationChanged = IsValueOfMemberDifferent(x => x.ActionSubTaskId, capability, capabilityExisting) |
                                                IsValueOfMemberDifferent(x => x.ConfigItemContainerId, capability, capabilityExisting) |
                                                IsValueOfMemberDifferent(x => x.CreateAndRegisterHistory, capability, capabilityExisting) |
                                                IsValueOfMemberDifferent(x => x.IsDeleted, capability, capabilityExisting) |
                                                IsValueOfMemberDifferent(x => x.WorkflowId, capability, capabilityExisting);

                            if (isConfigurationChanged)
                            {
                                capabilityExisting.LocalTimeStamp = DateTime.UtcNow;
                                // The stored row receives the copied members and is written when
                                // something changed.
                                subTaskCapabilitiesTable.InsertOrUpdate(capabilityExisting);
                            }
                        }
                        else
                        {
                            var dummyCapability = capability;
                            dummyCapability.LocalTimeStamp = DateTime.UtcNow;
                            subTaskCapabilitiesTable.InsertOrUpdate(dummyCapability);
                        }

                        // Each capability in the caller's list is then written with a fresh
                        // timestamp, whether it was new, changed or unchanged.
                        capability.LocalTimeStamp = DateTime.UtcNow;
                        subTaskCapabilitiesTable.InsertOrUpdate(capability);
                    }
                }

                #endregion

                #region Save all post import actions and configuration items

                IEntityTable<OffSiteWorkflowPostImportAction> postImportActionsTable =
                    _contractService.ContractDatabase.Session().GetTable<OffSiteWorkflowPostImportAction>();
                IEntityTable<OffSiteWorkflowPostImportActionConfigItem> configItemsTable =
                    _contractService.ContractDatabase.Session().GetTable<OffSiteWorkflowPostImportActionConfigItem>();

                // Post-import actions and their config items are only saved when the workflow
                // carries at least one action.
                if (workflow.OffSiteWorkflowPostImportActions != null && workflow.OffSiteWorkflowPostImportActions.Count > 0)
                {
                    foreach (OffSiteWorkflowPostImportAction postImportAction in workflow.OffSiteWorkflowPostImportActions)
                    {
                        var postImportActionExisting =
                            postImportActionsTable.Where(x => x.Id == postImportAction.Id).FirstOrDefault();
                        if (postImportActionExisting != null)
                        {
                            // Check if something changed
                            isConfigurationChanged = IsValueOfMemberDifferent(x => x.ContractId, postImportAction, postImportActionExisting) |
                                                IsValueOfMemberDifferent(x => x.IsDeleted, postImportAction, postImportActionExisting) |
                                                IsValueOfMemberDifferent(x => x.ObjectName, postImportAction, postImportActionExisting) |
                                                IsValueOfMemberDifferent(x => x.Ordinal, postImportAction, postImportActionExisting) |
                                                IsValueOfMemberDifferent(x => x.WorkflowId, postImportAction, postImportActionExisting);

                            if (isConfigurationChanged)
                            {
                                postImportActionExisting.LocalTimeStamp = DateTime.UtcNow;
                                postImportActionsTable.InsertOrUpdate(postImportActionExisting);
                            }
                        }
                        else
                        {
                            var dummyPostImportAction = postImportAction;
                            dummyPostImportAction.LocalTimeStamp = DateTime.UtcNow;
                            postImportActionsTable.InsertOrUpdate(dummyPostImportAction);
                        }

                        #region Save all config items

                        // All stored config items for the action are loaded, including ones
                        // already deleted; this list becomes the set of rows to write at the end.
                        var existingConfigItems = configItemsTable.Where(x =>
                            x.OffSiteWorkflowPostImportActionId == postImportAction.Id).ToList();

                        // At first, mark all existing OffSiteConfigItems as deleted that have no item
                        // with the same property name in the new list
                        foreach (var existingItem in existingConfigItems)
                        {
                            // Matching here is by PropertyName, while the next loop matches by Id.
                            // A null OffSiteConfigItems list marks nothing as deleted; an empty
                            // list marks every stored non-deleted item as deleted.
                            if (postImportAction.OffSiteConfigItems != null &&
                                !postImportAction.OffSiteConfigItems.Any(x => x.PropertyName == existingItem.PropertyName) &&
                                !existingItem.IsDeleted)
                            {
                                existingItem.IsDeleted = true;
                                existingItem.LocalTimeStamp = DateTime.UtcNow;
                            }
                        }

                        // Now save all the new collection items or update properties of the existing one
                        if (postImportAction.OffSiteConfigItems != null && postImportAction.OffSiteConfigItems.Count > 0)
                        {
                            // Example: stored items A (Id 1) and B (Id 2), new items A (Id 1, new
                            // Content) and C (Id 3). B was marked deleted above, A gets the new
                            // Content copied and a timestamp, C is added, and A, B and C are
                            // written.
                            foreach (var newConfigItem in postImportAction.OffSiteConfigItems)
                            {
                                var configItemExisting = existingConfigItems.FirstOrDefault(x => x.Id == newConfigItem.Id);

                                if (configItemExisting == null)
                                {
                                    // An item whose Id is not stored yet is added to the write
                                    // list as is, with a fresh timestamp.
                                    configItemExisting = newConfigItem;
                                    configItemExisting.LocalTimeStamp = DateTime.UtcNow;
                                    existingConfigItems.Add(configItemExisting);
                                }
                                else
                                {
                                    // As elsewhere, each differing member is copied from the new
                                    // item onto the stored one, so the stored object is what gets
                                    // written.
                                    isConfigurationChanged = IsValueOfMemberDifferent(x => x.ConfigItemType, newConfigItem, configItemExisting) |
                                                        IsValueOfMemberDifferent(x => x.Content, newConfigItem, configItemExisting) |
                                                        IsValueOfMemberDifferent(x => x.ContractId, newConfigItem, configItemExisting) |
                                                        IsValueOfMemberDifferent(x => x.IsDeleted, newConfigItem, configItemExisting) |
                                                        IsValueOfMemberDifferent(x => x.OffSiteWorkflowPostImportActionId, newConfigItem, configItemExisting) |
                                                        IsValueOfMemberDifferent(x => x.PropertyName, newConfigItem, configItemExisting);

                                    if (isConfigurationChanged)
                                    {
                                        configItemExisting.LocalTimeStamp = DateTime.UtcNow;
                                    }
                                    else
                                    {
                                        // Removing unchanged items keeps them from being written;
                                        // stored items that no new item matches by Id stay in the
                                        // list and are written whether or not the first loop
                                        // changed them.
                                        existingConfigItems.Remove(configItemExisting);
                                    }
                                }
                            }
                        }

                        // Save all new, changed or deleted config items
                        foreach (var configItem in existingConfigItems)
                        {
                            configItemsTable.InsertOrUpdate(configItem);
                        }
                        #endregion
                    }

                }

                #endregion

                // Reached only when every section succeeded; any exception jumps to the rollback
                // instead.
                _contractService.ContractDatabase.Session().CommitTransaction();
            }
            catch (Exception ex)
            {
                // Undoes all writes made in this call, including those of earlier sections, then
                // rethrows.
                _contractService.ContractDatabase.Session().RollBackTransaction();
                throw;
            }
        }

        public object LoadWorkflowPostImportActionAndApplyConfiguration(OffSiteWorkflowPostImportAction action)
        {
            // ObjectName holds a type name; it is resolved to a Type here, and an unresolvable
            // name leaves nothing for Activator to create.
            var assembly = Library.Assemblies.AssemblyFunctions.GetTypeFromFullyQualifiedName(action.ObjectName);
            // Requires a public parameterless constructor, and the cast throws if the type does
            // not derive from PostImportActionBase.
            PostImportActionBase postImportAction = (PostImportActionBase)Activator.CreateInstance(assembly);

            // The plugin context shares this service's account and contract services with the new
            // action.
            PluginContext context = new PluginContext
            {
                AccountService = _contractService.AccountService,
                ContractService = _contractService
            };
            postImportAction.Context = context;
            postImportAction.ContractService = _contractService;
            // Configuration is applied after the context and contract service are set, so the
            // action is fully wired before its config items are filled.
            ApplyConfigurationToObject(action, ref postImportAction);
            return postImportAction;
        }

        /// <summary>
        /// Actions run in ascending Ordinal order; each action's plugin registration is complete
        /// before the next one starts.
        /// </summary>
        public void CreatePostImportActionsFromWorkflow(OffSiteWorkflow workflow)
        {
            if (workflow.OffSiteWorkflowPostImportActions != null)
            {
                foreach (var postImportAction in workflow.OffSiteWorkflowPostImportActions
                    .OrderBy(x => x.Ordinal))
                {
                    try
                    {

                        // Builds the action object with its stored configuration applied.
                        PostImportActionBase action = (PostImportActionBase)LoadWorkflowPostImportActionAndApplyConfiguration(postImportAction);
                        // The registration container returned here is registered under its own Id
                        // with the mapping registration service before the action registers its
                        // own mapping containers.
                        var postImportActionPluginRegistrationContainer = PluginRegistrationHelper.HandlePluginRegistration(action,
                            _contractService.MappingRegistrationService,
                            _contractService.AccountService,
                            _contractService,
                            action.Id);

                        _contractService.MappingRegistrationService.RegisterConfigItemContainer(postImportActionPluginRegistrationContainer.Id, postImportActionPluginRegistrationContainer);

                        // Mapping containers, code lists and managed lists are registered before
                        // the plugin's database scripts run.
                        action.RegisterMappingContainers();
                        action.RegisterCodeLists();
                        action.RegisterManagedLists();

                        action.ExecutePluginDatabaseScripts();
                    }
                    catch (Exception ex)
                    {
                        // Logs the action's type name with the exception and rethrows, so the
                        // remaining actions are not processed while registrations already made for
                        // earlier actions stay in place.
                        Logger.Instance.Debug("The Import Action '" + postImportAction.ObjectName, ex);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Applies the configuration in the <see cref="OffSiteWorkflowPostImportAction"/> and its child objects
        /// to a PostImportAction object
        /// </summary>
        private void ApplyConfigurationToObject(OffSiteWorkflowPostImportAction postImportAction, ref PostImportActionBase action)
        {
            // The action takes the stored Id, and a deleted stored action produces a disabled
            // object.
            action.Id = postImportAction.Id;
            action.IsEnabled.Value = !postImportAction.IsDeleted;

            // Walks the public properties of the concrete action type, so properties declared on
            // derived classes are included.
            var properties = action.GetType().GetProperties();
            for (int i = 0; i < properties.Length; i++)
            {
                var prop = properties[i];
                try
                {
                    // Only properties whose type implements IConfigItem receive stored values; all
                    // others keep their defaults.
                    if (typeof(IConfigItem).IsAssignableFrom(prop.PropertyType))
                    {
                        var currentConfigItem = (IConfigItem)prop.GetValue(action, null);
                        // The stored item is matched by property name; the first match wins and a
                        // null config item list leaves every property at its default. Example:
                        // property Threshold and a stored item with PropertyName "Threshold" and
                        // Content "5" set the config item to 5 when its value type is int.
                        var configValue =
                            postImportAction.OffSiteConfigItems?.FirstOrDefault(x =>
                                x.PropertyName == prop.Name);
                        if (configValue != null)
                        {
                            // Content is JSON deserialized into the item's own value type, and the
                            // stored Id is copied so a later save can match the item by Id.
                            currentConfigItem.SetValue(JsonConverter.DeserializeObject(configValue.Content, currentConfigItem.GetValueType()));
                            currentConfigItem.Id = configValue.Id;
                        }
                    }
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Checks the profile's sub-task and container ids through IsValidActionSubTask;
        /// GetWorkflows uses the result to drop profiles.
        /// </summary>
        private bool IsValidIDsForActionSubTaskProfile(OffSiteWorkflowActionSubTaskProfile actionSubTaskProfile)
        {
            return IsValidActionSubTask(actionSubTaskProfile.ConfigItemContainerId,
                actionSubTaskProfile.ActionSubTaskId);
        }

        /// <summary>
        /// Checks the capability's sub-task and container ids in the same way, for GetWorkflows.
        /// </summary>
        private bool IsValidIDsForActionSubTaskCapability(OffSiteWorkflowActionSubTaskCapability actionSubTaskCapability)
        {
            return IsValidActionSubTask(actionSubTaskCapability.ConfigItemContainerId,
                actionSubTaskCapability.ActionSubTaskId);
        }
    }
}
