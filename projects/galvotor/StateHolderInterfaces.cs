/*
 * Internal contracts: a provider returns a state holder that reports readiness, yields untyped
 * state and resets, and a separate contract flushes.
 */
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

internal interface IEntryProvider
{
    IStateHolder GetStateHolder();
}
internal interface IStateHolder
{
    bool IsReady();
    object GetState();
    void Reset();
}
internal interface IFlushable
{
    void Flush();
}
