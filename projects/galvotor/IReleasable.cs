/// <summary>
/// Offers one Release call that a holder makes once it has finished with the object.
/// </summary>
internal interface IReleasable
{
    void Release();
}
