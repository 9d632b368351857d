using galvotor.Library.DataProviders.Xml.Generic.Objects;

namespace galvotor.Library.DataProviders.Xml.Generic.Helpers
{
    /// <summary>
    /// The command text of the generic provider is an XmlGenericCommand serialized as XML.
    /// </summary>
    public static class XmlGenericHelper
    {
        public static XmlGenericCommand GetXmlGenericCommandFromCommandText(string commandText)
        {
            return XmlHelper.DeserializeFromString<XmlGenericCommand>(commandText);
        }

        public static string SerializeCommandToCommandTexxt(XmlGenericCommand command)
        {
            return XmlHelper.Serialize(command);
        }
    }
}
