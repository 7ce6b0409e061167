/*
 * Checks the view settings of the main form: zoom from the context menu, the interface language
 * with its right-to-left layout, the font, stay-on-top and the dictionary pane. It also checks
 * that help and about links go to the desktop's opener, and that the window's place, size and
 * splitter are kept for the next start. Choices are saved in MyProperties.Instance and outlast a
 * run, so each test that changes one puts it back in a finally block. The last test relies on that
 * saving by starting the form twice.
 */
using AmanuensisWinPC;
using FastColoredTextBoxNS;

namespace Amanuensis.Tests
{
    public class FormViewTests
    {
        /// <summary>
        /// Setting SelectedIndex does not raise SelectionChangeCommitted, which WinForms raises
        /// only for a user's choice, so the test raises it by reflection on ComboBox.
        /// </summary>
        private static void Choose(ComboBox combo, string item)
        {
            combo.SelectedIndex = combo.Items.IndexOf(item);
            RunningForm.Raise(combo, typeof(ComboBox), "OnSelectionChangeCommitted", EventArgs.Empty);
        }

        [Fact]
        public void ContextMenuZoomsTheTextItWasOpenedOn()
        {
            using (RunningForm running = new RunningForm())
            {
                MyFCTB context = running.Find<MyFCTB>("fctbBook");
                // The menu items act on the box the menu was opened on: the dictionary view's zoom
                // stays at 100 through all these clicks.
                RunningForm.ClickMenuItem(context, "ctm_zoomin");
                Assert.True(context.Zoom > 100);
                RunningForm.ClickMenuItem(context, "ctm_zoomout");
                RunningForm.ClickMenuItem(context, "ctm_zoomout");
                Assert.True(context.Zoom < 100);
                RunningForm.ClickMenuItem(context, "ctm_zoomreset");
                // Reset gives exactly 100, however many steps in or out came before.
                Assert.Equal(100, context.Zoom);
                Assert.Equal(100, running.Find<MyFCTB>("HSFctbBook").Zoom);
            }
        }

        [Fact]
        public void LanguageChoiceReloadsTheInterfaceAndIsSaved()
        {
            using (RunningForm running = new RunningForm())
            {
                ComboBox languages = running.Find<ComboBox>("comboBoxLanguage");
                try
                {
                    // The first reload fills the list with the languages the program ships.
                    Choose(languages, "English");
                    // After that reload the German entry is in the list; the tab page, the button
                    // and the saved Language all follow it.
                    Choose(languages, "Deutsch");
                    Assert.Equal("Standardsuche", running.Find<TabPage>("tabPageStandard").Text);
                    Assert.Equal("Suche starten", running.Find<Button>("buttonStartSearch").Text);
                    Assert.Equal("de", MyProperties.Instance.Language);

                    // The entry beginning with "ال" is picked from the list by that prefix alone.
                    Choose(languages, languages.Items.Cast<string>().Single(l => l.StartsWith("ال")));
                    // That language mirrors the tab page but leaves the search box left to right.
                    Assert.Equal(RightToLeft.Yes, running.Find<TabPage>("tabPageStandard").RightToLeft);
                    Assert.Equal(RightToLeft.No, running.Find<TextBox>("textBoxStandardFind").RightToLeft);
                }
                finally
                {
                    // Restored in finally, since the choice is saved and would carry into later
                    // tests and starts.
                    Choose(languages, "English");
                }
                Assert.Equal("Standard Search", running.Find<TabPage>("tabPageStandard").Text);
                Assert.Equal(RightToLeft.No, running.Find<TabPage>("tabPageStandard").RightToLeft);
            }
        }

        [Fact]
        public void FontChoiceIsShownAndSaved()
        {
            // Started from another folder, as a shortcut may start it.
            string folder = Directory.GetCurrentDirectory();
            // The program must still find the font when the working folder is not its own.
            Directory.SetCurrentDirectory(Path.GetTempPath());
            try
            {
                using (RunningForm running = new RunningForm())
                {
                    ComboBox fonts = running.Find<ComboBox>("comboBoxFont");
                    try
                    {
                        Choose(fonts, "DejaVu Serif");
                        // The choice reaches the text views and the search box and is saved as
                        // UsedFontFamily.
                        Assert.Equal("DejaVu Serif", running.Find<MyFCTB>("fctbBook").Font.Name);
                        Assert.Equal("DejaVu Serif", running.Find<TextBox>("textBoxStandardFind").Font.Name);
                        Assert.Equal("DejaVu Serif", MyProperties.Instance.UsedFontFamily);
                    }
                    finally
                    {
                        // Restores the monospaced font, also in finally, because the choice is
                        // saved.
                        Choose(fonts, "DejaVu Sans Mono");
                    }
                }
            }
            finally
            {
                Directory.SetCurrentDirectory(folder);
            }
        }

        [Fact]
        public void StayOnTopAndDictionaryPaneFollowTheirCheckBoxes()
        {
            using (RunningForm running = new RunningForm())
            {
                SplitContainer split = running.Find<SplitContainer>("splitContainer1");
                CheckBox dictionary = running.Find<CheckBox>("checkBoxHS");
                running.Find<CheckBox>("checkBoxStayOnTop").Checked = true;
                Assert.True(running.Form.TopMost);
                // Toggled twice from whatever state the saved settings left, so the test holds
                // either way; the second panel collapses exactly when the box is unchecked.
                dictionary.Checked = !dictionary.Checked;
                Assert.Equal(!dictionary.Checked, split.Panel2Collapsed);
                dictionary.Checked = !dictionary.Checked;
                Assert.Equal(!dictionary.Checked, split.Panel2Collapsed);
            }
        }

        [Fact]
        public void HelpAndAboutLinksAreHandedToTheDesktopsOpener()
        {
            // A script standing in for xdg-open, first on PATH, records what it is asked to open.
            string folder = Path.Combine(Path.GetTempPath(), "amanuensis-opener");
            string record = Path.Combine(folder, "opened.txt");
            Directory.CreateDirectory(folder);
            File.Delete(record);
            // The script appends its first argument to the record file, one line per call, so the
            // line count tells how many opens have happened.
            File.WriteAllText(Path.Combine(folder, "xdg-open"), "#!/bin/sh\nprintf '%s\\n' \"$1\" >> " + record + "\n");
            // The script needs the execute bit before the search through PATH will run it.
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(folder, "xdg-open")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // Putting the folder first makes its script win over any system opener of the same
            // name.
            Environment.SetEnvironmentVariable("PATH", folder + Path.PathSeparator + path);
            try
            {
                using (RunningForm running = new RunningForm())
                {
                    running.Find<TabControl>("tabControlMain").SelectedTab = running.Find<TabPage>("tabPageAbout");
                    running.Find<Button>("buttonHelp").PerformClick();
                    // The opener runs as a separate process, so the test waits for its line to
                    // appear rather than reading the file at once.
                    DialogAnswerer.RunUntil(() => File.Exists(record) && File.ReadAllLines(record).Length == 1);
                    LinkLabel lena = running.Find<LinkLabel>("linkLabelEster");
                    // LinkClicked is raised with the label's first link, as a click on it would.
                    RunningForm.Raise(lena, typeof(LinkLabel), "OnLinkClicked", new LinkLabelLinkClickedEventArgs(lena.Links[0]));
                    DialogAnswerer.RunUntil(() => File.ReadAllLines(record).Length == 2);
                    // Help opens the help file in the program's folder; the label opens its own
                    // web address.
                    Assert.Equal(new[] { Path.Combine(Application.StartupPath, "Amanuensis-Help.html"), "https://www.example.org/lena" }, File.ReadAllLines(record));
                }
            }
            finally
            {
                // PATH is restored even when an assert fails, so later tests run no leftover
                // script.
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void WindowPlaceSizeAndSplitterAreKeptForTheNextStart()
        {
            using (RunningForm running = new RunningForm())
            {
                // The values set in the first run are saved when the form closes at the end of
                // this using block.
                running.Form.Location = new Point(40, 30);
                running.Form.Size = new Size(1200, 800);
                running.Find<CheckBox>("checkBoxHS").Checked = true;
                running.Find<SplitContainer>("splitContainer1").SplitterDistance = 700;
            }
            // A second start must read every one of them back.
            using (RunningForm running = new RunningForm())
            {
                Assert.Equal(new Size(1200, 800), running.Form.Size);
                Assert.Equal(new Point(40, 30), running.Form.Location);
                Assert.True(running.Find<CheckBox>("checkBoxHS").Checked);
                Assert.Equal(700, running.Find<SplitContainer>("splitContainer1").SplitterDistance);
            }
        }
    }
}
