namespace galvotor.Library.Orm.Interfaces
{
    /// <summary>
    /// Marks a type that is extended by a generated extension class; the type holds that class in
    /// the property named by OrmConstants.OrmTypeExtendedPropertyName.
    /// </summary>
    public interface IIsExtended
    {
    }
}
