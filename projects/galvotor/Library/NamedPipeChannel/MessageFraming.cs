using System.Text;

namespace galvotor.Library.NamedPipeChannel
{
    /// <summary>
    /// The pipes run in byte mode, because message mode does not exist on Mono: Send ends each
    /// message with the terminator, and the reading side cuts its text at it.
    /// </summary>
    internal static class MessageFraming
    {
        /// <summary>
        /// Cannot appear unescaped in the JSON that is sent, so it never ends a message early.
        /// </summary>
        internal const char Terminator = '\0';

        internal static byte[] Frame(string value)
        {
            return Encoding.UTF8.GetBytes(value + Terminator);
        }
    }
}
