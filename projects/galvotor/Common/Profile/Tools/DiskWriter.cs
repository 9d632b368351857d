/*
 * Writes a stream to a named file in the folder given by DiskTransferSettings. If the folder is
 * missing, it is created first when the settings allow it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using galvotor.Common.Profile.ProfileObjectTypes;
using galvotor.Library.Language;

using System.IO;

namespace galvotor.Common.Profile.Tools
{
    public class DiskWriter
    {
        public DiskWriter()
        {
        }

        public static void WriteFile(DiskTransferSettings settings, string fileName, Stream stream)
        {
            var destinationFolder = new DirectoryInfo(settings.DestinationFolder);
            if (!destinationFolder.Exists)
            {
                if (settings.CreateDestinationFolder)
                    destinationFolder.Create();
                else
                {
                    // Thrown when the folder is missing and CreateDestinationFolder is false, so
                    // nothing is written.
                    throw new Exception(ResourceStrings.GetString(-966521421));
                }
            }

            // FileMode.Create overwrites any existing file of the same name. The copy starts at
            // the stream's current position, which is not rewound.
            using (var fs = new FileStream(Path.Combine(destinationFolder.FullName, fileName), FileMode.Create))
            {
                stream.CopyTo(fs);
                fs.Flush();
            }
        }
    }
}
