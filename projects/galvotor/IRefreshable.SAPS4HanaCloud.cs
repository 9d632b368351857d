/// <summary>
/// Contract for types exposing a parameterless Refresh operation with no result.
/// </summary>
internal interface IRefreshable
{
    void Refresh();
}
