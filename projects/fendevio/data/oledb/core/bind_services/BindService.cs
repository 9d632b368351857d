namespace fendevio.data.oledb.core.bind_services
{
  using global::System;
  using global::System.Collections.Generic;
  using global::System.Runtime.CompilerServices;
  using global::fendevio.lib.com;

  /// <summary>
  /// Represents a service for binding column accessors (DBBINDING).
  /// </summary>
  internal abstract class
  BindService
  {
    #region ReleaseData__ctx_t

    /// <summary>
    /// Context structure. For implementation convenience to simplify signatures.
    /// </summary>
    [CLSCompliant(false)]
    public struct
    tagReleaseDataCtx
    {
      /// <summary>
      /// Readonly field, so the provider is fixed when the context is built and stays the same for
      /// the whole release call.
      /// </summary>
      public readonly fendevio.lib.com.IComApiProvider ComApiProvider;

      /// <summary>
      /// Constructor
      /// </summary>
      public tagReleaseDataCtx(
        fendevio.lib.com.IComApiProvider comApiProvider
      )
      {
        // A struct constructor must assign every field; this one holds only the provider.
        ComApiProvider = comApiProvider;
      }
    }

    #endregion

    #region ReleaseData

    /// <summary>
    /// Releases the data of the binding.
    /// </summary>
    public abstract void
    ReleaseData(
      tagReleaseDataCtx Ctx,
      Core_Binding Binding,
      System.IntPtr pData
    );

    #endregion
  }


}
