/*
 * Holds the single __metadata object of an OData result entry.
 */
namespace galvotor.Library.DataProviders.OData.SAPS4HanaCloud
{
    public class Result
    {
        public Result()
        {
        }

        private __Metadata _metadata;

        public __Metadata __metadata
        {
            set { this._metadata = value; }
            get { return this._metadata; }
        }
    }
}
