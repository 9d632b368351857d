/*
 * Nullable font settings shared by report styles; a null setting counts as unset and is filled
 * from the parent style during inheritance.
 */
namespace galvotor.Library.Reporting
{
    public interface IReportStyleBase
    {
         bool? FontBold { get; set; }

        bool? FontItalic { get; set; }

         string FontName { get; set; }

        double? FontSize { get; set; }

        bool? FontStrikeout { get; set; }

        bool? FontUnderline { get; set; }

        string FontForegroundColor { get; set; }
    }

    
}
