/*
 * Lists column auto-size modes as bit values, with NotSet at zero as the default.
 */
namespace galvotor.Library.UI.Style.ThemeableControls
{
    public enum AutoSizeColumnMode
    {
        NotSet = 0,
        None = 1,
        ColumnHeader = 2,
        AllCellsExceptHeader = 4,
        /// <summary>
        /// Combines bits: 4 | 2 gives 6, and DisplayedCells is 8 | 2 = 10.
        /// </summary>
        AllCells = AllCellsExceptHeader | ColumnHeader,
        DisplayedCellsExceptHeader = 8,
        DisplayedCells = DisplayedCellsExceptHeader | ColumnHeader,
        Fill = 16,
    }

}
