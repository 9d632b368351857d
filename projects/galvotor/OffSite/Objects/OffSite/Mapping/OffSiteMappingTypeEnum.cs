namespace galvotor.OffSite.Objects.OffSite.Mapping
{
    /// <summary>
    /// Whether a mapping uses the default layout or a template.
    /// </summary>
    public enum OffSiteMappingTypeEnum
    {
        Default,
        Template,
        // Mappings a plugin's configuration registers, those made by the user, and those towards
        // an external output.
        Configuration,
        Custom,
        Outbound
    }
}
