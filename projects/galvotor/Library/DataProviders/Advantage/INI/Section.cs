/*
 * Models one bracketed INI section as an ordered list of comment, blank and key/value entries.
 * Parse reads lines from a shared index until the next "[" line. Serialize writes the header
 * followed by the comments and key/value pairs. GetValue looks up a value by key, ignoring case.
 */
#region

using System;
using System.Collections.Generic;
using System.Text;

#endregion

namespace galvotor.Library.DataProviders.Advantage.INI
{
    public class Section
    {
        #region constructor

        public Section()
        {
            Items = new List<BaseItem>();
        }

        #endregion

        #region attributes

        private List<BaseItem> _Items;
        private string _Key;

        #endregion

        #region properties

        public List<BaseItem> Items
        {
            get => _Items;
            set => _Items = value;
        }

        public string Key
        {
            get => _Key;
            set => _Key = value;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Entries whose exact type is neither Comment nor Item, such as Empty entries, are left
        /// out of the output. Key must not be null because it is trimmed, and no line break is
        /// added after the header here.
        /// </summary>
        public static string Serialize(Section section)
        {
            var output = new StringBuilder();
            output.AppendFormat("[{0}]", section.Key.Trim());
            foreach (var item in section.Items)
            {
                if (item.GetType() == typeof(Comment))
                {
                    var comment = (Comment) item;
                    output.Append(Comment.SerializeComment(comment));
                }

                if (item.GetType() == typeof(Item))
                {
                    var i = (Item) item;
                    output.Append(Item.SerializeItem(i));
                }
            }

            return output.ToString();
        }

        /// <summary>
        /// Returns the value of the first Item whose key matches ignoring case, so "Port" matches
        /// "port", or null when no key matches.
        /// </summary>
        public string GetValue(string itemkey)
        {
            foreach (var item in Items)
                if (item.GetType() == typeof(Item))
                {
                    var i = (Item) item;
                    if (i.Key.Equals(itemkey, StringComparison.OrdinalIgnoreCase)) return i.Value;
                }

            return null;
        }

        public override string ToString()
        {
            // Falls back to the type name when Key is null or empty.
            if (string.IsNullOrEmpty(Key)) return base.ToString();
            return Key.ToString();
        }

        #endregion

        #region internal methods

        /// <summary>
        /// On return, index points at the last line this section consumed, so a caller must advance
        /// it before parsing the next section.
        /// </summary>
        internal static Section Parse(string[] lines, ref int index)
        {
            var section = new Section();

            if (!lines[index].Trim().StartsWith("[")) return null; // End of file or not called correctly!

            if (lines[index].Trim().StartsWith("["))
                section.Key = lines[index].Trim(' ', '[', ']');

            index++;

            while (index < lines.Length)
            {
                if (lines[index].Trim().StartsWith("["))
                {
                    // Undoes the loop's increment so the next header line is not skipped.
                    index--; // step back
                    return section;
                }

                if (lines[index].Trim().StartsWith(";"))
                {
                    section.Items.Add(Comment.DeserializeComment(lines, index));
                }
                else if (string.IsNullOrEmpty(lines[index]))
                {
                    section.Items.Add(Empty.DeserializeEmpty(lines, index));
                }
                else
                {
                    section.Items.Add(Item.DeserializeItem(lines, index));
                }

                index++;
            }

            return section;
        }

        #endregion
    }
}
