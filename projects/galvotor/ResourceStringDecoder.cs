/*
 * Returns strings by integer id, decoding them on demand from an embedded manifest resource and
 * caching them in a StringTable. The static constructor looks at the stack frame that triggered
 * type initialisation and records a CallerKind and a startupSum adjustment. The first DecodeString
 * opens the resource and reads its header. It then derives sessionKey from startupSum,
 * IntegrityChecker.ComputeChecksum and a stepper loop. For every id, the key turns the id into a
 * stream offset, and the record read there is descrambled byte by byte, XORed with the public key
 * token when state permits, decompressed when flagged, and built into a string. GetString holds a
 * lock on the cache around all of this, because the static reader, keys and state are shared.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

internal static class ResourceStringDecoder
{
    [Flags]
    private enum CallerKind
    {
        Untraced = 1,
        Reflection = 4,
        Trusted = 16
    }

    /// <summary>
    /// Set when the header's first length is nonzero, and then used for every record in place of a
    /// per-record key.
    /// </summary>
    private static byte[] sharedKey;
    /// <summary>
    /// Built by the static constructor, folded into the first session key, then reset to 0.
    /// </summary>
    private static int startupSum;
    private static CallerKind callerKind;
    /// <summary>
    /// Running value changed during setup. Particular values decide the marker return, the token
    /// XOR, the ascii path and the numeric replacement.
    /// </summary>
    private static int state;
    private static BinaryStreamReader reader;
    private static byte[] tokenKey;
    /// <summary>
    /// Fixed per-record key length from the header. -1 means each record carries its own masked
    /// length prefix.
    /// </summary>
    private static short keyLength;
    private static StringTable cache;
    /// <summary>
    /// The derived key, reused for every id once the reader is open.
    /// </summary>
    private static int sessionKey;

    /// <summary>
    /// StackTrace(2, false) skips two frames and reads the first one left. If that frame is
    /// missing, it falls back to frame 1 of a full trace.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static ResourceStringDecoder()
    {
        int adjust;
        int baseValue = -313034170;
        int depth;
        int salt = 705802940 ^ baseValue;
        // StringTable rounds this to a power of two at least twice the argument, with 16 as the
        // floor.
        cache = new StringTable(-1264696658 - baseValue ^ salt);
        depth = 2;
        StackTrace trace = new StackTrace(depth, false);
        depth -= 2;
        StackFrame frame = trace.GetFrame(depth);
        int frameIndex = depth;
        if (frame == null)
        {
            trace = new StackTrace();
            frameIndex = 1;
            frame = trace.GetFrame(frameIndex);
        }
        adjust = -~-~-~~-~-~(1986013467 + baseValue - salt) ^ -~-~~-~-~-~((-928406682 ^ baseValue) + salt);
        MethodBase method = frame != null ? frame.GetMethod() : null;
        if (frame != null)
        {
            adjust ^= ~-~-(-~-~~-~(391819594 - baseValue ^ salt));
        }
        Type callerType = method != null ? method.DeclaringType : null;
        // A RuntimeMethodHandle caller marks a reflection call. A null declaring type, as with a
        // dynamic method, is judged by the assembly of the next frame through IsFrameworkCaller.
        if (callerType == typeof(RuntimeMethodHandle))
        {
            callerKind |= CallerKind.Reflection;
            adjust ^= baseValue + 1264697319 + salt + depth;
        }
        else if (callerType == null)
        {
            if (IsFrameworkCaller(trace, frameIndex))
            {
                callerKind |= CallerKind.Trusted;
                adjust ^= ~-(-~~-(-~-~~(638641452 - baseValue ^ salt))) - depth;
            }
            else
            {
                adjust ^= -~~-(-~-~~-~((baseValue ^ -705700842) + salt));
                callerKind = CallerKind.Untraced | callerKind;
            }
        }
        else
        {
            adjust ^= -~~-~-(-~~-~(1264709786 + baseValue ^ salt)) - depth;
            callerKind = CallerKind.Trusted | callerKind;
        }
        // Each branch XORs in a different term, so the kind of caller that ran the constructor
        // changes the first session key.
        startupSum += adjust;
    }

    /// <summary>
    /// Monitor makes lookup and decode atomic, because DecodeString changes the static reader,
    /// keys, state and cache without a lock of its own.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string GetString(int id)
    {
        string text;
        StringTable target = cache;
        Monitor.Enter((object)target);
        try
        {
            // Lookup returns null for an id that was never stored, and then the string is decoded.
            text = cache.Lookup(id);
            if (text != null)
                return text;

            return DecodeString(id, true);
        }
        finally
        {
            Monitor.Exit((object)target);
        }
    }

    /// <summary>
    /// Loops only to follow redirect records: a redirect swaps in a new id and restarts. Later
    /// passes check the cache first. store=false decodes without caching.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string DecodeString(int id, bool store)
    {
        int seed = -431017805;
        int mix = 2044469460 + seed;
        string result = null;
        bool lookupFirst = false;

        while (true)
        {
            if (lookupFirst)
            {
                result = cache.Lookup(id);
                if (result != null)
                    return result;
            }
            lookupFirst = true;

            StringBuilder builder;
            int part;
            int key;

            // Runs once per opened reader: it finds the resource, reads the header and derives
            // sessionKey. Otherwise sessionKey is reused.
            if (reader == null)
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                state |= -2042859090 - seed + mix;
                // The resource name is built from ints, each giving one or two chars from its low
                // or high 16 bits, in the order each line shows.
                builder = new StringBuilder();
                part = -1713094435 + seed - mix;
                builder.Append((char)(part >> 16)).Append((char)part);
                part = (1503198921 ^ seed) + mix;
                builder.Append((char)part).Append((char)(part >> 16));
                part = seed + 1507016915 ^ mix;
                builder.Append((char)part).Append((char)(part >> 16));
                part = -1507131604 - seed + mix;
                builder.Append((char)part).Append((char)(part >> 16));
                part = (seed ^ 1717780788) - mix;
                builder.Append((char)part).Append((char)(part >> 16));
                part = 1506951376 + seed ^ mix;
                builder.Append((char)part).Append((char)(part >> 16));
                part = -2044461257 - seed + mix;
                builder.Append((char)part);
                Stream resource = assembly.GetManifestResourceStream(builder.ToString());

                int depth = 2;
                // When called through GetString, frame 0 of this trace is GetString's caller.
                StackTrace trace = new StackTrace(depth, false);
                state ^= 2044467214 + seed ^ mix | depth;
                depth -= 2;
                StackFrame frame = trace.GetFrame(depth);
                int frameIndex = depth;
                if (frame == null)
                {
                    trace = new StackTrace();
                    frameIndex = 1;
                    frame = trace.GetFrame(frameIndex);
                }
                MethodBase method = frame != null ? frame.GetMethod() : null;
                state ^= depth + ((seed ^ -2040241484) - mix);
                Type callerType = method != null ? method.DeclaringType : null;
                if (frame == null)
                {
                    state ^= seed + -1182214535 + mix;
                }
                bool suspicious = callerType == typeof(RuntimeMethodHandle);
                state ^= 1182434010 - seed - mix;
                if (!suspicious)
                {
                    suspicious = callerType == null;
                    if (suspicious)
                    {
                        if (IsFrameworkCaller(trace, frameIndex))
                            suspicious = false;
                        else
                            state ^= seed + 2044254305 ^ mix;
                    }
                }
                // trace is never null here, so state is flipped exactly when the caller looked
                // suspicious.
                if (suspicious == (trace != null))
                {
                    state = 32 ^ state;
                }
                state ^= 1182440352 - seed - mix | 1 + depth;

                reader = new BinaryStreamReader(resource);
                // The first Int16 is XOR-masked. A value of 0 means records carry their own keys
                // and a second Int16 gives keyLength. Any other value is the byte count of the
                // shared key.
                short headerLength = (short)(reader.ReadInt16() ^ (short)(-~~-~-~-~(2040233985 ^ seed ^ mix)));
                if (headerLength == 0)
                    keyLength = (short)(reader.ReadInt16() ^ (short)(-~-~-~~-(-~~(-2044451774 - seed + mix))));
                else
                    sharedKey = reader.ReadBytes(headerLength);

                AssemblyName assemblyName = GetAssemblyName(assembly);
                tokenKey = GetPublicKeyToken(assemblyName);

                // startupSum is used once and zeroed, so the constructor's adjustment enters only
                // this derivation.
                key = startupSum;
                key ^= -1880594253 + seed ^ mix;
                startupSum = 0;
                long checksum = IntegrityChecker.ComputeChecksum();
                // Only the low 32 bits of the checksum reach the key.
                key ^= (int)(uint)checksum;
                key ^= -1903438297 - seed + mix;
                key ^= -358402780 ^ seed ^ mix;

                // The sequence from a.b, seeded with accumulator, updates step and accumulator on
                // each value. That makes the session key depend on the whole sequence. Release
                // runs in finally even if MoveNext throws.
                int iterationSeed = 980932669 + seed + mix ^ key;
                int step = 0;
                int accumulator = (1182430685 - seed ^ mix) * iterationSeed % (seed + 2072211137 - mix);
                p<int> stepper = ((f<int>)new a.b((2040241860 ^ seed) + mix) { ae = accumulator }).__n2ce6ec5cfa42507104b87de9();
                try
                {
                    while (((IStepper)stepper).MoveNext())
                    {
                        int value = stepper.__n3326abf2a97f2d85c5708541();
                        step += accumulator >> 1;
                        accumulator ^= value + step;
                    }
                }
                finally
                {
                    if (stepper != null)
                        stepper.Release();
                }

                key ^= (1181804904 - seed ^ mix) + ~-(-~~-~-~((-2040241951 ^ seed) - mix));
                key ^= -~~-~-~-~(-1881447358 - seed + mix);
                key = accumulator + key;
                state = state & (-1771806646 ^ seed) - mix ^ -2044462672 - seed + mix;
                sessionKey = key;
                // If callerKind has none of the masked bits set, state is forced to a fixed value.
                if (((int)callerKind & ~-~-(-~-~~-~(2044469442 + seed - mix))) == 0)
                {
                    state = -2044425498 - seed + mix;
                }
            }
            else
            {
                key = sessionKey;
            }

            // For one particular state, a three-char marker string is returned and nothing is
            // read.
            if (state == (seed ^ -2040214030) - mix)
            {
                char[] marker = new char[3];
                marker[0] = (char)(-1182433762 + seed + mix);
                marker[1] = '0';
                marker[2] = (char)(1182433938 - seed ^ mix);
                return new string(marker);
            }

            // The id XORed with constants and the key gives the record's byte offset. A different
            // key gives a different offset.
            int offset = id ^ 1887086607 + seed + mix ^ key;
            offset ^= (786768744 ^ seed) - mix;
            reader.GetStream().Position = (long)offset;

            byte[] keyBytes;
            if (sharedKey != null)
            {
                keyBytes = sharedKey;
            }
            else
            {
                short length;
                // The length prefix is unmasked with the offset, so each record's prefix depends
                // on where the record sits.
                if (keyLength == -1)
                    length = (short)(reader.ReadInt16() ^ seed + -1182423766 + mix ^ offset);
                else
                    length = keyLength;

                if (length == 0)
                {
                    keyBytes = null;
                }
                else
                {
                    keyBytes = reader.ReadBytes(length);
                    // Key bytes are unmasked with sessionKey bytes in little-endian order. i=0
                    // uses bits 0-7, i=1 uses bits 8-15, and i=5 uses bits 8-15 again.
                    for (int i = 0; i != keyBytes.Length; i = 1 + i)
                    {
                        keyBytes[i] ^= (byte)(sessionKey >> ((i & 3) << 3));
                    }
                }
            }

            // Masked Int32. One value marks a redirect, and any other value carries three flag
            // bits and the data length.
            int header = reader.ReadInt32() ^ offset ^ ~-~-(-~~-~-~(410679211 ^ seed ^ mix)) ^ key;
            if (header == seed + -1182433852 + mix)
            {
                byte[] redirect = reader.ReadBytes(4);
                id = -1470338153 - seed - mix ^ key;
                // The new id's bytes come, from least significant up, from indices 2, 0, 3 and 1,
                // XORed with the negated value derived from the key.
                id = (redirect[2] | redirect[3] << 16 | redirect[0] << 8 | redirect[1] << 24) ^ -id;
                continue;
            }

            bool ascii = (header & (seed ^ 1503370954) + mix) != 0;
            bool compressed = (header & -1176756012 + seed - mix) != 0;
            bool noCache = (header & 103014188 - seed + mix) != 0;
            // After the flags are tested, this mask leaves the byte length of the record data.
            header &= seed + -1987740219 ^ mix;

            byte[] data = reader.ReadBytes(header);
            // Key bytes 0, 1 and 2 are read, so a record key needs at least three bytes.
            byte keyByte = keyBytes[1];
            int dataLength = data.Length;
            // + binds tighter than ^. With dataLength 5 and keyByte 2 this is (5+11)^(7+2) = 16^9
            // = 25.
            byte previous = (byte)(dataLength + 11 ^ 7 + keyByte);
            uint generator = (keyBytes[0] | (uint)keyBytes[2] << 8) + ((uint)previous << 3);
            ushort pad = 0;
            // A linear congruential step runs on every even position, and its high 16 bits feed
            // pad, low byte first. Each plain byte is keyByte ^ cipher ^ (3+previous) ^ padByte,
            // and previous is the prior cipher byte, so every byte depends on the one before.
            for (int position = 0; position < dataLength; position++)
            {
                if ((1 & position) == 0)
                {
                    generator = generator * (uint)(-2044255447 - seed + mix) + (uint)(-2042429449 ^ seed ^ mix);
                    pad = (ushort)(generator >> 16);
                }
                byte padByte = (byte)pad;
                pad >>= 8;
                byte current = data[position];
                data[position] = (byte)(keyByte ^ current ^ 3 + previous ^ padByte);
                previous = current;
            }

            // Runs when tokenKey being non-null matches state equalling one value.
            if (tokenKey != null != !(state == seed + 2046077274 - mix))
            {
                for (int i = 0; i < header; i = 1 + i)
                {
                    byte tokenByte = tokenKey[i & 7];
                    // Rotates the token byte left by 3 within 8 bits, so 0x81 becomes 0x0C. The
                    // token repeats every 8 data bytes.
                    tokenByte = (byte)(tokenByte << 3 | tokenByte >> 5);
                    data[i] = (byte)(data[i] ^ tokenByte);
                }
            }

            int tag = state - 12;
            byte[] output;
            int outputLength;
            if (!compressed)
            {
                output = data;
                outputLength = header;
            }
            else
            {
                // The first four bytes hold the output length, from least significant up at
                // indices 2, 3, 0 and 1. Decompression reads from index 4.
                outputLength = data[2] | data[0] << 16 | data[3] << 8 | data[1] << 24;
                output = new byte[outputLength];
                Decompress(data, 4, output);
            }

            // The ascii path maps each byte to one char and needs a specific tag. Otherwise the
            // bytes are read as UTF-16LE through Encoding.Unicode.
            if (ascii && tag == -2042861658 - seed + mix)
            {
                char[] chars = new char[outputLength];
                for (int index = 0; index < outputLength; index++)
                {
                    chars[index] = (char)output[index];
                }
                result = new string(chars);
            }
            else
            {
                result = Encoding.Unicode.GetString(output, 0, output.Length);
            }

            // If the mixed tag differs from one value, the text is replaced by a number formatted
            // with a one-char format string.
            tag += seed + 2044469587 - mix + (tag & 3) << 5;
            if (tag != (-2038629970 ^ seed ^ mix))
            {
                int number = id + header ^ -2043532892 - seed + mix ^ tag & (seed + 2044470231 ^ mix);
                builder = new StringBuilder();
                part = (seed ^ 2040241762) + mix;
                builder.Append((char)(byte)part);
                result = number.ToString(builder.ToString());
            }

            // Only when caching: the string is interned and stored. When the count reaches a set
            // value, the reader and keys are dropped, so the next miss runs the first-call setup
            // again.
            if (!noCache & store)
            {
                result = string.Intern(result);
                cache.Store(id, result);
                if (cache.GetCount() == (1182433736 - seed ^ mix))
                {
                    reader.Close();
                    reader = null;
                    sharedKey = null;
                    tokenKey = null;
                }
            }
            return result;
        }
    }

    private static AssemblyName GetAssemblyName(Assembly assembly)
    {
        try
        {
            return assembly.GetName();
        }
        catch
        {
            return new AssemblyName(assembly.FullName);
        }
    }

    /// <summary>
    /// An empty token becomes null, so callers test a single case.
    /// </summary>
    private static byte[] GetPublicKeyToken(AssemblyName name)
    {
        var token = name.GetPublicKeyToken();
        if (token != null && token.Length == 0)
            token = null;
        return token;
    }

    /// <summary>
    /// Checks the frame after index and accepts it only if its assembly's public key token has 8
    /// bytes, starting 0xB7 and ending 0x89.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool IsFrameworkCaller(StackTrace trace, int index)
    {
        StackFrame frame = trace.GetFrame(index + 1);
        Assembly assembly = frame != null ? frame.GetMethod()?.DeclaringType?.Assembly : null;
        if (assembly != null)
        {
            AssemblyName name = GetAssemblyName(assembly);
            byte[] token = GetPublicKeyToken(name);
            if (token != null && token.Length == 8 && token[0] == 0xB7 && token[7] == 0x89)
                return true;
        }
        return false;
    }

    /// <summary>
    /// A flag byte governs the next eight items, lowest bit first: a set bit means a two-byte
    /// back-reference and a clear bit one literal byte. The top 6 bits of the first byte give
    /// length minus 3, and the low 10 bits of the pair give the distance. Example: 0x08 0x05 copies
    /// 5 bytes from 5 back.
    /// </summary>
    private static void Decompress(byte[] source, int offset, byte[] target)
    {
        int written = 0;
        int copyFrom;
        int flags = 0;
        int mask = 128;
        int total = target.Length;
        while (written < total)
        {
            // mask starts at 128, so the first shift reaches 256 and loads the first flag byte.
            if ((mask = mask << 1) == 256)
            {
                mask = 1;
                flags = source[offset++];
            }
            if ((flags & mask) != 0)
            {
                int count = (source[offset] >> 2) + 3;
                int distance = (source[offset] << 8 | source[offset + 1]) & 1023;
                offset += 2;
                copyFrom = written - distance;
                // A reference before the output start ends decoding and leaves the rest of target
                // as zeros.
                if (copyFrom < 0)
                    return;
                // Copying one byte at a time lets runs overlap: distance 1 repeats the last byte
                // count times.
                while ((count = count - 1) >= 0 && written < total)
                {
                    target[written++] = target[copyFrom++];
                }
            }
            else
            {
                target[written++] = source[offset++];
            }
        }
    }

    /// <summary>
    /// Little-endian reader over the resource stream, with a 4-byte buffer reused by ReadInt16 and
    /// ReadInt32.
    /// </summary>
    private sealed class BinaryStreamReader
    {
        private Stream stream;
        private byte[] buffer;

        public BinaryStreamReader(Stream source)
        {
            stream = source;
            buffer = new byte[4];
        }

        public Stream GetStream()
        {
            return stream;
        }

        public short ReadInt16()
        {
            Fill(2);
            return (short)(buffer[0] | buffer[1] << 8);
        }

        public int ReadInt32()
        {
            Fill(4);
            return buffer[0] | buffer[1] << 8 | buffer[2] << 16 | buffer[3] << 24;
        }

        private void ThrowEndOfStream()
        {
            throw new EndOfStreamException();
        }

        /// <summary>
        /// Loops because Stream.Read may return fewer bytes than asked for. A read of 0 before size
        /// bytes throws EndOfStreamException.
        /// </summary>
        private void Fill(int size)
        {
            int offset = 0;
            int read = 0;
            if (size == 1)
            {
                read = stream.ReadByte();
                if (read == -1)
                    ThrowEndOfStream();
                buffer[0] = (byte)read;
                return;
            }
            do
            {
                read = stream.Read(buffer, offset, size - offset);
                if (read == 0)
                    ThrowEndOfStream();
                offset += read;
            } while (offset < size);
        }

        /// <summary>
        /// The field is cleared before closing, so a second Close does nothing.
        /// </summary>
        public void Close()
        {
            Stream current = stream;
            stream = null;
            if (current != null)
                current.Close();
            buffer = null;
        }

        /// <summary>
        /// A short read at end of stream returns a trimmed array instead of throwing. A negative
        /// size throws ArgumentOutOfRangeException.
        /// </summary>
        public byte[] ReadBytes(int size)
        {
            if (size < 0)
                throw new ArgumentOutOfRangeException();
            byte[] bytes = new byte[size];
            int total = 0;
            do
            {
                int read = stream.Read(bytes, total, size);
                if (read == 0)
                    break;
                total += read;
                size -= read;
            } while (size > 0);
            if (total != bytes.Length)
            {
                var trimmed = new byte[total];
                Buffer.BlockCopy(bytes, 0, trimmed, 0, total);
                bytes = trimmed;
            }
            return bytes;
        }
    }

    /// <summary>
    /// Open-addressing map from int id to string with linear probing and a power-of-two size. A
    /// null value marks an empty slot, and nothing is ever removed.
    /// </summary>
    internal sealed class StringTable
    {
        private StringTableEntry[] entries;
        private int count;

        public StringTable()
        {
            entries = new StringTableEntry[16];
        }

        public StringTable(int capacity)
        {
            // Example: capacity 20 doubles to 40, and size goes 16, 32, 64. If size overflows to
            // negative, it falls back to 16.
            int size = 16;
            capacity <<= 1;
            for (; size < capacity && size > 0; size <<= 1)
            {
            }
            if (size < 0)
                size = 16;
            entries = new StringTableEntry[size];
        }

        public int GetCount()
        {
            return count;
        }

        /// <summary>
        /// Doubles the array and reinserts every entry, recounting as it goes. If doubling
        /// overflows, the table is left as it was.
        /// </summary>
        private void Grow()
        {
            int index, k;
            StringTableEntry[] oldEntries = entries;
            int oldSize = oldEntries.Length;
            int newSize = oldSize * 2;
            if (newSize <= 0)
                return;
            var newEntries = new StringTableEntry[newSize];
            int filled = 0;

            for (k = 0; k < oldSize; k++)
            {
                string value = oldEntries[k].value;
                if (value != null)
                {
                    int hash = oldEntries[k].hash;
                    index = hash & newSize - 1;
                    while (true)
                    {
                        if (newEntries[index].value == null)
                        {
                            newEntries[index].value = value;
                            newEntries[index].hash = hash;
                            filled++;
                            break;
                        }
                        index++;
                        if (index >= newSize)
                            index = 0;
                    }
                }
            }
            entries = newEntries;
            count = filled;
        }

        /// <summary>
        /// Probes from hash &amp; (size-1) until the hash matches or an empty slot appears. Store
        /// keeps the table at most half full, so an empty slot always ends the loop.
        /// </summary>
        public string Lookup(int hash)
        {
            var table = entries;
            var size = table.Length;
            int index = hash & size - 1;
            string value = null;
            while (true)
            {
                if (table[index].hash == hash)
                {
                    value = table[index].value;
                    break;
                }

                if (table[index].value == null)
                    break;

                index++;
                if (index >= size)
                    index = 0;
            }

            return value;
        }

        public void Store(int hash, string value)
        {
            int index;
            var table = entries;
            var size = table.Length;
            // Growing once count passes half the size keeps the probe chains short and leaves
            // empty slots.
            var limit = size >> 1;
            index = hash & size - 1;
            while (true)
            {
                int existing = table[index].hash;
                bool empty = table[index].value == null;
                // An existing id has its value overwritten without changing count. A new id takes
                // the first empty slot.
                if (existing == hash | empty)
                {
                    table[index].value = value;
                    if (empty)
                    {
                        table[index].hash = hash;
                        count++;
                        if (count > limit)
                            Grow();
                    }
                    return;
                }

                index++;
                if (index >= size)
                    index = 0;
            }
        }

        /// <summary>
        /// hash stores the id, and value is null while the slot is unused.
        /// </summary>
        internal struct StringTableEntry
        {
            public int hash;
            public string value;
        }
    }
}
