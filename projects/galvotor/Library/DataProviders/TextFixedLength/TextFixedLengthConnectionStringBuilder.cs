/*
 * Converts between the builder's key/value entries and a TextFixedLengthConnectionObject.
 * SetTextConnectionObject writes both keys, joining the paths with '|', and
 * GetTextConnectionObject reads them back into a new object.
 */
using System.Data.Common;
using System.Linq;

namespace galvotor.Library.DataProviders.TextFixedLength
{
    /// <summary>
    /// Connection string builder of the fixed-length text provider: keys FileLocations
    /// (pipe-separated) and LinesPerTextBlock.
    /// </summary>
    public class TextFixedLengthConnectionStringBuilder : DbConnectionStringBuilder
    {
        public TextFixedLengthConnectionObject GetTextConnectionObject()
        {
            TextFixedLengthConnectionObject textConnectionObject = new TextFixedLengthConnectionObject();
            // ShouldSerialize tells whether the key is present; for an absent key the new object
            // keeps its default, an empty list or "1".
            if (ShouldSerialize(nameof(TextFixedLengthConnectionObject.FileLocations)))
            {
                // Blank parts are dropped and the rest trimmed, so "a.txt| |b.txt " gives a.txt
                // and b.txt.
                var fileLocations = this[nameof(TextFixedLengthConnectionObject.FileLocations)]?.ToString().Split('|')
                    .Where(p => string.IsNullOrWhiteSpace(p) == false).Select(p => p.Trim());
                if (fileLocations != null) textConnectionObject.FileLocations.AddRange(fileLocations);
            }
            if (ShouldSerialize(nameof(TextFixedLengthConnectionObject.LinesPerTextBlock)))
            {
                // The text is copied without being parsed.
                textConnectionObject.LinesPerTextBlock = this[nameof(TextFixedLengthConnectionObject.LinesPerTextBlock)]?.ToString();
            }
            return textConnectionObject;
        }

        public void SetTextConnectionObject(TextFixedLengthConnectionObject textConnectionObject)
        {
            // ["a.txt","b.txt"] becomes "a.txt|b.txt", which the Split in GetTextConnectionObject
            // turns back into the same two entries.
            this[nameof(TextFixedLengthConnectionObject.FileLocations)] = string.Join("|", textConnectionObject.FileLocations);
            this[nameof(TextFixedLengthConnectionObject.LinesPerTextBlock)] = textConnectionObject.LinesPerTextBlock;
        }
    }
}
