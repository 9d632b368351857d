/// <summary>
/// A contract for objects that can be told to refresh themselves through Refresh.
/// </summary>
internal interface IRefreshable
{
    void Refresh();
}
