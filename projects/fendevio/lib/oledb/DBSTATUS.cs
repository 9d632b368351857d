using System;

namespace fendevio.lib.oledb
{
    // oledb.h^DBSTATUS_
    public enum DBSTATUS : UInt32
    {
        // oledb.h^DBSTATUS_S_OK | Column or parameter successfully bound or retrieved. A provider reports both S_OK and DBSTATUS_S_OK.
        S_OK,

        // oledb.h^DBSTATUS_E_BADACCESSOR
        E_BADACCESSOR,

        // oledb.h^DBSTATUS_E_CANTCONVERTVALUE
        E_CANTCONVERTVALUE,

        // oledb.h^DBSTATUS_S_ISNULL
        S_ISNULL,

        // oledb.h^DBSTATUS_S_TRUNCATED
        S_TRUNCATED,

        // oledb.h^DBSTATUS_E_SIGNMISMATCH
        E_SIGNMISMATCH,

        // oledb.h^DBSTATUS_E_DATAOVERFLOW
        E_DATAOVERFLOW,

        // oledb.h^DBSTATUS_E_CANTCREATE
        E_CANTCREATE,

        // oledb.h^DBSTATUS_E_UNAVAILABLE
        E_UNAVAILABLE,

        // oledb.h^DBSTATUS_E_PERMISSIONDENIED
        E_PERMISSIONDENIED,

        // oledb.h^DBSTATUS_E_INTEGRITYVIOLATION
        E_INTEGRITYVIOLATION,

        // oledb.h^DBSTATUS_E_SCHEMAVIOLATION
        E_SCHEMAVIOLATION,

        // oledb.h^DBSTATUS_E_BADSTATUS
        E_BADSTATUS,

        // oledb.h^DBSTATUS_S_DEFAULT
        S_DEFAULT,

        // oledb.h^DBSTATUS_S_CELLEMPTY
        S_CELLEMPTY,

        // oledb.h^DBSTATUS_S_IGNORE
        S_IGNORE,

        // oledb.h^DBSTATUS_E_DOESNOTEXIST
        E_DOESNOTEXIST,

        // oledb.h^DBSTATUS_E_INVALIDURL
        E_INVALIDURL,

        // oledb.h^DBSTATUS_E_RESOURCELOCKED
        E_RESOURCELOCKED,

        // oledb.h^DBSTATUS_E_RESOURCEEXISTS
        E_RESOURCEEXISTS,


        /// <summary>
        /// Numbering continues in sequence from the values above, so nothing may be inserted
        /// earlier in the list.
        /// </summary>
        E_CANNOTCOMPLETE,
        E_VOLUMENOTFOUND,

        E_OUTOFSPACE,

        S_CANNOTDELETESOURCE,

        E_READONLY,

        E_RESOURCEOUTOFSCOPE,

        S_ALREADYEXISTS,
        /// <summary>
        /// The same values under their oledb.h names and other spellings used by callers.
        /// </summary>
        DBSTATUS_S_OK = S_OK, DBSTATUS_S_ISNULL = S_ISNULL, DBSTATUS_S_DEFAULT = S_DEFAULT,
        S__OK = S_OK, S__ISNULL = S_ISNULL, S__DEFAULT = S_DEFAULT, VALUE_IS_NULL = S_ISNULL
    }
}
