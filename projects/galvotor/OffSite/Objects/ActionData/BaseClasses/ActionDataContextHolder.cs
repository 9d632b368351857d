using System.Collections.Generic;

namespace galvotor.OffSite.Objects.ActionData.BaseClasses
{
    /// <summary>
    /// Holder of the source objects a group of result messages refers to.
    /// </summary>
    public class ActionDataContextHolder : ActionDataHolder<ActionDataContextClass>
    {
        public ActionDataContextHolder()
        {
        }
    }

    public class ActionDataContextClass : IActionDataContextHolderClass
    {
        private List<TypeWithContent> _Contexts = new List<TypeWithContent>();

        public List<TypeWithContent> Contexts
        {
            get => _Contexts;
            set => _Contexts = value;
        }
    }
}
