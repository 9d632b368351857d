/*
 * Converter table for one source type, with separate simple-target and array-target arrays. Get
 * picks one of them by a flag bit in the destination ID and indexes it, giving null on any miss.
 */
namespace fendevio.data.oledb.core.dbvalues
{
    internal struct Core_DBValueCvtMap
    {
        public Core_DBValueCvtMap
        (
            Core_DBValueCvt[] to_simple,
            Core_DBValueCvt[] to_array
        )
        {
            this.m_to_simple = to_simple;
            this.m_to_array = to_array;
        }

        public Core_DBValueCvt Get(Core_DBValueID destTypeID)
        {
            var raw_testTypeId = (int)destTypeID;

            // Bit 0x2000 selects the array table and is cleared to form the index. For example,
            // raw 0x2003 reads m_to_array[3], while raw 0x0003 reads m_to_simple[3].
            if ((raw_testTypeId & 0x2000) == 0x2000)
            {
                return Helper__Get
                (
                    this.m_to_array,
                    raw_testTypeId & ~0x2000
                );
            }
            else
            {
                return Helper__Get
                (
                    this.m_to_simple,
                    raw_testTypeId
                );
            }
        }

        private static Core_DBValueCvt Helper__Get
        (
            Core_DBValueCvt[] cvts,
            int idx
        )
        {
            // A missing table, a negative index or an index past the end all give null, never an
            // exception.
            if (cvts == null)
            {
                return null;
            }

            if (idx < 0)
            {
                return null;
            }

            if (idx >= cvts.Length)
            {
                return null;
            }

            return cvts[idx];
        }

        private Core_DBValueCvt[] m_to_simple;
        private Core_DBValueCvt[] m_to_array;
    }
}
