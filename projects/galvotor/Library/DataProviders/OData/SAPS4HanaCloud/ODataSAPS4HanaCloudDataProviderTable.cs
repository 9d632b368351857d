/*
 * Describes one table of the OData source in the provider's object model. The table name is kept
 * in a single field that Name, FullyQualifiedName and TechnicalName all read. Setting either Name
 * or FullyQualifiedName therefore changes all three. The source XML document and its scheme node
 * can be assigned only through the internal setters, and outside code can only read them.
 */
using System.Collections.Generic;
using System.Xml;
using System;
namespace galvotor.Library.DataProviders.OData.SAPS4HanaCloud
{
    public class ODataSAPS4HanaCloudDataProviderTable : IDataProviderTable
    {     
        private XmlDocument sourceFile;
        /// <summary>
        /// Internal, so only code in the same assembly can attach the source document.
        /// </summary>
        internal void SetSourceFile(XmlDocument source)
        {
            this.sourceFile = source;
        }
        public XmlDocument SourceFile
        {
            get { return this.sourceFile; }
        }

        private XmlNode xmlSchemeNode;
        internal void SetXmlSchemeNode(XmlNode source)
        {
            this.xmlSchemeNode = source;
        }
        public XmlNode XmlSchemeNode
        {
            get { return this.xmlSchemeNode; }
        }

        private string name;
        public string Name
        {
            set { this.name = value; }
            get { return this.name; }
        }

        #region IDataProviderObject
        /// <summary>
        /// Writes the same field as Name, so the two can never differ.
        /// </summary>
        public string FullyQualifiedName
        {
            set { this.name = value; }
            get { return this.name; }
        }
        #endregion

        public IEnumerable<IDataProviderColumn> Columns
        {
            get
            {
                List<IDataProviderColumn> result = new List<IDataProviderColumn>();

                if (this.IsUnavailable)
                {
                    return result;
                }
                else
                {
                    return result;
                }
            }

            set
            {
                throw new NotImplementedException();
            }
        }

        #region IDataProviderTableOrView
        /// <summary>
        /// Plain settable flags; nothing in this class assigns them.
        /// </summary>
        public bool IsUnavailable { set; get; }

        public string UnavailableReason { set; get; }

        private IDataProviderSchema parentSchema;
        public IDataProviderSchema ParentSchema
        {
            set
            {
                this.parentSchema = value;
            }
            get
            {
                return this.parentSchema;
            }
        }
        /// <summary>
        /// Read-only view of the shared name field, with no qualification added.
        /// </summary>
        public string TechnicalName
        {
            get
            {
                return this.Name;
            }
        }
        #endregion
    }
}
