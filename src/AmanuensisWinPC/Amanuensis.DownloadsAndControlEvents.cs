/*
 * Event handlers for the main form: they finish the chain of update downloads, react to font,
 * history, search-box and panel controls, and save and restore the window layout. A finished
 * configuration download applies the config and may start the Romtext download. A finished Romtext
 * or dictionary download clears the parse cache, tells the user, and reloads both texts through
 * ReloadAmanuensis. The Greek find box keeps its previous text in its Tag so each change can be
 * compared with the one before it. FormClosing writes window position, size and splitter state to
 * Settings.Default, and FormLoad reads them back.
 */
using AmanuensisCore;
using AmanuensisWinPC.Properties;
using GreekUtilities;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Security;
using Microsoft.VisualBasic.FileIO;
using Newtonsoft.Json;
using System.Windows.Forms.VisualStyles;

namespace AmanuensisWinPC
{
    public partial class Amanuensis : Form
    {
        /// <summary>
        /// On error this is the only path here that hides the progress bar. On success the local
        /// file name is the last segment of the remote update URL's path, so a URL ending in
        /// "/x/conf" is read from AmanuensisPath combined with "conf".
        /// </summary>
        private void wc_DownloadAmaConfigCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show("Network error: " + e.Error.Message + ".\nCheck your system configuration.", "Can not update Amanuensis", MessageBoxButtons.OK, MessageBoxIcon.Error);
                toolStripProgressBar.Visible = false;
                return;
            }
            var u = new Uri(MyProperties.Instance.AmanuensisRemoteUpdateURL);
            string fileName = u.Segments.Last();
            string amanuConfigFilePath = System.IO.Path.Combine(AmanuensisLogic.AmanuensisPath, fileName);
            // Each step depends on the one before: the lemmatizer is applied only if the config
            // file was read, and Romtext is fetched only when AmaCheckNewBinary returns false.
            if (AmaReadConfigFile(amanuConfigFilePath))
            {
                AmaLemmatizerApply();
                if (!AmaCheckNewBinary())
                {
                    RetrieveRomtext();
                }
            }
        }

        private void wc_DownloadDicCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The bar is hidden before the error check, so it disappears whether or not the
            // download succeeded.
            toolStripProgressBar.Visible = false;
            if (e.Error != null)
            {
                MessageBox.Show("Network error: " + e.Error.Message + ".\nCheck your system configuration.", "Can not update Amanuensis", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Deleting the parser cache forces the new databases to be reparsed, and the splash
            // defaults are reset before ReloadAmanuensis shows the splash again.
            AmanuensisParser.DeleteCacheDirectory();
            SplashScreen.ResetDefaults();
            const string messageString = "One or more Amanuensis databases have been updated.\nThis requires a reparsing which might take a little while.";
            const string messageCaption = "Update completed.";
            DialogResult result = MessageBox.Show(messageString, messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            if (result == DialogResult.OK)
            {
                ReloadAmanuensis();
            }
        }

        /// <summary>
        /// Both text files are loaded before ShowBook and ShowHSBook display them. References is
        /// called last, so it reads fctbBook.Lines after ShowBook has filled them with the reloaded
        /// Romtext.
        /// </summary>
        private void ReloadAmanuensis()
        {
            SplashScreen.ShowSplashScreen();
            SplashScreen.SetStatus(LangStrings.Translate("Reloading Romtext database..."));
            logic.LoadLatinTextTxtFile();
            SplashScreen.SetStatus(LangStrings.Translate("Reloading Heumann-Seckel dictionary..."));
            logic.LoadHSTextTxtFile();
            ShowBook();
            ShowHSBook();
            SplashScreen.CloseForm();
            AmanuensisDump.References(myProperties, logic.HSBook.Book, fctbBook.Lines);
        }

        private void wc_DownloadRomtextCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // As in the dictionary handler, the progress bar is hidden on both success and error.
            toolStripProgressBar.Visible = false;
            if (e.Error != null)
            {
                MessageBox.Show("Network error: " + e.Error.Message + ".\nCheck your system configuration.", "Can not update Amanuensis", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // When RetrieveHS returns true, this handler stops here and does neither the cache
            // deletion nor the reload.
            if (RetrieveHS())
            {
                return;
            }
            AmanuensisParser.DeleteCacheDirectory();
            SplashScreen.ResetDefaults();
            const string messageString = "One or more Amanuensis databases have been updated.\nThis requires a reparsing which might take a little while.";
            const string messageCaption = "Update completed.";
            DialogResult result = MessageBox.Show(messageString, messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            if (result == DialogResult.OK)
            {
                ReloadAmanuensis();
            }
        }

        private void wc_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // ProgressPercentage is a value from 0 to 100, which matches the range the progress
            // bar is given here.
            toolStripProgressBar.Value = e.ProgressPercentage;
        }

        private void comboBoxFont_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The font name is read from the item list by the committed index, not from the combo
            // box's text.
            string font = (string)comboBoxFont.Items[comboBoxFont.SelectedIndex];
            Trace.WriteLine("Start change font to " + font);
            Cursor = Cursors.WaitCursor;
            // DoEvents lets the wait cursor be drawn before the font work blocks the UI thread.
            Application.DoEvents();
            // The font choice is saved to the properties before it is applied, so it is kept even
            // if AssignNewFont takes long.
            myProperties.UsedFontFamily = font;
            myProperties.Save();
            AssignNewFont(font);
            Trace.WriteLine("End change font to " + font);
            Cursor = Cursors.Default;
        }

        private void buttonHistoryBack_Click(object sender, EventArgs e)
        {
            // false moves back and true moves forward. The same convention applies to the HS
            // history and navigation history buttons below.
            MoveInHistory(false);
        }

        private void buttonHistoryForward_Click(object sender, EventArgs e)
        {
            MoveInHistory(true);
        }

        private void buttonHSHistoryBack_Click(object sender, EventArgs e)
        {
            MoveInHSHistory(false);
        }

        private void buttonHSHistoryForward_Click(object sender, EventArgs e)
        {
            MoveInHSHistory(true);
        }

        private void buttonNavigationForward_Click(object sender, EventArgs e)
        {
            MoveInNavHistory(true);
        }

        private void buttonNavigationBackward_Click(object sender, EventArgs e)
        {
            MoveInNavHistory(false);
        }

        private void textBoxStandardFind_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter is marked as handled so the single-line box does not treat it as typed input.
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
            }
        }

        private void textBoxRegulEx_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar=='\r')
            {
                e.Handled = true;
            }
        }

        private void newSearchOut_KeyUp(object sender, KeyEventArgs e)
        {
            // Key-ups from the output boxes are passed on to the form handler, so Alt+arrow and
            // Ctrl+G also work while those boxes have focus.
            Amanuensis_KeyUp(sender, e);
        }

        private void newSearchDigestOut_KeyUp(object sender, KeyEventArgs e)
        {
            Amanuensis_KeyUp(sender, e);
        }

        private void checkBoxGreek_CheckedChanged(object sender, EventArgs e)
        {
            Trace.WriteLine("Checkbox Greek changed: " +checkBoxGreek.Checked);
            // Only the flag is stored here. Text already in the find box is not converted again.
            convertInputToGreek = checkBoxGreek.Checked;
        }

        private void checkBoxHS_CheckedChanged(object sender, EventArgs e)
        {
            Trace.WriteLine("Checkbox HS changed: " + checkBoxHS.Checked);
            // While the HS panel is collapsed, its child controls are hidden before the collapse
            // state is set from the checkbox. If the panel is then expanded, they are made visible
            // again.
            if (splitContainer1.Panel2Collapsed)
            {
                tabControlHS.Visible = false;
                HSSearchOut.Visible = false;
                HSFctbBook.Visible = false;
                panel3.Visible = false;
                textBoxSearchHS.Visible = false;
            }
            splitContainer1.Panel2Collapsed = !checkBoxHS.Checked;
            if (!splitContainer1.Panel2Collapsed)
            {
                tabControlHS.Visible = true;
                HSSearchOut.Visible = true;
                HSFctbBook.Visible = true;
                panel3.Visible = true;
                textBoxSearchHS.Visible = true;
            }
        }

        private void textBoxStandardFind_TextChanged(object sender, EventArgs e)
        {
            // On the first change the Tag holds no string, so it is set to empty and the whole
            // text counts as new.
            if (!(textBoxStandardFind.Tag is string))
            {
                textBoxStandardFind.Tag = string.Empty;
            }
            string oldText = (string)textBoxStandardFind.Tag;
            string newText = textBoxStandardFind.Text;
            textBoxStandardFind.Tag = newText;
            int selStart = textBoxStandardFind.SelectionStart;
            int newTextLen = newText.Length;
            // && binds tighter than ||: the conversion path runs when exactly one character was
            // added with the caret past it, or when the text is one character long.
            if (newTextLen==oldText.Length+1 && selStart>0 || newTextLen == 1)
            {
                //Check if the typed character exsists
                try
                {
                    if (ConvertInputToGreek)
                    {
                        if (!string.IsNullOrWhiteSpace(newText))
                        {
                            // The character just before the caret is the one typed. For old "ab",
                            // new "abc" and caret 3, it is "c", upper-cased to "C" before the
                            // Greek filter.
                            string typedChar = newText.Substring(selStart - 1, 1).ToUpper();
                            if (!string.IsNullOrWhiteSpace(typedChar))
                            {
                                // Conversion happens only if the text before the inserted
                                // character is unchanged. When the caret is at 0 or 1, the
                                // comparison is skipped, which also avoids a negative Substring
                                // length.
                                if (selStart <= 1 || newText.Substring(0, selStart - 1) == oldText.Substring(0, selStart - 1))
                                {
                                    string typedGreekChar = logic.FilterInputText(typedChar, LanguageType.Greek);
                                    // The text is rebuilt as prefix + converted character + the
                                    // rest after the caret. In the "abc" example the rest is empty
                                    // because the length equals the caret.
                                    string newText2 = newText.Substring(0, selStart - 1) + typedGreekChar + ((newTextLen > selStart) ? newText.Substring(selStart, newTextLen - selStart) : string.Empty);
                                    TextBoxExt.SetText(textBoxStandardFind, newText2);
                                    textBoxStandardFind.SelectionStart = selStart;
                                    return;
                                }
                            }
                            else
                            {
                                // A whitespace character typed at the caret leads to ending-sigma
                                // processing of the whole text instead of a conversion.
                                newText = logic.charProcessing.ProcessEndingSigma(newText, false);
                                TextBoxExt.SetText(textBoxStandardFind, newText);
                                textBoxStandardFind.SelectionStart = selStart;
                                return;
                            }
                        }
                        else
                        {
                            // Empty or all-whitespace text in Greek mode leaves the box as it is,
                            // with no normalization.
                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An out-of-range Substring, for example a one-character text with the caret
                    // at 0, is logged here, and the code then goes on to normalization.
                    Trace.WriteLine("Exception in Textbox-textChanged " + ex.ToString());
                }
            }
            // Every other case reaches this point, such as deletions, pastes or Latin mode. The
            // text is Unicode-normalized and the caret is put back where it was.
            string newTextNorm = logic.charProcessing.NormalizeUnicode(newText);
            TextBoxExt.SetText(textBoxStandardFind, newTextNorm);
            textBoxStandardFind.SelectionStart = selStart;
        }

        private void comboBoxLemmas_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected item's text may be a normalized form. If the dictionary knows it, it is
            // swapped for the HS lemma, and otherwise it is used as it stands.
            string lemma = ComboLemmas.GetItemText(ComboLemmas.SelectedItem);
            if (AmanuensisParser.HSLemmaFromNormalizedDic.ContainsKey(lemma))
            {
                lemma = AmanuensisParser.HSLemmaFromNormalizedDic[lemma];
            }
            GoToHSLemmaOrSublemma(lemma);
            ComboLemmas.Focus();
        }

        private void Amanuensis_KeyUp(object sender, KeyEventArgs e)
        {
            // The modifiers must be exactly Alt, so Alt+Shift+Left does not match. Ctrl+G only
            // checks that Control is among the modifiers.
            bool altKeyPressed = e.Modifiers == Keys.Alt;
            bool leftArrow = e.KeyCode == Keys.Left;
            bool rightArrow = e.KeyCode == Keys.Right;
            if (altKeyPressed && leftArrow)
            {
                MoveInHistory(false);
                e.Handled = true;
                return;
            }
            if (altKeyPressed && rightArrow)
            {
                MoveInHistory(true);
                e.Handled = true;
                return;
            }
            if (e.Control && e.KeyCode == Keys.G)
            {
                // Toggling the checkbox raises checkBoxGreek_CheckedChanged, which updates the
                // conversion flag.
                checkBoxGreek.Checked = !checkBoxGreek.Checked;
                e.Handled = true;
            }
        }

        private void Amanuensis_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The text controls and font resources are disposed before the settings are written.
            // The values saved afterwards come only from the form, the checkbox and the splitter.
            fctbBook.Dispose();
            HSFctbBook.Dispose();
            newSearchOut.Dispose();
            newSearchDigestOut.Dispose();
            HSSearchOut.Dispose();
            textBoxStandardFind.Dispose();
            textBoxRegulEx.Dispose();
            logic.myOwnFontFamily.Dispose();
            logic.myFonts.Dispose();

            // While minimized or maximized, RestoreBounds gives the normal-state position and
            // size. This prevents the minimized or maximized placement from being saved.
            Point loc = WindowState == FormWindowState.Normal ? Location : RestoreBounds.Location;
            Size size = WindowState == FormWindowState.Normal ? Size : RestoreBounds.Size;
            Settings.Default.WindowLocation = $"{loc.X}, {loc.Y}";
            Settings.Default.WindowSize = $"{size.Width}, {size.Height}";
            // "-1" records that the HS panel was hidden, and FormLoad turns it back into an
            // unchecked box.
            Settings.Default.SplitterPosition = (checkBoxHS.Checked) ? splitContainer1.SplitterDistance.ToString() : "-1";
            Settings.Default.Save();
        }

        private void Amanuensis_FormLoad(object sender, EventArgs e)
        {
            // The saved strings look like "100, 200". int.Parse accepts the leading space after
            // the comma, and malformed or short values are dropped by the empty catch blocks.
            if (!String.IsNullOrEmpty(Settings.Default.WindowLocation))
            {
                string[] loc = Settings.Default.WindowLocation.Split(',');
                try
                {
                    // Mono places a CenterScreen form after Load, over the restored location.
                    this.StartPosition = FormStartPosition.Manual;
                    this.Location = new System.Drawing.Point(int.Parse(loc[0]), int.Parse(loc[1]));
                }
                catch (Exception)
                {
                }
            }
            if (!String.IsNullOrEmpty(Settings.Default.WindowSize))
            {
                string[] siz = Settings.Default.WindowSize.Split(',');
                try
                {
                    this.Size = new System.Drawing.Size(int.Parse(siz[0]), int.Parse(siz[1]));
                }
                catch (Exception)
                {
                }
            }
            if (!String.IsNullOrEmpty(Settings.Default.SplitterPosition))
            {
                // Unlike location and size, this parse is not inside a try block.
                int position = int.Parse(Settings.Default.SplitterPosition);
                // Setting Checked raises checkBoxHS_CheckedChanged when the value changes, which
                // shows or hides the HS panel before the splitter distance is set.
                checkBoxHS.Checked = position > -1;
                if (position > -1)
                {
                    splitContainer1.SplitterDistance = position;
                }
            }
        }

        /// <summary>
        /// The body matches checkBoxHS_CheckedChanged. It reads the checkbox state but does not
        /// toggle it.
        /// </summary>
        private void hsButton_Click(object sender, EventArgs e)
        {
            Trace.WriteLine("Checkbox HS changed: " + checkBoxHS.Checked);
            if (splitContainer1.Panel2Collapsed)
            {
                tabControlHS.Visible = false;
                HSSearchOut.Visible = false;
                HSFctbBook.Visible = false;
                panel3.Visible = false;
                textBoxSearchHS.Visible = false;
            }
            splitContainer1.Panel2Collapsed = !checkBoxHS.Checked;
            if (!splitContainer1.Panel2Collapsed)
            {
                tabControlHS.Visible = true;
                HSSearchOut.Visible = true;
                HSFctbBook.Visible = true;
                panel3.Visible = true;
                textBoxSearchHS.Visible = true;
            }
        }

        private void comboBoxLemmas_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter does the same normalized-lemma lookup and jump as a change of selection.
            if (e.KeyCode == Keys.Enter)
            {
                string lemma = ComboLemmas.GetItemText(ComboLemmas.SelectedItem);
                if (AmanuensisParser.HSLemmaFromNormalizedDic.ContainsKey(lemma))
                {
                    lemma = AmanuensisParser.HSLemmaFromNormalizedDic[lemma];
                }
                GoToHSLemmaOrSublemma(lemma);
                ComboLemmas.Focus();
            }
        }

        private void PopulateDigestTab()
        {
            Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            // The digest tab is filled from romtextBook using the prefix "D. ", and its indices
            // are written to the output afterwards. Both calls take the book by reference.
            logic.FillDigestTab(ref logic.romtextBook, "D. ");
            OutputIndicesDigest2(ref logic.romtextBook);
            Cursor = Cursors.Default;
        }

        private void TabControlRomtext_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The digest tab is filled lazily: only when it is selected and its output is still
            // empty. Once it is filled, later visits skip the work.
            if (tabControlRomtext.SelectedTab.Name == tabPageSearchDigest.Name && newSearchDigestOut.Text.Length==0)
            {
                PopulateDigestTab();
            }
        }
    }
}
