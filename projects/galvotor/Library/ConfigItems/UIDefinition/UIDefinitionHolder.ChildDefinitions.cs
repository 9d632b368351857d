/*
 * Defines three UI element states and a lazy enumeration that yields a definition holder followed
 * by the items gathered from its children.
 */
using galvotor.Library.Language.Objects;
using System.Collections.Generic;

namespace galvotor.Library.ConfigItems.UIDefinition
{
    public enum UIElementState
    {
       Editable,
       Visible,
       NotVisible     
    }
    public partial class UIDefinitionHolder {
        private IEnumerable<UIDefinitionHolder> LoopAndGetChildUIDefinitons(UIDefinitionHolder item)
        {
            // The starting item comes first, then each direct child's GetItems results in child
            // order; nothing runs until the sequence is enumerated.
            yield return(item);
            foreach(UIDefinitionHolder child1 in item.Children)
            {
                foreach (UIDefinitionHolder child2 in child1.GetItems())
                {
                    yield return child2;
                }
            }
        }

    }
}
