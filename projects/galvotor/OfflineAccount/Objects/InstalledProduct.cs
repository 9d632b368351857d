/*
 * Names an installed product by a string Id, which InstalledProductContent refers to through its
 * InstalledProductId.
 */
namespace galvotor.OfflineAccount.Objects
{
    

    public class InstalledProduct
    {

        private string _Id;

        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private string _Name;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

    }
}
