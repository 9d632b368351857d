using galvotor.OffSite.Application;
using galvotor.OffSite.ApplicationBase.Win;

using System.Windows.Forms;

public sealed class StartupApplication : ApplicationBase<ResolverClass>
{
    public StartupApplication()
    {
    }

    public void RunMainForm(bool uiOnly)
    {
        // A self-update runs unless the program was started with ui_only. The main form opens in
        // either case, once the update call returns.
        if (!uiOnly)
        {
            UpdaterAndStarter.UpdateSelf(null, false);
        }
        Application.Run(new MainForm());
    }
}
