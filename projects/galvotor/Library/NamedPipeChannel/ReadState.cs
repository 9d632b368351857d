using System.IO.Pipes;

namespace galvotor.Library.NamedPipeChannel
{
    /// <summary>
    /// State of the client's read chain.
    /// </summary>
    internal sealed class ReadState : PipeReadState
    {
        public ReadState(NamedPipeClientStream stream)
        {
            this.Stream = stream;
        }

        public NamedPipeClientStream Stream { get; private set; }
    }
}
