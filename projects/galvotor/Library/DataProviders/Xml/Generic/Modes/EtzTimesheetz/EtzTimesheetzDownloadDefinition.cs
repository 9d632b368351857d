/*
 * Plain holder for the resource and operation names of an EtzTimesheetz download; both start null
 * and have no serialization or file-extension logic here.
 */
namespace galvotor.Library.DataProviders.Xml.Generic.Modes.EtzTimesheetz
{
    public class EtzTimesheetzDownloadDefinition
    {
        private string resourceName;
        private string operationName;

        public EtzTimesheetzDownloadDefinition()
        {
        }

        public string ResourceName
        {
            get { return resourceName; }
            set { resourceName = value; }
        }

        public string OperationName
        {
            get { return operationName; }
            set { operationName = value; }
        }
    }
}
