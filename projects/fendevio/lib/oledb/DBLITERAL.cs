/*
 * Numbers the literal kinds in order from zero as an Int32 enum, so each member's value is its
 * position in the list. For example, CATALOG_NAME is 2 and ESCAPE_UNDERSCORE_SUFFIX is 30.
 */
using System;

namespace fendevio.lib.oledb
{
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms716735(v=vs.85).aspx
    public enum DBLITERAL : Int32
    {
        /// <summary>
        /// Numbering starts at 0, and reordering would break the native values.
        /// </summary>
        INVALID,

        BINARY_LITERAL,

        CATALOG_NAME,

        CATALOG_SEPARATOR,

        CHAR_LITERAL,

        COLUMN_ALIAS,

        COLUMN_NAME,

        CORRELATION_NAME,

        CURSOR_NAME,

        ESCAPE_PERCENT_PREFIX,

        ESCAPE_UNDERSCORE_PREFIX,

        INDEX_NAME,

        LIKE_PERCENT,

        LIKE_UNDERSCORE,

        PROCEDURE_NAME,

        /// <summary>
        /// QUOTE_PREFIX is 15, while its partner QUOTE_SUFFIX is 28, so the two are not adjacent.
        /// </summary>
        QUOTE_PREFIX,

        SCHEMA_NAME,

        TABLE_NAME,

        TEXT_COMMAND,

        USER_NAME,

        VIEW_NAME,

        /// <summary>
        /// CUBE_NAME is 21; numbering carries on directly from VIEW_NAME.
        /// </summary>
        CUBE_NAME,

        DIMENSION_NAME,

        HIERARCHY_NAME,

        LEVEL_NAME,

        MEMBER_NAME,

        PROPERTY_NAME,

        SCHEMA_SEPARATOR,

        QUOTE_SUFFIX,

        ESCAPE_PERCENT_SUFFIX,

        ESCAPE_UNDERSCORE_SUFFIX,
        /// <summary>
        /// Both aliases have explicit initializers, so they leave the numbering above unchanged.
        /// </summary>
        DBLITERAL_QUOTE_PREFIX = QUOTE_PREFIX, DBLITERAL_QUOTE_SUFFIX = QUOTE_SUFFIX
    }
}
