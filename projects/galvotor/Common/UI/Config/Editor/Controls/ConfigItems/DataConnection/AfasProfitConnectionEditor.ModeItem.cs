/*
 * Plain get and set methods for the ModeItem's mode and description strings; each setter stores
 * the given value and each getter returns it unchanged.
 */
namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems.DataConnection
{
	public partial class AfasProfitConnectionEditor
	{
		private sealed partial class ModeItem
		{
			public string GetMode()
			{
				return mode;
			}

			public void SetMode(string value)
			{
				mode = value;
			}

			public string GetDescription()
			{
				return description;
			}

			public void SetDescription(string value)
			{
				description = value;
			}
		}
	}
}
