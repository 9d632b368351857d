using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using galvotor.Tests.Portal;
using Xunit;

namespace galvotor.Tests.App
{
    /// <summary>
    /// The program's start (App.exe) against the portal stand-in: the tests run alone, after
    /// the others, since they share the program's static state (logged-on user, account, WinForms
    /// message loop) and start product processes that talk back over this process's pipe.
    /// </summary>
    [CollectionDefinition("App", DisableParallelization = true)]
    public class AppCollection : ICollectionFixture<PortalFixture>
    {
        /// <summary>Handles the queued window messages until the condition holds or the time is up.</summary>
        public static bool PumpUntil(Func<bool> condition, int milliseconds = 60000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds) return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }

            return true;
        }

        /// <summary>
        /// Closes the message boxes that are open (a modal one would wait for a click) and gives
        /// their texts.
        /// </summary>
        public static string[] CloseMessageBoxes()
        {
            Form[] boxes = Application.OpenForms.Cast<Form>().Where(f => f.GetType().FullName.Contains("MessageBox")).ToArray();
            foreach (Form box in boxes)
            {
                box.Close();
            }
            return boxes.Select(b => string.Join(" ", b.Controls.Cast<Control>().Select(c => c.Text).Concat(new[] { b.Text }))).ToArray();
        }

        /// <summary>The control of that name below the root.</summary>
        public static T Find<T>(Control root, string name) where T : Control
        {
            return root.Controls.Find(name, true).OfType<T>().Single();
        }
    }
}
