/*
 * Declares a parameterless delegate type with no return value.
 */
namespace galvotor.Library.UI.Style.DevExpressControls.ThemeableControls
{
    public delegate void Navigate();
}
