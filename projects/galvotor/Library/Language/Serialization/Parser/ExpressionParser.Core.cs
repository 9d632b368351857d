/*
 * Declares contracts for resolving a value source, for producing and resetting its values, and for
 * partial evaluation.
 */
namespace galvotor.Library.Language.Serialization.Parser
{
internal interface IResolver
{
    IValueSource Resolve();
}
internal interface IValueSource
{
    bool HasValue();
    object Produce();
    void Reset();
}
internal interface IInitializer
{
    void PartialEvaluate();
}
}
