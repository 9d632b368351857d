/*
 * Produces a 64-bit thumbprint built from this assembly's public key token, its simple name, the
 * metadata token of IntegrityChecker and a seed from the nested Seed*Deriver classes.
 * ResourceStringDecoder.DecodeString folds the low 32 bits of this thumbprint into its session
 * key. The first accepted call builds the value and keeps it in the shared cipherState, and later
 * calls reload it from there, all under a lock on that object. TeaCipherState holds the value as
 * two ints that go through 32 shift/add/xor rounds in SaveState and the mirrored rounds in
 * LoadState. Each entry point first checks its calling assembly and a frame of the stack.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using System.Diagnostics;

internal static class IntegrityChecker
{
    #region Temp Fields

    /// <summary>
    /// The one store for the cached thumbprint, and also the lock object. Its constructor saves 0,
    /// and ComputeChecksum reads a loaded 0 as "not built yet".
    /// </summary>
    private static TeaCipherState cipherState = new TeaCipherState();

    #endregion
    #region Static Methods

    /// <summary>
    /// NoInlining keeps this method as its own frame, so GetCallingAssembly and the frame count in
    /// IsCallerInAssembly see the real caller.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static long ComputeChecksum()
    {
        // Callers from another assembly, or failing the stack check, get 0. DecodeString then XORs
        // 0 into its key instead of the thumbprint.
        if (Assembly.GetCallingAssembly() != typeof(IntegrityChecker).Assembly || !IsTrustedCaller()) return 0;

        long thumbprint;
        var target = cipherState;
        // The lock keeps load, build and save together, so concurrent first calls store a single
        // value.
        lock (target)
        {
            thumbprint = cipherState.LoadState();

            if (thumbprint == 0)
            {
                var assembly = Assembly.GetExecutingAssembly();
                var thumbprintBytes = new System.Collections.Generic.List<byte>();
                AssemblyName an;
                // If GetName throws, the name is rebuilt by parsing FullName.
                try
                {
                    an = assembly.GetName();
                }
                catch
                {
                    an = new AssemblyName(assembly.FullName);
                }
                var publicKeyToken = an.GetPublicKeyToken();
                // An unsigned assembly gives an empty token, which is treated like null, so only a
                // signed assembly adds key-token bytes.
                if (publicKeyToken != null && publicKeyToken.Length == 0) publicKeyToken = null;
                if (publicKeyToken != null)
                {
                    thumbprintBytes.AddRange(publicKeyToken);
                }
                thumbprintBytes.AddRange(Encoding.Unicode.GetBytes(an.Name));
                int typeToken = GetTypeToken(typeof(IntegrityChecker));
                int seed = SeedFourDeriver.DeriveSeedFour();
                // The type token bytes and the seed bytes are interleaved in this fixed order, and
                // any reordering changes the thumbprint.
                thumbprintBytes.Add((byte)(typeToken >> 16));
                thumbprintBytes.Add((byte)(seed >> 24));
                thumbprintBytes.Add((byte)(typeToken >> 8));
                thumbprintBytes.Add((byte)(seed >> 16));
                thumbprintBytes.Add((byte)(typeToken >> 24));
                thumbprintBytes.Add((byte)seed);
                thumbprintBytes.Add((byte)typeToken);
                thumbprintBytes.Add((byte)(seed >> 8));
                var n = thumbprintBytes.Count;
                ulong tp = 0;
                // Each byte is added into a 64-bit accumulator and mixed, and the byte is then
                // zeroed in the list. Example with a first byte of 1: tp=1, then
                // 1+(1<<20)=0x100001, then XOR with 0x100001>>12=0x100 gives 0x100101.
                for (int i = 0; i != n; i++)
                {
                    tp += thumbprintBytes[i];
                    tp += tp << 20;
                    tp ^= tp >> 12;
                    thumbprintBytes[i] = (byte)0;
                }
                // Closing shift/add/xor steps spread the influence of the last bytes over all 64
                // bits before the constant XOR.
                tp += tp << 6;
                tp ^= tp >> 22;
                tp += tp << 30;
                thumbprint = (long)tp;
                thumbprint ^= -7164703392264667077L;
                cipherState.SaveState(thumbprint);
            }
        }
        return thumbprint;
    }

    /// <summary>
    /// Only wraps IsCallerInAssembly, and its extra frame is counted in that method's fixed frame
    /// index.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool IsTrustedCaller()
    {
        if (!IsCallerInAssembly()) return false;
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool IsCallerInAssembly()
    {
        var st = new StackTrace();
        // Frame 0 is IsCallerInAssembly, 1 is IsTrustedCaller, and 2 is the checking method
        // (ComputeChecksum, LoadState or SaveState). So frame 3 is whoever called that checking
        // method.
        var sf = st.GetFrame(3);
        var mb = sf == null ? null : sf.GetMethod();
        var type = mb == null ? null : mb.DeclaringType;
        // A frame declared on RuntimeMethodHandle is where a reflection invoke appears, and it is
        // rejected. So are a missing frame or type, and a type from another assembly.
        if (type == typeof(RuntimeMethodHandle)) return false;
        if (type == null) return false;
        if (type.Assembly != typeof(IntegrityChecker).Assembly)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// A metadata token is fixed within one compiled assembly, so every seed derived from these
    /// tokens is constant per build.
    /// </summary>
    private static int GetTypeToken(Type type) { return type.MetadataToken; }

    #endregion

    /// <summary>
    /// Each Seed*Deriver mixes metadata tokens of the deriver classes through MixOperations, so
    /// each result depends only on those tokens.
    /// </summary>
    private sealed class SeedOneDeriver
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int DeriveSeedOne()
        {
            return unchecked(MixOperations.CombineXorMix(
                MixOperations.CombineXorDiff(SeedThreeDeriver.DeriveSeedThree() ^ ~-~-(-~~-~-527758449), GetTypeToken(typeof(SeedTwoDeriver))),
                MixOperations.CombineDiffXor(GetTypeToken(typeof(SeedFourDeriver)) ^ GetTypeToken(typeof(SeedSixDeriver)), -~~-(-~-~-~~-1936661691))));
        }
    }

    private sealed class SeedTwoDeriver
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int DeriveSeedTwo()
        {
            return MixOperations.CombineXorMix(GetTypeToken(typeof(SeedTwoDeriver)),
                MixOperations.CombineXorDiff(GetTypeToken(typeof(SeedFourDeriver)),
                    MixOperations.CombineDiffXor(GetTypeToken(typeof(SeedThreeDeriver)),
                        MixOperations.CombineXorMix(GetTypeToken(typeof(SeedOneDeriver)),
                            MixOperations.CombineXorDiff(GetTypeToken(typeof(SeedFiveDeriver)), GetTypeToken(typeof(SeedSixDeriver)))))));
        }
    }

    private sealed class SeedThreeDeriver
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int DeriveSeedThree()
        {
            return MixOperations.CombineXorDiff(GetTypeToken(typeof(SeedOneDeriver)),
                GetTypeToken(typeof(SeedTwoDeriver)) ^ MixOperations.CombineDiffXor(GetTypeToken(typeof(SeedThreeDeriver)),
                    MixOperations.CombineXorMix(GetTypeToken(typeof(SeedSixDeriver)), SeedTwoDeriver.DeriveSeedTwo())));
        }
    }

    /// <summary>
    /// Used by ComputeChecksum. Its calls chain Four to Six to Five to One and Three, and then to
    /// Two, with no cycle, so evaluation ends.
    /// </summary>
    private sealed class SeedFourDeriver
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int DeriveSeedFour()
        {
            return MixOperations.CombineXorMix(
                MixOperations.CombineDiffXor(GetTypeToken(typeof(SeedThreeDeriver)),
                    MixOperations.CombineXorMix(GetTypeToken(typeof(SeedFourDeriver)), GetTypeToken(typeof(SeedFiveDeriver)))),
                SeedSixDeriver.DeriveSeedSix());
        }
    }

    private sealed class SeedFiveDeriver
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int DeriveSeedFive()
        {
            return MixOperations.CombineDiffXor(
                MixOperations.CombineDiffXor(SeedOneDeriver.DeriveSeedOne(),
                    MixOperations.CombineXorDiff(GetTypeToken(typeof(SeedFiveDeriver)), SeedThreeDeriver.DeriveSeedThree())),
                GetTypeToken(typeof(SeedSixDeriver)));
        }
    }

    private sealed class SeedSixDeriver
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int DeriveSeedSix()
        {
            return MixOperations.CombineXorDiff(GetTypeToken(typeof(SeedSixDeriver)),
                MixOperations.CombineXorMix(
                    MixOperations.CombineDiffXor(GetTypeToken(typeof(SeedFiveDeriver)), GetTypeToken(typeof(SeedFourDeriver))),
                    MixOperations.CombineXorMix(GetTypeToken(typeof(SeedOneDeriver)) ^ unchecked(-~~-~-~-(-~~-2118289767)), SeedFiveDeriver.DeriveSeedFive())));
        }
    }

    /// <summary>
    /// Keeps a 64-bit value as two enciphered ints. SaveState splits the value and runs the rounds,
    /// and LoadState runs the mirrored rounds and joins the halves.
    /// </summary>
    private sealed class TeaCipherState
    {
        private const int PlaceholderKey0 = 0x00000000;
        private const int PlaceholderKey1 = 0x00000000;
        private const int PlaceholderKey2 = 0x00000000;
        private const int PlaceholderKey3 = 0x00000000;

        /// <summary>
        /// vy holds the low half and ta the high half after SaveState.
        /// </summary>
        private int vy;
        private int ta;

        /// <summary>
        /// Goes through SaveState so the fields start as the enciphered form of 0. Frame 3 seen
        /// from IsCallerInAssembly is this constructor, a type in this assembly.
        /// </summary>
        internal TeaCipherState()
        {
            SaveState(0L);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal long LoadState()
        {
            // A caller from another assembly, or one failing the stack check, gets a fixed
            // constant instead of the stored value.
            if (Assembly.GetCallingAssembly() != typeof(TeaCipherState).Assembly) return 2918384L;
            if (!IsTrustedCaller()) return 2918384L;
            // The key words live only in this local array and are zeroed after the loop.
            int[] key = new int[4];
            key[3] = PlaceholderKey3;
            key[1] = PlaceholderKey1;
            key[2] = PlaceholderKey2;
            key[0] = PlaceholderKey0;
            var v = vy;
            var other = ta;
            int delta, sum, i;
            ulong combined64;
            // delta and sum start from constants. Each of the 32 rounds mirrors SaveState in
            // reverse order, subtracting where SaveState adds.
            delta = ~unchecked(-(-~~-~-~-~1640531523));
            sum = ~unchecked(-~-(-~~-(-~~957401310)));
            for (i = 0; i != 32; i++)
            {
                other -= (v << 4 ^ v >> 5) + v ^ sum + key[sum >> 11 & 3];
                sum -= delta;
                v -= (other << 4 ^ other >> 5) + other ^ sum + key[sum & 3];
            }
            for (int k = 0; k != 4; k++) key[k] = 0;
            // other becomes the high 32 bits and v the low 32. The uint cast keeps a negative v
            // from sign-extending into the high half.
            combined64 = (ulong)other << 32;
            combined64 |= (uint)v;
            return (long)combined64;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SaveState(long p)
        {
            // A rejected caller leaves the stored fields unchanged.
            if (Assembly.GetCallingAssembly() != typeof(TeaCipherState).Assembly) return;
            if (!IsTrustedCaller()) return;
            int[] key = new int[4];
            key[1] = PlaceholderKey1;
            key[0] = PlaceholderKey0;
            key[2] = PlaceholderKey2;
            key[3] = PlaceholderKey3;
            int v, other, i, j, sum;
            int delta = unchecked(-~-~-~-~~-~1640531529);
            // The low half goes to v and the high half to other, the same split that LoadState
            // joins back.
            v = (int)p;
            other = (int)(p >> 32);
            sum = 0;
            // In each round sum grows by delta, and the key word comes from sum's low two bits or
            // from bits 11 and 12.
            for (j = 0; j != 32; j++)
            {
                v += (other << 4 ^ other >> 5) + other ^ sum + key[sum & 3];
                sum += delta;
                other += (v << 4 ^ v >> 5) + v ^ sum + key[sum >> 11 & 3];
            }
            for (i = 0; i != 4; i = i + 1) key[i] = 0;
            vy = v;
            ta = other;
        }
    }

    /// <summary>
    /// Mixers used by the seed derivers. Precedence matters: in CombineXorDiff the minus binds
    /// tighter than ^, so it is d ^ (a - constant).
    /// </summary>
    private static class MixOperations
    {
        internal static int CombineXorDiff(int d, int a) { return d ^ a - unchecked(-~~-(-~-~~-1528030999)); }
        internal static int CombineDiffXor(int d, int a) { return unchecked(d - ~-(-~~-~-~-~1401915288) ^ a + -~-~~-(-~~-1184777833)); }
        internal static int CombineXorMix(int d, int a) { return d ^ (a - ~unchecked(-(-~-~~-(-~~-23360154))) ^ d - a); }
    }
}
