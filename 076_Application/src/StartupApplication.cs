using galvotor.OffSite.Application;
using galvotor.OffSite.ApplicationBase.Win;

using System.Windows.Forms;

public sealed class StartupApplication : ApplicationBase<ResolverClass>
{
    public StartupApplication()
    {
    }

    public void RunMainForm(bool userIsValidated)
    {
        // A self-update runs only for an unvalidated user. The main form opens in either case,
        // once the update call returns.
        if (!userIsValidated)
        {
            UpdaterAndStarter.UpdateSelf(null, false);
        }
        Application.Run(new MainForm());
    }
}
