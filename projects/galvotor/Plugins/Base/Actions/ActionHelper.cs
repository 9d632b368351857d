/*
 * Records, for one sub-task, which file-list properties it exports and how each one is produced.
 * AddFileList reads the property selected by a lambda on T and rejects a property already
 * registered. It turns each optional method-selecting expression into an invoker bound by name and
 * parameter types to a method on T, and stores everything in one FileListWithType entry. The lists
 * are created on first read, so callers can add entries without setting them up first.
 */
using galvotor.Common.Objects.Profile;
using galvotor.Library.Export;
using galvotor.Library.Generics;
using galvotor.OffSite.Objects.ActionData.BaseClasses;
using galvotor.OffSite.Objects.ActionDataClasses.FileWriters;
using galvotor.OffSite.ServiceLayer.Interfaces;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Interfaces.Session;
using galvotor.OffSite.ServiceLayer.Session;
using System;
using System.Collections.Generic;
using System.Linq;

namespace galvotor.Plugins.Base.Actions
{
    public static class ActionHelper
    {
    }

    public class ActionSubTask : IActionSubTask
    {

        private List<Type> profObjTypes;
        private bool hasHistory;
        private List<FileListWithType> fileList;

        public ActionSubTask()
        {

        }

        /// <summary>
        /// The getter replaces a null list with a new empty one, so even after the setter is given
        /// null, a read returns an empty list rather than null.
        /// </summary>
        public List<Type> ProfileObjectTypes { get { if (profObjTypes == null) { profObjTypes = new List<Type>(); } return profObjTypes; } set { profObjTypes = value; } }
        public bool HasHistory { get => hasHistory; set => hasHistory = value; }
        public List<FileListWithType> FileList { get { if (fileList == null) { fileList = new List<FileListWithType>(); } return fileList; } set => fileList = value; }


        /// <summary>
        /// Shorter overload: uses object as Z, so the entry's TypeForEnumeration is object and
        /// every optional handler, writer and invoker is null.
        /// </summary>
        public void AddFileList<T, X>(System.Linq.Expressions.Expression<Func<T, ActionDataFileList<X>>> fileListProperty, Type type) where X : ActionDataHolder<ActionDataFileClass>
        {
            AddFileList<T, X, object>(fileListProperty, null, null, null, null, null, null);
        }

        /// <summary>
        /// Each method expression is used only to get a method name through
        /// ReflectionHelper.GetMethodName. The invoker is then looked up on T with an explicit
        /// parameter type array, so the named method on T must take exactly those parameter types
        /// in that order.
        /// </summary>
        public void AddFileList<T, X, Z>(System.Linq.Expressions.Expression<Func<T, ActionDataFileList<X>>> fileListProperty, AttributeHandler attributeHandler = null, FileBase fileWriter = null, System.Linq.Expressions.Expression<Func<Func<List<TempExportFiles>, FileListWithType, IContractService, Type, SubTaskContext, IEnumerable<Z>, string, bool, ActionDataHolder<ActionDataFileListContent>, ISessionAction, bool>>> methodForFileCreation = null, Type exportObjectType = null,
            System.Linq.Expressions.Expression< Func<Action<List<TempExportFiles>, FileListWithType, IContractService, SubTaskContext>>> postFileWriter = null,
            System.Linq.Expressions.Expression<Func<Action<List<TempExportFiles>, FileListWithType, IContractService, Type, SubTaskContext, IEnumerable<Z>, string, List<ProfileWrapper>, ActionDataHolder<ActionDataFileListContent>, ISessionAction>>> methodForUpload = null) where X : ActionDataHolder<ActionDataFileClass>
        {
          
            // Z is both the recorded enumeration type and the element type of the IEnumerable<Z>
            // parameter expected by the creation and upload methods.
            var enumerationType = typeof(Z);
            // The name returned for the expression body is the key that must be unique within
            // FileList.
            var propertyName = ReflectionHelper.GetMemberNameWithTypeAndPath(fileListProperty.Body);

            // The check runs before any invoker is built, so a second registration of the same
            // property throws and leaves FileList unchanged.
            if (FileList.Any(e => e.PropertyName == propertyName))
            {
                throw new Exception("File List " + propertyName + " already exists");
            }

            GenericInvoker fileCreationInvoker = null;

            if (methodForFileCreation != null)
            {
                var methodName = ReflectionHelper.GetMethodName(methodForFileCreation);
                // This type array must match the delegate signature in methodForFileCreation; if
                // one changes without the other, the lookup on T is made with the wrong
                // parameters.
                fileCreationInvoker = DynamicMethods.GenericMethodInvokerMethod(typeof(T), methodName, null, 
                    new Type[] {
                        typeof(List<TempExportFiles>),
                        typeof(FileListWithType),
                        typeof(IContractService),
                        typeof(Type),
                        typeof(SubTaskContext),
                        typeof(IEnumerable<Z>),
                        typeof(string),
                        typeof(bool),
                        typeof(ActionDataHolder<ActionDataFileListContent>),
                        typeof(ISessionAction)
                    });
            }

            GenericInvoker postFileWriteInvoker = null;

            if (postFileWriter != null)
            {
  
                var methodName = ReflectionHelper.GetMethodName(postFileWriter);
                // The post-write method takes only four parameters, with no Type, enumeration or
                // session arguments.
                postFileWriteInvoker = DynamicMethods.GenericMethodInvokerMethod(typeof(T), methodName, null, new Type[] {
                    typeof(List<TempExportFiles>),
                    typeof(FileListWithType),
                    typeof(IContractService),
                    typeof(SubTaskContext) });
            }

            GenericInvoker uploadInvoker = null;

            if (methodForUpload != null)
            {
                var methodName = ReflectionHelper.GetMethodName(methodForUpload);
                // The upload signature differs from the creation one: List<ProfileWrapper> takes
                // the place of bool, and the invoker is stored as NonFileMethod.
                uploadInvoker = DynamicMethods.GenericMethodInvokerMethod(typeof(T), methodName, null, new Type[] {
                    typeof(List<TempExportFiles>),
                    typeof(FileListWithType),
                    typeof(IContractService),
                    typeof(Type),
                    typeof(SubTaskContext),
                    typeof(IEnumerable<Z>),
                    typeof(string),
                    typeof(List<ProfileWrapper>),
                    typeof(ActionDataHolder<ActionDataFileListContent>),
                    typeof(ISessionAction) });
            }


            // Any expression left out is stored as a null invoker, so code reading these entries
            // must allow for null on each of the three methods.
            FileList.Add(new FileListWithType()
            {
                PropertyName = propertyName,
                TypeForEnumeration = enumerationType,
                AttributeHandler = attributeHandler,
                FileWriter = fileWriter,
                MethodForFileCreation = fileCreationInvoker,
                PostFileWriteMethod = postFileWriteInvoker,
                NonFileMethod = uploadInvoker,
                ExportObjectType = exportObjectType
            });
        }


    }
}
