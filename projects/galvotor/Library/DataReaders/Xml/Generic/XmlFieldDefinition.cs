using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using galvotor.Library.DataReaders.Xml.Generic.Converters;
using galvotor.Library.DataReaders.Xml.Generic.Interfaces;

namespace galvotor.Library.DataReaders.Xml.Generic
{
  /// <summary>
  /// Definition of one output column: where its value is found in a record and how the found node
  /// is turned into a value.
  /// </summary>
  [Serializable]
  [XmlType(TypeName = "Field")]
  public class XmlFieldDefinition
  {
    public enum XmlFieldPathTypeEnum
    {
      /// <summary>
      /// Defines The Path to the Field as XPath Expression
      /// </summary>
      Xpath,
      /// <summary>
      /// If needed, simply take the whole xml-node with OuterXml, e.g. for Insert Blob-Field
      /// </summary>
      RecordOuterXml,
      /// <summary>
      /// Takes the OuterXml of the whole document
      /// </summary>
      DocumentOuterXml,
      /// <summary>
      /// Evaluates the path as a real xpath-expression on the current record
      /// </summary>
      RealXPath,
      /// <summary>
      /// This option allows to search an xml nodelist for the element that matches criteria.
      /// </summary>
      ArrayElementByCriteria,
      /// <summary>
      /// Like Xpath, but every '^' in the path is replaced by '_'
      /// </summary>
      XpathJsonConvertedForAbasXml,
      // The names XmlGenericDataProvider uses for the same types.
      RelativeChildsFirst = Xpath, Element = Xpath, Attribute = XpathJsonConvertedForAbasXml
    }
    public enum XmlNodeValueConverterTypeEnum
    {
      None,
      StringConverter,
      DecimalConverter,
      DateTimeConverter,
      IntConverter,
      DoubleConverter,
      // The names XmlGenericDataProvider uses for the same converters.
      ToString_InvariantCulture = StringConverter, StringFromSamlVal = StringConverter, IntFromSamlVal = IntConverter, DataType = None
    }

    private static XmlNodeDecimalConverter XmlNodeDecimalConverterInstance = new XmlNodeDecimalConverter();
    private static XmlNodeStringConverter XmlNodeStringConverterInstance = new XmlNodeStringConverter();
    private static XmlNodeDateTimeConverter XmlNodeDateTimeConverterInstance = new XmlNodeDateTimeConverter();
    private static XmlNodeIntConverter XmlNodeIntConverterInstance = new XmlNodeIntConverter();
    private static XmlNodeDoubleConverter XmlNodeDoubleConverterInstance = new XmlNodeDoubleConverter();
    /// <summary>
    /// Converters are shared static instances, so every field using the same converter type gets
    /// the same object; any state kept in a converter is shared across all fields and readers.
    /// </summary>
    public static IXmlNodeValueConverter GetXmlNodeValueConverter(XmlNodeValueConverterTypeEnum xmlValueConverterType)
    {
      switch (xmlValueConverterType)
      {
        // None yields no converter, and the reader then returns the node's InnerText as a string.
        case XmlNodeValueConverterTypeEnum.None:
          return null;
        case XmlNodeValueConverterTypeEnum.StringConverter:
          return XmlNodeStringConverterInstance;
        case XmlNodeValueConverterTypeEnum.DecimalConverter:
          return XmlNodeDecimalConverterInstance;
        case XmlNodeValueConverterTypeEnum.DateTimeConverter:
          return XmlNodeDateTimeConverterInstance;
        case XmlNodeValueConverterTypeEnum.IntConverter:
          return XmlNodeIntConverterInstance;
        case XmlNodeValueConverterTypeEnum.DoubleConverter:
          return XmlNodeDoubleConverterInstance;
        // Only reachable with an enum value outside the declared members, e.g. a cast integer.
        default:
          throw new NotImplementedException("Unknown XmlValueConverterType");
      }
    }

    /// <summary>
    /// This enum defines how we must interpret the given SourceXPath: Is it a normal XPAth, is it given as "XpathJsonConvertedForAbasXml" in case
    /// we talk about a node that is part of an XLM-Document that was converted from a JSON Documen..?
    /// All comes from the fact that XInner JSON-Arrays are not possible in XML, thus we need to search Xml-Arrays solely based on select predicates
    /// </summary>
    [XmlElement("SourcePathType")]
    public XmlFieldPathTypeEnum SourcePathType { get; set; }
    /// <summary>
    /// Interpretation depends on SourcePathType; for the slash-separated types each segment must
    /// match a child node name exactly, and a last segment starting with '@' reads an attribute.
    /// </summary>
    [XmlElement("SourceXPath")]
    public string SourceXPath { get; set; }

    /// <summary>
    /// Becomes the column name in the schema table, so GetOrdinal and GetName match against this
    /// text.
    /// </summary>
    [XmlElement("ColumnAlias")]
    public string ColumnAlias { get; set; }

    private XmlNodeValueConverterTypeEnum _XmlValueConverterType;
    [XmlElement("XmlValueConverterType")]
    public XmlNodeValueConverterTypeEnum XmlValueConverterType
    {
      get
      {
        return _XmlValueConverterType;
      }
      // The converter is resolved here rather than on read, so setting the type, including through
      // XML deserialization, is what makes XmlValueConverter available.
      set
      {
        // Order matters only in that an unknown value throws before the stored type changes.
        _XmlValueConverter = GetXmlNodeValueConverter(value);
        _XmlValueConverterType = value;
      }
    }
    private IXmlNodeValueConverter _XmlValueConverter;
    /// <summary>
    /// Not serialized; after deserialization it is rebuilt only because the XmlValueConverterType
    /// setter runs.
    /// </summary>
    [XmlIgnore]
    public IXmlNodeValueConverter XmlValueConverter
    {
      get
      {
        return _XmlValueConverter;
      }
    }
  }
}
