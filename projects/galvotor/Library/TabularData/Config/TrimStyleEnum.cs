/*
 * A serializable data contract for trimming: none, or both left and right.
 */
using System.Runtime.Serialization;
namespace galvotor.Library.TabularData.Config
{
    [DataContract]
    public enum TrimStyleEnum
    {
        [EnumMember]
        None,
        [EnumMember]
        LeftAndRight
    }
}
