/// <summary>
/// Contract for types that supply an IColumnReader on request.
/// </summary>
internal interface IColumnSetProvider
{
    IColumnReader GetColumnReader();
}
