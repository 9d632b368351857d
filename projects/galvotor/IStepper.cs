/// <summary>
/// Cursor contract over a sequence, with MoveNext, GetCurrent returning object, and Reset.
/// </summary>
internal interface IStepper
{
    bool MoveNext();

    object GetCurrent();

    void Reset();
}
