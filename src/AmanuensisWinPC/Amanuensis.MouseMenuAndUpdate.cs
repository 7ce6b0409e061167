/*
 * Handles mouse, keyboard, context-menu and link events for the form's text views, and drives the
 * remote update workflow. Pointer positions are mapped to text places. A middle click selects a
 * word, and the side mouse buttons step through history. A left click on a dictionary link goes
 * through DoMouseClick to GoToHSLemma or GoToRomtextParagraph, which record places in the
 * navigation history. Lemma lookup queries a remote lemmatizer over HTTP and leaves its result in
 * the shared lemmaMainForm field before jumping there. AmaReadConfigFile fills amaRemoteConfigDic,
 * which the binary check, the lemmatizer settings and the date-stamped text downloads then read by
 * key.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using FastColoredTextBoxNS;
using GreekUtilities;
using AmanuensisCore;
using Newtonsoft.Json;

namespace AmanuensisWinPC
{
    public partial class Amanuensis : Form
    {
        private void ResetHighlightingAtBookmarkLocation(int absChapter)
        {
            // The style must be cleared on the old range before the range is replaced; otherwise
            // the previous bookmark lines would stay highlighted.
            fctbBook.bookLocationRange.ClearStyle(highlightStyle);
            fctbBook.bookLocationRange = new FastColoredTextBoxNS.Range(fctbBook, new Place(0, fctbBook.bookLocation.LineIndex), new Place(0, fctbBook.bookLocation.LineIndex + 2));
            SetHighlightingBookmarkDirect(fctbBook, absChapter);
        }

        private void fctbBook_DoubleClick(object sender, EventArgs e)
        {
            // Ctrl+double-click treats the selection as a lookup term for the HS view; a plain
            // double-click only switches the Romtext tab to its search page.
            if (ModifierKeys.HasFlag(Keys.Control))
            {
                string mySelection = fctbBook.Selection.Text;
                this.tabControlHS.SelectedIndex = TAB_HS_INDEX;
                // The parser picks the HS line nearest to the selected text, and the HS view then
                // scrolls to that line.
                int line = AmanuensisParser.GetNearestLineInHS(mySelection);
                HSFctbBook.Navigate(line);
                HSFctbBook.Focus();
            }
            else
                this.tabControlRomtext.SelectedIndex = TAB_ROMETEXT_SEARCH_INDEX;
            // Lets the tab switch and navigation repaint before the handler returns.
            Application.DoEvents();
        }

        // invoked, when a situation changes, that a style must be removed from, or set to a text-section
        // for example: regular expression is searched for with corresponding response
        // text-style (change of font color)
        private void fctbBook_TextChangedDelayed(object sender, TextChangedEventArgs e)
        {
            // Each BeginUpdate needs a matching EndUpdate.
            fctbBook.BeginUpdate();

            // The selection has its own update bracket, closed after the editor's EndUpdate below.
            fctbBook.Selection.BeginUpdate();

            //megahack: for reset style of all text
            fctbBook.AddStyle(highlightStyle);
            // Adding both styles registers them with the editor, so the header style can be
            // applied to the whole text in one pass.
            fctbBook.AddStyle(headerStyle);

            //highlight headers
            if (logic != null)
            {
                Trace.WriteLine("### Highlight Book ###");
                // Applies headerStyle to every match of headerExp in the full text. This is
                // skipped while logic is null, because the regex options come from it.
                fctbBook.Range.SetStyle(headerStyle, fctbBook.headerExp, logic.regExOptions);
            }

            fctbBook.EndUpdate();

            fctbBook.Selection.EndUpdate();
        }

        private void textBoxRegulEx_KeyUp(object sender, KeyEventArgs e)
        {
            // Return runs the regular-expression search; every other key goes to the form-wide key
            // handler.
            if (e.KeyCode == Keys.Return)
                buttonSearchRegularEx_Click(null, null);
            else
                Amanuensis_KeyUp(sender, e);
        }

        // if some UI-language is selected, the new selection is saved and the menues are reconstructed with the new UI-language
        private void comboBoxLanguage_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The combo box holds display names, so the selected item is cast back to its string.
            string languageSelection = (string)comboBoxLanguage.Items[comboBoxLanguage.SelectedIndex];

            string newUiLangKey = string.Empty;
            // Reverse lookup from display name to language key. If no value matches, the empty
            // string is saved as the language; if several match, the last one wins.
            foreach (KeyValuePair<string, string> kv in logic.suppLang)
                if (kv.Value == languageSelection)
                {
                    newUiLangKey = kv.Key;
                }
            // The cursor and the wait screen cover the time LoadGUIStrings(true) rebuilds the
            // menus while the main form is hidden.
            Cursor = Cursors.WaitCursor;

            //store to properties
            myProperties.Language = newUiLangKey;
            // Saving before the reload means the chosen language persists even if rebuilding the
            // GUI fails.
            myProperties.Save();

            //reload GUI strings and restart GUI in language
            WaitScreen frmWait = new WaitScreen();
            frmWait.Show();
            Visible = false;
            LoadGUIStrings(true);
            Visible = true;
            frmWait.Close();

            Cursor = Cursors.Default;
        }

        // --------------------------------- Context menus ---------------------------------

        private void ctm_copy_Click(object sender, EventArgs e)
        {
            // The null-conditional call ignores clicks whose menu was not opened over a MyFCTB.
            MyFCTB fctb = GetFCTB(sender);
            fctb?.Copy();
        }

        /// <summary>
        /// Walks from the clicked item to its owning ContextMenuStrip, then to the control that
        /// opened it. This lets one set of menu handlers serve every MyFCTB. The result is null if
        /// any link in the chain is not of the expected type.
        /// </summary>
        private MyFCTB GetFCTB(object sender)
        {
            if (sender is ToolStripMenuItem menu)
            {
                if (menu.Owner is ContextMenuStrip ctm)
                {
                    if (ctm.SourceControl is MyFCTB fctb)
                    {
                        return fctb;
                    }
                }
            }
            return null;
        }
        private void ctm_copyall_Click(object sender, EventArgs e)
        {
            MyFCTB fctb = GetFCTB(sender);
            if (fctb != null)
            {
                // The whole text is left selected after copying, because SelectAll replaces the
                // user's selection.
                fctb.SelectAll();
                fctb.Copy();
            }
        }

        /// <summary>
        /// Builds the query by formatting Parameters with the model as {0} and the lemma as {1}. On
        /// a request or JSON error it shows the message in the status bar and returns, leaving
        /// lemmaMainForm unchanged. On success lemmaMainForm is set from the reply.
        /// </summary>
        private async Task GetMainFormFromLemmaAsync(string lemma)
        {
            var url = latinLemmatizer.Url;
            var param = String.Format(latinLemmatizer.Parameters, latinLemmatizer.Model, lemma);
            HttpClient client = new HttpClient();

            UriBuilder builder = new UriBuilder(url);
            builder.Query = param;
            string sendString = builder.ToString();
            HttpResponseMessage response = null;
            Trace.WriteLine($"UDPipe, send request: {sendString}");
            try
            {
                response = await client.GetAsync(sendString);
            }
            catch (Exception exp)
            {
                Trace.WriteLine($"UDPipe, error caught: {exp.Message}");
                toolStripStatusLabel2.Text = exp.Message;
                return;
            }
            string received = await response.Content.ReadAsStringAsync();
            Trace.WriteLine($"UDPipe, received: {received}");
            UDPipeItem? udpipeItem;
            try
            {
                // The reply is deserialized into UDPipeItem; a null result ends the lookup
                // silently.
                udpipeItem = (UDPipeItem?)JsonConvert.DeserializeObject(received, typeof(UDPipeItem));
            }
            catch (Exception exp)
            {
                Trace.WriteLine($"UDPipe, error caught: {exp.Message}");
                toolStripStatusLabel2.Text = exp.Message;
                return;
            }
            if (udpipeItem == null)
                return;
            // The result text is split on '#'. Only the first segment containing "text" is used,
            // and the loop breaks after it whether or not a lemma was found.
            string[] parts = udpipeItem.result.Split('#');
            foreach (string part in parts)
            {
                if (part.Contains("text"))
                {
                    Trace.WriteLine($"UDPipe, result: {part}");
                    // The segment's second line is the first token row. Its tab-separated columns
                    // hold the lemma at index 2; for example, "1\tamavit\tamo\t..." yields "amo".
                    string[] lines = part.Split('\n');
                    if (lines.Length < 2)
                        break;
                    string[] values = lines[1].Split('\t');
                    if (values.Length <= 2)
                        break;
                    string lemmaUDPipe = values[2];
                    // When the parser finds a matching basic form, HSVerbsMap gives the main form
                    // to jump to. The status text shows the chain from the input through the
                    // service lemma and matched form.
                    if (AmanuensisParser.BasicFormMatch(lemmaUDPipe, out string matchedLemma))
                    {
                        lemmaMainForm = AmanuensisParser.HSVerbsMap[matchedLemma];
                        if (matchedLemma != lemmaUDPipe)
                            toolStripStatusLabel2.Text = $"['{lemma}' ⟹ '{lemmaMainForm} ({lemmaUDPipe} ⟹ {matchedLemma})']";
                        else
                            toolStripStatusLabel2.Text = $"['{lemma}' ⟹ '{lemmaMainForm} ({lemmaUDPipe})']";
                    }
                    else
                    {
                        // Without a match, the service lemma is used as the main form as it
                        // stands.
                        lemmaMainForm = lemmaUDPipe;
                        toolStripStatusLabel2.Text = $"['{lemma}' ⟹ '{lemmaMainForm}']";
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Switches to the HS tab and navigates. The returned place is stored in the navigation
        /// history so back and forward can reach it. The line and index default to -1.
        /// </summary>
        private void GoToHSLemma(string lemma, string levelKey, int levelLine = -1, int index = -1)
        {
            tabControlHS.SelectedIndex = TAB_HS_INDEX;
            Place place = HSFctbBook.GoToHSLemma(lemma, levelKey, levelLine, index);
            NavHistorySavePlace(place);
            NavHistoryRefreshButtons();
        }
        private void GoToHSLemmaOrSublemma(string lemma)
        {
            tabControlHS.SelectedIndex = TAB_HS_INDEX;
            // Same as GoToHSLemma, but the view may land on a sublemma; the reached place is
            // recorded.
            Place place = HSFctbBook.GoToHSLemmaOrSublemma(lemma);
            NavHistorySavePlace(place);
            NavHistoryRefreshButtons();
        }

        private void GoToRomtextParagraph(string labelLink, string lemma)
        {
            tabControlRomtext.SelectedIndex = TAB_ROMETEXT_CONTEXT_INDEX;
            // Navigation here refreshes the history buttons but saves no place itself.
            fctbBook.GoToRomtextParagraph(labelLink, lemma, highlightStyle);
            NavHistoryRefreshButtons();
        }

        /// <summary>
        /// Looks up the selected word's main form, reveals the HS panel and jumps there. The await
        /// frees the UI while the lemmatizer answers.
        /// </summary>
        private async void ctm_searchHSLemma_Click(object sender, EventArgs e)
        {
            MyFCTB fctb = GetFCTB(sender);
            if (fctb == null)
                return;
            Cursor = Cursors.WaitCursor;
            // Seeding lemmaMainForm with the raw selection means a failed lookup still jumps to
            // the selected word itself.
            lemmaMainForm = fctb.Selection.Text;
            await GetMainFormFromLemmaAsync(lemmaMainForm);
            checkBoxHS.Checked = true;
            // Shows the HS pane before navigating so the target line is visible.
            splitContainer1.Panel2Collapsed = false;
            GoToHSLemma(lemmaMainForm, lemmaMainForm);
            Cursor = Cursors.Default;
        }

        private void ctm_zoomin_Click(object sender, EventArgs e)
        {
            MyFCTB fctb = GetFCTB(sender);
            // Each click changes the font size by one step; zoom-out below passes -1.
            fctb?.ChangeFontSize(1);
        }

        private void ctm_zoomout_Click(object sender, EventArgs e)
        {
            MyFCTB fctb = GetFCTB(sender);
            fctb?.ChangeFontSize(-1);
        }

        private void ctm_zoomreset_Click(object sender, EventArgs e)
        {
            MyFCTB fctb = GetFCTB(sender);
            // Zoom 100 restores the default scale whatever the earlier font steps were.
            if (fctb != null) fctb.Zoom = 100;
        }

        // on mouse down in main window: the middle button selects the word under the cursor
        private void fctbBook_MouseDown(object sender, MouseEventArgs e)
        {
            // A middle click selects the word under the pointer only when NoSelectionOnPlace
            // reports true, so an existing selection there is kept.
            if (e.Button == MouseButtons.Middle)
            {
                Place place = fctbBook.PointToPlace(e.Location);
                if (fctbBook.NoSelectionOnPlace(place))
                    fctbBook.SelectWordOnPlace(place);
            }
        }

        private void fctbBook_MouseUp(object sender, MouseEventArgs e)
        {
            // The book view uses MoveInHistory, passing false for XButton1 and true for XButton2.
            // The HS views use the separate MoveInNavHistory.
            if (e.Button == MouseButtons.XButton1)
                MoveInHistory(false);
            if (e.Button == MouseButtons.XButton2)
                MoveInHistory(true);
        }

        private void HSFctbBook_MouseMove(object sender, MouseEventArgs e)
        {
            // The hand cursor marks links. The cursor is reset only when it is currently the hand,
            // so other cursors such as the wait cursor are not overwritten.
            if (MyFCTB.IsPlaceOnALink(this.HSFctbBook.PointToPlace(e.Location)))
                HSFctbBook.Cursor = Cursors.Hand;
            else
            if (this.HSFctbBook.Cursor == Cursors.Hand)
                HSFctbBook.Cursor = Cursors.Default;
        }

        private void HSFctbBook_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                Place place = HSFctbBook.PointToPlace(e.Location);
                if (HSFctbBook.NoSelectionOnPlace(place))
                    HSFctbBook.SelectWordOnPlace(place);
            }
        }

        private void HSFctbBook_MouseUp(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    // A left release acts only on a link. The clicked place is saved first, so
                    // going back returns to the link's origin.
                    Place place = HSFctbBook.PointToPlace(e.Location);
                    if (MyFCTB.IsPlaceOnALink(place))
                    {
                        NavHistorySavePlace(place);
                        DoMouseClick(place);
                    }
                    break;
                case MouseButtons.XButton1:
                    MoveInNavHistory(false);
                    break;
                case MouseButtons.XButton2:
                    MoveInNavHistory(true);
                    break;
            }
        }

        private void DoMouseClick(Place place)
        {
            // Tries three link kinds in a fixed order: forwarder, then sdw, then reference. The
            // first non-empty one is handled and ends the method.
            string lineLink = HSFctbBook.GetForwarderOnPlace(place, out int pos);
            if (!String.IsNullOrEmpty(lineLink))
            {
                // A forwarder containing " s. " keeps only its first word; for example, "abc s.
                // xyz" becomes "abc".
                if (lineLink.Contains(" s. "))
                    lineLink = lineLink.Split(' ')[0];
                // Capitalizes the first letter, so "amo" becomes "Amo". Indexing is safe because
                // the string was checked to be non-empty.
                string lemmaMainForm = Char.ToUpper(lineLink[0]) + lineLink[1..];
                GoToHSLemma(lemmaMainForm, lemmaMainForm, place.iLine, pos);
                return;
            }
            string sdw = HSFctbBook.GetSdwOnPlace(place, out pos);
            if (!String.IsNullOrEmpty(sdw))
            {
                // The lookup key joins the word, line and position with '#', for example
                // "x#120#5". An unknown key does nothing, but it still stops the later link
                // checks.
                string sdwKey = $"{sdw}#{place.iLine}#{pos}";
                if (AmanuensisParser.HSLineSdwLemmaDic.TryGetValue(sdwKey, out string lemma))
                    GoToHSLemma(lemma, sdw, place.iLine, pos);
                return;
            }
            string refLink = HSFctbBook.GetRefLinkOnPlace(place, out pos);
            if (!String.IsNullOrEmpty(refLink))
            {
                // Only reference labels known to the parser are followed. The nearest lemma at the
                // clicked line is passed on to mark the target paragraph.
                if (AmanuensisParser.HSLabelToRefDic.ContainsKey(refLink))
                {
                    string lemma = HSFctbBook.GetNearestLemmaAtLine(place.iLine, true);
                    GoToRomtextParagraph(refLink, lemma);
                    return;
                }
            }
        }

        private void HSSearchOut_TextChanged(object? sender, TextChangedEventArgs e)
        {
            // Re-highlights just the changed range against the book's global highlight ranges;
            // null is passed when logic is not yet set.
            SetHighlightingDirect(HSSearchOut, e.ChangedRange, logic?.HSBook.GlobalHighlightRanges);
        }
        private void HSSearchOut_MouseDoubleClick(object? sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Place place = HSSearchOut.PointToPlace(e.Location);
                // TranslatePlace maps a place in the search output to the matching place in the HS
                // book; navigation happens only when that mapping succeeds.
                if (logic.HSBook.TranslatePlace(place, out Place newPlace))
                {
                    this.tabControlHS.SelectedIndex = TAB_HS_INDEX;
                    HSFctbBook.Navigate(newPlace.iLine);
                    HSFctbBook.Focus();
                }
            }
        }
        private void HSSearchOut_MouseMove(object? sender, MouseEventArgs e)
        {
            // Uses MyFCTB._IsPlaceOnALink here instead of the IsPlaceOnALink check used by the HS
            // book view.
            if (MyFCTB._IsPlaceOnALink(HSSearchOut.PointToPlace(e.Location)))
                HSSearchOut.Cursor = Cursors.Hand;
            else
            if (HSSearchOut.Cursor == Cursors.Hand)
                HSSearchOut.Cursor = Cursors.Default;
        }
        private void HSSearchOut_MouseDown(object? sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                Place place = HSSearchOut.PointToPlace(e.Location);
                if (HSSearchOut.NoSelectionOnPlace(place))
                    HSSearchOut.SelectWordOnPlace(place);
            }
        }
        private void HSSearchOut_MouseUp(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    Place place = HSSearchOut.PointToPlace(e.Location);
                    if (logic.HSBook.TranslatePlace(place, out Place newPlace))
                    {
                        // The search-output place is saved together with the trimmed search text,
                        // then the link is followed at the translated book place.
                        NavHistorySavePlace(place, textBoxSearchHS.Text.Trim());
                        DoMouseClick(newPlace);
                    }
                    break;
                case MouseButtons.XButton1:
                    MoveInNavHistory(false);
                    break;
                case MouseButtons.XButton2:
                    MoveInNavHistory(true);
                    break;
            }
        }
        private void newSearchOut_MouseUp(object? sender, MouseEventArgs e)
        {
            // Both search outputs step through the same history as the book view, not the
            // navigation history.
            switch (e.Button)
            {
                case MouseButtons.XButton1:
                    MoveInHistory(false);
                    break;
                case MouseButtons.XButton2:
                    MoveInHistory(true);
                    break;
            }
        }
        private void newSearchDigestOut_MouseUp(object? sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.XButton1:
                    MoveInHistory(false);
                    break;
                case MouseButtons.XButton2:
                    MoveInHistory(true);
                    break;
            }
        }
        private void newSearchOut_MouseDown(object? sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                Place place = newSearchOut.PointToPlace(e.Location);
                if (newSearchOut.NoSelectionOnPlace(place))
                    newSearchOut.SelectWordOnPlace(place);
            }
        }
        private void newSearchDigestOut_MouseDown(object? sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                Place place = newSearchDigestOut.PointToPlace(e.Location);
                if (newSearchDigestOut.NoSelectionOnPlace(place))
                    newSearchDigestOut.SelectWordOnPlace(place);
            }
        }
        private void foundWords_MouseDown(object? sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                Place place = foundWords.PointToPlace(e.Location);
                if (foundWords.NoSelectionOnPlace(place))
                    foundWords.SelectWordOnPlace(place);
            }
        }
        private void textBoxSearchHS_MouseUp(object? sender, MouseEventArgs e)
        {
        }
        private void textBoxSearchHS_KeyUp(object sender, KeyEventArgs e)
        {
            // Return starts the HS search and is marked handled so it is not processed further.
            if (e.KeyCode == Keys.Return)
            {
                buttonStartHSSearch_Click(null, null);
                e.Handled = true;
            }
        }
        private void textBoxSearchHS_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Suppresses the Return character itself, so it never reaches the search box as input.
            if (e.KeyChar == (char)Keys.Return)
                e.Handled = true;
        }
        private void textBoxSearchHS_TextChanged(object sender, EventArgs e)
        {
        }

        // Opens a file or web address as the desktop does: the shell on Windows, xdg-open elsewhere.
        private static void OpenLocation(string location)
        {
            // Windows opens the location through the shell. Other platforms hand it to xdg-open,
            // wrapped in quotes so spaces stay in one argument.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                Process.Start(new ProcessStartInfo(location) { UseShellExecute = true });
            else
                Process.Start("xdg-open", "\"" + location + "\"");
        }

        /// <summary>
        /// Each link label opens a fixed address taken from AmanuensisLogic.
        /// </summary>
        private void linkLabelMelsatix_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLocation(AmanuensisLogic.WebMelsatix);
        }

        private void linkLabelWellavo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLocation(AmanuensisLogic.WebWellavo);
        }

        private void linkLabelPeter_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLocation(AmanuensisLogic.WebPeter);
        }

        private void linkLabelEster_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLocation(AmanuensisLogic.WebEster);
        }

        private void linkLabelAmanuensis_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLocation(AmanuensisLogic.WebMelsatixHilfe);
        }

        private void linkLabelEvdetix_linkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLocation(AmanuensisLogic.WebEvdetix);
        }

        private void pictureBox3_Click(object sender, EventArgs e)
        {
            // Exact equality means only Ctrl by itself opens the trace log; Ctrl with other
            // modifiers falls through to help.
            if (ModifierKeys == Keys.Control)
            {
                try
                {
                    // Any failure, such as the log not existing, is swallowed so the click has no
                    // visible effect.
                    OpenLocation(Path.Combine(Application.UserAppDataPath, "Amanuensis_TraceLog_01.txt"));
                }
                catch (Exception) { }
            }
            else
            {
                string helpFileLocation;
                string helpStartString = myProperties.HelpStartString;
                // A non-blank HelpStartString from the properties overrides the help file shipped
                // beside the executable.
                if (string.IsNullOrWhiteSpace(helpStartString))
                    helpFileLocation = Path.Combine(Application.StartupPath, AmanuensisLogic.HelpFile);
                else
                    helpFileLocation = helpStartString;
                OpenLocation(helpFileLocation);
            }
        }

        // download the remote config file from the remote update location
        private void download_Click(object sender, EventArgs e)
        {
            // The local file name is the URL's last segment; for example, ".../ama/config.xml"
            // saves as "config.xml" in AmanuensisPath. The wc_DownloadAmaConfigCompleted handler
            // takes over when the download ends.
            var url = myProperties.AmanuensisRemoteUpdateURL;
            Uri uri = new Uri(url);
            var filename = uri.Segments.Last();
            toolStripProgressBar.Visible = true;
            using (var client = new WebClient())
            {
                client.DownloadProgressChanged += wc_DownloadProgressChanged;
                client.DownloadFileCompleted += wc_DownloadAmaConfigCompleted;
                client.DownloadFileAsync(uri, Path.Combine(AmanuensisLogic.AmanuensisPath, filename));
            }
        }

        // delete all files in the Amanuensis program-directory and set up the former/default status
        private void Reset_Click(object sender, EventArgs e)
        {
            // After confirmation, the whole Amanuensis directory is deleted recursively and
            // recreated empty, then the parser cache and splash defaults are reset. A failure is
            // logged and skips the remaining steps of the try block.
            if (MessageBox.Show("Would you like to reset Amanuensis to its installation defaults?", "Reset Amanuensis.", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
            {
                try
                {
                    Directory.Delete(AmanuensisLogic.AmanuensisPath, true);
                    Directory.CreateDirectory(AmanuensisLogic.AmanuensisPath);
                    AmanuensisParser.DeleteCacheDirectory();
                    SplashScreen.ResetDefaults();
                }
                catch (Exception exp)
                {
                    Trace.WriteLine($"An unexpected error occured during Amanuensis cache cleaning: {exp.Message}");
                }
                // set up properties to App-properties
                latinLemmatizer.Url = myProperties.LatinLemmatizerURL;
                latinLemmatizer.Model = myProperties.LatinLemmatizerModel;
                latinLemmatizer.Parameters = myProperties.LatinLemmatizerParams;
                ReloadAmanuensis();
            }
        }

        private static bool CheckVersionHS(string link)
        {
            // Both dates start at HSDefaultDate, so a name that does not match the pattern
            // compares equal and counts as up to date.
            DateTime currentDate = AmanuensisLogic.HSDefaultDate;
            DateTime webDate = AmanuensisLogic.HSDefaultDate;

            // The pattern captures year, month and day from names like "HS-Y-M-D.txt". A number
            // that is out of range for a date makes the DateTime constructor throw.
            Match m = Regex.Match(AmanuensisLogic.HSTextFile, @"^(.*)HS-([0-9]+)-([0-9]+)-([0-9]+).txt");
            if (m.Success)
            {
                int year = Convert.ToInt32(m.Groups[2].Value);
                int month = Convert.ToInt32(m.Groups[3].Value);
                int day = Convert.ToInt32(m.Groups[4].Value);
                currentDate = new DateTime(year, month, day);
            }
            m = Regex.Match(link, @"^(.*)HS-([0-9]+)-([0-9]+)-([0-9]+).txt");
            if (m.Success)
            {
                int year = Convert.ToInt32(m.Groups[2].Value);
                int month = Convert.ToInt32(m.Groups[3].Value);
                int day = Convert.ToInt32(m.Groups[4].Value);
                webDate = new DateTime(year, month, day);
            }
            // Returns false when the local copy is the same age or newer. Otherwise it returns
            // true only if the user agrees to update.
            if (DateTime.Compare(currentDate, webDate) >= 0)
            {
                MessageBox.Show($"The Heumann-Seckel dictionary is up to date.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            if (MessageBox.Show($"Date of current Heumann-Seckel dic.: {currentDate:MMMM, dd, yyyy}\n" +
                $"Date of available dictionary: {webDate:MMMM, dd, yyyy}\n\n" +
                $"Do you want to update it now?\n\n", "Update Heumann-Seckel dictionary?", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                return true;
            return false;
        }

        private static bool CheckVersionRomtext(string link)
        {
            // Mirrors CheckVersionHS for the Romtext file, using romtextDefaultDate and the
            // "romtext-Y-M-D.txt" pattern.
            DateTime currentDate = AmanuensisLogic.romtextDefaultDate;
            DateTime webDate = AmanuensisLogic.romtextDefaultDate;

            Match m = Regex.Match(AmanuensisLogic.LatinTextFile, @"^(.*)romtext-([0-9]+)-([0-9]+)-([0-9]+).txt");
            if (m.Success)
            {
                int year = Convert.ToInt32(m.Groups[2].Value);
                int month = Convert.ToInt32(m.Groups[3].Value);
                int day = Convert.ToInt32(m.Groups[4].Value);
                currentDate = new DateTime(year, month, day);
            }
            m = Regex.Match(link, @"^(.*)romtext-([0-9]+)-([0-9]+)-([0-9]+).txt");
            if (m.Success)
            {
                int year = Convert.ToInt32(m.Groups[2].Value);
                int month = Convert.ToInt32(m.Groups[3].Value);
                int day = Convert.ToInt32(m.Groups[4].Value);
                webDate = new DateTime(year, month, day);
            }
            if (DateTime.Compare(currentDate, webDate) >= 0)
            {
                MessageBox.Show($"The Romtext database is up to date.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            if (MessageBox.Show($"Date of current Romtext database: {currentDate:MMMM, dd, yyyy}\n" +
                $"Date of available database: {webDate:MMMM, dd, yyyy}\n\n" +
                $"Do you want to update it now?\n\n", "Update Romtext?", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                return true;
            return false;
        }

        private void RetrieveRomtext()
        {
            // Without a Romtext location the whole text update stops, including the HS check.
            if (!amaRemoteConfigDic.TryGetValue("RomtextRemoteLocation", out string url))
            {
                toolStripProgressBar.Visible = false;
                return;
            }
            // When Romtext needs no update or the user declines, the HS dictionary is checked
            // next.
            if (!CheckVersionRomtext(url))
            {
                toolStripProgressBar.Visible = false;
                RetrieveHS();
                return;
            }
            Uri uri = new Uri(url);
            var filename = uri.Segments.Last();
            using (var client = new WebClient())
            {
                client.DownloadProgressChanged += wc_DownloadProgressChanged;
                // wc_DownloadRomtextCompleted handles the finished download.
                client.DownloadFileCompleted += wc_DownloadRomtextCompleted;
                client.DownloadFileAsync(uri, System.IO.Path.Combine(AmanuensisLogic.AmanuensisPath, filename));
            }
        }

        /// <summary>
        /// Returns true only when an HS download was actually started; a missing key, an up-to-date
        /// copy or a refusal hides the progress bar and returns false.
        /// </summary>
        private bool RetrieveHS()
        {
            if (!amaRemoteConfigDic.TryGetValue("HeumannSeckelRemoteLocation", out string url))
            {
                toolStripProgressBar.Visible = false;
                return false;
            }
            if (!CheckVersionHS(url))
            {
                toolStripProgressBar.Visible = false;
                return false;
            }

            toolStripProgressBar.Visible = true;
            Uri uri = new Uri(url);
            var filename = uri.Segments.Last();
            using (var client = new WebClient())
            {
                client.DownloadProgressChanged += wc_DownloadProgressChanged;
                // The file is saved under its URL name in AmanuensisPath, and
                // wc_DownloadDicCompleted handles the end of the download.
                client.DownloadFileCompleted += wc_DownloadDicCompleted;
                client.DownloadFileAsync(uri, System.IO.Path.Combine(AmanuensisLogic.AmanuensisPath, filename));
            }
            return true;
        }

        private void AmaLemmatizerApply()
        {
            //apply the lemmatizer, if one was changed
            if (amaRemoteConfigDic.TryGetValue("LatinLemmatizerURL", out string lemmatizerUrl) && !string.IsNullOrEmpty(lemmatizerUrl))
                latinLemmatizer.Url = lemmatizerUrl;
            if (amaRemoteConfigDic.TryGetValue("LatinLemmatizerModel", out string lemmatizerModel) && !string.IsNullOrEmpty(lemmatizerModel))
                latinLemmatizer.Model = lemmatizerModel;
            if (amaRemoteConfigDic.TryGetValue("LatinLemmatizerParams", out string lemmatizerParams) && !string.IsNullOrEmpty(lemmatizerParams))
                latinLemmatizer.Parameters = lemmatizerParams;
        }

        private bool AmaReadConfigFile(string amaConfigPath)
        {
            if (!File.Exists(amaConfigPath))
            {
                Trace.WriteLine($"Remote config file copy not found: '{amaConfigPath}'.");
                return false;
            }
            try
            {
                XmlDocument configDoc = new XmlDocument();
                configDoc.Load(amaConfigPath);
                // Every configuration/remoteSettings/setting element becomes one entry: its name
                // attribute is the key and its first child's inner text is the value.
                XmlNodeList settingNodes = configDoc.SelectNodes("configuration/remoteSettings/setting");
                // The dictionary is cleared before parsing, so a failure part-way leaves only the
                // entries read up to that point.
                amaRemoteConfigDic.Clear();
                foreach (XmlNode n in settingNodes)
                {
                    string key = n.Attributes["name"].Value;
                    string value = n.FirstChild.InnerText;
                    amaRemoteConfigDic.Add(key, value);
                }
            }
            catch (Exception exp)
            {
                Trace.WriteLine($"Error parsing '{amaConfigPath}': {exp}");
                return false;
            }
            return true;
        }

        private bool AmaCheckNewBinary()
        {
            if (amaRemoteConfigDic.TryGetValue("AmanuensisBinaryRemoteVersion", out string remoteAmaVersion))
            {
                FileVersionInfo localAmaVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                // IsNewer compares the remote version string with this executable's product
                // version.
                if (AmanuensisParser.IsNewer(remoteAmaVersion, localAmaVersionInfo.ProductVersion))
                {
                    // The offer is made only for an http or https download location. Accepting
                    // opens it in the browser and returns true; every other path returns false.
                    if (amaRemoteConfigDic.TryGetValue("AmanuensisBinaryRemoteLocation", out string remoteLocation) && IsWebLocation(remoteLocation))
                    {
                        DialogResult result = MessageBox.Show($"A new version of Amanuensis is available.\nIts installation is strongly recommended.\n\nDo you want to download it now?", "A new version is available", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result == DialogResult.Yes)
                        {
                            toolStripProgressBar.Visible = false;
                            OpenLocation(remoteLocation);
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private static bool IsWebLocation(string location)
        {
            // Accepts only absolute URIs whose scheme is http or https; relative paths, file URIs
            // and other schemes give false.
            return Uri.TryCreate(location, UriKind.Absolute, out Uri uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }
    }
}
