/*
 * Signature for handlers that receive progress updates as ProgressEventArgs from a sender.
 */
namespace galvotor.Library.Events.EventArguments
{
    public delegate void StatusUpdateHandler(object sender, ProgressEventArgs e);
}
