/*
 * Plain holder for the id, uri and type strings of an OData entry's metadata. All three start
 * null, and nothing here validates or normalises them.
 */
namespace galvotor.Library.DataProviders.OData.SAPS4HanaCloud
{
    public class __Metadata
    {
        public __Metadata()
        {

        }

        private string _id;
        private string _uri;
        private string _type;

        public string id
        {
            set { this._id = value; }
            get { return this._id; }
        }

        public string uri
        {
            set { this._uri = value; }
            get { return this._uri; }
        }

        public string type
        {
            set { this._type = value; }
            get { return this._type; }
        }
    }
}
