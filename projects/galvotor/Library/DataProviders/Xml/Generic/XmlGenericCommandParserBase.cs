using galvotor.Library.DataProviders.Xml.Generic.Interfaces;
using galvotor.Library.DataReaders.Xml.Generic;
using System;
using System.IO;
using System.Linq;

namespace galvotor.Library.DataProviders.Xml.Generic
{
    /// <summary>This is a basic implementation of <see cref="IXmlGenericCommandParser"/>; you can derive from this class for easy implementation of only part of the
    /// interface.</summary>
    public class XmlGenericCommandParserBase : IXmlGenericCommandParser
    {
        /// <summary>Gets a <see cref="XmlFileDefinition"/> for the specified command text.</summary>
        public virtual XmlFileDefinition GetDefinitionCommandText(XmlGenericDataProvider dataProvider, XmlGenericConnectionObject connectionObject, string commandText)
        {
            // connectionObject is dereferenced at once, so passing null throws a
            // NullReferenceException.
            XmlFileDefinition def = new XmlFileDefinition
            {  
                SourceFile = connectionObject.File, SearchPathList = @"row", ImportAsText=false
            }; //instantiates a new instance of an XmlFileDefinition; the source file comes from the connection objects file, and the search path list is row.
            // commandText is ignored, so every command gets this same layout. There is one record
            // per row node, with inserttime and value read from that node's attributes. Override
            // the method to vary this per command.
            def.AddField("inserttime", @"inserttime", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.DataType, XmlFieldDefinition.XmlFieldPathTypeEnum.Attribute);
            def.AddField("value", @"value", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.DataType, XmlFieldDefinition.XmlFieldPathTypeEnum.Attribute);
            return def;
        }
    }
}
