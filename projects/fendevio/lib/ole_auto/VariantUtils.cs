using fendevio.lib.com;

namespace fendevio.lib.ole_auto {

    /// <summary>
    /// These helpers take the COM API provider as a parameter instead of calling native functions
    /// directly.
    /// </summary>
    public static class VariantUtils {

        /// <summary>
        /// Clears a variant object, setting it to type VT_EMPTY. Also releases any resources like allocated memory, unloads dlls, releases COM references, etc. <br/>
        /// Returns a result code for whether this operation succeeded.
        /// </summary>
        /// <param name="ptr">A pointer to a Variant. Must be valid or this returns an error code. All variants can be cleared this way, even if empty.</param>
        public static HResultCode VariantClear__NoThrow(IComApiProvider comApiProvider, System.IntPtr ptr) => comApiProvider.VariantClear(ptr);
    }
}
