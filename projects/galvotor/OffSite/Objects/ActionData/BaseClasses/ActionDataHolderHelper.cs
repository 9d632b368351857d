/*
 * Recreates a concrete action-data holder from a stored record by resolving the type named in its
 * TypeId and initializing an instance from the record. When that type is an
 * ActionDataFileListContent and the data it loads is also one, the result is instead an
 * ActionDataFileList<T>. Its T comes from the content's ContentType string, and it is built
 * through a generic method found by reflection and cached.
 */
using System.Reflection;
using System.Linq;
using System;
using galvotor.Library.Assemblies;

namespace galvotor.OffSite.Objects.ActionData.BaseClasses
{
  public static class ActionDataHolderHelper
  {
    #region Static Fields

    static MethodInfo _createActionDataFileListOfTypeMethod;
    static Type _actionDataHolderBaseType = typeof(ActionDataHolderBase);
    static Type _actionDataFileListContentType = typeof(ActionDataFileListContent);

    #endregion Static Fields

    #region Public Properties

    /// <summary>
    /// On first read, finds the public static CreateActionDataFileListOfType that has exactly one
    /// type parameter; the setter lets the cached method be replaced.
    /// </summary>
    public static MethodInfo CreateActionDataFileListOfTypeMethod
    {
      get
      {
        if (_createActionDataFileListOfTypeMethod == null)
        {
          _createActionDataFileListOfTypeMethod = typeof(ActionDataHolderHelper).GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public)
                                                          .Where(m => m.Name == "CreateActionDataFileListOfType" && m.GetGenericArguments().Length == 1)
                                                          .FirstOrDefault();
        }

        return _createActionDataFileListOfTypeMethod;
      }
      set { _createActionDataFileListOfTypeMethod = value; }
    }
    #endregion Public Properties

    #region Public Methods

    #region OffSiteAction

    public static IActionDataHolder CreateInstanceOfActionDataHolder(OffSite.OffSiteActionData offSiteActionData)
    {
      var type = AssemblyFunctions.GetTypeFromFullyQualifiedName(offSiteActionData.TypeId);
      if (_actionDataFileListContentType.IsAssignableFrom(type))
      {
        var actionData = (IActionDataHolder) Activator.CreateInstance(type);
          actionData.Initialize(offSiteActionData);
          if ( _actionDataHolderBaseType.IsAssignableFrom(actionData.GetType()))
          {
              // With null data, the ?. yields null and IsAssignableFrom(null) is false, so the
              // first instance is returned unchanged.
              if (_actionDataFileListContentType.IsAssignableFrom(((ActionDataHolderBase)actionData).GetDataObject()?.GetType()))
              {
                  var dataType = Type.GetType(((ActionDataFileListContent)((ActionDataHolderBase) actionData).GetDataObject()).ContentType);
                  // The file list is initialized from the same original record, and the first
                  // instance is discarded. The resolved element type must satisfy the constraint
                  // on T, or MakeGenericMethod throws.
                  actionData = (IActionDataHolder) CreateActionDataFileListOfTypeMethod.MakeGenericMethod(dataType).Invoke(null, new object[] {offSiteActionData});
              }
          }

        return actionData;
        
      }
      else
      {
        var actionData = (IActionDataHolder) Activator.CreateInstance(type);
        actionData.Initialize(offSiteActionData);
        return actionData;        
      }
    }

    public static ActionDataFileList<T> CreateActionDataFileListOfType<T>(OffSite.OffSiteActionData offSiteActionData) where T: ActionDataHolder<ActionDataFileClass>
    {
      var fileList = new ActionDataFileList<T>();
      fileList.Initialize(offSiteActionData);
      return fileList;
    }

        #endregion OffSiteAction

        #endregion Public Methods
    }
}
