/*
 * Empty guard; calls to its check survive only in DEBUG builds.
 */
namespace fendevio.data.oledb.core
{
sealed class Core_MTGuard
{
 public Core_MTGuard()
 {
 }
 
 [System.Diagnostics.Conditional( "DEBUG" )]
 public void Debug__CheckLockInCurrentThread()
 {
 }
}} // namespace fendevio.data.oledb.core
