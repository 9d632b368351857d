/*
 * Defines the contract shared by attributes: each reports a category from AttributeTypeEnum and an
 * integer Order, and raises property-change notifications.
 */
using System.ComponentModel;

namespace galvotor.Library.Attributes.Interfaces
{
    public enum AttributeTypeEnum
    {
        Validation,
        Formatting,
        Support,
        Xml,
        Edifact,
        Excel,
        Json
    }

    public interface IAttribute : INotifyPropertyChanged
    {
        AttributeTypeEnum AttributeType { get; }
        int Order { get; }
    }
}
