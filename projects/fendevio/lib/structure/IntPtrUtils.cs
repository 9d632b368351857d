/*
 * Declares internal contracts that report an underlying numeric type and its value bounds for
 * signed and unsigned pointer-sized integers. The signed contract gives its bounds as long and the
 * unsigned one as ulong.
 */
using System;
using System.Numerics;

namespace fendevio.lib.structure
{
////////////////////////////////////////////////////////////////////////////////
internal interface IntPtrUtils__provider
{
	Type BaseNumericType { get; }
	long MaxValue { get; }
	long MinValue { get; }
} // interface IntPtrUtils__provider
////////////////////////////////////////////////////////////////////////////////
internal interface UIntPtrUtils__provider
{
	Type BaseNumericType { get; }
	ulong MaxValue { get; }
	ulong MinValue { get; }
} // interface UIntPtrUtils__provider
////////////////////////////////////////////////////////////////////////////////
} // namespace 
