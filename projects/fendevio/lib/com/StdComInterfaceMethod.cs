namespace fendevio.lib.com
{
    /// <summary>
    /// Vtable slots of IUnknown, the first three methods of every COM interface.
    /// </summary>
    public static class StdComInterfaceMethod
    {
        public const uint IUnknown__QueryInterface = 0;
        public const uint IUnknown__AddRef = 1;
        public const uint IUnknown__Release = 2;
    }
}
