/*
 * Drives the progress splash screen on a real WinForms window. It starts the splash over an 800 by
 * 600 parent and feeds ManageProgress two weighted elements, with start and end events.
 * UiCollection.PumpUntil then waits for the bar and labels to follow. ManageProgress is used
 * through static members, so its state lasts beyond this test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using galvotor.Library.BaseObjects;
using galvotor.Library.UI.SplashScreen;
using Xunit;

namespace galvotor.Tests.UI
{
    /// <summary>
    /// The progress splash screen over a window, fed by ManageProgress as the program's jobs report
    /// their steps.
    /// </summary>
    [Collection("UI")]
    public class SplashScreenTests
    {
        /// <summary>
        /// Searches all nested controls for the name and takes exactly one match, so Single throws
        /// if there are none or several.
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void TheSplashScreenShowsOverItsWindowAndAdvancesWithTheReportedSteps()
        {
            var parent = new Form { ClientSize = new Size(800, 600) };
            try
            {
                parent.Show();
                // Processes pending messages so the parent is on screen before the splash starts
                // over it.
                Application.DoEvents();

                SplashScreen.Start(parent, "Importing", null);
                // Single also proves that exactly one splash form is open.
                var splash = Application.OpenForms.OfType<SplashScreen>().Single();
                Assert.True(splash.Visible);
                Assert.Equal("Importing", Find<Label>(splash, "LabelTitle").Text);

                // Import takes 1 s and export 3 s, so they weigh 25 and 75 of the bar.
                ManageProgress.ProgressElementsCollection = new List<ProgressElements>
                {
                    new ProgressElements { Name = "import", LastExecutionDuration = TimeSpan.FromSeconds(1) },
                    new ProgressElements { Name = "export", LastExecutionDuration = TimeSpan.FromSeconds(3) }
                };
                var bar = Find<ProgressBar>(splash, "progressBar");
                var itemLabel = Find<Label>(splash, "labelItemName");
                // Until an element ends, the label counts zero of the two elements.
                Assert.True(UiCollection.PumpUntil(() => itemLabel.Text == "Item: 0/2"));

                ManageProgress.StartingProgessElement("import");
                ManageProgress.EndedProgressElement("import");
                // Ending import alone adds its share, so the bar must reach exactly 25. If the
                // wait times out, the message shows the value the bar actually reached.
                Assert.True(UiCollection.PumpUntil(() => bar.Value == 25), "bar at " + bar.Value);
                Assert.Equal("Items processed: 1/2 ", itemLabel.Text);

                // The current action is appended after the count and a space, so the label shows
                // it once export ends, even though export was never started.
                ManageProgress.SetCurrentAction("Writing the export file");
                ManageProgress.EndedProgressElement("export");
                Assert.True(UiCollection.PumpUntil(() => bar.Value == 100), "bar at " + bar.Value);
                Assert.Equal("Items processed: 2/2 Writing the export file", itemLabel.Text);

                // Stop is followed by pumping messages until no SplashScreen remains among the
                // open forms.
                SplashScreen.Stop(parent);
                Assert.True(UiCollection.PumpUntil(() => !Application.OpenForms.OfType<SplashScreen>().Any()));
            }
            finally
            {
                // The parent is disposed even when an assertion fails, so no window stays open for
                // later UI tests.
                parent.Dispose();
            }
        }
    }
}
