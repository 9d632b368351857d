/*
 * Routes a tabular data config to the factory for its concrete type. Only SingleRowTypeConfig is
 * supported, and its definition is built from the mappings already on the config.
 */
using galvotor.Library.TabularData.Config;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.TabularData.Objects;
using System;

namespace galvotor.Library.TabularData
{
    public static class DefinitionFactory
    {
        public static TabularDataDefinition CreateDefinition(ITabularDataConfig config, OrmTypeInfoContainer ormTypeInfoContainer)
        {
            if (config is SingleRowTypeConfig)
            {
                return SingleRowTypeDefinitionFactory.CreateDefinition(((SingleRowTypeConfig)config), ormTypeInfoContainer);
            }
            else if (config == null)
            {
                // Reached for null because the is test above is false for null.
                throw new ArgumentNullException("config");
            }
            else
            {
                throw new ArgumentException("config type is not supported: " + config.GetType().FullName);
            }
        }
    }
}
