/*
 * Lists the five SQLite column type affinities, numbered 0 to 4.
 */
namespace galvotor.Library.Constants
{
    public enum SqliteTypeEnum
    {
        TEXT = 0,
        NUMERIC = 1,
        INTEGER = 2, 
        REAL = 3,
        BLOB = 4
    }
}
