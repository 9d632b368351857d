using System;
using System.Diagnostics;
using System.Windows.Forms;
using Xunit;

namespace galvotor.Tests.UI
{
    /// <summary>
    /// The window tests run alone, after the others: they share the WinForms message loop of the
    /// display and the program's static theme, language and splash state.
    /// </summary>
    [CollectionDefinition("UI", DisableParallelization = true)]
    public class UiCollection
    {
        /// <summary>Handles the queued window messages until the condition holds or 5 s passed.</summary>
        public static bool PumpUntil(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > 5000) return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }

            return true;
        }
    }
}
