/*
 * JSON attribute for properties that adds nothing to BaseJsonAttribute except taking its Order
 * from the caller's line number.
 */
namespace galvotor.Library.Attributes.Json
{
  #region Using Directives

  using Interfaces;
  using System;

  #endregion

  [AttributeUsage(AttributeTargets.Property)]
  public class JsonFieldAttribute : BaseJsonAttribute
  {
    #region Constructors

    public JsonFieldAttribute([System.Runtime.CompilerServices.CallerLineNumber] int order = 0)
    {
      _Order = order;
    }

    #endregion
  }
}
