/*
 * Carries workflows, profiles, per-action sub-task profiles and capabilities, and post-import
 * actions with their config items, each as a flat list that starts empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using galvotor.OffSite.Objects.OffSite;

namespace galvotor.OffSite.Objects.Collections
{
  public class WorkflowWrapper
  {
    List<OffSiteWorkflow> _Workflows = new List<OffSiteWorkflow>();
    List<OffSiteWorkflowActionSubTaskProfile> _ActionProfiles = new List<OffSiteWorkflowActionSubTaskProfile>();
    List<OffSiteWorkflowActionSubTaskCapability> _ActionCapabilities = new List<OffSiteWorkflowActionSubTaskCapability>();

    /// <summary>
    /// Post-import actions and their config items sit in separate lists; nothing here links an item
    /// to its action.
    /// </summary>
    List<OffSiteWorkflowPostImportAction> _WorkflowPostImportActions = new List<OffSiteWorkflowPostImportAction>();
    List<OffSiteWorkflowPostImportActionConfigItem> _WorkflowPostImportActionConfigItems = new List<OffSiteWorkflowPostImportActionConfigItem>();

    List<OffSiteProfile> _Profiles = new List<OffSiteProfile>();

    /// <summary>
    /// Setters replace the whole list, and a null assigned here is returned as null.
    /// </summary>
    [DataMember]
    public List<OffSiteWorkflow> Workflows
    {
      get => _Workflows;
      set => _Workflows = value;
    }
    [DataMember]
    public List<OffSiteProfile> Profiles
    {
      get => _Profiles;
      set => _Profiles = value;
    }
    /// <summary>
    /// Exposed as WorkflowActionSubTaskProfiles over the field _ActionProfiles; serialized data
    /// uses the property name.
    /// </summary>
    [DataMember]
    public List<OffSiteWorkflowActionSubTaskProfile> WorkflowActionSubTaskProfiles
    {
      get => _ActionProfiles;
      set => _ActionProfiles = value;
    }

    /// <summary>
    /// Likewise exposed as WorkflowActionSubTaskCapabilities over the field _ActionCapabilities.
    /// </summary>
    [DataMember]
    public List<OffSiteWorkflowActionSubTaskCapability> WorkflowActionSubTaskCapabilities
    {
      get => _ActionCapabilities;
      set => _ActionCapabilities = value;
    }

    [DataMember]
    public List<OffSiteWorkflowPostImportAction> WorkflowPostImportActions
    {
      get => _WorkflowPostImportActions;
      set => _WorkflowPostImportActions = value;
    }

    [DataMember]
    public List<OffSiteWorkflowPostImportActionConfigItem> WorkflowPostImportActionConfigItems
    {
      get => _WorkflowPostImportActionConfigItems;
      set => _WorkflowPostImportActionConfigItems = value;
    }
  }
}
