namespace galvotor.Library.Mapping
{
    /// <summary>
    /// A mapping container whose source rows are selected by a where condition of the caller.
    /// </summary>
    public class MappingContainerWithCondition : MappingContainer
    {
        public MappingContainerWithCondition(MappingContainerContext mappingContainerContext, string name, MappingContainerTypeEnum mappingContainerType)
            : base(mappingContainerContext, name, mappingContainerType)
        {
        }
    }
}
