using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using galvotor.Library.DataReaders.Xml.Generic.Interfaces;

namespace galvotor.Library.DataReaders.Xml.Generic
{
  /// <summary>
  /// The XmlFileDefinition class describes how to read and convert an Xml-File.
  /// </summary>
  [Serializable]
  public class XmlFileDefinition
  {
    /// <summary>
    /// Selects how Initialize turns SourceFile into an XmlDocument before records are searched.
    /// </summary>
    public enum XmlFileTypeEnum 
    {
    Xml,
      /// <summary>
      /// The JSON text is wrapped as an array under list/object, so each top-level JSON value
      /// becomes one "object" record.
      /// </summary>
      XmlJson,
    /// <summary>
    /// just base64 encoded data
    /// </summary>
    BlobData_Base64,
    // The names XmlGenericDataProvider uses for the same types; Text reads the whole file as one value.
    XML = Xml, XmlFile = Xml, JSON = XmlJson, Json = XmlJson, JSonFile = XmlJson, Base64String = BlobData_Base64, Text = BlobData_Base64
    }
    /// <summary>
    /// Usually Xml-Nodes are case sensitive, this defines the node that contains Base64-Blob-Data
    /// </summary>
    public const string XmlNodeName_BlobData_Base64 = "blobdata_base64";
    /// <summary>
    /// Default-Name for Single Elements that containt the actual records
    /// </summary>
    public const string XmlNodeName_list = "list";
    /// <summary>
    /// Record element name used when JSON or base64 input is wrapped into XML; SearchPathList is
    /// expected to point at the "list" parent.
    /// </summary>
    public const string XmlNodeName_object = "object";
    /// <summary>
    /// Path to the node whose child nodes are the records
    /// </summary>
    [XmlElement("SearchPathList")]
    public string SearchPathList { get; set; }

    /// <summary>
    /// Field order defines column ordinals; GetValue(i) indexes this list directly.
    /// </summary>
    [XmlArray("Fields")]
    public List<XmlFieldDefinition> Fields { get; set; }
    public XmlFileDefinition()
    {
      Fields = new List<XmlFieldDefinition>();
      // This assignment repeats the field initializer below; the field is not read anywhere in the
      // shown code.
      _StringConverter = new Converters.XmlNodeStringConverter();
      // Default file type is plain XML when a definition is created in code.
      FileType = XmlFileTypeEnum.Xml;
    }
    private IXmlNodeValueConverter _StringConverter = new Converters.XmlNodeStringConverter();
    /// <summary>
    /// When true, CreateSchemaTable resets every field's converter to None, so all columns become
    /// strings, and the field definitions themselves are changed.
    /// </summary>
    [XmlElement("ImportAsText")]
    public bool ImportAsText { get; set; }
    /// <summary>
    /// May contain a path to a file, or a URL
    /// </summary>
    [XmlElement("SourceFile")]
    public string SourceFile { get; set; }
    [XmlElement("FileType")]
    public XmlFileTypeEnum FileType { get; set; }
    /// <summary>
    /// for BlobData-Xml load a copy of the Data as blob as File
    /// </summary>
    [XmlElement("EnableSaveCopyOfBase64BlobDataAsPdf")]
    public bool EnableSaveCopyOfBase64BlobDataAsPdf { get; set; }
    /// <summary>
    /// for All, but Download Xml solely, save copies of downloaded or converted documents to the same location as the downloaded file
    /// </summary>
    [XmlElement("EnableSaveCopyDownloadFiles")]
    public bool EnableSaveCopyDownloadFiles { get; set; }
    /// <summary>
    /// When set, records whose element name differs from RecordNameMatchRequiredValue are skipped
    /// and are not returned as rows.
    /// </summary>
    [XmlElement("RecordNameMatchRequired")]
    public bool RecordNameMatchRequired { get; set; }
    [XmlElement("RecordNameMatchRequiredValue")]
    public string RecordNameMatchRequiredValue { get; set; }
    /// <summary>
    /// Adds a column at the next ordinal; must be called before InitXmlDocumentDataReader, because
    /// the schema table is built from Fields at that point.
    /// </summary>
    public void AddField(
      string xpath,
      string alias,
      XmlFieldDefinition.XmlNodeValueConverterTypeEnum converter = XmlFieldDefinition.XmlNodeValueConverterTypeEnum.StringConverter,
      XmlFieldDefinition.XmlFieldPathTypeEnum sourcePathType = XmlFieldDefinition.XmlFieldPathTypeEnum.Xpath
      )
    {
      var field = new XmlFieldDefinition()
      {
        SourcePathType = sourcePathType,
        SourceXPath = xpath,
        XmlValueConverterType = converter,
        ColumnAlias = alias
      };
      this.Fields.Add(field);
    }
    /// <summary>
    /// Adds a column reading the single blobdata_base64 element that Initialize creates for base64
    /// input.
    /// </summary>
    public void AddFieldOfType_BlobData_Base64(
      string alias,
      XmlFieldDefinition.XmlNodeValueConverterTypeEnum converter = XmlFieldDefinition.XmlNodeValueConverterTypeEnum.StringConverter,
      XmlFieldDefinition.XmlFieldPathTypeEnum sourcePathType = XmlFieldDefinition.XmlFieldPathTypeEnum.Xpath
      )
    {
      var field = new XmlFieldDefinition()
      {
        SourcePathType = sourcePathType,
        SourceXPath = XmlFileDefinition.XmlNodeName_BlobData_Base64,
        XmlValueConverterType = converter,
        ColumnAlias = alias
      };
      this.Fields.Add(field);
    }

  }
}
