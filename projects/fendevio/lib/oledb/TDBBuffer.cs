/*
 * Memory buffer for OLE DB structures; passes its size straight to MemoryBuffer.
 */
namespace fendevio.lib.oledb {
    using win32;
    public class TDBBuffer : MemoryBuffer {
        public TDBBuffer(nuint mem_sz) :base(mem_sz) {
        }
        public TDBBuffer(uint mem_sz) :base(mem_sz) {
        }
    }
}
