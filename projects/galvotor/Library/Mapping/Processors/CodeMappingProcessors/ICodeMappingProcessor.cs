namespace galvotor.Library.Mapping.Processors.CodeMappingProcessors
{
    /// <summary>
    /// Marks a processor whose value comes from the code mapping store instead of Execute: its
    /// parameters are the source value, the code-list property to read and the description
    /// stored with a new mapping.
    /// </summary>
    public interface ICodeMappingProcessor : IProcessor
    {
    }
}
