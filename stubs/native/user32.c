/* Stand-in for the user32 functions the program calls on its normal path, mapped in App.exe.config:
 * the system-menu calls of the main window (MainForm.OnHandleCreated). A window here has no
 * Windows system menu: GetSystemMenu returns NULL, as it does for a window without one, and
 * InsertMenu and AppendMenu add nothing and return FALSE, as they do for an invalid menu handle. */
#include <stddef.h>

void *GetSystemMenu(void *hWnd, int bRevert)
{
    return NULL;
}

int InsertMenu(void *hMenu, unsigned int uPosition, unsigned int uFlags, size_t uIDNewItem, const void *lpNewItem)
{
    return 0;
}

int AppendMenu(void *hMenu, unsigned int uFlags, size_t uIDNewItem, const void *lpNewItem)
{
    return 0;
}
