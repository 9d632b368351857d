using System.IO.Pipes;
using System.Threading;

namespace galvotor.Library.NamedPipeChannel
{
    /// <summary>
    /// State of the server's read chain, with the token checked between reads.
    /// </summary>
    internal sealed class ServerReadState : PipeReadState
    {
        public ServerReadState(NamedPipeServerStream serverStream, CancellationToken cancellationToken)
        {
            this.ServerStream = serverStream;
            this.CancellationToken = cancellationToken;
        }

        public NamedPipeServerStream ServerStream { get; private set; }

        public CancellationToken CancellationToken { get; private set; }
    }
}
