/*
 * Holds the settings for handling one file type as a mutable bag of values: the object for
 * invokes, the file, content and export Types, a record-as-file flag, an AttributeHandler and
 * seven GenericInvoker hooks. Nine shorter constructor overloads each pass their leading arguments
 * straight to the thirteen-argument constructor and fill the rest with null or false. Nothing here
 * calls the invokers or reads the Types, and every property only returns or replaces its backing
 * field.
 */
using galvotor.Library.Export;
using galvotor.Library.Generics;
using System;

namespace galvotor.Plugins.Base.Actions
{
    /// <summary>
    /// The class has no behaviour of its own, and every field has a public setter. A caller holding
    /// a shared instance can change any setting after construction, and no value is checked for
    /// null.
    /// </summary>
    public class FileTypeHandling
    {
        private AttributeHandler attributeHandler;
        private Type fileType;
        private Type fileContentType;
        private Type exportType;
        /// <summary>
        /// Stays false unless one of the overloads that take handleRecordAsFile is used, or the
        /// property is set later.
        /// </summary>
        private bool handleRecordAsFile;
        /// <summary>
        /// Each of the seven GenericInvoker fields is null when a shorter overload leaves it out,
        /// so code that reads them must allow for a missing hook.
        /// </summary>
        private GenericInvoker fileNameProvider;
        private object targetInstanceForInvokes;
        private GenericInvoker webServiceInvoker;
        private GenericInvoker itemIteratorPostWriteInvoker;
        private GenericInvoker itemIteratorWriteInvoker;
        private GenericInvoker afterAllElementsPerFileInvoker;
        private GenericInvoker preFlushFileInvoker;
        private GenericInvoker extraAllItemsInvoker;

        /// <summary>
        /// This is the shortest form. For example, new FileTypeHandling(t, typeof(A), typeof(B), h)
        /// gives ExportType null, HandleRecordAsFile false and all seven invokers null.
        /// </summary>
        public FileTypeHandling(object targetInstanceForInvokes, Type fileType, Type fileContentType, AttributeHandler attributeHandler) : this(targetInstanceForInvokes, fileType, fileContentType, attributeHandler, null, false, null, null, null, null, null, null, null) { }

        /// <summary>
        /// Adds exportType, while the flag stays false and every invoker stays null.
        /// </summary>
        public FileTypeHandling(object targetInstanceForInvokes, Type fileType, Type fileContentType, AttributeHandler attributeHandler, Type exportType) : this(targetInstanceForInvokes, fileType, fileContentType, attributeHandler, exportType, false, null, null, null, null, null, null, null) { }

        /// <summary>
        /// Adds handleRecordAsFile. Each later overload adds the next invoker in a fixed order:
        /// fileNameProvider, webServiceInvoker, itemIteratorPostWriteInvoker,
        /// itemIteratorWriteInvoker, afterAllElementsPerFileInvoker, preFlushFileInvoker,
        /// extraAllItemsInvoker. A caller who wants only a later hook must pass null for the
        /// earlier ones.
        /// </summary>
        public FileTypeHandling(object targetInstanceForInvokes, Type fileType, Type fileContentType, AttributeHandler attributeHandler, Type exportType, bool handleRecordAsFile) : this(targetInstanceForInvokes, fileType, fileContentType, attributeHandler, exportType, handleRecordAsFile, null, null, null, null, null, null, null) { }

        public FileTypeHandling(object targetInstanceForInvokes, Type fileType, Type fileContentType, AttributeHandler attributeHandler, Type exportType, bool handleRecordAsFile, GenericInvoker fileNameProvider) : this(targetInstanceForInvokes, fileType, fileContentType, attributeHandler, exportType, handleRecordAsFile, fileNameProvider, null, null, null, null, null, null) { }

        public FileTypeHandling(object targetInstanceForInvokes, Type fileType, Type fileContentType, AttributeHandler attributeHandler, Type exportType, bool handleRecordAsFile, GenericInvoker fileNameProvider, GenericInvoker webServiceInvoker) : this(targetInstanceForInvokes, fileType, fileContentType, attributeHandler, exportType, handleRecordAsFile, fileNameProvider, webServiceInvoker, null, null, null, null, null) { }

        public FileTypeHandling(object targetInstanceForInvokes, Type fileType, Type fileContentType, AttributeHandler attributeHandler, Type exportType, bool handleRecordAsFile, GenericInvoker fileNameProvider, GenericInvoker webServiceInvoker, GenericInvoker itemIteratorPostWriteInvoker) : this(targetInstanceForInvokes, fileType, fileContentType, attributeHandler, exportType, handleRecordAsFile, fileNameProvider, webServiceInvoker, itemIteratorPostWriteInvoker, null, null, null, null) { }

        public FileTypeHandling(object targetInstanceForInvokes, Type fileType, Type fileContentType, AttributeHandler attributeHandler, Type exportType, bool handleRecordAsFile, GenericInvoker fileNameProvider, GenericInvoker webServiceInvoker, GenericInvoker itemIteratorPostWriteInvoker, GenericInvoker itemIteratorWriteInvoker) : this(targetInstanceForInvokes, fileType, fileContentType, attributeHandler, exportType, handleRecordAsFile, fileNameProvider, webServiceInvoker, itemIteratorPostWriteInvoker, itemIteratorWriteInvoker, null, null, null) { }

        /// <summary>
        /// In the eleven-argument form, preFlushFileInvoker and extraAllItemsInvoker stay null.
        /// </summary>
        public FileTypeHandling(object targetInstanceForInvokes, Type fileType, Type fileContentType, AttributeHandler attributeHandler, Type exportType, bool handleRecordAsFile, GenericInvoker fileNameProvider, GenericInvoker webServiceInvoker, GenericInvoker itemIteratorPostWriteInvoker, GenericInvoker itemIteratorWriteInvoker, GenericInvoker afterAllElementsPerFileInvoker) : this(targetInstanceForInvokes, fileType, fileContentType, attributeHandler, exportType, handleRecordAsFile, fileNameProvider, webServiceInvoker, itemIteratorPostWriteInvoker, itemIteratorWriteInvoker, afterAllElementsPerFileInvoker, null, null) { }

        /// <summary>
        /// In the twelve-argument form, only extraAllItemsInvoker stays null.
        /// </summary>
        public FileTypeHandling(object targetInstanceForInvokes, Type fileType, Type fileContentType, AttributeHandler attributeHandler, Type exportType, bool handleRecordAsFile, GenericInvoker fileNameProvider, GenericInvoker webServiceInvoker, GenericInvoker itemIteratorPostWriteInvoker, GenericInvoker itemIteratorWriteInvoker, GenericInvoker afterAllElementsPerFileInvoker, GenericInvoker preFlushFileInvoker) : this(targetInstanceForInvokes, fileType, fileContentType, attributeHandler, exportType, handleRecordAsFile, fileNameProvider, webServiceInvoker, itemIteratorPostWriteInvoker, itemIteratorWriteInvoker, afterAllElementsPerFileInvoker, preFlushFileInvoker, null) { }


        /// <summary>
        /// Every other overload ends here. Each argument is stored as given, with no null check or
        /// validation.
        /// </summary>
        public FileTypeHandling(object targetInstanceForInvokes, Type fileType, Type fileContentType, AttributeHandler attributeHandler, Type exportType, bool handleRecordAsFile, GenericInvoker fileNameProvider, GenericInvoker webServiceInvoker, GenericInvoker itemIteratorPostWriteInvoker, GenericInvoker itemIteratorWriteInvoker, GenericInvoker afterAllElementsPerFileInvoker, GenericInvoker preFlushFileInvoker, GenericInvoker extraAllItemsInvoker)
        {
            this.targetInstanceForInvokes = targetInstanceForInvokes;
            this.fileType = fileType;
            this.fileContentType = fileContentType;
            this.attributeHandler = attributeHandler;
            this.handleRecordAsFile = handleRecordAsFile;
            this.fileNameProvider = fileNameProvider;
            this.webServiceInvoker = webServiceInvoker;
            this.exportType = exportType;
            this.itemIteratorPostWriteInvoker = itemIteratorPostWriteInvoker;
            this.itemIteratorWriteInvoker = itemIteratorWriteInvoker;
            this.afterAllElementsPerFileInvoker = afterAllElementsPerFileInvoker;
            // The fields are assigned in a different order from the parameters, but each field
            // gets the argument of the same name, and the assignments have no side effects, so the
            // order does not matter.
            this.extraAllItemsInvoker = extraAllItemsInvoker;
            this.preFlushFileInvoker = preFlushFileInvoker;
        }

        public AttributeHandler AttributeHandler
        {
            get
            {
                return attributeHandler;
            }
            set
            {
                this.attributeHandler = value;
            }
        }

        public Type FileType
        {
            get
            {
                return fileType;
            }
            set
            {
                this.fileType = value;
            }
        }

        public Type FileContentType
        {
            get
            {
                return fileContentType;
            }
            set
            {
                this.fileContentType = value;
            }
        }

        /// <summary>
        /// ExportType is null when the instance is built through the four-argument overload.
        /// </summary>
        public Type ExportType
        {
            get
            {
                return exportType;
            }
            set
            {
                this.exportType = value;
            }
        }

        /// <summary>
        /// HandleRecordAsFile mirrors the handleRecordAsFile argument, and it is false when built
        /// through the four- or five-argument overloads.
        /// </summary>
        public bool HandleRecordAsFile
        {
            get
            {
                return handleRecordAsFile;
            }
            set
            {
                this.handleRecordAsFile = value;
            }
        }

        /// <summary>
        /// Null unless given to an overload with seven or more arguments or assigned later.
        /// </summary>
        public GenericInvoker FileNameProvider
        {
            get
            {
                return fileNameProvider;
            }
            set
            {
                this.fileNameProvider = value;
            }
        }

        /// <summary>
        /// Can be replaced after construction, and the stored invokers are left unchanged when it
        /// is.
        /// </summary>
        public object TargetInstanceForInvokes
        {
            get
            {
                return targetInstanceForInvokes;
            }
            set
            {
                this.targetInstanceForInvokes = value;
            }
        }

        /// <summary>
        /// Null unless given to an overload with eight or more arguments or set later.
        /// </summary>
        public GenericInvoker WebServiceInvoker
        {
            get
            {
                return webServiceInvoker;
            }
            set
            {
                this.webServiceInvoker = value;
            }
        }

        /// <summary>
        /// Null unless given to an overload with nine or more arguments or set later.
        /// </summary>
        public GenericInvoker ItemIteratorPostWriteInvoker
        {
            get
            {
                return itemIteratorPostWriteInvoker;
            }
            set
            {
                this.itemIteratorPostWriteInvoker = value;
            }
        }

        /// <summary>
        /// Needs an overload with ten or more arguments, or this setter, to be non-null.
        /// </summary>
        public GenericInvoker ItemIteratorWriteInvoker
        {
            get
            {
                return itemIteratorWriteInvoker;
            }
            set
            {
                this.itemIteratorWriteInvoker = value;
            }
        }

        /// <summary>
        /// Needs an overload with eleven or more arguments, or this setter, to be non-null.
        /// </summary>
        public GenericInvoker AfterAllElementsPerFileInvoker
        {
            get
            {
                return afterAllElementsPerFileInvoker;
            }
            set
            {
                this.afterAllElementsPerFileInvoker = value;
            }
        }

        /// <summary>
        /// Needs the twelve- or thirteen-argument overload, or this setter, to be non-null.
        /// </summary>
        public GenericInvoker PreFlushFileInvoker
        {
            get
            {
                return preFlushFileInvoker;
            }
            set
            {
                this.preFlushFileInvoker = value;
            }
        }

        /// <summary>
        /// Only the full thirteen-argument constructor or this setter can give it a value, because
        /// every shorter overload passes null.
        /// </summary>
        public GenericInvoker ExtraAllItemsInvoker
        {
            get
            {
                return extraAllItemsInvoker;
            }
            set
            {
                this.extraAllItemsInvoker = value;
            }
        }
    }
}
