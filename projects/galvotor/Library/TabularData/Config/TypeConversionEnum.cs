/*
 * A serializable data contract for the target type of a value conversion: none, int, decimal or
 * date.
 */
using System.Runtime.Serialization;
namespace galvotor.Library.TabularData.Config
{
    [DataContract]
    public enum TypeConversionEnum
    {
        [EnumMember]
        None,
        [EnumMember]
        Int,
        [EnumMember]
        Decimal,
        [EnumMember]
        Date
    }
}
