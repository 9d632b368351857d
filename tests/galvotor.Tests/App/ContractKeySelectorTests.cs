/*
 * Checks the key dialog that GetPrivateKey opens when given the hash of the expected key and a
 * hash function. In the first test a WinForms timer types keys into the open dialog and clicks OK,
 * first with a wrong key and then with the right one. A second test asks for a contract that has
 * no key hash and gets a generated key without the dialog being shown.
 */
using System;
using System.Windows.Forms;
using galvotor.OffSite.UI.Popup;
using Xunit;

namespace galvotor.Tests.App
{
    /// <summary>
    /// The product's key dialog (ContractKeySelector), which the contract service asks for the
    /// contract's private key when this computer holds none that matches.
    /// </summary>
    [Collection("App")]
    public class ContractKeySelectorTests
    {
        /// <summary>
        /// A hash the test can predict, so Hash("secret") gives "hash:secret" and only the key
        /// "secret" matches it.
        /// </summary>
        static string Hash(string key)
        {
            return "hash:" + key;
        }

        [Fact]
        public void AWrongKeyIsRefusedAndTheMatchingOneIsTaken()
        {
            using (var selector = new ContractKeySelector())
            using (var timer = new Timer { Interval = 100 })
            {
                var steps = 0;
                bool errorShown = false;
                timer.Tick += (s, e) =>
                {
                    // Ticks that come before the dialog is shown, or after it has closed, do
                    // nothing.
                    if (!selector.Visible) return;
                    TextBox key = AppCollection.Find<TextBox>(selector, "themeableTextBox_Key");
                    Button ok = AppCollection.Find<Button>(selector, "themeableButton_Ok");
                    // The first visible tick (steps is 0) enters the wrong key; the next visible
                    // tick enters the right one and stops the timer.
                    if (steps++ == 0)
                    {
                        key.Text = "wrong";
                        ok.PerformClick();
                        // Read right after the refused click, while the dialog is still open.
                        errorShown = AppCollection.Find<Label>(selector, "themeableLabel_Error").Visible;
                        return;
                    }
                    key.Text = "secret";
                    ok.PerformClick();
                    timer.Stop();
                };
                timer.Start();

                // The ticks act while this call has the dialog open, so the assertions below
                // depend on both clicks having run.
                DialogResult result = selector.GetPrivateKey(Hash("secret"), Hash);

                Assert.True(errorShown);
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal("secret", selector.NewKey);
            }
        }

        [Fact]
        public void AContractWithoutKeyGetsANewOneWithoutAsking()
        {
            using (var selector = new ContractKeySelector())
            {
                // No hash and true as the third argument: the result is OK without any input.
                Assert.Equal(DialogResult.OK, selector.GetPrivateKey(null, Hash, true));

                Assert.False(selector.Visible);
                // The new key is Base64 text that decodes to 32 bytes.
                Assert.Equal(32, Convert.FromBase64String(selector.NewKey).Length);
            }
        }
    }
}
