namespace galvotor.OffSite.ServiceLayer.Interfaces.Plugins
{
    /// <summary>
    /// Marks an action that enriches the imported data (templates, documents); its stage is the
    /// Enrichment classification.
    /// </summary>
    public interface IEnrichmentAction : IBaseAction
    {
    }
}
