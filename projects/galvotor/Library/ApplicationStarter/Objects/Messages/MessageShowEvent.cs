/*
 * Callback signature for handlers that receive a show message.
 */
namespace galvotor.Library.ApplicationStarter.Objects.Messages
{
    public delegate void MessageShowHandler(object sender, MessageShow e);
}
