/*
 * Holds the two arrays returned by IDBSchemaRowset.GetSchemas, one of schema GUIDs and one of
 * restriction-support bitmasks, in a SafeHandle that frees both with CoTaskMemFree. Create stores
 * the count and both pointers directly in a new instance. GetValues pairs the arrays by index into
 * TDBSchemaSupport objects, and ReleaseHandle frees them once. The GUID array lives in handle and
 * the bitmask array in m_rgRestrictionSupport, and both share the count m_cSchemas.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using fendevio.lib.com;
using fendevio.lib.interop;
using fendevio.lib.structure;
using fendevio.lib.threading;

namespace fendevio.lib.oledb {
  /// <summary>
  /// Managed pair of a schema GUID and its restriction-support bitmask.
  /// </summary>
  public sealed class TDBSchemaSupport {
    public Guid ID;
    public UInt32 RestrictionSupport;
    public TDBSchemaSupport() {
      ID= Guid.Empty;
      RestrictionSupport= 0;
    }
    public TDBSchemaSupport( Guid ID, UInt32 RestrictionSupport ) {
      this.ID= ID;
      this.RestrictionSupport= RestrictionSupport;
    }
  };

  public sealed class TDBSchemaSupport_Buffer: SafeHandle {
    /// <summary>
    /// GetSchemas runs in a finally block of a constrained region so the returned pointers reach
    /// the instance before any thread abort. If anything throws, the instance is disposed so any
    /// memory already stored is freed, and the exception is rethrown.
    /// </summary>
    public static TDBSchemaSupport_Buffer Create( t_com_call_ctx call_ctx, IDBSchemaRowset pDBSchemaRowset ) {
      TDBSchemaSupport_Buffer Buffer= null;

      System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
      try {
        Buffer= new TDBSchemaSupport_Buffer( call_ctx.ComApiProvider );
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try {
        } finally {
          pDBSchemaRowset.GetSchemas( call_ctx, out Buffer.m_cSchemas, out Buffer.handle, out Buffer.m_rgRestrictionSupport );
        }
      } catch {
        DisposeUtils.Exec( Buffer );
        throw;
      }

      return Buffer;
    }

    /// <summary>
    /// Validates before reading. A zero count gives an empty array; otherwise a null GUID array, a
    /// null bitmask array or a count above int.MaxValue raises E_FAIL carrying the count. The two
    /// arrays are walked in step, the GUID pointer by one GUID size and the bitmask pointer by one
    /// UI4. A read failure is wrapped in a new error that carries the failing index.
    /// </summary>
    public TDBSchemaSupport[] GetValues() {
      TDBSchemaSupport[] Schemas= null;
      var tryDangerousAddRef= false;

      System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
      try {
        this.DangerousAddRef( ref tryDangerousAddRef );

        if(m_cSchemas == 0) {
          Schemas= new TDBSchemaSupport[ 0 ];
        } else {
          if(handle == IntPtr.Zero) {
            var te= new t_com_error( HResultCode.E_FAIL, com_err_src_id.oledb__TDBSchemaSupport_Buffer, com_err_msg_id.oledb__dbschema_support_buf__null_ptr_to_ids_1 );
            te.push( m_cSchemas ); te.raise();
          }
          if(m_rgRestrictionSupport == IntPtr.Zero) {
            var te= new t_com_error( HResultCode.E_FAIL, com_err_src_id.oledb__TDBSchemaSupport_Buffer, com_err_msg_id.oledb__dbschema_support_buf__null_ptr_to_restriction_support_1 );
            te.push( m_cSchemas ); te.raise();
          }
          // The limit keeps the cast to Int32, used as the array length, from going negative.
          if(m_cSchemas > int.MaxValue) {
            var te= new t_com_error( HResultCode.E_FAIL, com_err_src_id.oledb__TDBSchemaSupport_Buffer, com_err_msg_id.oledb__dbschema_support_buf__number_of_schemas_is_too_large_1 );
            te.push( m_cSchemas ); te.raise();
          }
          var cSchemas= (Int32)m_cSchemas;
          Schemas= new TDBSchemaSupport[ cSchemas ];
          var pSchema= handle;
          var pRestrSupport= m_rgRestrictionSupport;
          for(int iSchema= NumericLimits.GetZeroValue( cSchemas ); iSchema != cSchemas; ++iSchema) {
            if(iSchema != 0) {
              pSchema= MarshalHelper.MakePtr( pSchema, MarshalHelper.SizeOf_GUID );
              pRestrSupport= MarshalHelper.MakePtr( pRestrSupport, DBStructProps.SizeOf__UI4 );
            }

            var ss= new TDBSchemaSupport();
            try {
              ss.ID= MarshalHelper.DirectReadGuid( pSchema );
              ss.RestrictionSupport= MarshalHelper.DirectReadUInt32( pRestrSupport );
            } catch(Exception e) {
              var te= new t_com_error( e );
              te.add_error( HResultCode.E_FAIL, com_err_src_id.oledb__TDBSchemaSupport_Buffer, com_err_msg_id.oledb__dbschema_support_buf__failed_to_unpack_1 );
              te.push( iSchema ).raise();
            }

            Schemas[ iSchema ]= ss;
          }
        }
        return Schemas;
      } finally {
        if(tryDangerousAddRef)
          DangerousRelease();
      }
    }

    /// <summary>
    /// Validity depends on the count, not on the pointer, so ReleaseHandle runs only for a buffer
    /// that reported at least one schema.
    /// </summary>
    public override  bool IsInvalid {
      get { return m_cSchemas == 0; }
    }

    protected override  bool ReleaseHandle() {
      // The count is exchanged to 0 first, so a second call skips the frees; each pointer is also
      // exchanged to null before it is freed.
      if(InterlockedHelper.Exchange( ref m_cSchemas, 0 ) != 0) {
        var IDs= InterlockedHelper.Exchange( ref handle, IntPtr.Zero );
        if(IDs != IntPtr.Zero)
          m_ComApiProvider.CoTaskMemFree( IDs );

        var RestrictionSupports= InterlockedHelper.Exchange( ref m_rgRestrictionSupport, IntPtr.Zero );
        if(RestrictionSupports != IntPtr.Zero)
          m_ComApiProvider.CoTaskMemFree( RestrictionSupports );
      }

      return true;
    }

    // *** private implementation ***
    private readonly IComApiProvider m_ComApiProvider;
    /// <summary>
    /// Number of entries in both arrays.
    /// </summary>
    private UInt32 m_cSchemas;
    private nint m_rgRestrictionSupport;

    private TDBSchemaSupport_Buffer( IComApiProvider comApiProvider ): base( IntPtr.Zero, true ) {
      m_ComApiProvider= comApiProvider;
    }
  };
}
