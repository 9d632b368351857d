/*
 * Whether saved import data is inserted plainly or overwrites.
 */
namespace galvotor.Plugins.Base.Enums
{
    public enum InsertMethodEnum 
    {
        Insert,
        InsertOverwrite
    }
}
