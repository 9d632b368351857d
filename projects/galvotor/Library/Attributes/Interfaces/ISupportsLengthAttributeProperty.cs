/*
 * Lets an attribute expose an integer Length that can be read and set.
 */
namespace galvotor.Library.Attributes.Interfaces
{
    public interface ISupportsLengthAttributeProperty
    {
        int Length { get; set; }
    }
}
