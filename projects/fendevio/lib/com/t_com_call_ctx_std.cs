/*
 * Tracks the outcome of one COM call. Before the call it drops any stored result and clears error
 * info through the API provider. After the call it stores the returned code and, when one is
 * available, the error-info pointer. Callers read the outcome through the t_com_call_result
 * members, for example when a t_com_error is built from it. EvBeforeCall must precede the call and
 * EvAfterCall must follow it, and each first releases the previous result.
 */
using System;
using System.Threading;
using System.Runtime.CompilerServices;
using fendevio.lib.structure;
using fendevio.lib.com.HResultCode_Extensions;

namespace fendevio.lib.com
{
public sealed class t_com_call_ctx_std : t_com_call_ctx, t_com_call_result, IDisposable
{
	/// <summary>
	/// This code is reported before any call has completed and after each reset or Dispose.
	/// </summary>
	private const	HResultCode			c_InitErrorCode = HResultCode.E_UNEXPECTED;
	// -------- methods
	public t_com_call_ctx_std(IComApiProvider comApiProvider)
	{
		m_ComApiProvider = comApiProvider;
	}
	/// <summary>
	/// Records a result code with no error info, and disposes any error-info pointer stored
	/// earlier.
	/// </summary>
	public void SetErrorCodeOnly(HResultCode error_code)
	{
		Helper__ReleaseResources(error_code);
	}
	private IComApiProvider					m_ComApiProvider;
	private t_com_ptr						m_spUnkErrorInfo;
	private HResultCode						m_ResultErrorCode = c_InitErrorCode;
	// ######################## t_com_call_result ##############################
	public IComApiProvider ComApiProvider
	{
		get { return m_ComApiProvider; }
	}
	public HResultCode ResultErrorCode
	{
		get { return m_ResultErrorCode; }
	}
	public t_com_ptr UnkErrorInfo
	{
		get { return m_spUnkErrorInfo; }
	}
	// ######################## t_com_call_ctx ##############################
	public void EvBeforeCall()
	{
		Helper__ReleaseResources(c_InitErrorCode);
		ErrorInfoUtils.ClearErrorInfo(m_ComApiProvider);
	}
	public void EvAfterCall(HResultCode result_error_code)
	{
		t_com_ptr spUnkErrorInfo = null;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			Helper__ReleaseResources(result_error_code);
			HResultCode iu_error_code;
			spUnkErrorInfo = ErrorInfoUtils.GetErrorInfo(m_ComApiProvider, out iu_error_code);
			// When fetching the error info fails or yields an invalid pointer, the wrapper is
			// disposed and only the result code set above is kept.
			if (iu_error_code.failed())
			{
				spUnkErrorInfo.Dispose();
				return;
			}
			if (spUnkErrorInfo.IsInvalid)
			{
				spUnkErrorInfo.Dispose();
				return;
			}
			m_spUnkErrorInfo = spUnkErrorInfo;
		}
		catch
		{
			// On any exception, error info is cleared, the object returns to its reset state, and
			// the fetched pointer is disposed before the exception is rethrown. This way no
			// half-set result stays behind.
			ErrorInfoUtils.ClearErrorInfo(m_ComApiProvider);
			Helper__ReleaseResources(c_InitErrorCode);
			DisposeUtils.Exec(spUnkErrorInfo);
			throw;
		}
	}
	// ######################## IDisposable ##############################
	public void Dispose()
	{
		Helper__ReleaseResources(c_InitErrorCode);
		m_ComApiProvider = null;
	}
	// -------- class-methods
	private void Helper__ReleaseResources(HResultCode InitErrorCode)
	{
		// Exchange nulls the field before the old pointer is disposed, so the field never refers
		// to a disposed wrapper.
		DisposeUtils.Exec(Interlocked.Exchange(ref m_spUnkErrorInfo, null));
		m_ResultErrorCode = InitErrorCode;
	}
}
} // end of namespace fendevio.lib.com
