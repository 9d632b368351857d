/*
 * Declares a parser that turns command text, with its provider and connection object, into an
 * XmlFileDefinition.
 */
using galvotor.Library.DataReaders.Xml.Generic;

namespace galvotor.Library.DataProviders.Xml.Generic.Interfaces
{
	public interface IXmlGenericCommandParser
	{
		 XmlFileDefinition GetDefinitionCommandText(XmlGenericDataProvider dataProvider, XmlGenericConnectionObject connectionObject, string commandText);
	}
}
