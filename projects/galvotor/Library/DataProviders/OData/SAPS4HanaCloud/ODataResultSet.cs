/*
 * Holds one page of OData results; the property names __count and results match the JSON field
 * names, so the fields bind to them without attributes.
 */
namespace galvotor.Library.DataProviders.OData.SAPS4HanaCloud
{
    public class ODataResultSet
    {
        private int _count;
        private Result[] _results;

        public ODataResultSet() {}

        public int __count
        {
            get => this._count;
            set { this._count = value; }
        }

        public Result[] results
        {
            get => this._results;
            set { this._results = value; }
        }
    }
}
