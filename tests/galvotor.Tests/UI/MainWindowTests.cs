/*
 * Tests the main window built from Header, MainContent and Footer by docking. They check that
 * ThemeSetter colours each part and also reaches a control outside any window, and that
 * LanguageSetter swaps the footer link texts between a saved pack and the built-in English ones.
 * They also check that MainContent holds one content control at a time and centres undocked
 * content, and that ThemeableEnumPicker takes values of a second enum type. State that outlives a
 * test is undone in finally blocks: the German pack file, the pack saved under that code, and the
 * static ThemeSetter.GlobalTheme.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using galvotor.Library.Language;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.OffSiteEnvironment;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.Theme;
using galvotor.Library.UI.Style.ThemeableControls;
using Xunit;
using StyleLanguageItems = galvotor.Library.UI.Style.LanguageItems;

namespace galvotor.Tests.UI
{
    /// <summary>
    /// The program's main window frame as MainForm builds it: Header on top, MainContent in the
    /// middle, Footer at the bottom, themed and translated through ThemeSetter and LanguageSetter.
    /// </summary>
    [Collection("UI")]
    public class MainWindowTests
    {
        /// <summary>
        /// Language code under which the first test saves its translation pack and under which the
        /// cleanup later removes it.
        /// </summary>
        const string German = "de";

        /// <summary>
        /// The Fill control is added first and the Top and Bottom ones after it, because WinForms
        /// docks children from the last one added back to the first. Header and footer therefore
        /// claim their strips before MainContent fills the rest, leaving it 1008 by 730 - 81 - 66 =
        /// 583 pixels.
        /// </summary>
        static Form NewMainWindow(out Header header, out MainContent mainContent, out Footer footer)
        {
            var form = new Form { ClientSize = new Size(1008, 730) };
            mainContent = new MainContent { Dock = DockStyle.Fill };
            header = new Header { Dock = DockStyle.Top, Height = 81 };
            footer = new Footer { Dock = DockStyle.Bottom, Height = 66 };
            form.Controls.Add(mainContent);
            form.Controls.Add(header);
            form.Controls.Add(footer);
            return form;
        }

        /// <summary>
        /// One translation entry keyed by the full type name of StyleLanguageItems and a member
        /// name, carrying the translated text in a single LanguageItem attribute.
        /// </summary>
        static TranslationItem Item(string member, string text)
        {
            return new TranslationItem
            {
                MemberClassName = typeof(StyleLanguageItems).FullName,
                MemberName = member,
                MemberAttribute = new List<MemberAttribute> { new MemberAttribute { LanguageAttributeType = LanguageAttributeTypeEnum.LanguageItem, MemberText = text } }
            };
        }

        [Fact]
        public void HeaderContentAndFooterShowTheDefaultThemeAndTheFooterFollowsTheLanguage()
        {
            // The pack holds only the two footer link texts. The finally block deletes its file
            // from the languages folder and saves null under the same code, so later tests don't
            // pick it up.
            LanguageManager.SaveLanguagePack(German, new LanguagePack
            {
                LanguageCode = German,
                LanguageDescription = German,
                TranslationItems = new List<TranslationItem>
                {
                    Item(nameof(StyleLanguageItems.ThemeableControlsFooterLinkLabel1), "Lizenzinformationen"),
                    Item(nameof(StyleLanguageItems.ThemeableControlsFooterLinkLabel3), "Datenschutz")
                }
            });
            var form = NewMainWindow(out var header, out var mainContent, out var footer);
            try
            {
                var theme = new DefaultTheme();
                // The theme is set on the form only; the header and footer asserts show that it is
                // passed down to the child controls.
                ThemeSetter.SetMainTheme(form, theme);
                form.Show();
                var content = new Label { Text = "Accounts", Size = new Size(200, 100) };
                mainContent.Content = content;
                // Lets the queued layout and paint messages run, so the docked controls have their
                // final sizes and visibility before the checks.
                Application.DoEvents();

                Assert.True(header.Visible && mainContent.Visible && footer.Visible);
                Assert.Equal(theme.HeaderBackColor, header.BackColor);
                Assert.Equal(theme.FooterBackColor, footer.BackColor);
                // Find with searchAllChildren true looks through nested controls by Name; Single
                // fails the test if the footer holds none or several of that name.
                var left = (LinkLabel)footer.Controls.Find("leftLinkLabel", true).Single();
                var right = (LinkLabel)footer.Controls.Find("rightLinkLabel", true).Single();
                Assert.Equal(theme.FooterLinkTextColor, left.LinkColor);
                Assert.Same(content, mainContent.Content);

                // Switching to the pack replaces both link texts, and switching back to English
                // below restores the built-in ones. The setter therefore rewrites the texts on
                // every call, not only the first time.
                LanguageSetter.SetLanguage(form, German);
                Assert.Equal("Lizenzinformationen", left.Text);
                Assert.Equal("Datenschutz", right.Text);

                LanguageSetter.SetLanguage(form, "en");
                Assert.Equal("Licensing Information", left.Text);
                Assert.Equal("Privacy Policy", right.Text);
            }
            finally
            {
                // Runs even when an assert fails, because the pack file and the pack saved under
                // the code would otherwise stay for other tests.
                form.Dispose();
                File.Delete(Path.Combine(GalvotorFolders.LanguagesFolder.FullName, German + ".json"));
                LanguageManager.SaveLanguagePack(German, null);
            }
        }

        [Fact]
        public void TheFootersCopyrightLineNamesTheOwner()
        {
            // A Footer never placed on a form already has its link labels. The expected text takes
            // its end year from DateTime.Now, so it follows the clock of the machine running the
            // test.
            using (var footer = new Footer())
            {
                var center = (LinkLabel)footer.Controls.Find("centerLinkLabel", true).Single();
                Assert.Equal($"2015-{DateTime.Now.Year} von NorreTor – entwickelt im SMT des NorreTor", center.Text);
            }
        }

        [Fact]
        public void MainContentCentresFreeContentReplacesThePreviousOneAndLeavesDockedContentToLayout()
        {
            // Only MainContent is needed; the discarded header and footer still take their docked
            // strips.
            var form = NewMainWindow(out _, out var mainContent, out _);
            try
            {
                form.Show();
                var first = new Label { Text = "first" };
                // Setting Content a second time must remove the first control: the asserts below
                // check that it has no parent and that MainContent holds a single control.
                mainContent.Content = first;
                var free = new Panel { Size = new Size(200, 100), Anchor = AnchorStyles.None };
                mainContent.Content = free;

                Assert.Single(mainContent.Controls.Cast<Control>());
                Assert.Same(free, mainContent.Content);
                Assert.Null(first.Parent);
                // Undocked content with Anchor None is centred: in the 1008 by 583 MainContent the
                // 200 by 100 panel lands at ((1008-200)/2, (583-100)/2) = (404, 241) after integer
                // division.
                Assert.Equal(new Point((mainContent.Width - 200) / 2, (mainContent.Height - 100) / 2), free.Location);

                var docked = new Panel { Dock = DockStyle.Fill };
                mainContent.Content = docked;
                // Docked content is left to WinForms layout, so a Fill panel takes the whole
                // client area instead of being moved to the centre.
                Assert.Equal(mainContent.ClientSize, docked.Size);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void AThemeSetOnAControlOutsideAWindowReachesItsChildren()
        {
            // The window gets one theme and a panel outside any window gets another; the footer
            // inside the panel must follow the panel's theme, not the window's.
            var form = NewMainWindow(out _, out _, out _);
            var detached = new Panel();
            var footer = new Footer();
            detached.Controls.Add(footer);
            try
            {
                ThemeSetter.SetMainTheme(form, new DefaultTheme());
                var other = new OtherTheme();
                ThemeSetter.SetMainTheme(detached, other);

                Assert.Same(other, footer.Theme);
                Assert.Equal(Color.DarkBlue, footer.BackColor);
            }
            finally
            {
                // GlobalTheme is static and shared by every test, so it is cleared here before the
                // controls are disposed.
                ThemeSetter.GlobalTheme = null;
                footer.Dispose();
                detached.Dispose();
                form.Dispose();
            }
        }

        [Fact]
        public void TheEnumPickerKeepsAValueOfAnEnumTypeItDidNotListYet()
        {
            var form = new Form();
            var picker = new ThemeableEnumPicker();
            form.Controls.Add(picker);
            try
            {
                form.Show();
                picker.SelectedValue = DayOfWeek.Wednesday;
                // SelectedValue comes back typed as Enum, so the expected value is cast for
                // Assert.Equal to pick the same comparison.
                Assert.Equal((Enum)DayOfWeek.Wednesday, picker.SelectedValue);

                // A value of a different enum type must come back unchanged, though until now the
                // picker had listed DayOfWeek values.
                picker.SelectedValue = DockStyle.Right;
                Assert.Equal((Enum)DockStyle.Right, picker.SelectedValue);
            }
            finally
            {
                form.Dispose();
            }
        }

        /// <summary>
        /// Re-implements ITheme to override only FooterBackColor as DarkBlue; every other member
        /// still comes from DefaultTheme.
        /// </summary>
        class OtherTheme : DefaultTheme, ITheme
        {
            Color ITheme.FooterBackColor => Color.DarkBlue;
        }
    }
}
