/*
 * A mutable holder that groups a type descriptor, a CLR type, a ListTypeEnum value, a config
 * container id and a flag for the is-not-mapped option.
 */
using System;
using galvotor.Library.Mapping;

namespace galvotor.OffSite.Objects.Mapping
{
    /// <summary>
    /// No value is validated or initialized: references start null, ListType starts at the enum's
    /// default, and AllowIsNotMapped starts false.
    /// </summary>
    public class CodeListTypeDescriptorHolder
    {
        public CodeListTypeDescriptorHolder()
        {

        }

        private TypeDescriptor _CodeListObjectTypeDescriptor;
        public TypeDescriptor CodeListObjectTypeDescriptor
        {
            get { return this._CodeListObjectTypeDescriptor; }
            set { this._CodeListObjectTypeDescriptor = value; }
        }

        private Type _CodeListType;
        public Type CodeListType
        {
            get { return this._CodeListType; }
            set { this._CodeListType = value; }
        }

        private ListTypeEnum _ListType;
        public ListTypeEnum ListType
        {
            get { return this._ListType; }
            set { this._ListType = value; }
        }

        private string _ConfigItemContainerId;
        public string ConfigItemContainerId
        {
            get { return this._ConfigItemContainerId; }
            set { this._ConfigItemContainerId = value; }
        }

        private bool _AllowIsNotMapped;

        public bool AllowIsNotMapped
        {
            get { return this._AllowIsNotMapped; }
            set { this._AllowIsNotMapped = value; }
        }
    }
}
