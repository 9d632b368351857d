/*
 * Holds a named sample with a description, an XmlFileDefinition, a SOAP action and a command text.
 * XmlFileDefinition starts as a new instance and CommandText as an empty string, so those two are
 * not null on a fresh Sample, while Name, Description and SoapAction start null.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using galvotor.Library.DataProviders.Xml.Generic;
using galvotor.Library.DataReaders.Xml.Generic;

namespace galvotor.Library.DataProviders.Xml.Generic.Objects
{
    public class Sample
    {
        private string name;
        private string description;
        /// <summary>
        /// Created up front so callers can set its members without first assigning a definition.
        /// </summary>
        private XmlFileDefinition xmlFileDefinition = new XmlFileDefinition();
        private string soapAction;
        private string commandText = String.Empty;
        

        public Sample()
        { }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        public XmlFileDefinition XmlFileDefinition
        {
            get { return xmlFileDefinition; }
            set { xmlFileDefinition = value; }
        }

        public string SoapAction
        {
            get { return soapAction; }
            set { soapAction = value; }
        }

        public string CommandText
        {
            get { return commandText; }
            set { commandText = value; }
        }
    }

}
