/*
 * Describes a node in a tree of config item containers. Each node has a kind, an id, a parent and
 * children, and can reach its root, list config ids and supply a UI definition.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using galvotor.Library.ConfigItems.UIDefinition;
using galvotor.Library.Language.Objects;

namespace galvotor.Library.ConfigItems.Config
{
    public interface IConfigItemContainer
    {
        ConfigItemContainerTypeEnum ConfigItemType { get; }
        string Id { get; set; }

        /// <summary>
        /// Parent and Children point at each other, which forms a cycle, and both carry
        /// SkipConfigSerialization.
        /// </summary>
        [SkipConfigSerialization]
        IConfigItemContainer Parent { get; set; }

        IConfigItemContainer GetRoot();

        [SkipConfigSerialization]
        IList<IConfigItemContainer> Children { get; set; }
        List<string> GetConfigIds();

        UIDefinitionHolder GetUIDefinition();


        ILocalizedString DisplayName { get; }
    }
}
