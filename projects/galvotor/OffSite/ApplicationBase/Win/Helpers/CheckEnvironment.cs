/*
 * Reports whether the operating system is 64-bit by passing Environment.Is64BitOperatingSystem
 * straight through.
 */
using System;

namespace galvotor.OffSite.ApplicationBase.Win.Helpers {
    public static class CheckEnvironment {
        public static bool Is64BitOperatingSystem {
            get { return Environment.Is64BitOperatingSystem; }
        }
    }
}
