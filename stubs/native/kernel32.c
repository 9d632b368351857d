/* Stand-in for the kernel32 functions the program calls on its normal path, mapped in
 * ApplicationStarter.exe.config and galvotor.dll.config:
 * - AllocConsole (NativeConsole): on Linux a process keeps the terminal it was started from: no
 *   console is allocated, and FALSE is returned, as AllocConsole does when it allocates none.
 * - GetShortPathName (BtrieveFileReader): Linux paths have no short (8.3) form: the path is
 *   copied as it is. As on Windows, the result is the length without the terminating zero, or,
 *   when the buffer is too small, the size needed with it (and the buffer is left as it was). */
#include <string.h>

int AllocConsole(void)
{
    return 0;
}

int GetShortPathName(const char *longPath, char *shortPath, int length)
{
    size_t n = strlen(longPath);
    if (length <= 0 || n >= (size_t)length)
        return (int)n + 1;
    memcpy(shortPath, longPath, n + 1);
    return (int)n;
}
