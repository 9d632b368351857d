// Stand-in for Microsoft.Data.Edm (OData V3), written from its callers in this project (not the original library).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Data.Edm.Library;
using Microsoft.Data.Edm.Validation;

namespace Microsoft.Data.Edm.Csdl
{
    /// <summary>Reads the model of an EDMX metadata document ($metadata of a V3 service).</summary>
    public static class EdmxReader
    {
        public static bool TryParse(XmlReader reader, out IEdmModel model, out IEnumerable<EdmError> errors)
        {
            model = null;
            try
            {
                var document = XDocument.Load(reader);
                // Only the local name of the root is checked, so an Edmx root in any XML namespace
                // is accepted, and no model validation follows, unlike the library.
                if (document.Root == null || document.Root.Name.LocalName != "Edmx")
                {
                    errors = new[] { new EdmError("The document is not EDMX.") };
                    return false;
                }
                model = Read(document);
                errors = Enumerable.Empty<EdmError>();
                return true;
            }
            catch (Exception ex) when (ex is XmlException || ex is InvalidOperationException)
            {
                errors = new[] { new EdmError(ex.Message) };
                return false;
            }
        }

        private static EdmModel Read(XDocument document)
        {
            var model = new EdmModel();
            var schemas = document.Descendants().Where(e => e.Name.LocalName == "Schema").ToList();
            var kinds = new Dictionary<string, EdmTypeReference.TypeKind>();
            foreach (var schema in schemas)
            {
                var names = new[] { (string)schema.Attribute("Namespace"), (string)schema.Attribute("Alias") }.Where(n => n != null).ToList();
                foreach (var element in schema.Elements())
                {
                    var kind = element.Name.LocalName == "ComplexType" ? EdmTypeReference.TypeKind.Complex
                             : element.Name.LocalName == "EnumType" ? EdmTypeReference.TypeKind.Enum
                             : EdmTypeReference.TypeKind.Other;
                    foreach (var ns in names)
                        kinds[ns + "." + (string)element.Attribute("Name")] = kind;
                }
            }
            foreach (var schema in schemas)
            {
                var ns = (string)schema.Attribute("Namespace");
                foreach (var element in schema.Elements())
                {
                    // Only entity, complex and container elements enter the model; enum types,
                    // associations and functions are seen only in the first pass, while the
                    // library adds them as schema elements too.
                    switch (element.Name.LocalName)
                    {
                        case "EntityType":
                        case "ComplexType":
                            // A BaseType attribute is not read, so Properties() of a derived type
                            // lists only its own declared properties, whereas the library also
                            // gives the inherited ones.
                            var type = new EdmStructuredType(ns, (string)element.Attribute("Name"));
                            foreach (var property in element.Elements().Where(p => p.Name.LocalName == "Property" || p.Name.LocalName == "NavigationProperty"))
                            {
                                // A V3 NavigationProperty has no Type attribute, so it gets an
                                // empty type name, kind Other and nullable true; a Collection(...)
                                // type stays as that raw text with kind Other, where the library
                                // resolves both.
                                var typeName = (string)property.Attribute("Type") ?? "";
                                var kind = EdmTypeReference.TypeKind.Other;
                                kinds.TryGetValue(typeName, out kind);
                                type.Add(new EdmProperty((string)property.Attribute("Name"),
                                    property.Name.LocalName == "Property" ? EdmPropertyKind.Structural : EdmPropertyKind.Navigation,
                                    new EdmTypeReference(typeName, !"false".Equals((string)property.Attribute("Nullable"), StringComparison.OrdinalIgnoreCase), kind)));
                            }
                            model.Add(type);
                            break;
                        case "EntityContainer":
                            var container = new EdmEntityContainer(ns, (string)element.Attribute("Name"));
                            foreach (var item in element.Elements())
                                container.Add(new EdmEntityContainerElement((string)item.Attribute("Name"),
                                    item.Name.LocalName == "EntitySet" ? EdmContainerElementKind.EntitySet
                                    : item.Name.LocalName == "FunctionImport" ? EdmContainerElementKind.FunctionImport
                                    : EdmContainerElementKind.None));
                            model.Add(container);
                            break;
                    }
                }
            }
            return model;
        }
    }
}

namespace Microsoft.Data.Edm.Library
{
    public class EdmModel : IEdmModel
    {
        private readonly List<IEdmSchemaElement> _elements = new List<IEdmSchemaElement>();

        public IEnumerable<IEdmSchemaElement> SchemaElements => _elements;

        public void Add(IEdmSchemaElement element) => _elements.Add(element);

        public IEdmEntityContainer FindDeclaredEntityContainer(string name)
            => _elements.OfType<IEdmEntityContainer>().FirstOrDefault(c => c.Name == name || c.Namespace + "." + c.Name == name);
    }

    public class EdmStructuredType : IEdmStructuredType, IEdmSchemaElement
    {
        private readonly List<IEdmProperty> _properties = new List<IEdmProperty>();

        public EdmStructuredType(string ns, string name)
        {
            Namespace = ns;
            Name = name;
        }

        public string Name { get; }
        public string Namespace { get; }
        public EdmSchemaElementKind SchemaElementKind => EdmSchemaElementKind.TypeDefinition;
        public IEnumerable<IEdmProperty> Properties() => _properties;
        public void Add(IEdmProperty property) => _properties.Add(property);
    }

    public class EdmProperty : IEdmProperty
    {
        public EdmProperty(string name, EdmPropertyKind kind, IEdmTypeReference type)
        {
            Name = name;
            PropertyKind = kind;
            Type = type;
        }

        public string Name { get; }
        public EdmPropertyKind PropertyKind { get; }
        public IEdmTypeReference Type { get; }
    }

    public class EdmTypeReference : IEdmTypeReference
    {
        public enum TypeKind
        {
            Other,
            Complex,
            Enum
        }

        public EdmTypeReference(string fullName, bool isNullable, TypeKind kind)
        {
            FullName = fullName;
            IsNullable = isNullable;
            Kind = kind;
        }

        public string FullName { get; }
        public bool IsNullable { get; }
        public TypeKind Kind { get; }

        public override string ToString() => FullName;
    }

    public class EdmEntityContainer : IEdmEntityContainer
    {
        private readonly List<IEdmEntityContainerElement> _elements = new List<IEdmEntityContainerElement>();

        public EdmEntityContainer(string ns, string name)
        {
            Namespace = ns;
            Name = name;
        }

        public string Name { get; }
        public string Namespace { get; }
        public EdmSchemaElementKind SchemaElementKind => EdmSchemaElementKind.EntityContainer;
        public IEnumerable<IEdmEntityContainerElement> Elements => _elements;
        public void Add(IEdmEntityContainerElement element) => _elements.Add(element);
    }

    public class EdmEntityContainerElement : IEdmEntityContainerElement
    {
        public EdmEntityContainerElement(string name, EdmContainerElementKind kind)
        {
            Name = name;
            ContainerElementKind = kind;
        }

        public string Name { get; }
        public EdmContainerElementKind ContainerElementKind { get; }
    }
}

namespace Microsoft.Data.OData
{
    /// <summary>The payload formats of OData V3.</summary>
    public sealed class ODataFormat
    {
        private readonly string _name;

        private ODataFormat(string name)
        {
            _name = name;
        }

        /// <summary>
        /// Only these three formats are defined; the library also has Batch, Metadata and RawValue.
        /// </summary>
        public static ODataFormat Atom { get; } = new ODataFormat("Atom");
        public static ODataFormat VerboseJson { get; } = new ODataFormat("VerboseJson");
        public static ODataFormat Json { get; } = new ODataFormat("Json");

        public override string ToString() => _name;
    }
}

namespace System.Spatial
{
    /// <summary>A geography or geometry value.</summary>
    public interface ISpatial
    {
    }
}
