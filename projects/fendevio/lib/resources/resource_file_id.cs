/*
 * Holds the full names of embedded resource sets, one pair for messages and one for sources in
 * each of the com, structure and win32 areas.
 */
namespace fendevio.lib.resources
{
////////////////////////////////////////////////////////////////////////////////
/// COMMON
/// RESOURCE FILE IDs
////////////////////////////////////////////////////////////////////////////////
internal static class resource_file_id
{
/// <summary>
/// Each value must match the embedded resource's dotted name exactly, so renaming or moving a
/// resource file means updating this string.
/// </summary>
public const string com__error_messages = "fendevio.lib.resources.com.error_messages";
public const string com__error_sources = "fendevio.lib.resources.com.error_sources";


public const string structure__error_messages = "fendevio.lib.resources.structure.error_messages";
public const string structure__error_sources = "fendevio.lib.resources.structure.error_sources";

public const string win32__error_messages = "fendevio.lib.resources.win32.error_messages";
public const string win32__error_sources = "fendevio.lib.resources.win32.error_sources";
} // class resource_file_id
////////////////////////////////////////////////////////////////////////////////
} // namespace fendevio.lib.resources
