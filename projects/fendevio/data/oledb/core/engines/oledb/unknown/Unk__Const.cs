/*
 * Regex for a name: a letter or underscore, then letters, digits or underscores; the second
 * version is anchored.
 */
namespace fendevio.data.oledb.core.engines.oledb.unknown
{
    static class Unk__Const
    {
        public const string c_cmd_named_param_pattern = @"[\p{Lo}\p{Lu}\p{Ll}_][\p{Lo}\p{Lu}\p{Ll}\p{Nd}_]*";

        public const string c_cmd_named_param_pattern__complete = @"^[\p{Lo}\p{Lu}\p{Ll}_][\p{Lo}\p{Lu}\p{Ll}\p{Nd}_]*$";
    }
}
