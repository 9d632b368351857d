using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace galvotor.Tests.Explorer
{
    /// <summary>
    /// The stand-alone screens (database explorer, storage viewer, flag editor) run alone, after the
    /// other tests: they share the WinForms message loop of the display and the SQLite storage's static
    /// connections.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class ExplorerCollection
    {
        public const string Name = "Explorer";

        /// <summary>
        /// Handles the queued window messages until the condition holds or 30 s passed (the
        /// package export and the queries run beside the message loop).
        /// </summary>
        public static bool PumpUntil(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > 30000) return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }

            return true;
        }

        /// <summary>
        /// Mono's WindowsFormsSynchronizationContext posts every continuation (the code after an
        /// await on the UI thread) to one control made by the thread that used it first, which need
        /// not be the thread that runs this test; until the result is disposed they go to this
        /// thread's message loop, as they do in the program with its one UI thread.
        /// </summary>
        public static IDisposable ContinuationsOnThisThread()
        {
            var field = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic);
            var before = field?.GetValue(null);
            var control = new Control();
            control.CreateControl();
            field?.SetValue(null, control);
            return new Restore(() =>
            {
                field?.SetValue(null, before);
                control.Dispose();
            });
        }

        private sealed class Restore : IDisposable
        {
            private readonly Action action;

            public Restore(Action action)
            {
                this.action = action;
            }

            public void Dispose()
            {
                action();
            }
        }

        /// <summary>The control and every control inside it, depth first.</summary>
        public static IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (var grandChild in Descendants(child))
                    yield return grandChild;
            }
        }

        public static T Find<T>(Control control) where T : Control
        {
            return Descendants(control).OfType<T>().First();
        }
    }
}
