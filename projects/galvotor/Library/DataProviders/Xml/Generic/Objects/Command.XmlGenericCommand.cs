/*
 * Serializable command that pairs an XmlFileDefinition with a download definition kept as text, a
 * type name for that definition, and an optional row limit. The XmlElement attributes fix the
 * element names XmlSerializer uses for each property.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using galvotor.Library.DataProviders.Xml.Generic;
using galvotor.Library.DataReaders.Xml.Generic;


namespace galvotor.Library.DataProviders.Xml.Generic.Objects
{
    [Serializable()]
    public class XmlGenericCommand
    {
        public XmlGenericCommand()
        {
        }
        
        [XmlElement("XmlFileDefinition")]
        public XmlFileDefinition XmlFileDefinition { get; set; }

        [XmlElement("DownloadDefinitionType")]
        public string DownloadDefinitionType { get; set; }

        [XmlElement("DownloadDefinition")]
        public string DownloadDefinition { get; set; }
        
        /// <summary>
        /// Nullable, so a command can leave the row limit unset instead of carrying 0.
        /// </summary>
        [XmlElement("MaxRows")]
        public int? MaxRows { get; set; }


    }
}
