/*
 * Builds a schema from an OData V4 EDM model, either passed in or parsed from CSDL XML. Each
 * schema type is matched by name against the navigation sources of the model's entity container.
 * Only entity types with a matching entity set or singleton become tables, each parented to this
 * schema. Name is fixed to "ODataRoot", Views is always empty, and several members throw
 * NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using galvotor.Library.Logging;
using Microsoft.OData.Edm;
using Microsoft.OData.Edm.Csdl;
using Microsoft.OData.Edm.Validation;

namespace galvotor.Library.DataProviders.OData.V4
{
    public class ODataDataProviderSchema : IDataProviderSchema
    {
        /// <summary>
        /// On a parse failure the model is null, so the chained constructor throws when it reads
        /// SchemaElements.
        /// </summary>
        public ODataDataProviderSchema(string xml) : this(GetEdmModelFromXml(xml)) {}

        public ODataDataProviderSchema(IEdmModel model)
        {
            // This includes every schema type kind. The switch below keeps only entities.
            var typeElements = model.SchemaElements.Where(x => x.SchemaElementKind == EdmSchemaElementKind.TypeDefinition);

            // Only container elements that are navigation sources are kept; others, such as
            // function imports, are skipped.
            var items = model.EntityContainer.Elements.OfType<IEdmNavigationSource>();

            this.Name = "ODataRoot";

            var _tables = new List<ODataDataProviderTable>();

            foreach (var element in typeElements)
            {
                // The match compares against the type's short name, so a type "Person" exposed as
                // "People" gets no match. The items query is enumerated again for each type.
                var item = items.Where(x => x.Name == element.Name).FirstOrDefault();

                string navigationName = item?.Name;

                switch ((element as IEdmType).TypeKind)
                {
                    case EdmTypeKind.None:
                        break;
                    case EdmTypeKind.Primitive:
                        break;
                    case EdmTypeKind.Enum:
                        break;
                    case EdmTypeKind.TypeDefinition:
                        break;
                    case EdmTypeKind.Complex:
                        break;
                    // Entity types with no matching navigation source are dropped here. The V3
                    // schema instead keeps them under the type name.
                    case EdmTypeKind.Entity:
                        {
                            if (navigationName != null)
                            {
                                // navigationName always equals element.Name here, since the match
                                // was made on that name.
                                var t = new ODataDataProviderTable(element, navigationName);
                                t.ParentSchema = this;

                                _tables.Add(t);
                            }
                            break;
                        }
                    case EdmTypeKind.Untyped:
                        break;
                    case EdmTypeKind.Path:
                        break;
                    case EdmTypeKind.Collection:
                        break;
                    case EdmTypeKind.EntityReference:
                        break;
                }
            }

            this.Tables = _tables;
        }

        private static IEdmModel GetEdmModelFromXml(string xml)
        {
            using (var sr = new StringReader(xml))
            {
                using (var reader = XmlReader.Create(sr))
                {
                    IEdmModel model;
                    IEnumerable<EdmError> errors;

                    // The true argument tells the reader to ignore unexpected attributes and
                    // elements instead of failing. Errors are discarded, and null is returned on
                    // failure.
                    if (CsdlReader.TryParse(reader, true, out model, out errors))
                    {
                        return model;
                    }
                }
            }
            return null;
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Mirrors Name. Setting it always throws.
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

        public IEnumerable<IDataProviderView> Views
        {
            // Each get returns a new empty list, and setting it always throws.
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
            // Always throws.
            get { throw new NotImplementedException(); }
        }

    }
}
