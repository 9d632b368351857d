/*
 * Stores a content type as its fully qualified name inside a serializable descriptor, and resolves
 * that name back to a Type on demand, caching the result.
 */
using System;
using galvotor.Library.Assemblies;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Import {
    public class ImportType : ActionDataHolder<TypeDescriptorClass> {
        private Type _type;
        /// <summary>
        /// Only the name string is stored in the data, not the Type object itself.
        /// </summary>
        public void SetContentType(Type type) {
            Data = new TypeDescriptorClass { TypeId = AssemblyFunctions.GetFullyQualifiedName(type) };
        }

        public Type GetContentType() {
            // Resolution runs only while nothing is cached and the holder has a value; the
            // resolved Type is then reused on later calls.
            if (this._type == null && Value != null) {
                this._type = AssemblyFunctions.GetTypeFromFullyQualifiedName(Data.TypeId);
            }
            return this._type;
        }

        public ImportType() {
        }
    }

    /// <summary>
    /// Plain carrier for the type name, so that it can be persisted as the holder's data.
    /// </summary>
    public class TypeDescriptorClass {
        private string _typeId;

        public string TypeId {
            get {
                return this._typeId;
            }
            set {
                this._typeId = value;
            }
        }

        public TypeDescriptorClass() {
        }
    }
}
