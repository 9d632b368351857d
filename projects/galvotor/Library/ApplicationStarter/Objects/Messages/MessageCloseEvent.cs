/*
 * Callback signature for handlers that receive a close message and its result.
 */
namespace galvotor.Library.ApplicationStarter.Objects.Messages
{
    public delegate void MessageCloseHandler(object sender, MessageClose e);
}
