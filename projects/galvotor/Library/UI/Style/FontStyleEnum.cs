namespace galvotor.Library.UI.Style
{
    /// <summary>
    /// Text style of a themeable control. Normal and the four headings take their font and colour
    /// from the current theme (SetFontStyleExtenstions); the other values leave the control's own
    /// font as it is. None is value 0, so an unset field reads as None.
    /// </summary>
    public enum FontStyleEnum
    {
        None,
        Regular,
        Normal,
        Large,
        Bold,
        Italic,
        Heading1,
        Heading2,
        Heading3,
        Heading4
    }
}
