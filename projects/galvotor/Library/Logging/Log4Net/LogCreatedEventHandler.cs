/*
 * Declares the callback shape that carries each rendered log line to listeners.
 */
namespace galvotor.Library.Logging.Log4Net
{
    public delegate void LogCreatedEventHandler(object sender, string message);
}
