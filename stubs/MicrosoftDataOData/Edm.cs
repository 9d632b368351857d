// Stand-in for Microsoft.Data.Edm (OData V3), written from its callers in this project (not the original library).
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Data.Edm
{
    public enum EdmSchemaElementKind
    {
        None,
        TypeDefinition,
        Function,
        ValueTerm,
        EntityContainer
    }

    public enum EdmContainerElementKind
    {
        None,
        EntitySet,
        FunctionImport
    }

    public enum EdmPropertyKind
    {
        None,
        Structural,
        Navigation
    }

    public interface IEdmElement
    {
    }

    public interface IEdmNamedElement : IEdmElement
    {
        string Name { get; }
    }

    public interface IEdmSchemaElement : IEdmNamedElement
    {
        EdmSchemaElementKind SchemaElementKind { get; }
        string Namespace { get; }
    }

    public interface IEdmModel
    {
        IEnumerable<IEdmSchemaElement> SchemaElements { get; }
        /// <summary>The entity container of that name, or null.</summary>
        IEdmEntityContainer FindDeclaredEntityContainer(string name);
    }

    public interface IEdmEntityContainer : IEdmSchemaElement
    {
        IEnumerable<IEdmEntityContainerElement> Elements { get; }
    }

    public interface IEdmEntityContainerElement : IEdmNamedElement
    {
        EdmContainerElementKind ContainerElementKind { get; }
    }

    public interface IEdmType : IEdmElement
    {
    }

    /// <summary>An entity or complex type.</summary>
    public interface IEdmStructuredType : IEdmType
    {
        /// <summary>The declared properties (a base type's first).</summary>
        IEnumerable<IEdmProperty> Properties();
    }

    public interface IEdmProperty : IEdmNamedElement
    {
        EdmPropertyKind PropertyKind { get; }
        IEdmTypeReference Type { get; }
    }

    /// <summary>A use of a type: the qualified type name (e.g. "Edm.Int32") and whether null is allowed.</summary>
    public interface IEdmTypeReference : IEdmElement
    {
        bool IsNullable { get; }
        string FullName { get; }
    }

    /// <summary>Which kind of type a type reference stands for.</summary>
    public static class EdmTypeSemantics
    {
        /// <summary>
        /// Kinds are told apart by the qualified name string alone, and IsEnum and IsComplex give
        /// false for any reference not built as this stub's EdmTypeReference, while the library
        /// reads the kind of the referenced type definition.
        /// </summary>
        private static bool Is(IEdmTypeReference type, params string[] names) => names.Contains(type.FullName);

        public static bool IsBinary(this IEdmTypeReference type) => Is(type, "Edm.Binary");
        public static bool IsBoolean(this IEdmTypeReference type) => Is(type, "Edm.Boolean");
        public static bool IsByte(this IEdmTypeReference type) => Is(type, "Edm.Byte");
        public static bool IsDateTime(this IEdmTypeReference type) => Is(type, "Edm.DateTime");
        public static bool IsDateTimeOffset(this IEdmTypeReference type) => Is(type, "Edm.DateTimeOffset");
        public static bool IsDecimal(this IEdmTypeReference type) => Is(type, "Edm.Decimal");
        public static bool IsDouble(this IEdmTypeReference type) => Is(type, "Edm.Double");
        public static bool IsFloating(this IEdmTypeReference type) => Is(type, "Edm.Single", "Edm.Double");
        public static bool IsGuid(this IEdmTypeReference type) => Is(type, "Edm.Guid");
        public static bool IsInt16(this IEdmTypeReference type) => Is(type, "Edm.Int16");
        public static bool IsInt32(this IEdmTypeReference type) => Is(type, "Edm.Int32");
        public static bool IsInt64(this IEdmTypeReference type) => Is(type, "Edm.Int64");
        public static bool IsIntegral(this IEdmTypeReference type) => Is(type, "Edm.Byte", "Edm.SByte", "Edm.Int16", "Edm.Int32", "Edm.Int64");
        public static bool IsSByte(this IEdmTypeReference type) => Is(type, "Edm.SByte");
        public static bool IsSignedIntegral(this IEdmTypeReference type) => Is(type, "Edm.SByte", "Edm.Int16", "Edm.Int32", "Edm.Int64");
        public static bool IsSingle(this IEdmTypeReference type) => Is(type, "Edm.Single");
        public static bool IsString(this IEdmTypeReference type) => Is(type, "Edm.String");
        public static bool IsStream(this IEdmTypeReference type) => Is(type, "Edm.Stream");
        public static bool IsTime(this IEdmTypeReference type) => Is(type, "Edm.Time");
        public static bool IsSpatial(this IEdmTypeReference type) => type.FullName != null && (type.FullName.StartsWith("Edm.Geography") || type.FullName.StartsWith("Edm.Geometry"));
        public static bool IsEnum(this IEdmTypeReference type) => type is Library.EdmTypeReference reference && reference.Kind == Library.EdmTypeReference.TypeKind.Enum;
        public static bool IsComplex(this IEdmTypeReference type) => type is Library.EdmTypeReference reference && reference.Kind == Library.EdmTypeReference.TypeKind.Complex;
    }
}

namespace Microsoft.Data.Edm.Validation
{
    /// <summary>An error found while reading a model.</summary>
    public class EdmError
    {
        /// <summary>
        /// Only the message is kept; the library's EdmError also carries an error code and a
        /// location.
        /// </summary>
        public EdmError(string errorMessage)
        {
            ErrorMessage = errorMessage;
        }

        public string ErrorMessage { get; }

        public override string ToString() => ErrorMessage;
    }
}
