/*
 * Declares COM and OLE Automation calls as instance methods, so callers can create objects,
 * resolve class identifiers, exchange error objects, and manage task memory, BSTRs and SAFEARRAYs
 * through one replaceable provider.
 */
using System;

namespace fendevio.lib.com
{
	public interface IComApiProvider
	{

		/// <summary>
		/// Failure comes back as an HResultCode instead of an exception, and the created interface
		/// arrives through the out pointer.
		/// </summary>
		HResultCode CoCreateInstance(Guid rclsid, nint pUnkOuter, ClsCtxCode dwClsContext, Guid riid, out t_com_ptr ptr);
		HResultCode CLSIDFromProgID(string lpszProgID, out Guid pclsid);
		HResultCode CLSIDFromString(string lpsz, out Guid pclsid);
		HResultCode ProgIDFromCLSID(Guid clsid, out string lplpszProgID);
		HResultCode GetClassFile(string szFileName, out Guid pclsid);

		HResultCode GetErrorInfo(uint dwReserved, out t_com_ptr ptr);
		HResultCode SetErrorInfo(uint dwReserved, nint ptr);

		/// <summary>
		/// Free blocks from CoTaskMemAlloc only with CoTaskMemFree.
		/// </summary>
		nint CoTaskMemAlloc(nuint cb);

		void CoTaskMemFree(nint ptr);


		HResultCode VariantClear(nint pVariant);


		nint SafeArrayCreate(ushort vt, uint cDims, nint rgsabound);
		HResultCode SafeArrayAllocDescriptor(uint cDims, out nint ppsaOut);
		HResultCode SafeArrayAllocDescriptorEx(ushort vt, uint cDims, out nint ppsaOut);
		HResultCode SafeArrayDestroyDescriptor(nint psa);
		HResultCode SafeArrayDestroyData(nint psa);
		HResultCode SafeArrayAllocData(nint psa);
		HResultCode SafeArrayDestroy(nint psa);
		uint SafeArrayGetElemsize(nint psa);
		HResultCode SafeArrayGetVartype(nint psa, out ushort pvt);
		uint SafeArrayGetDim(nint psa);
		HResultCode SafeArrayGetLBound(nint psa, uint nDim, out int plLbound);
		HResultCode SafeArrayGetUBound(nint psa, uint nDim, out int plUbound);
		/// <summary>
		/// Pair each successful SafeArrayAccessData with SafeArrayUnaccessData before destroying
		/// the array.
		/// </summary>
		HResultCode SafeArrayAccessData(nint psa, out nint ppvData);
		HResultCode SafeArrayUnaccessData(nint psa);

		/// <summary>
		/// len counts characters, not bytes; release the returned BSTR with SysFreeString.
		/// </summary>
		nint SysAllocStringLen(string src, uint len);
		unsafe nint SysAllocStringLen(char* src, uint len);
		void SysFreeString(nint ptr);
	}

}
