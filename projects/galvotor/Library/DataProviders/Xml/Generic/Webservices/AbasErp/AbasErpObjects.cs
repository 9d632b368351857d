/*
 * Nested plain classes that describe one response tree and hold no logic beyond get and set. An
 * AbasErpResponse carries a meta block, a protocol version string and an AbasErpContent, whose
 * data holds its own meta, a list of AbasErpDataObject entries and a list of links. Each data
 * object has its own meta and links plus a head, and the head is a list of name/value field pairs.
 * AbasErpMeta and AbasErpLink are reused at several levels, so changing either one changes every
 * level that uses it. No constructor sets anything, so every reference and list starts null and
 * every value-type member starts at its default.
 */
using System;
using System.Collections.Generic;

namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.AbasErp
{
    /// <summary>
    /// AbasErpObjects has no members of its own and only groups the nested types, so code outside
    /// it must qualify them, as in AbasErpObjects.AbasErpResponse.
    /// </summary>
    public class AbasErpObjects
    {
        // Main Objects
        public class AbasErpContent
        {
            /// <summary>
            /// Backing field of the _type property below. The property name already begins with one
            /// underscore, so this field has two.
            /// </summary>
            private string __type;
            /// <summary>
            /// Stays null until assigned. Callers must check it before reading data.meta or either
            /// list.
            /// </summary>
            private AbasErpData _data;

            /// <summary>
            /// Stores any string as given, including null or empty, with no validation.
            /// </summary>
            public string _type
            {
                get
                {
                    return this.__type;
                }
                set
                {
                    this.__type = value;
                }
            }
            /// <summary>
            /// The AbasErpData reached through AbasErpResponse.content is where the list of data
            /// objects and the top-level links sit.
            /// </summary>
            public AbasErpData data
            {
                get
                {
                    return this._data;
                }
                set
                {
                    this._data = value;
                }
            }
        }

        /// <summary>
        /// Middle level of the tree: meta describes the result as a whole, erpDataObjects holds one
        /// entry per returned object, and links holds links for the whole result.
        /// </summary>
        public class AbasErpData
        {
            private string __type;
            private AbasErpMeta _meta;
            /// <summary>
            /// Has no initializer, so it is null rather than empty when nothing was assigned;
            /// iterate only after a null check. The setter stores the list reference, so later
            /// changes to that same list show through this property.
            /// </summary>
            private List<AbasErpDataObject> _erpDataObjects;
            /// <summary>
            /// Follows the same null-until-set rule as erpDataObjects.
            /// </summary>
            private List<AbasErpLink> _links;

            public string _type
            {
                get
                {
                    return this.__type;
                }
                set
                {
                    this.__type = value;
                }
            }
            public AbasErpMeta meta
            {
                get
                {
                    return this._meta;
                }
                set
                {
                    this._meta = value;
                }
            }
            public List<AbasErpDataObject> erpDataObjects
            {
                get
                {
                    return this._erpDataObjects;
                }
                set
                {
                    this._erpDataObjects = value;
                }
            }
            public List<AbasErpLink> links
            {
                get
                {
                    return this._links;
                }
                set
                {
                    this._links = value;
                }
            }
        }

        /// <summary>
        /// One returned object, made of its meta, its links and its head. The object's actual
        /// values live only in head.fields and are read as head.fields[i].name and
        /// head.fields[i].value.
        /// </summary>
        public class AbasErpDataObject
        {
            private AbasErpMeta _meta;
            private List<AbasErpLink> _links;
            /// <summary>
            /// When no head was assigned this is null, and the object then exposes no field values
            /// at all.
            /// </summary>
            private AbasErpHead _head;

            public AbasErpMeta meta
            {
                get
                {
                    return this._meta;
                }
                set
                {
                    this._meta = value;
                }
            }
            public List<AbasErpLink> links
            {
                get
                {
                    return this._links;
                }
                set
                {
                    this._links = value;
                }
            }
            public AbasErpHead head
            {
                get
                {
                    return this._head;
                }
                set
                {
                    this._head = value;
                }
            }
        }

        /// <summary>
        /// A single name/value pair. Both halves are strings, so numbers, dates or flags carried
        /// here must be parsed by the caller, and a missing value stays null rather than empty.
        /// </summary>
        public class AbasErpField
        {
            private string _value;
            private string _name;

            /// <summary>
            /// Inside the setter, value is the implicit incoming argument and shadows this
            /// property's own name. So this._value = value stores the argument, while this.value
            /// would refer to the property itself.
            /// </summary>
            public string value
            {
                get
                {
                    return this._value;
                }
                set
                {
                    this._value = value;
                }
            }
            public string name
            {
                get
                {
                    return this._name;
                }
                set
                {
                    this._name = value;
                }
            }
        }

        /// <summary>
        /// Holds only the list of fields. Finding a field by name means scanning the list, and
        /// nothing here stops two entries from sharing a name, so any name search must decide which
        /// match to use.
        /// </summary>
        public class AbasErpHead
        {
            /// <summary>
            /// Null until assigned, just like the other lists in this tree.
            /// </summary>
            private List<AbasErpField> _fields;

            public List<AbasErpField> fields
            {
                get
                {
                    return this._fields;
                }
                set
                {
                    this._fields = value;
                }
            }
        }

        /// <summary>
        /// A link held as four strings. Nothing checks that href is a well-formed URL. An
        /// AbasErpLink can appear both inside links lists and as the single link of an AbasErpMeta.
        /// </summary>
        public class AbasErpLink
        {
            private string _description;
            private string _rel;
            private string _href;
            private string _objectType;

            public string description
            {
                get
                {
                    return this._description;
                }
                set
                {
                    this._description = value;
                }
            }
            public string rel
            {
                get
                {
                    return this._rel;
                }
                set
                {
                    this._rel = value;
                }
            }
            public string href
            {
                get
                {
                    return this._href;
                }
                set
                {
                    this._href = value;
                }
            }
            public string objectType
            {
                get
                {
                    return this._objectType;
                }
                set
                {
                    this._objectType = value;
                }
            }
        }

        /// <summary>
        /// Metadata used at three levels: the response, the data and each data object. Every member
        /// is a string except lastModified, rowCount and link, so ids, versions and identNumber
        /// keep any leading zeros or formatting exactly as assigned.
        /// </summary>
        public class AbasErpMeta
        {
            private string _contentType;
            private string __type;
            private string _sourceType;
            private string _objectType;
            private string _client;
            private string _schemaVersion;
            private string _objectGroup;
            private string _id;
            private string _identNumber;
            private string _version;
            /// <summary>
            /// A value type, so when never set it holds DateTime.MinValue rather than null, and an
            /// unset date cannot be told apart from that real value. Its Kind is whatever the
            /// assigning code supplied.
            /// </summary>
            private DateTime _lastModified;
            private string _tag;
            /// <summary>
            /// Defaults to 0 when unset, which reads the same as a genuine count of zero. Nothing
            /// ties it to erpDataObjects.Count.
            /// </summary>
            private int _rowCount;
            /// <summary>
            /// A single link, separate from the links lists of AbasErpData and AbasErpDataObject.
            /// Null until assigned.
            /// </summary>
            private AbasErpLink _link;

            public string contentType
            {
                get
                {
                    return this._contentType;
                }
                set
                {
                    this._contentType = value;
                }
            }
            /// <summary>
            /// Each level of the tree stores its own _type, so this value is independent of the
            /// _type on AbasErpContent and AbasErpData.
            /// </summary>
            public string _type
            {
                get
                {
                    return this.__type;
                }
                set
                {
                    this.__type = value;
                }
            }
            public string sourceType
            {
                get
                {
                    return this._sourceType;
                }
                set
                {
                    this._sourceType = value;
                }
            }
            public string objectType
            {
                get
                {
                    return this._objectType;
                }
                set
                {
                    this._objectType = value;
                }
            }
            public string client
            {
                get
                {
                    return this._client;
                }
                set
                {
                    this._client = value;
                }
            }
            public string schemaVersion
            {
                get
                {
                    return this._schemaVersion;
                }
                set
                {
                    this._schemaVersion = value;
                }
            }
            public string objectGroup
            {
                get
                {
                    return this._objectGroup;
                }
                set
                {
                    this._objectGroup = value;
                }
            }
            public string id
            {
                get
                {
                    return this._id;
                }
                set
                {
                    this._id = value;
                }
            }
            public string identNumber
            {
                get
                {
                    return this._identNumber;
                }
                set
                {
                    this._identNumber = value;
                }
            }
            public string version
            {
                get
                {
                    return this._version;
                }
                set
                {
                    this._version = value;
                }
            }
            public DateTime lastModified
            {
                get
                {
                    return this._lastModified;
                }
                set
                {
                    this._lastModified = value;
                }
            }
            public string tag
            {
                get
                {
                    return this._tag;
                }
                set
                {
                    this._tag = value;
                }
            }
            public int rowCount
            {
                get
                {
                    return this._rowCount;
                }
                set
                {
                    this._rowCount = value;
                }
            }
            public AbasErpLink link
            {
                get
                {
                    return this._link;
                }
                set
                {
                    this._link = value;
                }
            }
        }

        /// <summary>
        /// Root of the tree: meta describes the response itself and content holds the payload.
        /// protocolVersion is kept as text, so comparing it as a string would order "10" before
        /// "9"; parse it before comparing versions.
        /// </summary>
        public class AbasErpResponse
        {
            private AbasErpMeta _meta;
            private AbasErpContent _content;
            private string _protocolVersion;

            public AbasErpMeta meta
            {
                get
                {
                    return this._meta;
                }
                set
                {
                    this._meta = value;
                }
            }
            public AbasErpContent content
            {
                get
                {
                    return this._content;
                }
                set
                {
                    this._content = value;
                }
            }
            public string protocolVersion
            {
                get
                {
                    return this._protocolVersion;
                }
                set
                {
                    this._protocolVersion = value;
                }
            }
        }
    }
}
