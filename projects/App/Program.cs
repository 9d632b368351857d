/*
 * Program entry point that picks one of three modes from the command-line arguments: self-update,
 * the interactive UI, or an offline scheduled run. Logging and WinForms settings are set up first,
 * then the arguments decide the mode. Exceptions from any mode end in the outer catch, which logs
 * them, including type loader errors, and lets Main return.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using galvotor.Common.Objects.Scheduling;
using galvotor.Library.ArgumentProcessor;
using galvotor.Library.BaseObjects;
using galvotor.Library.Logging;
using galvotor.OffSite.Application;

static class Program
{
    
    [STAThread]
    private static void Main(string[] args)
    {
        // Assigned only on the scheduled-run path.
        ApplicationStartObject argumentObject;

        try
        {
            // Holds the arguments one per line, used only in log and exception messages.
            var sb = new System.Text.StringBuilder();
            if (args != null)
                foreach (var s in args)
                    sb.AppendLine(s);

            DevExpress.Data.Helpers.ServerModeCore.DefaultForceCaseInsensitiveForAnySource = true;

            // The loggers do not filter by the level given here (Off); the log4net logger's root
            // level decides: Info and above, Debug too with verbose logging.
            Logger.InitInstance(galvotor.Library.Logging.Log4Net.Logger.InitInstance("Shell Logging"), LogLevelEnum.Off);

            Logger.Instance.Debug("DevExpress License set.");
            // Must follow Logger.InitInstance, since it reads Logger.Instance.
            ManageProgress.Logger = Logger.Instance;
            Application.EnableVisualStyles();
            // UI-thread exceptions are raised through Application.ThreadException instead of
            // escaping the message loop.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.SetCompatibleTextRenderingDefault(false);

            // Any argument containing "update" in any letter case wins over every other mode: the
            // updater gets the joined arguments and the process exits without opening the
            // interface. The scheduled run's flag -noupdater (checked below) is not one of them.
            if (args != null && args.Where(x => x.ToLower().Contains("update") && x != "-noupdater")
                    .Any())
            {
                UpdaterAndStarter.UpdateSelf(JoinArguments(args), true);
                Environment.Exit(0);
            }

            // The UI starts with no arguments or a single "ui_only" in any letter case, with
            // padding trimmed.
            if (  args == null
               || args.Length == 0
               || (args.Length == 1 && args[0].ToLower().Trim() == "ui_only"))
            {
                bool justStartUiWithoutAccountAndUser = false;
                // Unlike the check above, this one is exact: "UI_ONLY" or " ui_only" still opens
                // the UI, but with the flag false.
                if (args != null
                        && args.Length == 1
                        && args[0] == "ui_only")
                {
                    justStartUiWithoutAccountAndUser = true;
                }

                new StartupApplication().RunMainForm(justStartUiWithoutAccountAndUser);
                Environment.Exit(0);
            }
            else 
            {
                // With this setting on, any other arguments also just open the full UI.
                if (!galvotor.Library.OffSiteEnvironment.GalvotorSettings.StartUIVersionWithParameters)
                {
                    try
                    {
                        // Unlike the update mode above, this call passes false and does not exit,
                        // so the scheduled run continues after it unless -noupdater is given.
                        if (!args.Where(x => x == "-noupdater")
                                .Any())
                        {
                            UpdaterAndStarter.UpdateSelf(JoinArguments(args), false);
                        }


                        Logger.Instance.Debug($"Converting args='{sb.ToString()}' to ApplicationStartObject ...");
                        argumentObject = ArgumentProcessor.ConvertArgumentsToObject<ApplicationStartObject>(args, null);
                        Logger.Instance.Debug($"Conversion done, correcting ID and name...");

                        // A null result or null AccountId or UserId throws here and ends in the
                        // catch below.
                        argumentObject = CorrectApplicationStartObject(argumentObject);

                        // If either ID is empty, nothing runs and Main returns without a message.
                        if (argumentObject != null
                            && !string.IsNullOrEmpty(argumentObject.AccountId)
                            && !string.IsNullOrEmpty(argumentObject.UserId))
                        {
                            var scheduleApplication = new OfflineScheduleApplication();
                            Logger.Instance.Debug($"Calling oneShotOn3ServerCaller.Run...");

                            scheduleApplication.StartApplication(argumentObject);
                        }
                    }
                    catch (Exception exception)
                    {
                        Logger.Instance.Debug($"cannot Convert args='{sb.ToString()}' to ApplicationStartObject", exception);
                        // Rethrown wrapped with the arguments so the outer catch logs it with its
                        // stack trace.
                        throw new Exception($"cannot Convert args='{sb.ToString()}' to ApplicationStartObject", exception);
                    }
                }
                else
                {
                    Logger.Instance.Debug($"starting ui app with args='{sb.ToString()}'");
                    new StartupApplication().RunMainForm(false);
                    Environment.Exit(0);
                }
            }
        }
        catch (Exception exception)
        {
            Logger.Instance.Error($"Exception: {exception.Message}{Environment.NewLine}" +
                                  $"InnerException: {exception.InnerException}{Environment.NewLine}" +
                                  $"Stacktrace: {exception.StackTrace}", exception);
           var innerException = exception;
            // Walks the inner-exception chain, because a ReflectionTypeLoadException hides its
            // causes in LoaderExceptions rather than in InnerException.
            while (innerException != null)
            {
                if (innerException is ReflectionTypeLoadException typeLoadException)
                {
                    foreach (var loaderException in typeLoadException.LoaderExceptions)
                    {
                        Logger.Instance.Error("LoaderExceptions: ", loaderException);
                    }
                }
                innerException = innerException.InnerException;
            }
        }
    }

    /// <summary>
    /// Prefixes every argument with a space, so ["-a", "b"] gives " -a b"; a null or empty array
    /// gives null.
    /// </summary>
    public static string JoinArguments(string[] args)
    {
        String argsString = null;
        if (args != null)
        {
            foreach (var arg in args)
            {
                argsString += $" {arg}";
            }
        }
        return argsString;
    }

    /// <summary>
    /// Lowercases both IDs with the invariant culture, changing the given instance in place and
    /// returning it.
    /// </summary>
    private static ApplicationStartObject CorrectApplicationStartObject(ApplicationStartObject applicationStartObject)
    {
        applicationStartObject.AccountId = applicationStartObject.AccountId.ToLowerInvariant();
        applicationStartObject.UserId = applicationStartObject.UserId.ToLowerInvariant();
        return applicationStartObject;
    }
}
