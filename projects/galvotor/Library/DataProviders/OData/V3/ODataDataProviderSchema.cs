/*
 * Builds a schema from an OData V3 EDM model, either passed in or parsed from EDMX XML. For each
 * type-definition element, it looks through the entity containers for an entity set with the same
 * name and creates a table parented to this schema. A table is created even when no set matches;
 * the table then falls back to the type name. Name is fixed to "ODataRoot", Views is always empty,
 * and several members throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using galvotor.Library.Logging;
using Microsoft.Data.Edm;
using Microsoft.Data.Edm.Csdl;
using Microsoft.Data.Edm.Library;
using Microsoft.Data.Edm.Validation;

namespace galvotor.Library.DataProviders.OData.V3
{
    public class ODataDataProviderSchema : IDataProviderSchema
    {
        /// <summary>
        /// The XML must be valid EDMX. On a parse failure a null model is passed on, and reading
        /// model.SchemaElements then throws.
        /// </summary>
        public ODataDataProviderSchema(string xml) : this(GetEdmModelFromXml(xml)) {}

        public ODataDataProviderSchema(IEdmModel model)
        {
            var typeElements = model.SchemaElements.Where(x => x.SchemaElementKind == EdmSchemaElementKind.TypeDefinition);
            // Both queries are lazy, so the container query is enumerated again for every type.
            var containerElements = model.SchemaElements.Where(x => x.SchemaElementKind == EdmSchemaElementKind.EntityContainer);

            this.Name = "ODataRoot";

            var _tables = new List<ODataDataProviderTable>();

            foreach (var element in typeElements)
            {
                var navigationName = GetNavigationName(model, containerElements, element.Name);

                var t = new ODataDataProviderTable(element, navigationName);
                t.ParentSchema = this;

                _tables.Add(t);
            }

            this.Tables = _tables;
        }

        /// <summary>
        /// Parse errors are discarded. A failed parse returns null instead of reporting why.
        /// </summary>
        private static IEdmModel GetEdmModelFromXml(string xml)
        {
            using (var sr = new StringReader(xml))
            {
                using (var reader = XmlReader.Create(sr))
                {
                    IEdmModel model;
                    IEnumerable<EdmError> errors;

                    if (EdmxReader.TryParse(reader, out model, out errors))
                    {
                        return model;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Searches the containers in order and returns the first entity set named exactly
        /// typeName, else an empty string. A type "Order" whose set is "Orders" therefore gets no
        /// match.
        /// </summary>
        private string GetNavigationName(IEdmModel model, IEnumerable<IEdmSchemaElement> collection, string typeName)
        {
            foreach (var item in collection)
            {

                IEdmEntityContainerElement element = model.FindDeclaredEntityContainer(item.Name).Elements.Where(y => y.ContainerElementKind == EdmContainerElementKind.EntitySet && y.Name == typeName).FirstOrDefault();

                if (element != null)
                {
                    return element.Name;
                }
            }

            return string.Empty;
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Mirrors Name. The setter always throws.
        /// </summary>
        public string FullyQualifiedName
        {
            get
            {
                return Name;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        IEnumerable<IDataProviderTable> _tables;
        public IEnumerable<IDataProviderTable> Tables
        {
            get { return _tables; }
            set { _tables = value; }
        }

        /// <summary>
        /// Each get returns a new empty list, and the setter throws.
        /// </summary>
        public IEnumerable<IDataProviderView> Views
        {
            get { return new List<IDataProviderView>(); }
            set { throw new NotImplementedException(); }
        }

        private IDataProviderDatabase _database;
        public IDataProviderDatabase Database
        {
            get { return _database; }
            set { _database = value; }
        }

        public string TechnicalName
        {
            // Always throws, unlike the table's TechnicalName.
            get { throw new NotImplementedException(); }
        }

    }
}
