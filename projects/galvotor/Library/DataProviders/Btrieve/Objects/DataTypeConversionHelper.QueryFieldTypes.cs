/*
 * Type names, all lower case, that GetSelectStatement writes as the second part of each Btrieve
 * query field (name|type|start|size), so a query's field list is a set of such strings.
 */
namespace galvotor.Library.DataProviders.Btrieve.Objects
{
    public static partial class DataTypeConversionHelper
    {
        #region Query field type names
        /// <summary>
        /// The type names a query field is written with (name|type|start|size); each stands for one
        /// FieldDataTypeEnum in CreateFieldTypePairs.
        /// </summary>
        public const string BtrieveQueryFieldTypeChar = "char";
        public const string BtrieveQueryFieldTypeCharTrimEnd = "char_trimend";
        public const string BtrieveQueryFieldTypeVarChar = "varchar";
        public const string BtrieveQueryFieldTypeFloat = "float";
        public const string BtrieveQueryFieldTypeIntStringFloat = "float_intstring";
        public const string BtrieveQueryFieldTypeDate = "date";
        public const string BtrieveQueryFieldTypeInteger = "integer";
        public const string BtrieveQueryFieldTypeInteger_9 = "integer_9";
        public const string BtrieveQueryFieldTypeInteger_18 = "integer_18";
        public const string BtrieveQueryFieldTypeInteger_23 = "integer_23";
        /// <summary>
        /// TestConnection selects only one field of this type, named RecordIndex with start 1 and
        /// size 0, to open a file and read its first record.
        /// </summary>
        public const string BtrieveQueryFieldTypeIndex = "index";
        #endregion
    }
}
