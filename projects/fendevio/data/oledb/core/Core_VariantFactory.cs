namespace fendevio.data.oledb.core
{
    /// <summary>
    /// Values of the OLE Automation VARIANT_BOOL: true is all bits set (-1), false is 0.
    /// </summary>
    internal static class Core_VariantFactory
    {
        public const short VARIANT_TRUE_Int16 = -1;
        public const short VARIANT_FALSE_Int16 = 0;
    }
}
