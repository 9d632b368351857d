/*
 * Definitions report which UiTypeEnum kind they are through a read-only property.
 */
using galvotor.Library.Enums;

namespace galvotor.Library.Interfaces
{
    public interface IDefinition
    {
        UiTypeEnum IDefinitionType { get; }
    }
}
