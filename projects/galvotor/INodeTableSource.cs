/// <summary>
/// Declares one member, GetNodeSource, which returns an INodeValueSource.
/// </summary>
internal interface INodeTableSource
{
    INodeValueSource GetNodeSource();
}
