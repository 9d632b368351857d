/// <summary>
/// Contract for a value source: check HasValue, read GetValue, and Reset.
/// </summary>
internal interface INodeValueSource
{
    bool HasValue();

    object GetValue();

    void Reset();
}
