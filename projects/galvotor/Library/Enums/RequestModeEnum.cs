/*
 * Request modes start with Undefined as 0; the navigation modes restart at 7, so 6 is unused.
 */
namespace galvotor.Library.Enums
{
    public enum RequestModeEnum
    {
        Undefined = 0,
        Full,
        Content,
        DataOnly,
        StructureOnly,
        Combined,
        GetCurrent = 7,
        GetNext,
        GetPrevious,
        GetFirst,
        GetLast
    }
}
