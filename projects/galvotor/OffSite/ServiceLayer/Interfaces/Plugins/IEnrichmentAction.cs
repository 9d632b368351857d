namespace galvotor.OffSite.ServiceLayer.Interfaces.Plugins
{
    /// <summary>
    /// Marks an action that enriches the imported data (templates, documents); its stage is the
    /// Enrichment classification.
    /// </summary>
    public interface IEnrichmentAction : IBaseAction
    {
        /// <summary>
        /// Id of the action whose data this action enriches (it also answers for that id); null
        /// when none.
        /// </summary>
        string SourceActionId { get; }
    }
}
