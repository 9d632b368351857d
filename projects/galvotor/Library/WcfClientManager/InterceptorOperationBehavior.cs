using System.ServiceModel.Description;

namespace galvotor.Library.WcfClientManager
{
    /// <summary>
    /// The data contract serializer of every portal operation, with no limit on the number of
    /// objects in a message (a synchronization reply can hold a whole contract's data).
    /// </summary>
    public class InterceptorOperationBehavior : DataContractSerializerOperationBehavior
    {
        public InterceptorOperationBehavior(OperationDescription operation)
            : base(operation)
        {
            MaxItemsInObjectGraph = int.MaxValue;
        }
    }
}
