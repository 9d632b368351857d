/*
 * Single-property wrapper that holds items as one unparsed string, null until set.
 */
namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.EasyBill
{
    public class EasyBillResponseFormat
    {

        #region Init

        private string _items;
        #endregion
        #region Constructor

        public EasyBillResponseFormat()
        {

        }
        #endregion

        #region Properties

        public string items
        {
            get => _items;
            set => _items = value;
        }
        #endregion
    }
}
