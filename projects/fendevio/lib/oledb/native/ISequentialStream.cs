/*
 * Declares two COM stream interfaces that work on raw pointers: the byte-based ISequentialStream
 * and a wide-char variant with pointer-sized counts. With PreserveSig, each method returns its
 * HRESULT as an HResultCode instead of throwing, so the caller must check it. The third pointer
 * receives how much was moved.
 */
using System;
using System.Security;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using fendevio.lib.com;

namespace fendevio.lib.oledb.native
{
////////////////////////////////////////////////////////////////////
/// http://msdn.microsoft.com/en-us/library/ms224435.aspx
[ComVisible(true)]
[Guid("769A128F-04BF-11D8-AE8B-00A0C907DB93")]
[SuppressUnmanagedCodeSecurity()]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IBP_ISequentialStream_WideChar
{
/// <summary>
/// Here cch and *pcchRead count chars, not bytes, so a read of 10 chars moves 20 bytes.
/// </summary>
[PreserveSig()]
unsafe HResultCode Read( [In()]          char*   pchars
                       , [In()]          nuint   cch
                       , [In()]          nuint*  pcchRead );
                          
[PreserveSig()]
unsafe HResultCode Write(  [In()]        char*   pchars
                         , [In()]        nuint   cch
                         , [In()]        nuint*  pcchWritten );
} // interface IBP_ISequentialStream_WideChar
////////////////////////////////////////////////////////////////////
[ComVisible(true)]
[Guid("0C733A30-2A1C-11CE-ADE5-00AA0044773D")]
[SuppressUnmanagedCodeSecurity()]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ISequentialStream
{
/// <summary>
/// Here the counts are bytes held in a 32-bit uint, unlike the nuint char counts above.
/// </summary>
[PreserveSig()]
unsafe HResultCode Read( [In()]            void* pv
                       , [In()]            uint cb
                       , [In()]            uint* pcbRead );
                          
[PreserveSig()]
unsafe HResultCode Write( [In()]           void* pv
                        , [In()]           uint cb
                        , [In()]           uint* pcbWritten );
} // interface ISequentialStream
} // namespace
