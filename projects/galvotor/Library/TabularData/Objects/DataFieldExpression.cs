using galvotor.Library.Mapping;

namespace galvotor.Library.TabularData.Objects
{
    /// <summary>
    /// How a field is computed from the rows of a document (a mapping object, usually a chain of
    /// processors) and the property path it is written to.
    /// </summary>
    public class DataFieldExpression
    {
        public MappingObject Expression { get; set; }

        public string Path { get; set; }
    }
}
