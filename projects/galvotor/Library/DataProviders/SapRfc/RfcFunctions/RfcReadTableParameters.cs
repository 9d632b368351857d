/*
 * Carries what one table-read RFC call needs: function name, table, field list, WHERE text,
 * delimiter, row count and skip, and a schema-only switch. It also holds field and alias maps
 * worked out from the SQL select list. SapRfcDataProvider fills an instance while parsing a query
 * and hands it to the SapRfcDataReader it creates.
 */
using System.Collections.Generic;
using System.Linq;

namespace galvotor.Library.DataProviders.SapRfc.RfcFunctions
{
    public class RfcReadTableParameters
    {
        private ILookup<string, string> sapToAlias;
        private string delimiter;
        private string table;
        private string fieldNames;
        private string whereClause;
        private int rowCount;
        private int rowSkips;
        private bool getSchemaOnly;

        /// <summary>
        /// Default name; the provider always sets FunctionName itself, and it also falls back to
        /// this name when none is configured.
        /// </summary>
        private string functionName = "RFC_READ_TABLE";
        public string FunctionName
        {
            get { return functionName; }
            set { functionName = value; }
        }


        /// <summary>
        /// Alias name mapped to the SAP field it renames, e.g. "MATNR AS M" gives M → MATNR.
        /// </summary>
        private Dictionary<string, string> aliasses = new Dictionary<string, string>();
        public Dictionary<string, string> Aliasses
        {
            get { return aliasses; }
        }

        private void SetAliasses(Dictionary<string, string> i)
        {
            this.aliasses = i;
        }

        /// <summary>
        /// Inverse of Aliasses, as a lookup because one SAP field can carry several alias names. It
        /// is not updated when Aliasses changes and must be rebuilt after aliases are added.
        /// </summary>
        public ILookup<string, string> SapToAlias
        {
            get { return sapToAlias; }
            set { sapToAlias = value; }
        }


        /// <summary>
        /// Select items as trimmed raw text; being a set, repeated items collapse to one entry.
        /// </summary>
        private HashSet<string> allFields = new HashSet<string>();
        public HashSet<string> AllFields
        {
            get { return allFields; }
        }

        private void SetAllFields(HashSet<string> i)
        {
            this.allFields = i;
        }

        /// <summary>
        /// Untrimmed raw select item text mapped to its zero-based position in the select list.
        /// </summary>
        private Dictionary<string, int> queryFieldIndexes = new Dictionary<string, int>();
        public Dictionary<string, int> QueryFieldIndexes
        {
            get { return queryFieldIndexes; }
        }
        private void SetQueryFieldIndexes(Dictionary<string, int> i)
        {
            this.queryFieldIndexes = i;
        }

        public string Delimiter
        {
            get { return delimiter; }
            set { delimiter = value; }
        }

        public string Table
        {
            get { return table; }
            set { table = value; }
        }

        public string FieldNames
        {
            get { return fieldNames; }
            set { fieldNames = value; }
        }

        public string WhereClause
        {
            get { return whereClause; }
            set { whereClause = value; }
        }

        public int RowCount
        {
            get { return rowCount; }
            set { rowCount = value; }
        }

        public int RowSkips
        {
            get { return rowSkips; }
            set { rowSkips = value; }
        }

        public bool GetSchemaOnly
        {
            get { return getSchemaOnly; }
            set { getSchemaOnly = value; }
        }

        /// <summary>
        /// Gives the "NODATA" marker only when GetSchemaOnly is set, otherwise an empty string.
        /// </summary>
        public string NoData()
        {
            if (GetSchemaOnly)
            {
                return "NODATA";
            }
            return string.Empty;
        }
    }
}
