namespace galvotor.Library.Orm.Interfaces
{
    /// <summary>
    /// Marks a generated extension class; the type it extends is the property carrying
    /// OrmTypeIsExtendedFromPropertyAttribute.
    /// </summary>
    public interface IIsExtension
    {
    }
}
