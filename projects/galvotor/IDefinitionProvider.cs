/// <summary>
/// Supplies a definition as an IRowCursor through its one GetDefinition method.
/// </summary>
internal interface IDefinitionProvider
{
    IRowCursor GetDefinition();
}
