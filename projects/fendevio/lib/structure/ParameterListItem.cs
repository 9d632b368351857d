/*
 * Holds one named parameter whose name is fixed at creation while its value stays writable.
 */
#region Using directives


#endregion

namespace fendevio.lib.structure
{
  public
  sealed
  class ParameterListItem
  {
    public readonly string Name;
    public string Value;

    internal
    ParameterListItem(
      string name
      , string value
      )
    {
      Name = name;
      Value = value;
    }
  }
}
