namespace galvotor.Library.ConfigItems.UIDefinition
{
    /// <summary>
    /// The result of UIDefinitionHolder.Evaluate for one user.
    /// </summary>
    public enum UIElementState
    {
        NotVisible,
        Visible,
        Editable,

        // Other names the callers use for the members above.
        Invisible = NotVisible,
        ReadOnly = Visible,
        Enabled = Editable
    }
}
