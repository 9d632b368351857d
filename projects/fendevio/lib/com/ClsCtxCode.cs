namespace fendevio.lib.com
{
  /// <summary>
  /// CTX qualifier for <code>CoCreateInstance</code> COM runtime function.
  /// </summary>
  public enum ClsCtxCode : uint
  {
    /// <summary>
    /// Code to be run in the same process of the client application as a DLL.
    /// </summary>
    CLSCTX_INPROC_SERVER  = 0x0001,
    INPROC_SERVER = CLSCTX_INPROC_SERVER, InprocServer = CLSCTX_INPROC_SERVER, ClsCtxCode_INPROC_SERVER = CLSCTX_INPROC_SERVER
  } ;
}
