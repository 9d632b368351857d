using System.Collections.Generic;
using System.Linq;

namespace galvotor.Library.ConfigItems.Config
{
    public static class ConfigItemContainerExtensions
    {
        /// <summary>
        /// Every container below the given one (children, their children, ...), depth-first; the
        /// container itself is not included.
        /// </summary>
        public static IEnumerable<IConfigItemContainer> GetChildren(this IConfigItemContainer container)
        {
            if (container?.Children == null)
            {
                yield break;
            }

            foreach (IConfigItemContainer child in container.Children.Where(x => x != null))
            {
                yield return child;
                foreach (IConfigItemContainer grandChild in child.GetChildren())
                {
                    yield return grandChild;
                }
            }
        }
    }
}
