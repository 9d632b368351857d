/*
 * Defines the minimal text-reader contract of Peek and two Read overloads, with a Dispose that
 * does no work by default. Core_TextReader_Closed is a shared singleton whose methods always throw
 * an invalid-operation error naming the method called.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace fendevio.data.oledb.core
{
    internal abstract class Core_TextReader
        : IDisposable
    {
        public void Dispose()
        {
            this.Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // NOP for managed
        }

        public abstract int Peek();

        public abstract int Read();

        public abstract int Read(char[] buffer, int offset, int count);
    }

    internal sealed class Core_TextReader_Closed
        : Core_TextReader
    {
        /// <summary>
        /// A single shared instance is enough because the object holds no state.
        /// </summary>
        public static readonly Core_TextReader_Closed Instance = new Core_TextReader_Closed();

        private Core_TextReader_Closed()
        {
        }

        public override int Peek()
        {
            Helper__ThrowError__ReaderWasClosed("Peek");
            // Unreachable after the throw; the return only satisfies the compiler.
            return -1;
        }

        public override int Read()
        {
            Helper__ThrowError__ReaderWasClosed("Read");
            return -1;
        }

        public override int Read(char[] buffer, int offset, int count)
        {
            Helper__ThrowError__ReaderWasClosed("Read");
            return 0;
        }

        private static void Helper__ThrowError__ReaderWasClosed(string MethodName)
        {
            ThrowSysError.invalid_operation(ErrSourceID.OleDbTextReader,
                ErrMessageID.text_reader__object_was_closed_1, MethodName);
        }
    }
}
