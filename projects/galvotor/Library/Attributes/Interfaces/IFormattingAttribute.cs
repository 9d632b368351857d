/*
 * Contract for formatters: Execute turns a field's value into output text.
 */
namespace galvotor.Library.Attributes.Interfaces
{
  #region Using Directives


  #endregion

  public interface IFormattingAttribute : IAttribute
  {
    #region Methods

    string Execute(object value,
      string fieldName);

    #endregion
  }
}
