/// <summary>
/// Contract for reading a sequence of column values and closing the reader afterwards.
/// </summary>
internal interface IColumnReader
{
    bool HasNext();

    object GetValue();

    void Close();
}
