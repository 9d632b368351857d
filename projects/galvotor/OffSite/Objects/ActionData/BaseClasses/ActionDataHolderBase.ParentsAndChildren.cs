/*
 * Lazily walks a tree of action data holders: GetParents climbs the ParentDataHolder chain
 * upwards, and GetChildren descends through ActionDataHolders depth first.
 */
namespace galvotor.OffSite.Objects.ActionData.BaseClasses
{
    using galvotor.OffSite.Objects.OffSite;
    using System.Collections.Generic;

    public abstract class ActionDataHolderBase : OffSiteActionData, IActionDataHolder
    {
        /// <summary>
        /// Yields the nearest parent first, then each further ancestor up to the root; the sequence
        /// is empty when ParentDataHolder is null.
        /// </summary>
        public virtual IEnumerable<IActionDataHolder> GetParents()
        {
            if (this.ParentDataHolder != null)
            {
                yield return this.ParentDataHolder;

                foreach (var parent in this.ParentDataHolder.GetParents())
                {
                    yield return parent;
                }
            }
        }

        /// <summary>
        /// Pre-order: each child comes before its own descendants, so a holder with children B
        /// (holding D) and C yields B, D, C.
        /// </summary>
        public virtual IEnumerable<IActionDataHolder> GetChildren()
        {
            foreach (var child in this.ActionDataHolders)
            {
                yield return child;

                foreach (var childOfChild in child.GetChildren())
                {
                    yield return childOfChild;
                }
            }
        }
    }
}
