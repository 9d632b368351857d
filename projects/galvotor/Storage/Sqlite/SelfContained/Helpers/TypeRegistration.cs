/*
 * Describes one registered type: its original, actual and new types, table name, descriptor,
 * whether it is main, and its relationships.
 */
using System;
using System.Collections.Generic;

namespace galvotor.Storage.Sqlite.SelfContained.Helpers
{
    public class TypeRegistration
    {
        public Type OriginalType { get; set; }
        public Type ActualType { get; set; }
        List<RelationShipHolder> _Relations;
        public List<RelationShipHolder> Relations
        {
            // Created on first read, so after a null assignment the next get returns a new empty
            // list.
            get
            {
                if (_Relations == null)
                {
                    _Relations = new List<RelationShipHolder>();
                }

                return _Relations;
            }
            set
            {
                _Relations = value;
            }
        }
        public Boolean IsMain { get; set; }
        public String TableName { get; set; }
        public String OriginalTypeDescriptor { get; set; }
        public Type NewType { get; set; }
    }
}
