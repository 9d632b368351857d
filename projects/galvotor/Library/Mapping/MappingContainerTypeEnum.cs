/*
 * Plain enum of ten container kinds, implicitly numbered zero through nine in declaration order.
 */
namespace galvotor.Library.Mapping
{
	public enum MappingContainerTypeEnum
	{
		Import,
		Export,
		GetFiles,
		CommonOutput,
		CreateFromRemote,
		ObjectRelationMapping,
		PostImport,
		RelationMappingProcessor,
		TABLE,
		Value
	}
}
