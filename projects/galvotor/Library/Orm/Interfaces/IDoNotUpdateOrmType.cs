namespace galvotor.Library.Orm.Interfaces
{
    /// <summary>
    /// Marks a type that is registered with the ORM container without ever replacing the actual
    /// type of an existing type info.
    /// </summary>
    public interface IDoNotUpdateOrmType
    {
    }
}
