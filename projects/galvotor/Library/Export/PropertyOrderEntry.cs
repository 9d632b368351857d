using System.Reflection;

namespace galvotor.Library.Export
{
    public partial class AttributeHandler
    {
        /// <summary>
        /// One property of an exported type with its base position (metadata token) and the
        /// highest Order of its OrderAttributes, if any.
        /// </summary>
        private sealed partial class PropertyOrderEntry
        {
            public void Add(PropertyInfo field)
            {
                _Field = field;
            }

            public void Add(int position)
            {
                _Position = position;
            }

            public void Add(int? order)
            {
                if (order != null && (_Order == null || order > _Order))
                {
                    _Order = order;
                }
            }

            public PropertyInfo GetField()
            {
                return _Field;
            }

            public int? GetHighestOrderOrNull()
            {
                return _Order;
            }

            public int GetHighestOrder()
            {
                return _Order ?? _Position;
            }
        }
    }
}
