/*
 * Describes a data file and collects its field layouts, which GetQuerySelect reads in list order
 * to build the select columns. The temp-file settings are only stored here, with no logic
 * attached.
 */
using System.Collections.Generic;

namespace galvotor.Library.DataProviders.Btrieve.Objects
{   // Contains the full dbfFile definition, along with a list of field definitions

    public class FileDefinition
    {
        public string fileName;
        private bool _copyFileToTempDirectory;
        private string _tempDirectory;
        private bool _autoDeleteTempFile;

        /// <summary>
        /// Kept equal to fields.Count only by the two add methods; adding to the public fields list
        /// directly leaves it behind.
        /// </summary>
        public int fieldCount;
        public string tableName;
        public List<FieldDefinition> fields;

        public string ShortFileName;
        public long recCount;

        /// <summary>
        /// Starts with an empty list, so GetQuerySelect on a new definition returns an empty
        /// string.
        /// </summary>
        public FileDefinition()
        {
            fieldCount = 0;
            fields = new List<FieldDefinition>();
        }

        #region Temp file settings
        public bool CopyFileToTempDirectory
        {
            get
            {
                return _copyFileToTempDirectory;
            }
            set
            {
                _copyFileToTempDirectory = value;
            }
        }

        public string TempDirectory
        {
            get
            {
                return _tempDirectory;
            }
            set
            {
                _tempDirectory = value;
            }
        }
        public bool AutoDeleteTempFile
        {
            get
            {
                return _autoDeleteTempFile;
            }
            set
            {
                _autoDeleteTempFile = value;
            }
        }

        #endregion
        /// <summary>
        /// Appends in call order, which becomes column order in the query; both add methods always
        /// return true and accept duplicate names.
        /// </summary>
        public bool AddFieldDefinition(string name, int startPos, int length, sbyte decimals, FieldDataTypeEnum fldType)
        {
            fields.Add(new FieldDefinition(name, startPos, length, decimals, fldType));
            fieldCount++;
            return true;
        }

        /// <summary>
        /// Same as AddFieldDefinition but takes the type before the position, and decimals defaults
        /// to 0.
        /// </summary>
        public bool AddField(string name, FieldDataTypeEnum fldType, int startPos, int length, sbyte decimals = 0)
        {
            fields.Add(new FieldDefinition(name, startPos, length, decimals, fldType));
            fieldCount++;
            return true;
        }
    }
}
