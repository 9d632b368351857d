internal sealed class HashCode
{
    internal static uint GetFNV1aHash(string str)
    {
        // A null string hashes to 0, which is not the offset basis.
        uint hash = 0;

        if (str != null)
        {
            // Initial Value of a FNV1a Hash (offset basis 2166136261 = 0x811c9dc5)
            hash = 2166136261;

            for (int i = 0; i < str.Length; i++)
            {
                // Multiply by the 32 bit FNV Prime
                hash = unchecked((str[i] ^ hash) * 16777619);
            }
        }
        return hash;
    }
}
