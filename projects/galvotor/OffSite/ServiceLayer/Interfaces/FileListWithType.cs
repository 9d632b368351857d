using galvotor.Library.Export;
using galvotor.Library.Generics;
using galvotor.OffSite.Objects.ActionDataClasses.FileWriters;
using System;

namespace galvotor.OffSite.ServiceLayer.Interfaces
{
    /// <summary>
    /// Maps a filelist to a type and attribute, and what filelist to actually use when executing the filelist.
    /// 
    /// </summary>
    public class FileListWithType
    {
        /// <summary>
        /// Every field starts null; only ExportObjectType has fallback logic in its getter.
        /// </summary>
        private string? _propertyName;
        private Type? _typeForEnumeration;
        private AttributeHandler? _attributeHandler;
        private FileBase? _fileWriter;
        private GenericInvoker? _methodForFileCreation;
        /// <summary>
        /// Independent of MethodForFileCreation, so either, both or neither invoker may be set.
        /// </summary>
        private GenericInvoker? _nonFileMethod;
        private GenericInvoker? _postFileWriteMethod;
        /// <summary>
        /// A null here means "not chosen yet"; the getter replaces it with TypeForEnumeration on
        /// first read.
        /// </summary>
        private Type? _exportObjectType;
        /// <summary>
        /// Name of the property in the IMappingRegistrationService that contains a defined action (name of RootFields, leaf is FilePath)
        /// </summary>
        public string? PropertyName { get => _propertyName; set => _propertyName = value; }
        /// <summary>
        /// The type that has the fields. Used for finding attributes, and as the generic parameter to IEnumerableX methods in ActionDataFileCreationHandler.
        /// </summary>
        public Type? TypeForEnumeration { get => _typeForEnumeration; set => _typeForEnumeration = value; }
        /// <summary>
        /// Holder for attributehandling in ActionDataFileCreationHandler. Indicates the type of fields that will be output upon execution of a filelist.
        /// </summary>
        public AttributeHandler? AttributeHandler { get => _attributeHandler; set => _attributeHandler = value; }
        /// <summary>
        /// The generic FileWriter being used to create the currently executed file. Used with the MethodForFileCreation to create the concrete internal FilePath that will be used within the result from a filelist.
        /// </summary>
        public FileBase? FileWriter { get => _fileWriter; set => _fileWriter = value; }
        /// <summary>
        /// The method being used to create the concrete internal FilePath that will be used within the result from a filelist.
        /// </summary>
        public GenericInvoker? MethodForFileCreation { get => _methodForFileCreation; set => _methodForFileCreation = value; }
        /// <summary>
        /// Generic method for creation of non-agency filed created files (i.e. in case of manual transfer or error.csv)
        /// Can be used to create a list of filelistcontents for export from process handlers.
        /// </summary>
        public GenericInvoker? NonFileMethod { get => _nonFileMethod; set => _nonFileMethod = value; }
        /// <summary>
        /// Generic method containing typesafe PrepareErrorHandling when required
        /// </summary>
        public GenericInvoker? PostFileWriteMethod { get => _postFileWriteMethod; set => _postFileWriteMethod = value; }
        /// <summary>
        /// A type used for registering guids in the file handling of ActionData.
        /// Default value == TypeForEnumeration, which is the usual setting. However the ActionDataFileListContent may be generated from a ViewModelClass, mapping subset
        /// of data, needed to be displayed in the frontend. However, the final variant should have the full value on file.
        /// Sidenote: the provided data type is taken into account in preResolveActionDataUsingMap before writing the content to final file, which must have the excessive fields removed automatically. If not, that's a strange bug.
        /// </summary>
        public Type? ExportObjectType
        {
            get
            {
                // A null backing field triggers the fallback, so assigning null later makes the
                // next read fall back again.
                if (_exportObjectType == null)
                {
                    // The fallback is copied into the field once. Changing TypeForEnumeration
                    // after that read does not update ExportObjectType; for example, after reading
                    // string and then setting TypeForEnumeration to int, this still returns
                    // string.
                    _exportObjectType = TypeForEnumeration;
                }
                // Still returns null if TypeForEnumeration was null when this was read.
                return _exportObjectType;
            }
            // An explicit non-null value overrides the fallback for all later reads.
            set => _exportObjectType = value;
        }
    }
}
