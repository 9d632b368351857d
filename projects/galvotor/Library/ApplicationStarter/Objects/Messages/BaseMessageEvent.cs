/*
 * Callback signature for handlers that take any message through its base type.
 */
namespace galvotor.Library.ApplicationStarter.Objects.Messages
{
    public delegate void BaseMessageHandler(object sender, BaseMessage e);
}
