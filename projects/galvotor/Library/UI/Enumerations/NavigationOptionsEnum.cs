/*
 * Navigation options with explicit numbers: None is 0 and Back is 1, values 2 and 3 are unused,
 * and the rest run from ClosePopUp at 4 to 17.
 */
namespace galvotor.Library.UI.Enumerations
{
    public enum NavigationOptionsEnum
    {
        None = 0,
        Back = 1,
        ClosePopUp = 4,
        Next = 5,
        Refresh = 6,
        UseServerNavigationHint = 7,
        ClosePopUpAndRefresh = 8,
        Redirect = 9,
        NewWindow = 10,
        RedirectToNewWindow = 11,
        GoPrevious = 12,
        GoNext = 13,
        GoFirst = 14,
        GoLast = 15,
        RefreshComponentDependantData = 16,
        ClosePopUpAndRefreshComponentDependantData = 17
    }
}
