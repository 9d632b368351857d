/*
 * Describes a read-only visual theme as images, colors and fonts, grouped for the page header,
 * footer and content, four heading levels, grid views, navigation buttons and status messages.
 * IThemeable is the companion contract for objects that hold such a theme and let it be replaced.
 */
using System.Drawing;

namespace galvotor.Library.UI.Style.Theme
{
    public interface ITheme
    {
        //----------//
        // -------- //
        // IMAGES   //
        // -------- //
        //----------//
        Image HeaderLogo { get; }

        //----------//
        // -------- //
        // COLORS   //
        // -------- //
        //----------//

        // default web page
        Color HeaderBackColor { get; }
        Color FooterBackColor { get; }
        Color FooterLinkTextColor { get; }
        Color ContentBackColor { get; }
        Color ContentLinkTextColor { get; }
        Color ForeColor { get; }
        Color CellColorHighlight { get; }
        Color HeaderButtonHighlight { get; }

        // headings in content
        Color ColorHeading1 { get; }
        Color ColorHeading2 { get; }
        Color ColorHeading3 { get; }
        Color ColorHeading4 { get; }

        //----------//
        // -------- //
        // FONTS    //
        // -------- //
        //----------//
        Font Normal { get; }
        /// <summary>
        /// Heading1 to Heading4 match the four ColorHeading levels above by number.
        /// </summary>
        Font Heading1 { get; }
        Font Heading2 { get; }
        Font Heading3 { get; }
        Font Heading4 { get; }

        // grid view
        Font GridViewFont { get; }
        Color GridViewColumnHeaderColor { get; }

        // other colors
        Color ColorInformation { get; }
        Color ColorSuccess { get; }
        Color ColorWarning { get; }
        Color ColorError { get; }
        Color AlternatingRowsDefaultBackColor { get; }
        Color IconColor { get; }
        Color NavButtonBackColorHighlight { get; }
        Color NavButtonSelectedForeColor { get; }
        Color GridViewGroupPanelBackColor { get; }
        Color GridViewGroupPanelForeColor { get; }
        Color GridViewDefaultBackColor { get; }
    }

    public interface IThemeable
    {
        /// <summary>
        /// Has a setter as well as a getter, so a theme can be assigned or swapped after the object
        /// is built, while ITheme itself exposes only getters.
        /// </summary>
        ITheme Theme { get; set; }
    }
}
