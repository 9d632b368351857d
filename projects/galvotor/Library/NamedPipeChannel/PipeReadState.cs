using System.Collections.Generic;
using System.Text;

namespace galvotor.Library.NamedPipeChannel
{
    /// <summary>
    /// What the read callbacks of one connection share: the buffer each read fills and the text
    /// read so far that does not yet end in a terminator.
    /// </summary>
    internal abstract class PipeReadState
    {
        /// <summary>
        /// One decoder per connection keeps a UTF-8 character that is split across two reads
        /// whole.
        /// </summary>
        private readonly Decoder _decoder = Encoding.UTF8.GetDecoder();

        public byte[] Buffer { get; } = new byte[255];

        public StringBuilder MessageBuilder { get; } = new StringBuilder();

        public string Decode(int numBytesRead)
        {
            char[] chars = new char[_decoder.GetCharCount(this.Buffer, 0, numBytesRead)];
            _decoder.GetChars(this.Buffer, 0, numBytesRead, chars, 0);
            return new string(chars);
        }

        /// <summary>
        /// Removes every message that is complete from the builder, in the order sent; the rest
        /// of a message still arriving stays.
        /// </summary>
        public List<string> TakeCompleteMessages()
        {
            List<string> messages = new List<string>();
            string text = this.MessageBuilder.ToString();
            int start = 0;
            int end;
            while ((end = text.IndexOf(MessageFraming.Terminator, start)) >= 0)
            {
                messages.Add(text.Substring(start, end - start));
                start = end + 1;
            }
            this.MessageBuilder.Remove(0, start);
            return messages;
        }
    }
}
