using System.Data.Common;
using galvotor.Library.DataProviders.OleDb;
using galvotor.Library.DataProviders.VisualFoxPro.Objects;

namespace galvotor.Library.DataProviders.VisualFoxPro
{
    /// <summary>
    /// Visual FoxPro tables through the FoxPro OLE DB provider: an OLE DB provider whose connection
    /// string is edited as a VfpConnectionObject.
    /// </summary>
    public class VisualFoxProDataProvider : OleDbDataProvider
    {
        public VisualFoxProDataProvider()
        {
        }

        public override DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new VfpConnectionStringBuilder();
        }
    }
}
