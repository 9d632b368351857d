/*
 * Carries document metadata between layers and keeps two linked forms of the reference type: a
 * Type and its fully qualified name string. Whichever form is known, the other is filled in
 * lazily: the descriptor from the type, or the type by resolving the descriptor.
 */
using System;
using galvotor.Library.Assemblies;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.Objects.OffSite.Enums;

namespace galvotor.OffSite.Objects.DataTransfer
{
    public class dtoOffSiteDocumentMetaData
    {
        private string _ReferenceTypeDescriptor;

        private Type _ReferenceType;

        public string Id { get; set; }

        public OffSiteDocumentTypeEnum? DocumentType { get; set; }

        public string DocumentId { get; set; }

        public string FileName { get; set; }

        public string ExternalFilePath { get; set; }

        public string ReferenceTypeDescriptor
        {
            get
            {
                // The descriptor is derived only when it is null or empty and a type is known;
                // otherwise the stored string is returned, and that may be null.
                if (string.IsNullOrEmpty(_ReferenceTypeDescriptor))
                {
                    if (_ReferenceType != null)
                    {
                        _ReferenceTypeDescriptor = _ReferenceType.GetFullyQualifiedName();
                    }
                }

                return _ReferenceTypeDescriptor;
            }
            set
            {
                _ReferenceTypeDescriptor = value;

                // The string is resolved to a Type only while no type is held yet. Once
                // _ReferenceType is set, assigning a different descriptor leaves the type
                // unchanged.
                if (_ReferenceType == null)
                {
                    if (!string.IsNullOrEmpty(_ReferenceTypeDescriptor))
                    {
                        _ReferenceType = AssemblyFunctions.GetTypeFromFullyQualifiedName(_ReferenceTypeDescriptor);
                    }
                }
            }
        }

        public string ReferenceId { get; set; }

        public bool RequestDocument { get; set; }

        public string ContextId { get; set; }

        public OffSiteDocument OffSiteDocumentRecord { get; set; }

        public Type ReferenceType
        {
            get
            {
                // Resolution runs on first read after only a descriptor was assigned, and the
                // result is cached in _ReferenceType.
                if (_ReferenceType == null)
                {
                    if (!string.IsNullOrEmpty(_ReferenceTypeDescriptor))
                    {
                        _ReferenceType =
                            AssemblyFunctions.GetTypeFromFullyQualifiedName(_ReferenceTypeDescriptor);
                    }
                }

                return _ReferenceType;
            }
            set
            {
                _ReferenceType = value;

                // Assigning null clears the type but leaves the descriptor as it was. A non-null
                // type rewrites the descriptor through its setter, which skips resolving because
                // _ReferenceType is already set.
                if (_ReferenceType != null)
                {
                    ReferenceTypeDescriptor = _ReferenceType.GetFullyQualifiedName();
                }
            }
        }
    }
}
