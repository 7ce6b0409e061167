/*
 * Drives the running form against the local update and lemmatizer servers that StandIns provides.
 * It covers a dictionary look-up from the Context tab's menu, the same look-up with the lemmatizer
 * moved to an unused port, the update and reset of the databases, and an uninstall run in a
 * separate process. Each UI test builds and disposes its own RunningForm. Files written into
 * AmanuensisLogic.AmanuensisPath are deleted in finally blocks, so later tests start from the
 * installed databases.
 */
using System.Diagnostics;
using AmanuensisCore;
using FastColoredTextBoxNS;

namespace Amanuensis.Tests
{
    public class UpdateTests : IClassFixture<StandIns>
    {
        /// <summary>
        /// Reads the second status label, where the look-up reports the word and the base form it
        /// went to.
        /// </summary>
        private static string StatusText(RunningForm running)
        {
            return running.Find<StatusStrip>("statusStrip1").Items["toolStripStatusLabel2"].Text;
        }

        /// <summary>
        /// Selects "actionem" in the Context tab and chooses "Heumann-Seckel" from its menu.
        /// </summary>
        private static void LookUpActionem(RunningForm running)
        {
            MyFCTB context = running.Find<MyFCTB>("fctbBook");
            int column = context.Lines[4].IndexOf("actionem");
            context.Selection = new FastColoredTextBoxNS.Range(context, column, 4, column + 8, 4);
            RunningForm.ClickMenuItem(context, "ctm_searchHSLemma");
            // The look-up completes asynchronously, so the message loop runs until the dictionary
            // checkbox is on and the status label shows text.
            DialogAnswerer.RunUntil(() => running.Find<CheckBox>("checkBoxHS").Checked && StatusText(running).Trim().Length > 0);
        }

        [Fact]
        public void DictionaryLookUpGoesToTheLemmatizersBaseForm()
        {
            using (RunningForm running = new RunningForm())
            {
                LookUpActionem(running);
                Assert.Equal("['actionem' ⟹ 'Actio (actio)']", StatusText(running));
                Assert.False(running.Find<SplitContainer>("splitContainer1").Panel2Collapsed);
                Assert.Equal(1, running.Find<MyFCTB>("HSFctbBook").Selection.Start.iLine);
            }
        }

        [Fact]
        public void RemoteLemmatizerSettingsApplyAndAnUnreachableServiceLeavesTheWordAsItIs()
        {
            string config = Path.Combine(AmanuensisLogic.AmanuensisPath, "amanuensis.config");
            // Writes the server's config, with the lemmatizer moved to port 8767 where nothing
            // listens, into the folder the program reads its settings from.
            File.WriteAllText(config, File.ReadAllText(Path.Combine(StandIns.Stubs, "update-server", "amanuensis.config")).Replace("localhost:8766", "localhost:8767"));
            try
            {
                using (RunningForm running = new RunningForm())
                {
                    LookUpActionem(running);
                    Assert.DoesNotContain("⟹", StatusText(running));
                    // The selected word itself is looked up: the lemma next to it.
                    Assert.Equal(5, running.Find<MyFCTB>("HSFctbBook").Selection.Start.iLine);
                }
            }
            finally
            {
                // Deleted in every case, so later forms read the usual settings.
                File.Delete(config);
            }
        }

        [Fact]
        public void UpdateLoadsNewerDatabasesOnceAndResetGoesBackToTheInstalledOnes()
        {
            try
            {
                using (RunningForm running = new RunningForm())
                using (DialogAnswerer answerer = new DialogAnswerer(running.Form))
                {
                    running.Find<TabControl>("tabControlMain").SelectedTab = running.Find<TabPage>("tabPageAbout");
                    running.Find<Button>("buttonUpdate").PerformClick();
                    // Waits for the newer Romtext of 24 paragraphs; the answerer collects the
                    // caption of each dialog shown on the way.
                    DialogAnswerer.RunUntil(() => running.Form.logic.romtextBook.Book.Count == 24);
                    Assert.Equal(new List<string> { "Update Romtext?", "Update Heumann-Seckel dictionary?", "Update completed." }, answerer.Captions);
                    Assert.EndsWith("romtext-2025-6-1.txt", AmanuensisLogic.LatinTextFile);
                    Assert.EndsWith("HS-2025-6-1.txt", AmanuensisLogic.HSTextFile);
                    Assert.StartsWith("Venditio Verkauf", running.Find<MyFCTB>("HSFctbBook").Lines[20]);
                    Assert.Equal(15, running.Find<ComboBox>("ComboLemmas").Items.Count);

                    // Databases as new as the server's are up to date.
                    answerer.Captions.Clear();
                    running.Find<Button>("buttonUpdate").PerformClick();
                    // A second update finds nothing newer and shows two Information boxes.
                    DialogAnswerer.RunUntil(() => answerer.Captions.Count == 2);
                    Assert.Equal(new List<string> { "Information", "Information" }, answerer.Captions);

                    answerer.Captions.Clear();
                    running.Find<Button>("buttonReset").PerformClick();
                    // Reset returns to the installed Romtext of 23 paragraphs and leaves the data
                    // folder empty.
                    Assert.Equal(23, running.Form.logic.romtextBook.Book.Count);
                    Assert.EndsWith("romtext.txt", AmanuensisLogic.LatinTextFile);
                    Assert.Empty(Directory.GetFiles(AmanuensisLogic.AmanuensisPath));
                }
            }
            finally
            {
                // Deletes the data folder and the parser's cache even after a failed assertion,
                // since both outlive the form.
                Directory.Delete(AmanuensisLogic.AmanuensisPath, true);
                AmanuensisParser.DeleteCacheDirectory();
            }
        }

        [Fact]
        public void UninstallDeletesTheUsersFoldersAndEnds()
        {
            string home = Path.Combine(Path.GetTempPath(), "amanuensis-home");
            string appData = Directory.CreateDirectory(Path.Combine(home, ".config", "Amanuensis", "Amanuensis", "1.0.0")).FullName;
            string databases = Directory.CreateDirectory(Path.Combine(home, ".local", "share", "AmanuensisData")).FullName;
            File.WriteAllText(Path.Combine(databases, "romtext-2025-6-1.txt"), "$D. 1, 1, 1 Ulp. 1 inst.");

            // Runs the built program under mono with the Uninstall argument, in its own process,
            // since it ends itself afterwards.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Amanuensis.exe") + "\" Uninstall") { UseShellExecute = false };
            // HOME points at a temporary folder and the XDG variables are removed, so the program
            // falls back to HOME/.config and HOME/.local/share and removes the folders created
            // above.
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
            start.EnvironmentVariables.Remove("XDG_DATA_HOME");
            using (Process uninstall = Process.Start(start))
            {
                // Fails if the process has not exited within 60 seconds.
                Assert.True(uninstall.WaitForExit(60000));
            }

            Assert.False(Directory.Exists(appData));
            Assert.False(Directory.Exists(databases));
        }
    }
}
