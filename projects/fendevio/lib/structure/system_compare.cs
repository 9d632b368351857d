/*
 * Declares generic less-than and three-way comparison contracts between two possibly different
 * types. No member uses tagID, so changing it lets one class implement the same interface several
 * times for the same T1 and T2.
 */
using System.Runtime.CompilerServices;

namespace fendevio.lib.structure
{
/////////////////////////////////////////////////////////////////////////////
public interface ILess2_Base<T1, T2, tagID>
{
bool is_less( T1 a, T2 b );
} // interface ILess2_Base
/////////////////////////////////////////////////////////////////////////////
//
public interface IComparer2_Base<T1, T2, tagID>
{
int Compare( T1 a, T2 b );
} // interface IComparer2_Base
/////////////////////////////////////////////////////////////////////////////
} // namespace
