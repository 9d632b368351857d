/*
 * Holds raw JSON text for one installed product, linked through InstalledProductId to an
 * InstalledProduct's Id; the JSON is stored as a string and not parsed here.
 */
namespace galvotor.OfflineAccount.Objects
{
    public class InstalledProductContent
    {

        private string _InstalledProductId;

        public string InstalledProductId
        {
            get { return _InstalledProductId; }
            set { _InstalledProductId = value; }
        }

        private string _ContentJson;

        public string ContentJson
        {
            get { return _ContentJson; }
            set { _ContentJson = value; }
        }
       
    }
}
