/*
 * Lists the commands that ProcessCommand accepts and dispatches to the splash.
 */
namespace galvotor.Library.UI.SplashScreen {
    public enum SplashScreenCommand {
        Initialize,
        StartItem,
        EndItem,
        Stop,
        SetItems,
        SetCurrentAction
    }
}
