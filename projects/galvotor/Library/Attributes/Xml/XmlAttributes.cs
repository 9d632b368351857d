using System;
using galvotor.Library.Attributes.Interfaces;
using System.Runtime.CompilerServices;

namespace galvotor.Library.Attributes.Xml
{
    /// <summary>
    ///     Indicates how to apply Xml Attributes.
    /// </summary>
    /// <remarks>
    ///     This is applicable for class wise attribute, such as ApplyXmlElement or XmlNode
    ///     <br></br>
    ///     All fields of the class will be treated using this settings. This ignores any field specific XmlAttribute
    /// </remarks>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class ApplyXmlElementToAllFieldsAttribute : BaseXmlAttribute
    {
        /// <summary>
        /// There is no CallerLineNumber here, so order stays 0 unless passed explicitly.
        /// </summary>
        public ApplyXmlElementToAllFieldsAttribute(int order = 0)
        {
            Order = order;
        }
    }

    /// <summary>
    ///     Indicates that given field is an XML attribute: Within a attribute of a parent node
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class XmlAttributeAttribute : BaseXmlAttribute
    {
        public XmlAttributeAttribute([CallerLineNumber] int order = 0)
        {
            Order = order;
        }
    }

    /// <summary>
    ///     Indicates that given field is an XML node element
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class XmlElementAttribute : BaseXmlAttribute
    {
        public XmlElementAttribute([CallerLineNumber] int order = 0)
        {
            Order = order;
        }
    }

    /// <summary>
    ///     Indicates that given field is an XML node list
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class XmlListAttribute : BaseXmlAttribute
    {
        /// <summary>
        /// WithoutOpeningAndClosingTags defaults to false and Type to the enum's default value with
        /// this constructor.
        /// </summary>
        public XmlListAttribute([CallerLineNumber] int order = 0)
        {
            Order = order;
        }

        public XmlListAttribute(bool withoutOpeningAndClosingTags, [CallerLineNumber] int order = 0)
        {
            Order = order;
            WithoutOpeningAndClosingTags = withoutOpeningAndClosingTags;
        }

        /// <summary>
        ///     Show name of of list element.
        /// </summary>
        /// <remarks>
        ///     Depending on the mode of operation there can be a single element or multi element sequence:
        ///     <br></br>
        ///     *) Single element by value one-by-one
        ///     <br></br>
        ///     *) Single element by value from comma or space limited list string
        ///     <br></br>
        ///     *) Multi element by value one-by-one
        /// </remarks>
        public bool WithoutOpeningAndClosingTags { get; set; }

        public XmlListAttributeTypeEnum Type { get; set; }
    }

    /// <summary>
    ///     Indicates how to interprete field in context of Xml.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property,
        AllowMultiple = false, Inherited = true)]
    public class XmlNodeAttribute : BaseXmlAttribute
    {
        private string _rootName;

        public XmlNodeAttribute([CallerLineNumber] int order = 0)
        {
            Order = order;
        }

        /// <summary>
        ///     Show root name of xml element.
        /// </summary>
        public string RootName
        {
            get => _rootName;
            set
            {
                // As with the other notifying setters, the notification runs before _rootName is
                // updated.
                OnPropertyChanged(() => RootName, _rootName, _rootName == value, value);
                _rootName = value;
            }
        }
    }

    /// <summary>
    ///     Indicates that given field is an XML text-node within a <summary> tag
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class XmlTextAttribute : BaseXmlAttribute
    {
        public XmlTextAttribute([CallerLineNumber] int order = 0)
        {
            Order = order;
        }
    }
}
