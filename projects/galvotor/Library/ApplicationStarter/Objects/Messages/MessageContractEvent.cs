/*
 * Callback signature for handlers that receive a contract data message.
 */
namespace galvotor.Library.ApplicationStarter.Objects.Messages
{
    public delegate void MessageContractHandler(object sender, MessageContract e);
}
