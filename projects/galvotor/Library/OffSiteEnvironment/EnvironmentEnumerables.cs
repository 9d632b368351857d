/*
 * Parts of a version line, with ProductName first, and two collector modes: Normal or PluginTest.
 */
namespace galvotor.Library.OffSiteEnvironment
{
    public enum GalvotorVersionLineType
    {
        ProductName = 0,
        Branch,
        FileVersion,
        AssemblyVersion
    }

    public enum CollectorModeEnum
    {
        Normal = 0,
        PluginTest = 1
    }
}
