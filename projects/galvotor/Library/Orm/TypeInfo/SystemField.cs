/*
 * OrmField subtype whose constructor presets FieldType to System; only this assembly can construct
 * it.
 */
namespace galvotor.Library.Orm.TypeInfo
{
    public class SystemField : OrmField
    {
        internal SystemField()
        {
            this.FieldType = galvotor.Library.Orm.TypeInfo.FieldType.System;
        }
    }
}
