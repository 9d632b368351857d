/*
 * Lists four targets for a dump: console, debug output, file, event.
 */
namespace galvotor.Library.Assemblies
{
    public enum DumpTypeEnum
    {
        ConsoleOutput,
        DebugOutput,
        File,
        Event,
    }
}
