namespace galvotor.OffSite.Objects.OffSite.Mapping
{
    /// <summary>
    /// Whether a mapping uses the default layout or a template.
    /// </summary>
    public enum OffSiteMappingTypeEnum
    {
        Default,
        Template
    }
}
