using System.Collections.Generic;

namespace galvotor.Library.DataProviders.TextFixedLength
{
    /// <summary>
    /// Settings of the fixed-length text provider: the files to read and how many lines make up
    /// one record.
    /// </summary>
    public class TextFixedLengthConnectionObject
    {
        /// <summary>
        /// The list is created once and never replaced, so callers fill it through FileLocations.
        /// </summary>
        private readonly List<string> fileLocations = new List<string>();

        /// <summary>
        /// Kept as text as the editor enters it; the reader parses it as an integer.
        /// </summary>
        private string linesPerTextBlock = "1";

        /// <summary>
        /// The files to use as a source
        /// </summary>
        public List<string> FileLocations
        {
            get { return fileLocations; }
        }

        /// <summary>
        /// The number of lines that make up one record (default: 1)
        /// </summary>
        public string LinesPerTextBlock
        {
            get { return linesPerTextBlock; }
            set { linesPerTextBlock = value; }
        }
    }
}
