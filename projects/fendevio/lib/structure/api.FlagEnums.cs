using System;

namespace fendevio.lib.structure
{
////////////////////////////////////////////////////////////////////////////////
[Flags]
public enum StringFormatterMode : int
{
    /// <summary>
    /// Default and WithoutValue are 0, and HasFlag with a zero value is always true. Test bits with
    /// (mode &amp; SupportMultArg) != 0 instead.
    /// </summary>
    Default = 0
    , SupportMultArg = 4
} // enumx StringFormatterMode
////////////////////////////////////////////////////////////////////////////////
[Flags]
public enum CommandLineArgumentFlags : int
{
    WithoutValue = 0
    , WithValue = 1
} // enumx CommandLineArgumentFlags
////////////////////////////////////////////////////////////////////////////////
} // namespace fendevio.lib.structure
