/*
 * Says whether a property setting is required or optional, with REQUIRED as 0 and OPTIONAL as 1.
 */
using System;

namespace fendevio.lib.oledb
{
    [FlagsAttribute]
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms725058(v=vs.85).aspx
    public enum DBPROPOPTIONS : Int32
    {
        //DBPROPOPTIONS_REQUIRED 
        REQUIRED,

        //DBPROPOPTIONS_OPTIONAL 
        OPTIONAL,
        /// <summary>
        /// NONE and None alias REQUIRED (0), while DBPROPOPTIONS_OPTIONAL and Optional alias
        /// OPTIONAL (1). Because REQUIRED is 0, Enum.HasFlag returns true for it on any value, so
        /// test it by equality.
        /// </summary>
        DBPROPOPTIONS_OPTIONAL = OPTIONAL, Optional = OPTIONAL, NONE = REQUIRED, None = REQUIRED
    }
}
