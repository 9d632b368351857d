/*
 * Copies OLE DB output parameter values from a bound row buffer into parameter data, with shared
 * helpers for the services that do this. Subclasses implement SetData, which receives a context of
 * connection objects and reads status, length and value at the binding's offsets in the buffer.
 * SetData records problems by appending to an accumulated OleDbException rather than throwing. The
 * error helpers set the parameter's value to null before appending, so a parameter reported as
 * failed is left without a result. The utility class turns a returned COM pointer into a plain
 * runtime callable wrapper, or into a text reader or stream wrapper built from the same context.
 */
using System;
using System.Linq;
using System.Text;

#region Using Directives

using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.interop;
using fendevio.lib.ole_auto;
using fendevio.lib.oledb;
using fendevio.lib.structure;

#endregion

namespace fendevio.data.oledb.core.bind_services
  {
  #region BindService_ParamOut

  internal abstract class BindService_ParamOut : BindService
    {
    #region (public) tagSetDataCtx

    /// <summary>
    /// Bundles the connection, transaction, opened core connection and COM API provider handed to
    /// SetData; the stream and text reader helpers forward all four to the wrappers they create. It
    /// is passed by ref, so each call works on the caller's instance rather than a copy.
    /// </summary>
    public struct tagSetDataCtx
      {
      // Const

      public readonly OleDbConnection Connection;
      public readonly OleDbTransaction Transaction;
      public readonly Core_Connection__Opened CoreConnection;
      public readonly IComApiProvider ComApiProvider;

      // Constructor

      public tagSetDataCtx (
          OleDbConnection _Connection,
          OleDbTransaction _Transaction,
          Core_Connection__Opened _CoreConnection,
          IComApiProvider _comApiProvider
        )
        {
        Connection = _Connection;
        Transaction = _Transaction;
        CoreConnection = _CoreConnection;
        ComApiProvider = _comApiProvider;
        }
      }

    #endregion

    #region abstract virtual: SetData

    /// <summary>
    /// Implementations read one output parameter's entry from the row buffer at pData, using the
    /// binding's status, length and value offsets. They store the converted result in ParameterData
    /// and report failures by appending to Errors.
    /// </summary>
    public abstract void SetData (
        ref tagSetDataCtx Ctx,
        Core_ParameterData ParameterData,
        Core_Binding Binding,
        nint pData,
        ref OleDbException Errors
      );

    #endregion

    #region (protected static) ProcessWrongParamOutputSize
    /// <summary>
    ///   Возникает при неправильной длине параметра, когда она не соответствует указаной
    ///   заранее - IUnknown-ссылка - размер известен; так же данное исключение может появится
    ///   из-за не правильно созданной привязки IUnknown - привязка должна быть размера ссылки.
    /// </summary>

    protected static void ProcessWrongParamOutputSize (
        ref OleDbException Errors,
        Core_ParameterData ParameterData,
        Core_Binding Binding,
        nuint DataLength
      )
      {
      ParameterData.m_Value = null;

      var e1 = new OleDbException (HResultCode.E_FAIL, ErrSourceID.OleDbParameter,
                                   ErrMessageID.param_err__wrong_len_of_output_data_5);
      // The message takes five arguments in this order: ordinal, parameter name, bound type, the
      // length actually returned, and the binding's maximum length.
      e1.push (Binding.iOrdinal).push (ParameterData.ParameterName).push (Binding.Type)
          .push (DataLength).push (Binding.cbMaxLen);
      // Errors is passed by ref and may already hold earlier failures, so one pass can report
      // problems for several parameters.
      OleDbException.Append (ref Errors, e1);
      }
    #endregion
    #region (protected static) ProcessParamOutputDataError

    /// <summary>
    /// Callers use this when the status read from the buffer is neither S_OK nor S_ISNULL. In place
    /// of a data length, the message records the maximum length and that status.
    /// </summary>
    protected static void ProcessParamOutputDataError (
        ref OleDbException Errors,
        Core_ParameterData ParameterData,
        Core_Binding Binding
      )
      {
      ParameterData.m_Value = null;

      var e1 = new OleDbException (HResultCode.E_FAIL, ErrSourceID.OleDbParameter,
                                   ErrMessageID.param_err__wrong_status_of_output_data_5);
      e1.push (Binding.iOrdinal).push (ParameterData.ParameterName).push (Binding.Type)
          .push (Binding.cbMaxLen).push (ParameterData.m_OutputDataStatus);
      OleDbException.Append (ref Errors, e1);
      }

    #endregion

    #region Debug__CheckBinding()

    [Conditional ("DEBUG")]
    protected void Debug__CheckBinding (
        Core_Binding Binding
      )
      {
      }
    #endregion

    #region ctor

    protected BindService_ParamOut ()
      {
      }

    #endregion
    }

  internal static class BindService_ParamOut_Utils
    {
    #region BuildElementSign()

/// <summary>
/// Clears the caller's builder, then writes the name followed by the indexes in brackets. For name
/// "x" and pt {2, 0, 5} it returns "x[2,0,5]". pt must hold at least one index, because the first
/// one is written before the loop.
/// </summary>
static public	string BuildElementSign (StringBuilder sb, string name, int [] pt)
		{
    StringUtils.Clear (sb);

		sb.Append (name);
    sb.Append ('[');
    sb.Append (pt [0]);

		for (long i = 1, n = pt.Length; i < n; i ++)
			{
      sb.Append (',');
      sb.Append (pt [i]);
			}

    sb.Append (']');

    return sb.ToString ();
		}

    #endregion
    #region (public static) ProcessComObject_Std

    /// <summary>
    /// A zero pointer yields null. Otherwise GetUniqueObjectForIUnknown wraps the pointer in a new
    /// runtime callable wrapper that is not shared with other wrappers for the same COM object.
    /// </summary>
    public static void ProcessComObject_Std (nint pComObject, out Object Result_Value)
      {
      if (pComObject == IntPtr.Zero)
        {
        Result_Value = null;
        }
      else
        {
        // Атомарно вернуть RCW и/или отменить попытку.
        {
        // Because the assignment sits in a finally block after PrepareConstrainedRegions, a thread
        // abort cannot land between creating the wrapper and storing it in the out parameter.
        RuntimeHelpers.PrepareConstrainedRegions ();
        try { }
        finally
          {
          Result_Value = Marshal.GetUniqueObjectForIUnknown (pComObject);
          }
        }
        }
      }

    #endregion
    #region (public static) ProcessComObject_Create_OleDbTextReader_For_IBP_SS_WC-etc

    /// <summary>
    /// Returns false, with an error appended, when the pointer does not expose the wide-char
    /// sequential stream interface or the query yields an invalid handle. Exceptions from the
    /// creation calls are rethrown. A zero pointer is not an error: the reader is still created,
    /// with a null interface.
    /// </summary>
    static public Boolean ProcessComObject_Create_OleDbTextReader_For_IBP_SS_WC (
        ref BindService_ParamOut.tagSetDataCtx Ctx,
        ErrSourceID src,
        nuint ParameterOrdinal,
        String ParameterName,
        nint pComObjectPtr,
        out Object Result_Value,
        ref OleDbException Errors
      )
      {
      Result_Value = null;

      IBP_ISequentialStream_WideChar interface_ibp = null;
      Core_TextReader_For_IBP_SS_WC tr = null;

      OleDbTextReader result = null;

      RuntimeHelpers.PrepareConstrainedRegions ();
      try
        {
        if (pComObjectPtr != IntPtr.Zero)
          {
          HResultCode qi_hr;
          IBP_ISequentialStream_WideChar.From (pComObjectPtr, out qi_hr, out interface_ibp);
          if (qi_hr.failed ())
            {
            // The interface object from the failed query is disposed before the error is reported,
            // because it is not passed on anywhere.
            DisposeUtils.Exec (interface_ibp);

            Helper__ProcessError__FailQI (ref Errors, src, ParameterOrdinal, ParameterName,
                                          qi_hr, "IIBP_SequentialStream_WideChar");
            return false;
            }

          if (interface_ibp.IsInvalid)
            {
            DisposeUtils.Exec (interface_ibp);

            Helper__ProcessError__FailQI__null_ptr (ref Errors, src, ParameterOrdinal, ParameterName,
                                                    qi_hr, "IIBP_SequentialStream_WideChar");
            return false;
            }
          }

        // Wraps the interface in the core reader first and then in the OleDbTextReader that is
        // returned. On success nothing is disposed here.
        Core_TextReader_For_IBP_SS_WC.Dangerous_Create (
              Ctx.Connection, Ctx.Transaction, Ctx.CoreConnection, Ctx.ComApiProvider,
              interface_ibp,
              ParameterOrdinal,
              ParameterName,
              Core_TextReader_For_IBP_SS_WC.sm_MsgForParamStorage,
              out tr
            );
        OleDbTextReader.Dangerous_Create (Ctx.CoreConnection, tr, out result);
        Result_Value = result;
        }
      catch
        {
        // Disposes each of the three objects, whether or not it was created yet, clears the out
        // value, and rethrows so the caller sees the original exception.
        DisposeUtils.Exec (interface_ibp);
        DisposeUtils.Exec (tr);
        DisposeUtils.Exec (result);

        Interlocked.Exchange (ref Result_Value, null);
        throw;
        }

      return true;
      }

    /// <summary>
    /// Follows the same flow as the text reader helper, but queries ISequentialStream and wraps it
    /// in Core_Stream_For_SS and then OleDbStream.
    /// </summary>
    static public Boolean ProcessComObject_Create_OleDbStream_For_SS (
        ref BindService_ParamOut.tagSetDataCtx Ctx,
        ErrSourceID src,
        nuint ParameterOrdinal,
        String ParameterName,
        nint pComObjectPtr,
        out Object Result_Value,
        ref OleDbException Errors
      )
      {
      Result_Value = null;

      ISequentialStream interface_ss = null;

      Core_Stream_For_SS st = null;
      OleDbStream stream_res = null;

      RuntimeHelpers.PrepareConstrainedRegions ();
      try
        {
        if (pComObjectPtr != IntPtr.Zero)
          {
          HResultCode qi_ss_hr;
          ISequentialStream.From (pComObjectPtr, out qi_ss_hr, out interface_ss);
          if (qi_ss_hr.failed ())
            {
            DisposeUtils.Exec (interface_ss);

            Helper__ProcessError__FailQI (ref Errors, src, ParameterOrdinal, ParameterName,
                                          qi_ss_hr, "ISequentialStream");
            return false;
            }

          if (interface_ss.IsInvalid)
            {
            DisposeUtils.Exec (interface_ss);

            Helper__ProcessError__FailQI__null_ptr (ref Errors, src, ParameterOrdinal, ParameterName,
                                                    qi_ss_hr, "ISequentialStream");
            return false;
            }
          }

        Core_Stream_For_SS.Dangerous_Create (
              Ctx.Connection, Ctx.Transaction, Ctx.CoreConnection, Ctx.ComApiProvider,
              interface_ss,
              ParameterOrdinal, ParameterName,
              Core_Stream_For_SS.sm_MsgForParamStorage,
              out st
            );
        OleDbStream.Dangerous_Create (Ctx.CoreConnection, st, out stream_res);
        Result_Value = stream_res;
        }
      catch
        {
        DisposeUtils.Exec (interface_ss);
        DisposeUtils.Exec (st);
        DisposeUtils.Exec (stream_res);

        Interlocked.Exchange (ref Result_Value, null);
        throw;
        }

      return true;
      }

    #endregion
    #region (private static) Helper: etc

    /// <summary>
    /// Nests a record naming the interface inside the parameter error, packed as text. The query's
    /// HRESULT is kept on the outer exception.
    /// </summary>
    static private void Helper__ProcessError__FailQI (
        ref OleDbException Errors,
        ErrSourceID src,
        nuint ParameterOrdinal,
        String ParameterName,
        HResultCode query_hr,
        String interfaceName
      )
      {
      var e1 = new Core_ExceptionRecord (query_hr, src, ErrMessageID.com_err__cant_query_interface_1);
      e1.push (interfaceName);

      var e = new OleDbException (query_hr, src, ErrMessageID.param_err__failed_to_process_param_out_value_3);
      e.push (ParameterOrdinal).push (ParameterName).push (e1.PackDescrToTextObject ());
      OleDbException.Append (ref Errors, e);
      }

    /// <summary>
    /// Callers reach this when the query did not report failure but returned an invalid handle. The
    /// outer exception therefore uses E_FAIL, and the query HRESULT appears only as an argument of
    /// the nested record.
    /// </summary>
    static private void Helper__ProcessError__FailQI__null_ptr (
        ref OleDbException Errors,
        ErrSourceID src,
        nuint ParameterOrdinal,
        String ParameterName,
        HResultCode query_hr,
        String interfaceName
      )
      {
      var e1 = new Core_ExceptionRecord (query_hr, src, ErrMessageID.com_err__query_interface_returns_null_ptr_2);
      e1.push (interfaceName).push (query_hr);

      var e = new OleDbException (HResultCode.E_FAIL, src, ErrMessageID.param_err__failed_to_process_param_out_value_3);
      e.push (ParameterOrdinal).push (ParameterName).push (e1.PackDescrToTextObject ());
      OleDbException.Append (ref Errors, e);
      }

    #endregion
    }

  #endregion
  }
