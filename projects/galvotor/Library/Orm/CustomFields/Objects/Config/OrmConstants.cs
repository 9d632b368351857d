/*
 * A public static field that is neither const nor readonly, so any code can reassign it at run
 * time.
 */
namespace galvotor.Library.Orm.CustomFields.Objects.Config
{
  public static class OrmConstants
  {
    public static string OrmTypeExtendedPropertyName = "OrmTypeExtended";
  }
}
