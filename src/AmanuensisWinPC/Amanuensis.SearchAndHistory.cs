/*
 * Drives the search, result display and history navigation of the main form for two texts: the
 * Latin text book (romtextBook) and the Heumann-Seckel book (HSBook). A search handler reads and
 * normalises the query, saves the current view into a history element, runs the search in logic,
 * prints the result indices and then stores the results in that element. Back and forward buttons
 * later rebuild the search outputs, scroll positions, tab and bookmark from a stored element. A
 * third, navigation-only history records click places inside the Heumann-Seckel views.
 * Highlighting is applied whenever a result box's text changes, using range lists kept in logic.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AmanuensisCore;
using FastColoredTextBoxNS;
using GreekUtilities;
using Microsoft.VisualBasic.ApplicationServices;
using Microsoft.VisualBasic.Devices;
using System.Globalization;

namespace AmanuensisWinPC
{
    public partial class Amanuensis : Form
    {
        #region FCTB

        /// <summary>
        /// Re-highlights a result box after its text changed. It clears the highlight style only
        /// inside the changed range, then sets it on every stored global range, then applies the
        /// header style by regular expression within the changed range. Returns early when logic is
        /// not yet set, which also covers callers that pass logic?.… and so hand in a null list.
        /// </summary>
        private void SetHighlightingDirect(FastColoredTextBoxNS.MyFCTB tb, FastColoredTextBoxNS.Range range, List<Tuple<Place, Place>> rangesList)
        {
            if (logic == null)
            {
                return;
            }
            // A box with fewer than two lines is left unstyled.
            if (tb.LinesCount < 2)
            {
                return;
            }
            //first add both styles to the tb!
            tb.AddStyle(highlightStyle);
            tb.AddStyle(headerStyle);
            // Update brackets suppress redraws while many ranges are styled. They are closed after
            // the catch block, so the box is never left in update mode when styling throws.
            tb.BeginUpdate();
            tb.Selection.BeginUpdate();
            try
            {
                range.ClearStyle(highlightStyle);
                foreach (Tuple<Place, Place> t in rangesList)
                {
                    var singleRange = new FastColoredTextBoxNS.Range(tb, t.Item1, t.Item2);
                    singleRange.SetStyle(highlightStyle);
                }
                // Header lines are found with the box's own headerExp pattern and the shared regex
                // options from logic.
                range.SetStyle(headerStyle, tb.headerExp, logic.regExOptions);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Exception in SetHighlightingDirect: " + ex.ToString());
            }
            tb.Selection.EndUpdate();
            tb.EndUpdate();
        }

        /// <summary>
        /// Highlights search hits inside the single book paragraph at bookIndex. logic fills the
        /// list with places counted from that paragraph's first line, so each place is shifted by
        /// the start line of the bookmark range before styling.
        /// </summary>
        private void SetHighlightingBookmarkDirect(FastColoredTextBoxNS.MyFCTB fctbBook, int bookIndex)
        {
            // index of book
            List< Tuple<Place, Place>> bookHighlightRanges = new List< Tuple<Place, Place>>();
            logic.GetLocalHighlightRange(ref logic.romtextBook, bookIndex, bookHighlightRanges, null);
            fctbBook.AddStyle(highlightStyle);
            fctbBook.BeginUpdate();
            fctbBook.Selection.BeginUpdate();
            foreach (Tuple<Place, Place> t in bookHighlightRanges)
            {
                var p1 = new FastColoredTextBoxNS.Place(t.Item1.iChar, t.Item1.iLine + fctbBook.bookLocationRange.Start.iLine); 
                var p2 = new FastColoredTextBoxNS.Place(t.Item2.iChar, t.Item2.iLine + fctbBook.bookLocationRange.Start.iLine);
		var singleRange = new FastColoredTextBoxNS.Range(fctbBook, p1, p2);
                singleRange.SetStyle(highlightStyle);
            }
            fctbBook.Selection.EndUpdate();
            fctbBook.EndUpdate();
        }
        #endregion FCTB

        /// <summary>
        /// Rebuilds the whole book box from the paragraphs of romtextBook. Each paragraph is
        /// written by ParagraphBook.OutputParagraph, and the text is assigned once inside an update
        /// bracket.
        /// </summary>
        public void ShowBook()
        {
            StringBuilder sb = new StringBuilder();

            foreach (Paragraph p in logic.romtextBook.Book)
            {
                ParagraphBook.OutputParagraph(sb, p);
            }
            fctbBook.BeginUpdate();
            fctbBook.Selection.BeginUpdate();
            fctbBook.Text = sb.ToString();
            fctbBook.Selection.EndUpdate();
            fctbBook.EndUpdate();
        }

        /// <summary>
        /// Same as ShowBook for the Heumann-Seckel book, using its own paragraph writer.
        /// </summary>
        public void ShowHSBook()
        {
            StringBuilder sb = new StringBuilder();

            foreach (Paragraph p in logic.HSBook.Book)
            {
                AmanuensisLogic.OutputHSParagraph(sb, p);
            }
         
            HSFctbBook.BeginUpdate();
            HSFctbBook.Selection.BeginUpdate();
            HSFctbBook.Text = sb.ToString();
            HSFctbBook.Selection.EndUpdate();
            HSFctbBook.EndUpdate();
            // FormatHS must run after Text is assigned, because the formatting works on the text
            // that is now in the box.
            HSFctbBook.FormatHS();
            // The lemma combo is refilled from the parser's lemma key list each time the book is
            // shown, so it matches the book that was just loaded.
            this.ComboLemmas.Items.Clear();
            this.ComboLemmas.Items.AddRange(AmanuensisCore.AmanuensisParser.HSCleanLemmasKeysList.ToArray());
        }
        #region history

        /// <summary>
        /// Steps through the search history of the Latin text and shows the element reached.
        /// Nothing happens when Forward or Back returns null, i.e. there is no element in that
        /// direction.
        /// </summary>
        private void MoveInHistory(bool forward)
        {
            if (forward)
            {
                HistoryElement hist = logic.MyHistory.Forward();
                if (hist != null)
                {
                    ShowHistoryElement(hist);
                    Application.DoEvents();
                    return;
                }
            }
            else
            {
                HistoryElement topElement = logic.MyHistory.TopElement;
                // The current view is written into the history before stepping back, but only if
                // the top element has a negative bookmark location and a step back is possible.
                if (topElement != null && topElement.HistoryBookmarkLocation < 0 && logic.MyHistory.BackwardPossible)
                {
                    WriteLocationInfoToHistory();
                }
                HistoryElement hist = logic.MyHistory.Back();
                if (hist != null)
                {
                    // After a successful Back, the view is written once more under the same
                    // bookmark condition on the former top element.
                    if (topElement != null && topElement.HistoryBookmarkLocation < 0)
                    {
                        WriteLocationInfoToHistory();
                    }
                    ShowHistoryElement(hist);
                    Application.DoEvents();
                    return;
                }
            }
        }

        /// <summary>
        /// Restores a whole search state from a history element: Greek flag, search box text, the
        /// three index lists in romtextBook, both result boxes, scroll positions, tab and bookmark.
        /// The index lists are replaced (Clear, then AddRange) rather than merged, so OutputIndices
        /// prints exactly the stored result.
        /// </summary>
        private void ShowHistoryElement(HistoryElement hist)
        {
            // With this constant true, views are restored from stored scrollbar values rather than
            // from stored middle places.
            const bool withDebugOutput = true;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                checkBoxGreek.Checked = hist.ConvertToGreekLanguage;
                textBoxStandardFind.SetText(hist.SearchString);
                // Tag keeps the same string as the text.
                textBoxStandardFind.Tag = hist.SearchString;
                newSearchOut.Clear();
                newSearchDigestOut.Clear();
                logic.romtextBook.lastSearchPlus.Clear();
                logic.romtextBook.lastSearchPlus.AddRange(hist.HistoryLastSearchPlus);
                logic.romtextBook.searchIndices.Clear();
                logic.romtextBook.searchIndices.AddRange(hist.HistorySearchIndicesGlobal);
	        logic.romtextBook.searchIndicesDigest.Clear();
           	logic.romtextBook.searchIndicesDigest.AddRange(hist.HistorySearchDigestIndicesGlobal);
                // Rebuilds both result boxes from the index lists just restored. This must come
                // after the lists are filled.
                OutputIndices(ref logic.romtextBook);
                this.buttonHistoryBack.Enabled = logic.MyHistory.BackwardPossible;
                this.buttonHistoryForward.Enabled = logic.MyHistory.ForwardPossible;
                // DoEvents lets the boxes process the new text before their scrollbars are set
                // below.
                Application.DoEvents();

                if (!withDebugOutput)
                {
                    var rSearch = new FastColoredTextBoxNS.Range(newSearchOut, hist.HistorySearchWindowMiddleChar, hist.HistorySearchWindowMiddleLine, hist.HistorySearchWindowMiddleChar, hist.HistorySearchWindowMiddleLine);
                    this.newSearchOut.DoRangeVisible(rSearch, true);
                    var rSearchDigest = new FastColoredTextBoxNS.Range(newSearchDigestOut, hist.HistorySearchDigestWindowMiddleChar, hist.HistorySearchDigestWindowMiddleLine, hist.HistorySearchDigestWindowMiddleChar, hist.HistorySearchDigestWindowMiddleLine);
                    this.newSearchDigestOut.DoRangeVisible(rSearchDigest, true);
                    var r = new FastColoredTextBoxNS.Range(fctbBook, hist.HistoryContextWindowMiddleChar, hist.HistoryContextWindowMiddleLine, hist.HistoryContextWindowMiddleChar, hist.HistoryContextWindowMiddleLine);
                    this.fctbBook.DoRangeVisible(r, true);
                }
                else
                {
                    // Line heights are recalculated first so that VerticalScroll.Maximum reflects
                    // the new text. The stored value is clamped to it, e.g. a stored 800 with
                    // Maximum 500 scrolls to 500.
                    newSearchOut.NeedRecalc(true);
                    newSearchOut.VerticalScroll.Value = Math.Min(newSearchOut.VerticalScroll.Maximum, hist.HistorySearchScroller);
                    newSearchOut.UpdateScrollbars();
                    newSearchOut.Invalidate();
                    newSearchOut.OnVisibleRangeChanged();
		    newSearchDigestOut.NeedRecalc(true);
                    newSearchDigestOut.VerticalScroll.Value = Math.Min(newSearchDigestOut.VerticalScroll.Maximum, hist.HistorySearchDigestScroller);
                    newSearchDigestOut.UpdateScrollbars();
                    newSearchDigestOut.Invalidate();
                    newSearchDigestOut.OnVisibleRangeChanged();
                    fctbBook.VerticalScroll.Value = Math.Min(fctbBook.VerticalScroll.Maximum, hist.HistoryContextScroller);
                    fctbBook.UpdateScrollbars();
                }
                // Traces how far the restored middle place is from the one stored, for both result
                // boxes.
                LogLocationDifference(newSearchOut.GetPlaceMiddle(newSearchOut), hist.HistorySearchWindowMiddleLine, hist.HistorySearchWindowMiddleChar);
                LogLocationDifference(newSearchDigestOut.GetPlaceMiddle(newSearchDigestOut), hist.HistorySearchDigestWindowMiddleLine, hist.HistorySearchDigestWindowMiddleChar);
                tabControlRomtext.SelectedIndex = hist.HistorySelectedTabIndex;
                Application.DoEvents();
                // Focus is passed through each view in turn and ends on foundWords.
                newSearchOut.Focus();
		newSearchDigestOut.Focus();
                fctbBook.Focus();
                foundWords.Focus();
                // Any old bookmark is removed. A new one is set only when the stored location is
                // positive, and the highlighting is reset for the first paragraph whose
                // BookPosition equals that location.
                fctbBook.Bookmarks.Clear();
                if (hist.HistoryBookmarkLocation > 0)
                {
                    fctbBook.bookLocation = new FastColoredTextBoxNS.Bookmark(fctbBook, "jump", hist.HistoryBookmarkLocation);
                    fctbBook.Bookmarks.Add(fctbBook.bookLocation);
                    ResetHighlightingAtBookmarkLocation(logic.romtextBook.Book.FindIndex(p => p.BookPosition == hist.HistoryBookmarkLocation));
                }
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                // Any failure is traced and the wait cursor is reset, so the form stays usable.
                System.Diagnostics.Trace.WriteLine("Exception: " + ex.ToString());
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Saves the current view into the top history element and then pushes a new element
        /// holding the raw query and the Greek flag. The caller fills in the results later with
        /// HistoryAfterSearch.
        /// </summary>
        private HistoryElement HistoryBeforeSearch(string searchString)
        {
            WriteLocationInfoToHistory();
            HistoryElement hist = new HistoryElement(searchString, convertInputToGreek);
            logic.MyHistory.Push(hist);
            return hist;
        }

        /// <summary>
        /// Collects the view state passed to MyHistory.Refresh: bookmark line, selected tab, middle
        /// places of the result and book boxes, and both vertical scroll values.
        /// </summary>
        private void WriteLocationInfoToHistory()
        {
            FastColoredTextBoxNS.Place pSearch = newSearchOut.GetPlaceMiddle(newSearchOut);
            FastColoredTextBoxNS.Place pBook = fctbBook.GetPlaceMiddle(newSearchOut);
            int bookmarkLine = 0;
            if (fctbBook.Bookmarks.Count > 0 && fctbBook.bookLocation != null)
            {
                bookmarkLine = fctbBook.bookLocation.LineIndex;
            }
            logic.MyHistory.Refresh(bookmarkLine, tabControlRomtext.SelectedIndex,
                pSearch.iLine, pBook.iLine, pSearch.iChar, pBook.iChar,
                this.newSearchOut.VerticalScroll.Value, this.fctbBook.VerticalScroll.Value);
        }

        private void LogLocationDifference(FastColoredTextBoxNS.Place place, int myLine, int myChar)
        {
            int diffLines = place.iLine - myLine;
            int diffChar = place.iChar - myChar;
            System.Diagnostics.Trace.WriteLine("LocationDiff: Lines: " + diffLines.ToString() + "; Char: " + diffChar.ToString());
        }

        /// <summary>
        /// Copies the result lists of romtextBook into the element pushed before the search and
        /// refreshes the history buttons, because the push may have changed what is possible.
        /// </summary>
        private void HistoryAfterSearch(HistoryElement hist)
        {
            hist.SetSearchResult(logic.romtextBook.searchIndices);
	    hist.SetSearchDigestResult(logic.romtextBook.searchIndicesDigest);
            hist.SetLastSearchPlus(logic.romtextBook.lastSearchPlus);

            this.buttonHistoryBack.Enabled = logic.MyHistory.BackwardPossible;
            this.buttonHistoryForward.Enabled = logic.MyHistory.ForwardPossible;
        }

        /// <summary>
        /// Heumann-Seckel counterpart of MoveInHistory, with the same conditions for saving the
        /// current view before and after stepping back.
        /// </summary>
        private void MoveInHSHistory(bool forward)
        {
            if (forward)
            {
                HistoryElement hist = logic.MyHSHistory.Forward();
                if (hist != null)
                {
                    ShowHSHistoryElement(hist);
                    Application.DoEvents();
                    return;
                }
            }
            else
            {
                HistoryElement topElement = logic.MyHSHistory.TopElement;
                if (topElement != null && topElement.HistoryBookmarkLocation < 0 && logic.MyHSHistory.BackwardPossible)
                {
                    WriteLocationInfoToHSHistory();
                }
                HistoryElement hist = logic.MyHSHistory.Back();
                if (hist != null)
                {
                    if (topElement != null && topElement.HistoryBookmarkLocation < 0)
                    {
                        WriteLocationInfoToHSHistory();
                    }
                    ShowHSHistoryElement(hist);
                    Application.DoEvents();
                    return;
                }
            }
        }

        /// <summary>
        /// Restores a Heumann-Seckel search from a history element. It replaces the search index
        /// lists of HSBook, reprints the results, restores the parser's highlighting data from the
        /// element and scrolls by the stored scrollbar values.
        /// </summary>
        private void ShowHSHistoryElement(HistoryElement hist)
        {
            const bool withDebugOutput = true;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                textBoxSearchHS.SetText(hist.SearchString);
                textBoxSearchHS.Tag = hist.SearchString;
                HSSearchOut.Clear();
                logic.HSBook.lastSearchPlus.Clear();
                logic.HSBook.lastSearchPlus.AddRange(hist.HistoryLastSearchPlus);
                logic.HSBook.searchIndices.Clear();
                logic.HSBook.searchIndices.AddRange(hist.HistorySearchIndicesGlobal);
                this.HSOutputIndices(ref logic.HSBook);
                // Highlighting data is set before _FormatHS runs further down, which formats the
                // reprinted results.
                AmanuensisParser.SetHightlightingData(hist);
                
                this.buttonHSHistoryBack.Enabled = logic.MyHSHistory.BackwardPossible;
                this.buttonHSHistoryForward.Enabled = logic.MyHSHistory.ForwardPossible;
                Application.DoEvents();

                if (!withDebugOutput)
                {
                    var rSearch = new FastColoredTextBoxNS.Range(HSSearchOut, hist.HistorySearchWindowMiddleChar, hist.HistorySearchWindowMiddleLine, hist.HistorySearchWindowMiddleChar, hist.HistorySearchWindowMiddleLine);
                    this.HSSearchOut.DoRangeVisible(rSearch, true);
                    var r = new FastColoredTextBoxNS.Range(HSFctbBook, hist.HistoryContextWindowMiddleChar, hist.HistoryContextWindowMiddleLine, hist.HistoryContextWindowMiddleChar, hist.HistoryContextWindowMiddleLine);
                    this.HSFctbBook.DoRangeVisible(r, true);
                }
                else
                {
                    // Recalculates before clamping, so the stored scroll value is compared against
                    // the Maximum of the new text.
                    HSSearchOut.NeedRecalc(true);
                    HSSearchOut.VerticalScroll.Value = Math.Min(HSSearchOut.VerticalScroll.Maximum, hist.HistorySearchScroller);
                    HSSearchOut.UpdateScrollbars();
                    HSSearchOut.Invalidate();
                    HSSearchOut.OnVisibleRangeChanged();
                    HSFctbBook.VerticalScroll.Value = Math.Min(HSFctbBook.VerticalScroll.Maximum, hist.HistoryContextScroller);
                    HSFctbBook.UpdateScrollbars();
                }
                LogLocationDifference(HSSearchOut.GetPlaceMiddle(HSSearchOut), hist.HistorySearchWindowMiddleLine, hist.HistorySearchWindowMiddleChar);
                // in the Heumann-Seckel tab, there is no parallel visibility of search result and book, so no logging of the Diff

                tabControlHS.SelectedIndex = hist.HistorySelectedTabIndex;
                // DoEvents lets the tab switch take effect before the result box is formatted and
                // focused.
                Application.DoEvents();
                HSSearchOut._FormatHS();
                HSSearchOut.Focus();
                HSFctbBook.Focus();
                // Bookmarks in the Heumann-Seckel book are always cleared here; none are restored
                // from the element.
                HSFctbBook.Bookmarks.Clear();
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Exception: " + ex.ToString());
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Same save-then-push sequence as HistoryBeforeSearch, on the Heumann-Seckel history.
        /// </summary>
        private HistoryElement HSHistoryBeforeSearch(string searchString)
        {
            WriteLocationInfoToHSHistory();
            HistoryElement hist = new HistoryElement(searchString, convertInputToGreek);
            logic.MyHSHistory.Push(hist);
            return hist;
        }

        /// <summary>
        /// Gathers the Heumann-Seckel view state in the same layout as WriteLocationInfoToHistory
        /// and passes it to MyHSHistory.Refresh.
        /// </summary>
        private void WriteLocationInfoToHSHistory()
        {
            FastColoredTextBoxNS.Place pSearch = HSSearchOut.GetPlaceMiddle(HSSearchOut);
            FastColoredTextBoxNS.Place pBook = HSFctbBook.GetPlaceMiddle(HSSearchOut);
            int bookmarkLine = 0;
            if (HSFctbBook.Bookmarks.Count > 0 && HSFctbBook.bookLocation != null)
            {
                bookmarkLine = HSFctbBook.bookLocation.LineIndex;
            }
            logic.MyHSHistory.Refresh(bookmarkLine, tabControlHS.SelectedIndex,
                pSearch.iLine, pBook.iLine, pSearch.iChar, pBook.iChar,
                this.HSSearchOut.VerticalScroll.Value, this.HSFctbBook.VerticalScroll.Value);
        }

        /// <summary>
        /// Stores the results and the parser's current highlighting data in the pushed element,
        /// then updates the back and forward buttons.
        /// </summary>
        private void HSHistoryAfterSearch(HistoryElement hist)
        {
            hist.SetSearchResult(logic.HSBook.searchIndices);
            hist.SetLastSearchPlus(logic.HSBook.lastSearchPlus);
            hist.SetHightlightingData();
            this.buttonHSHistoryBack.Enabled = logic.MyHSHistory.BackwardPossible;
            this.buttonHSHistoryForward.Enabled = logic.MyHSHistory.ForwardPossible;
        }

        /// <summary>
        /// Moves through the navigation history of click places. Unlike the search histories, it
        /// saves no view state before moving.
        /// </summary>
        private void MoveInNavHistory(bool forward)
        {
            if (forward)
            {
                HistoryElement hist = logic.MyNavHistory.Forward();
                if (hist != null)
                {
                    ShowNavHistoryElement(hist);
                    Application.DoEvents();
                    return;
                }
            }
            else
            {
                HistoryElement hist = logic.MyNavHistory.Back();
                if (hist != null)
                {
                    ShowNavHistoryElement(hist);
                    Application.DoEvents();
                    return;
                }
            }
        }

        /// <summary>
        /// Chooses the view for a stored click place. When the element's search string is non-empty
        /// and equals the trimmed Heumann-Seckel search box text, the place is taken to be in the
        /// search result tab. Otherwise it is treated as a place in the book tab. The chosen box is
        /// then moved to the line, its word markers are cleared and the link at the place is
        /// selected.
        /// </summary>
        private void ShowNavHistoryElement(HistoryElement hist)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                if (!string.IsNullOrEmpty(hist.SearchString) && hist.SearchString == textBoxSearchHS.Text.Trim())
                {
                    this.tabControlHS.SelectedIndex = TAB_HS_SEARCH_INDEX;
                    HSSearchOut.Navigate(hist.clickPlace.iLine);
                    HSSearchOut.Focus();
                    HSSearchOut.ClearWordMarkers();
                    HSSearchOut._SelectLinkOnPlace(hist.clickPlace);
                }
                else 
                {
                    tabControlHS.SelectedIndex = TAB_HS_INDEX;
                    HSFctbBook.Navigate(hist.clickPlace.iLine);
                    HSFctbBook.Focus();
                    HSFctbBook.ClearWordMarkers();
                    HSFctbBook.SelectLinkOnPlace(hist.clickPlace);
                }
                
                Application.DoEvents();
                // The buttons are refreshed after every move, since each move changes what is
                // possible.
                this.NavHistoryRefreshButtons();
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Exception: " + ex.ToString());
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Pushes a click place without a search string. ShowNavHistoryElement will then always
        /// open it in the book tab.
        /// </summary>
        private HistoryElement NavHistorySavePlace(FastColoredTextBoxNS.Place place)
        {
            HistoryElement hist = new HistoryElement(place);
            logic.MyNavHistory.Push(hist);
            return hist;
        }

        /// <summary>
        /// Pushes a click place together with the search string in use. ShowNavHistoryElement opens
        /// it in the search tab only while that string is still the one in the search box.
        /// </summary>
        private HistoryElement NavHistorySavePlace(FastColoredTextBoxNS.Place place, string searchString)
        {
            HistoryElement hist = new HistoryElement(place, searchString);
            logic.MyNavHistory.Push(hist);
            return hist;
        }

        private void NavHistoryRefreshButtons() 
        {
            this.buttonNavigationBackward.Enabled = logic.MyNavHistory.BackwardPossible;
            this.buttonNavigationForward.Enabled = logic.MyNavHistory.ForwardPossible;
        }
       
        #endregion

        #region EventHandlers

        /// <summary>
        /// Runs a Heumann-Seckel search. The query is trimmed, passed through ProcessEndingSigma
        /// and written back to the box, and the history element is pushed with this form. The
        /// search itself gets a normalised lower-case copy. An empty or whitespace-only query
        /// returns with no further change.
        /// </summary>
        private void buttonStartHSSearch_Click(object sender, EventArgs e)
        {
            var myWatch = new System.Diagnostics.Stopwatch();
            myWatch.Start();

            string searchString = textBoxSearchHS.Text.Trim();
            searchString = logic.charProcessing.ProcessEndingSigma(searchString, ignoreFollowing:true);
            textBoxSearchHS.SetText(searchString);
            Application.DoEvents();
            string originalSearchEntry = searchString;
            System.Diagnostics.Trace.WriteLine("Standard Search Raw - Input: " + searchString);
            if (String.IsNullOrWhiteSpace(searchString))
            {
                return;
            }
            this.Cursor = Cursors.WaitCursor;
            // Navigation history is discarded on each new search, and its buttons are refreshed to
            // match the emptied list.
            logic.MyNavHistory.Clear();
            NavHistoryRefreshButtons();
            var hist = HSHistoryBeforeSearch(originalSearchEntry);
            // Runs of whitespace and of IgnoreChar collapse to one space and the text is
            // lower-cased with the invariant culture. For example, "Arma   Virum" becomes "arma
            // virum".
            searchString = Regex.Replace(searchString, @"[\s" + AmanuensisLogic.IgnoreChar + @"]+", " ").ToLower(CultureInfo.InvariantCulture);
            HSSearchOut.Clear();
            logic.SearchStandard(ref logic.HSBook,  searchString, GreekUtilities.LanguageType.Latin);
            HSOutputIndices(ref logic.HSBook);
            // Indices are handed to the parser for formatting before HSHistoryAfterSearch, so the
            // highlighting data it stores belongs to this search.
            AmanuensisParser.ApplyIndicesForFormatting(logic.HSBook.searchIndices);
            HSHistoryAfterSearch(hist);

            HSFctbBook.Bookmarks.Clear();
            HSFctbBook.ClearWordMarkers();
            tabControlHS.SelectedIndex = TAB_HS_SEARCH_INDEX;
            HSSearchOut._FormatHS();
            HSSearchOut.Focus();
            this.Cursor = Cursors.Default;
            // The elapsed time is read before the stopwatch is stopped; the measurement includes
            // the output of the results.
            System.Diagnostics.Trace.WriteLine($"Click-Methode runtime with output of results: {myWatch.ElapsedMilliseconds}");
            myWatch.Stop();
        }

        /// <summary>
        /// Runs a search in the Latin text with the same query processing as the Heumann-Seckel
        /// search. Here an empty query rebuilds the digest tab instead of searching.
        /// </summary>
        private void buttonStartSearch_Click(object sender, EventArgs e)
        {
            var myWatch = new System.Diagnostics.Stopwatch();
            myWatch.Start();

            string searchString = textBoxStandardFind.Text.Trim();
            searchString = logic.charProcessing.ProcessEndingSigma(searchString, ignoreFollowing:true);
            textBoxStandardFind.SetText(searchString);
            Application.DoEvents();
            string originalSearchEntry = searchString;
            System.Diagnostics.Trace.WriteLine("Standard Search Raw - Input: " + searchString);
            if (String.IsNullOrWhiteSpace(searchString))
            {
                PopulateDigestTab();
                myWatch.Stop();
                return;
            }
            this.Cursor = Cursors.WaitCursor;
            HistoryElement hist = HistoryBeforeSearch(originalSearchEntry);
            // Same normalisation as in the Heumann-Seckel search: whitespace and IgnoreChar runs
            // become one space, then lower case.
            searchString = Regex.Replace(searchString, @"[\s" + AmanuensisLogic.IgnoreChar + @"]+", " ").ToLower(CultureInfo.InvariantCulture);
            newSearchOut.Clear();
            newSearchDigestOut.Clear();
            logic.SearchStandard(ref logic.romtextBook, searchString, LanguageType.Latin);
            // The results are stored in the history element right after the search, and before
            // output.
            HistoryAfterSearch(hist);
            OutputIndices(ref logic.romtextBook);
            
            fctbBook.Bookmarks.Clear();
            // Only highlightStyle markers are removed from the book box.
            fctbBook.ClearWordMarkers(highlightStyle);
            tabControlRomtext.SelectedIndex = TAB_ROMETEXT_SEARCH_INDEX;
            newSearchOut.Focus();
            this.Cursor = Cursors.Default;
            System.Diagnostics.Trace.WriteLine($"Click-Method runtime with output of results: {myWatch.ElapsedMilliseconds}");
            myWatch.Stop();
        }

        /// <summary>
        /// Fills the found-words box with one line per entry of searchResultsFormatted.
        /// PrepareFoundWords must run first, because it builds that list and returns the count of
        /// different words, which is traced.
        /// </summary>
        private void OutputFoundWords()
        {
            var myWatch = new System.Diagnostics.Stopwatch();
            myWatch.Start();
            var differentWordsFound = PrepareFoundWords();

            StringBuilder sb = new StringBuilder();
            foreach (string s in logic.romtextBook.searchResultsFormatted)
            {
                sb.AppendLine(s);
            }
            foundWords.BeginUpdate();
            foundWords.Text = sb.ToString();
            foundWords.EndUpdate();

            System.Diagnostics.Trace.WriteLine("Different words found: " + differentWordsFound.ToString() + " ; Time for OutputFoundWords[ms]: " + myWatch.ElapsedMilliseconds.ToString());
            myWatch.Stop();
        }

        private int PrepareFoundWords()
        {
            return logic.PrepareSearchResultList();
        }

        /// <summary>
        /// Runs a regular-expression search in the Latin text and prints the result. This path
        /// pushes no history element, so back and forward do not reach regular-expression searches.
        /// </summary>
        private void buttonSearchRegularEx_Click(object sender, EventArgs e)
        {
            string searchString = textBoxRegulEx.Text.Trim();
            if (String.IsNullOrWhiteSpace(searchString))
            {
                return;
            }
            this.Cursor = Cursors.WaitCursor;
            newSearchOut.Clear();
            tabControlRomtext.SelectedIndex = TAB_ROMETEXT_SEARCH_INDEX;
            logic.SearchRegularExpression(ref logic.romtextBook, searchString, LanguageType.Latin);
            OutputIndices(ref logic.romtextBook);
            this.Cursor = Cursors.Default;
        }

        #endregion

        #region CheckingEventArgsFromToolBoxUsage

        /// <summary>
        /// Closes the splash screen and activates the form on the first layout only. The
        /// m_bLayoutCalled flag stops later layout passes from repeating this.
        /// </summary>
        void JustLatin_Layout(object sender, LayoutEventArgs e)
        {
            if (!m_bLayoutCalled)
            {
                m_bLayoutCalled = true;
                //close the splash screen and return focus to the main Form

                this.Activate();
                SplashScreen.CloseForm();
            }
        }
        #endregion
        private void textBoxStandardFind_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
        }

        /// <summary>
        /// Enter starts the standard search, passing null sender and event arguments. Ctrl+G
        /// toggles the Greek checkbox. All other keys go to the form-wide key handler.
        /// </summary>
        private void textBoxStandardFind_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                buttonStartSearch_Click(null, null);
                e.Handled = true;
            }
            else if (e.Control && e.KeyCode == Keys.G)
            {
                this.checkBoxGreek.Checked = !this.checkBoxGreek.Checked;
                e.Handled = true;
            }
            else
            {
                Amanuensis_KeyUp(sender, e);
            }
        }

        private void checkBoxStayOnTop_CheckedChanged(object sender, EventArgs e)
        {
            this.TopMost = checkBoxStayOnTop.Checked;
        }

        /// <summary>
        /// logic?. passes null while logic is unset; SetHighlightingDirect returns on a null logic
        /// before it uses the list.
        /// </summary>
        private void newSearchOut_TextChanged(object sender, FastColoredTextBoxNS.TextChangedEventArgs e)
        {
            this.SetHighlightingDirect(newSearchOut, e.ChangedRange, logic?.romtextBook.GlobalHighlightRanges);
	}

	/// <summary>
	/// Same as newSearchOut_TextChanged, but with the digest's own global highlight ranges.
	/// </summary>
	private void newSearchDigestOut_TextChanged(object sender, FastColoredTextBoxNS.TextChangedEventArgs e)
        {
            this.SetHighlightingDirect(newSearchDigestOut, e.ChangedRange, logic?.romtextBook.GlobalHighlightRangesDigest);
            
        }

        private void newSearchOut_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (logic.romtextBook.searchIndices.Count == 0)
            {
                return;
            }
            FastColoredTextBoxNS.Place place = newSearchOut.PointToPlace(e.Location);
            if (place.iLine <= 1)
            {
                return;
            }
            System.Diagnostics.Trace.Write("Doubleclick at line " + place.iLine.ToString());
	    int chapter = logic.GetChapterFromLine(place.iLine);
            System.Diagnostics.Trace.Write("; abs Chapter " + chapter.ToString());
            int lineinBook = logic.GetLineFromChapter(chapter);
            System.Diagnostics.Trace.WriteLine("; Bookline " + lineinBook.ToString());
	    
            // A single bookmark at the book line marks the jump target and is scrolled into view
            // before the tab switch.
            fctbBook.Bookmarks.Clear();
            fctbBook.bookLocation = new FastColoredTextBoxNS.Bookmark(fctbBook, "jump", lineinBook);
		fctbBook.Bookmarks.Add(fctbBook.bookLocation);
		fctbBook.bookLocation.DoVisible();
            tabControlRomtext.SelectedIndex = TAB_ROMETEXT_CONTEXT_INDEX;
            // DoEvents lets the context tab become visible before the chapter highlighting is
            // reset.
            Application.DoEvents();
	ResetHighlightingAtBookmarkLocation(chapter);
            // Collapsing the selection to its end drops the word selected by the double click.
            newSearchOut.Selection.Start = newSearchOut.Selection.End;
        }

        /// <summary>
        /// Digest version of the double-click jump. It checks the digest index list and maps the
        /// line with GetChapterFromLineDigest. It then places the bookmark and highlights the
        /// chapter in the same order as newSearchOut_MouseDoubleClick.
        /// </summary>
        private void newSearchDigestOut_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (logic.romtextBook.searchIndicesDigest.Count == 0)
            {
                return;
            }
            FastColoredTextBoxNS.Place place = newSearchDigestOut.PointToPlace(e.Location);
            if (place.iLine <= 1)
            {
                return;
            }
            System.Diagnostics.Trace.Write("Doubleclick at line " + place.iLine.ToString());
	    int chapter = logic.GetChapterFromLineDigest(place.iLine);
            System.Diagnostics.Trace.Write("; abs Chapter " + chapter.ToString());
            int lineinBook = logic.GetLineFromChapter(chapter);
            System.Diagnostics.Trace.WriteLine("; Bookline " + lineinBook.ToString());
	    
            fctbBook.Bookmarks.Clear();
            fctbBook.bookLocation = new FastColoredTextBoxNS.Bookmark(fctbBook, "jump", lineinBook);
            fctbBook.Bookmarks.Add(fctbBook.bookLocation);
            fctbBook.bookLocation.DoVisible();
            tabControlRomtext.SelectedIndex = TAB_ROMETEXT_CONTEXT_INDEX;
            Application.DoEvents();
	    ResetHighlightingAtBookmarkLocation(chapter);
            newSearchDigestOut.Selection.Start = newSearchDigestOut.Selection.End;
        }
    }
}
