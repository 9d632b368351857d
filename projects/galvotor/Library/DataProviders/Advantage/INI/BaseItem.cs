#region

using System;

#endregion

namespace galvotor.Library.DataProviders.Advantage.INI
{
    /// <summary>
    /// One line of a section: a key=value item, a comment or an empty line.
    /// </summary>
    public abstract class BaseItem
    {
    }

    public class Item : BaseItem
    {
        #region properties

        public string Key { get; set; }

        public string Value { get; set; }

        #endregion

        #region public methods

        /// <summary>
        /// The item on a line of its own: a line break, then key=value.
        /// </summary>
        public static string SerializeItem(Item item)
        {
            return Environment.NewLine + item.Key.Trim() + "=" + item.Value;
        }

        /// <summary>
        /// The text before the first '=' is the key (trimmed), the rest the value; a line without
        /// '=' is a key with an empty value.
        /// </summary>
        public static Item DeserializeItem(string[] lines, int index)
        {
            var line = lines[index];
            var separator = line.IndexOf('=');
            if (separator < 0) return new Item { Key = line.Trim(), Value = string.Empty };
            return new Item { Key = line.Substring(0, separator).Trim(), Value = line.Substring(separator + 1).Trim() };
        }

        public override string ToString()
        {
            return Key;
        }

        #endregion
    }

    public class Comment : BaseItem
    {
        /// <summary>
        /// The text after the ';'.
        /// </summary>
        public string Text { get; set; }

        public static string SerializeComment(Comment comment)
        {
            return Environment.NewLine + ";" + comment.Text;
        }

        public static Comment DeserializeComment(string[] lines, int index)
        {
            var line = lines[index].Trim();
            return new Comment { Text = line.Substring(1) };
        }
    }

    public class Empty : BaseItem
    {
        public static Empty DeserializeEmpty(string[] lines, int index)
        {
            return new Empty();
        }
    }
}
