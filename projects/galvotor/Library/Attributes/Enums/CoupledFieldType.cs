/*
 * Lists three kinds of coupled field: Json, Entity and Model.
 */
namespace galvotor.Library.Attributes.Enums
{
    public enum CoupledFieldType
    {
        Json,
        Entity,
        Model
    }
}
