/*
 * Holds one summary value of T. Class types other than string start as a new instance, while
 * string and value types start at their default.
 */
using System;

namespace galvotor.OffSite.Objects.ActionData.BaseClasses
{
  public class ActionDataSummary<T> : IActionDataSummary<T>
  {
    #region Instance Fields

    private T data;

    #endregion Instance Fields

    #region Constructors and Initializers

    public ActionDataSummary()
    {
      if (typeof(T) != typeof(string))
      {
        if (typeof(T).IsClass)
        {
          // T has no new() constraint, so a missing parameterless constructor only shows up here
          // as a runtime exception.
          data = Activator.CreateInstance<T>();
        }
      }
    }

    #endregion Constructors and Initializers

    #region Public Properties

    #region IDataHolder<T,TSummary> Members

    #region IHierarchical Members

    public T SummaryData
    {
      get { return data; }
      set { data = value; }
    }

    #endregion IHierarchical Members

    #endregion IDataHolder<T,TSummary> Members

    #endregion Public Properties
  }
}
