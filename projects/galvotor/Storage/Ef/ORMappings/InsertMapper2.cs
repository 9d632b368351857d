using AutoMapper;

namespace galvotor.Storage.Ef.ORMappings
{
    /// <summary>
    /// The insert mapper of a self-contained database with a single Map method, so that it can be
    /// found and closed over run-time types by reflection (IMapper has several Map overloads).
    /// </summary>
    public class InsertMapper2
    {
        private readonly IMapper mapper;

        public InsertMapper2(IMapper mapper)
        {
            this.mapper = mapper;
        }

        public TDestination Map<TSource, TDestination>(TSource source)
        {
            return mapper.Map<TSource, TDestination>(source);
        }
    }
}
