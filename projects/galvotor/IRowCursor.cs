/// <summary>
/// A cursor contract: Advance returns a bool, GetValue returns an object, and Close.
/// </summary>
internal interface IRowCursor
{
    bool Advance();
    object GetValue();
    void Close();
}
