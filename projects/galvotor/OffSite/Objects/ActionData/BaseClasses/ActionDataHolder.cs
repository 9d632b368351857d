/*
 * Wraps one typed value of T as a stored action-data record: Value reads as the JSON of Data and
 * TypeId as the fully qualified name of the holder's own runtime type, so the record can later be
 * turned back into this holder class.
 */
using System;
using galvotor.Library.Assemblies;
using galvotor.Library.Converters;

namespace galvotor.OffSite.Objects.ActionData.BaseClasses
{
  public class ActionDataHolder<T> : ActionDataHolderBase, IActionDataHolder<T>
  {
    #region Static Fields
      #endregion Static Fields

      #region Instance Fields

      private T data;

    #endregion Instance Fields

    #region Constructors and Initializers

    /// <summary>
    /// Class types other than string get a fresh instance, so Data starts non-null; such a T needs
    /// a public parameterless constructor or Activator throws at runtime.
    /// </summary>
    public ActionDataHolder()
    {
      var type = typeof(T);
      if (type.IsClass && type != typeof(string))
      {
        Data = (T) Activator.CreateInstance(type);
      }
      else
      {
        data = default(T);
      }
    }

    #endregion Constructors and Initializers

    #region Public Properties

    public override string Value
    {
      // Each read serializes Data again and overwrites _Value, so text given to the setter is
      // replaced at the next read.
      get
      {
          _Value = JsonConverter.SerializeObject(Data);
        return _Value;
      }
      set { _Value = value; }
    }

    public override string TypeId
    {
      get
      {
        GetType();
          _TypeId = AssemblyFunctions.GetFullyQualifiedName(GetType());
        return _TypeId;
      }
      set { _TypeId = value; }
    }

    public override object GetDataObject() => Data;
      public override Type GetDataType() => typeof(T);
      #region IDataHolder<T,TSummary> Members

      #region IHierarchical Members

      public virtual T Data
    {
      get => data;
      set => data = value;
    }

    #endregion IHierarchical Members

    #endregion IDataHolder<T,TSummary> Members
    #endregion Public Properties

    #region Public Methods

    #region {IUpdateFromOffSite Members}

    /// <summary>
    /// The record fields are copied first. Data is rebuilt only when Value is non-empty; otherwise
    /// it keeps the constructor default.
    /// </summary>
    public override void Initialize(OffSite.OffSiteActionData offSiteActionData)
    {
      base.Initialize(offSiteActionData);
        if (!string.IsNullOrEmpty(offSiteActionData.Value))
        {
            Data = JsonConverter.DeserializeObject<T>(offSiteActionData.Value);
        }
    }

    #endregion {IUpdateFromOffSite Members}

    #endregion Public Methods
  }
}
