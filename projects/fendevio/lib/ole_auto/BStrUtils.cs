using fendevio.lib.com;

namespace fendevio.lib.ole_auto {
    public static class BStrUtils {

        #region AllocBStr

        /// <summary>Cannot pass null to a separate function.</summary>
        public static unsafe System.IntPtr AllocBStr(IComApiProvider comApiProvider, char ch) {
            // The address of the parameter copy is passed with length 1, so the BSTR holds exactly
            // one character and needs no null terminator.
            System.IntPtr ppv = comApiProvider.SysAllocStringLen(&ch, 1u);
            // SysAllocStringLen returns zero only on allocation failure, so zero is mapped to
            // OutOfMemoryException.
            if (ppv==System.IntPtr.Zero) throw new System.OutOfMemoryException();
            return ppv;
        }

        /// <summary>Returns IntPtr.Zero if the nullptr is passed in. Will never otherwise return Zero.</summary>
        /// <exception cref="System.OutOfMemoryException"/>
        public static unsafe System.IntPtr AllocBStr(IComApiProvider comApiProvider, string? str) {
            if (str==null) return System.IntPtr.Zero;
            // The length is taken from Length, not from a terminator, so embedded null characters
            // are copied into the BSTR.
            uint len = structure.ToUnsigned.Exec(str.Length);
            System.IntPtr ppv;
            // The fixed block pins the string only during the copy; the returned BSTR does not
            // reference the managed buffer.
            fixed (char* srcPtr = str)  ppv = comApiProvider.SysAllocStringLen(srcPtr, len);
            if (ppv==System.IntPtr.Zero) throw new System.OutOfMemoryException();
            return ppv;
        }
        /// <summary>Returns IntPtr.Zero if the nullptr is passed in. Will never otherwise return Zero. Passing in a null-terminated string will not throw an error, but it *will* change the behavior of later sys-calls.</summary>
        /// <exception cref="System.OutOfMemoryException"/>
        public static unsafe System.IntPtr AllocBStr(IComApiProvider comApiProvider, char[]? chars) {
            if (chars==null) return System.IntPtr.Zero;
            // Every array element, including any trailing null, counts toward the BSTR length.
            uint len = structure.ToUnsigned.Exec(chars.Length);
            System.IntPtr ppv;
            fixed (char* srcPtr = chars)  ppv = comApiProvider.SysAllocStringLen(srcPtr, len);
            if (ppv==System.IntPtr.Zero) throw new System.OutOfMemoryException();
            return ppv;
        }

        #endregion
    }

}
