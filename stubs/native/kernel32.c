/* Stand-in for the kernel32 function the product host calls (016 NativeConsole.AllocConsole),
 * mapped in ApplicationStarter.exe.config. On Linux a process keeps the terminal it was started
 * from: no console is allocated, and FALSE is returned, as AllocConsole does when it allocates
 * none. */
int AllocConsole(void)
{
    return 0;
}
