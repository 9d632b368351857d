using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace galvotor.Library.DataProviders.SnelStart.Objects
{
    /// <summary>
    /// The button of the AdminId row: logs into the SnelStart gateway with the user name and
    /// password of the edited connection and lets the user choose the administration there; its id
    /// becomes the value.
    /// </summary>
    public class SnelstartGatewayTypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var connection = context?.Instance as SnelstartConnectionObject;
            if (connection == null)
            {
                return value;
            }

            var gateway = new SnelstartGatewayLateBoundWrapper();
            if (!gateway.Login(connection.UID, connection.PWD, false))
            {
                throw new Exception("Failed to login to SnelStart Gateway.");
            }
            return gateway.SelectAdmin().ToString();
        }
    }
}
