/*
 * Empty control type deriving from the non-generic ConfigItemControlBase; it adds no members.
 */
using System.ComponentModel;
using System.Windows.Forms;
using galvotor.Library.ConfigItems.Config.ConfigItems;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems
{
	public class DecimalControl : ConfigItemControlBase
	{
		public DecimalControl()
		{
		}
	}
}
