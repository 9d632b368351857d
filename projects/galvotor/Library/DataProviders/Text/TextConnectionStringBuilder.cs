/*
 * Converts between a connection string's key/value pairs and a TextConnectionObject.
 * SetTextConnectionObject writes each setting under its property name as the key, with the file
 * list joined by '|'. GetTextConnectionObject starts from a new object that holds its defaults. It
 * overwrites only the settings whose keys are present, passing each one to the file-list, string
 * or single-character binder.
 */
using System.Data.Common;
using System.Linq;

namespace galvotor.Library.DataProviders.Text
{
    public class TextConnectionStringBuilder : DbConnectionStringBuilder
    {
        public TextConnectionObject GetTextConnectionObject()
        {
            // Keys missing from the builder leave the object's defaults in place, such as ',' for
            // Delimiter and "UTF-8" for Encoding.
            TextConnectionObject textConnectionObject = new TextConnectionObject();
            PopulateStringProperty(textConnectionObject, nameof(TextConnectionObject.FileLocations));
            PopulateStringProperty(textConnectionObject, nameof(TextConnectionObject.Delimiter));
            PopulateStringProperty(textConnectionObject, nameof(TextConnectionObject.Quote));
            PopulateStringProperty(textConnectionObject, nameof(TextConnectionObject.Escape));
            PopulateStringProperty(textConnectionObject, nameof(TextConnectionObject.Comment));
            PopulateStringProperty(textConnectionObject, nameof(TextConnectionObject.Encoding));
            return textConnectionObject;
        }
        public void SetTextConnectionObject(TextConnectionObject textConnectionObject)
        {
            // A path that itself contains '|' comes back as two entries, because BindFileLocations
            // splits on that character.
            this[nameof(TextConnectionObject.FileLocations)] = string.Join("|", textConnectionObject.FileLocations);
            this[nameof(TextConnectionObject.Delimiter)] = textConnectionObject.Delimiter;
            this[nameof(TextConnectionObject.Quote)] = textConnectionObject.Quote;
            this[nameof(TextConnectionObject.Escape)] = textConnectionObject.Escape;
            this[nameof(TextConnectionObject.Comment)] = textConnectionObject.Comment;
            this[nameof(TextConnectionObject.Encoding)] = textConnectionObject.Encoding;
        }
        private void PopulateStringProperty(TextConnectionObject textConnectionObject, string propertyName)
        {
            // ShouldSerialize is true only when the key exists, so a missing key is skipped and
            // its default is kept rather than cleared.
            if (ShouldSerialize(propertyName))
            {
                if (propertyName == nameof(TextConnectionObject.FileLocations))
                {
                    BindFileLocations(textConnectionObject);
                } else if (propertyName is nameof(TextConnectionObject.Encoding))
                {
                    BindString(textConnectionObject, propertyName);
                }
                else
                {
                    BindChar(textConnectionObject, propertyName);
                }
            }
        }

        /// <summary>
        /// Only the first character of the stored text is used, so "ab" gives 'a', and an empty
        /// value gives '\0'.
        /// </summary>
        private void BindChar(TextConnectionObject textConnectionObject, string propertyName)
        {
            var property = typeof(TextConnectionObject).GetProperty(propertyName);
            var str = (string)this[propertyName];
            if (string.IsNullOrEmpty(str))
            {
                property.SetValue(textConnectionObject, '\0');
            }
            else
            {
                property.SetValue(textConnectionObject, str[0]);
            }
        }
        /// <summary>
        /// An empty value sets Encoding to null rather than keeping the UTF-8 default.
        /// </summary>
        private void BindString(TextConnectionObject textConnectionObject, string propertyName)
        {
            var property = typeof(TextConnectionObject).GetProperty(propertyName);
            var value = (string)this[propertyName];
            if (string.IsNullOrEmpty(value))
            {
                property.SetValue(textConnectionObject, null);
            }
            else
            {
                property.SetValue(textConnectionObject, value);
            }
        }

        /// <summary>
        /// Custom deserialization method for the file locations.
        /// </summary>
        private void BindFileLocations(TextConnectionObject textConnectionObject)
        {
            var value = this[nameof(TextConnectionObject.FileLocations)];
            // Blank segments are dropped before the rest are trimmed, so " a.csv| |b.csv " gives
            // "a.csv" and "b.csv".
            var fileLocations = value?.ToString().Split('|').Where(p => string.IsNullOrWhiteSpace(p) == false).Select(p => p.Trim());
            // The paths are appended to the list the new object already owns, since FileLocations
            // has no setter.
            if (fileLocations != null) textConnectionObject.FileLocations.AddRange(fileLocations);
        }

    }
}
