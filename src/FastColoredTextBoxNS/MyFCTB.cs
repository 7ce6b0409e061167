/*
 * A FastColoredTextBox subclass that adds plain-text copying, word and line selection,
 * highlighting of a word root inside one or more paragraphs, and navigation inside the dictionary
 * text by lemma and level. Most range data comes from static tables on AmanuensisParser keyed by
 * line number, each holding (start, end) column pairs that are sliced as end-exclusive pieces of
 * the line. FormatHS styles those tables, the hit tests look a place up in them, and the GoTo
 * methods use them to select a target. The shared rangeList records every range this control has
 * highlighted or rewritten, so that one of the two ClearWordMarkers overloads can undo it. The
 * underscore-prefixed methods repeat the link and formatting logic on a second set of parser
 * tables.
 */
using AmanuensisCore;
using GreekUtilities;
using System.Diagnostics;
using System.Drawing;
using System.Text.RegularExpressions;
using static AmanuensisCore.AmanuensisLogic;

namespace FastColoredTextBoxNS
{
    public class MyFCTB : FastColoredTextBox
    {
        /// <summary>
        /// True by default. Copy then puts only the selected plain text on the clipboard, and
        /// SetCopyBehavior(false) switches to the base rich copy.
        /// </summary>
        private bool copyTextOnly = true;
        /// <summary>
        /// Ranges this control has styled or rewritten. SelectRegexpWordInLine, SelectWordInLine
        /// and SelectLevelFromLine add to it. ClearWordMarkers(style) removes a style from each
        /// range, ClearWordMarkers() rewrites each range's text, and both empty the list, so the
        /// two kinds of entry share one list.
        /// </summary>
        private readonly List<Range> rangeList = new();
        public string headerExp;
        public Bookmark bookLocation;
        public Range bookLocationRange;
        public void SetCopyBehavior(bool textOnly) => copyTextOnly = textOnly;

        public override void Copy()
        {
            if (!copyTextOnly)
            {
                base.Copy(); // rich-text mode → default behaviour
                return;
            }

            // With an empty selection the clipboard keeps its old content. Passing true to
            // SetDataObject keeps the data on the clipboard after the program exits.
            if (!Selection.IsEmpty)
            {
                // plain text only
                Clipboard.SetDataObject(Selection.Text, true);
            }
        }

        /// <summary>
        /// Maps both ends of outfctb's visible range to pixels with this control's PlaceToPoint,
        /// averages them and maps the midpoint back with PointToPlace. For end points (0,0) and
        /// (200,400) it looks up the place at (100,200).
        /// </summary>
        public Place GetPlaceMiddle(MyFCTB outfctb)
        {
            Point start = PlaceToPoint(outfctb.VisibleRange.Start);
            Point end = PlaceToPoint(outfctb.VisibleRange.End);

            Point midPoint = new Point((start.X + end.X) / 2, (start.Y + end.Y) / 2);
            return PointToPlace(midPoint);
        }
        #region highlight words
        public void SelectLine(int iLine)
        {
            int iStartChar = 0;
            // The end is Length, so the selection runs to the end of the line.
            int iEndChar = Lines[iLine].Length;

            // The control and its selection are each wrapped in an update block, so start and end
            // are set as one change.
            BeginUpdate();
            Selection.BeginUpdate();
            Selection.Start = new Place(iStartChar, iLine);
            Selection.End = new Place(iEndChar, iLine);
            Selection.EndUpdate();
            EndUpdate();
        }

        public void SelectLineFromBeginning(int iLine, int NChar)
        {
            int iStartChar = 0;
            // NChar is capped at the length of the line. With NChar 10 on a 6-character line, the
            // selection is 0..6.
            int iEndChar = Math.Min(NChar, Lines[iLine].Length);

            BeginUpdate();
            Selection.BeginUpdate();
            Selection.Start = new Place(iStartChar, iLine);
            Selection.End = new Place(iEndChar, iLine);
            Selection.EndUpdate();
            EndUpdate();
        }

        /* select words that contains needle
        */
        private int SelectRegexpWordInLine(string needle, int hayStackLine, Style highlightStyle)
        {
            string haystack = Lines[hayStackLine];
            // The needle is turned into a pattern by WildcardToRegex2 for Latin and matched
            // ignoring case. Each match becomes a highlighted range, kept in rangeList so
            // ClearWordMarkers(style) can undo it. The returned match count is summed by the
            // callers to decide whether to retry with a shorter lemma.
            string pattern = AmanuensisParser.WildcardToRegex2(needle, LanguageType.Latin);
            MatchCollection matches = Regex.Matches(haystack, pattern, RegexOptions.IgnoreCase);
            if (matches.Count > 0)
            {
                for (int i = 0; i < matches.Count; i++)
                {
                    int iStartChar = matches[i].Index;
                    // This is only a default. The scan below moves the end to the first character
                    // that is not a letter or digit, so the whole word holding the match gets
                    // highlighted. If the word runs to the end of the line, the default end, the
                    // line's end, stays in place.
                    int iEndChar = haystack.Length;

                    // On the line "de amicitia liber", a match at column 3 stops the scan at the
                    // space in column 11, so columns 3 to 11, "amicitia", are highlighted.
                    for (int ic = iStartChar; ic < haystack.Length; ic++)
                    {
                        if (ic >= haystack.Length)
                        {
                            iEndChar = iStartChar + needle.Length;
                            break;
                        }

                        if (!char.IsLetterOrDigit(haystack[ic]))
                        {
                            iEndChar = ic;
                            break;
                        }

                    }

                    Place start = new Place(iStartChar, hayStackLine);
                    Place end = new Place(iEndChar, hayStackLine);
                    Range range = new Range(this, start, end);
                    range.SetStyle(highlightStyle);
                    rangeList.Add(range);
                }
            }
            return matches.Count;
        }

        /* select words that contains needle as Word
        */
        private int SelectWordInLine(string needle, int hayStackLine, Style highlightStyle)
        {
            string haystack = Lines[hayStackLine];
            // Here the needle goes into the pattern as it stands after \b, so a match must begin
            // at a word boundary and any regex characters in the needle act as pattern syntax. The
            // end of each range is found by the same scan to the next character that is not a
            // letter or digit.
            MatchCollection matches = Regex.Matches(haystack, "\\b" + needle, RegexOptions.IgnoreCase);
            if (matches.Count > 0)
            {
                for (int i = 0; i < matches.Count; i++)
                {
                    int iStartChar = matches[i].Index;
                    int iEndChar = haystack.Length;

                    for (int ic = iStartChar; ic < haystack.Length; ic++)
                    {
                        if (ic >= haystack.Length)
                        {
                            iEndChar = iStartChar + needle.Length;
                            break;
                        }

                        if (!char.IsLetterOrDigit(haystack[ic]))
                        {
                            iEndChar = ic;
                            break;
                        }

                    }

                    Place start = new Place(iStartChar, hayStackLine);
                    Place end = new Place(iEndChar, hayStackLine);
                    Range range = new Range(this, start, end);
                    range.SetStyle(highlightStyle);
                    rangeList.Add(range);
                }
            }
            return matches.Count;
        }

        public void SelectWordRootInFirstParagraph(string titlePattern, int titleLine, string word, Style highlightStyle)
        {
            int paragraphtStartLine = titleLine;
            // Old highlight styles are removed first, so only this search's ranges stay marked.
            ClearWordMarkers(highlightStyle);
            string lemma = AmanuensisParser.NormalizeLemma(word.ToLowerInvariant());
            BeginUpdate();
            Selection.BeginUpdate();
            // Each pass highlights the current lemma in every line from titleLine down to the
            // first empty line, and the title line itself is always scanned. With no match, the
            // lemma is retried as lemma.SubstringFromBegin(lemma.Length - 1) until it is empty.
            // Failed passes add no ranges, so rangeList holds only the pass that matched.
            do
            {
                int lineNumberInParagraph = titleLine;
                int matchCount = 0;
                do
                {
                    matchCount += SelectRegexpWordInLine(lemma, lineNumberInParagraph, highlightStyle);
                    // The last paragraph line matching titlePattern becomes the start line. If
                    // none matches, titleLine is kept.
                    if (Regex.Match(Lines[lineNumberInParagraph], titlePattern).Success)
                    {
                        paragraphtStartLine = lineNumberInParagraph;
                    }
                    lineNumberInParagraph++;
                } while (lineNumberInParagraph < Lines.Count && !string.IsNullOrEmpty(Lines[lineNumberInParagraph]));
                if (matchCount > 0)
                {
                    break;
                }
                lemma = lemma.SubstringFromBegin(lemma.Length - 1);
            } while (lemma.Length > 0);
            Selection.EndUpdate();
            EndUpdate();
            // The start line is selected from column 0 for as many characters as the pattern text
            // has, capped at the line length by SelectLineFromBeginning.
            SelectLineFromBeginning(paragraphtStartLine, titlePattern.Length);
        }

        public void SelectWordRootInFirstNParagraphs(int pCount, int titleLine, string word, Style highlightStyle)
        {
            ClearWordMarkers(highlightStyle);
            int paragraphtStartLine;
            string lemma = AmanuensisParser.NormalizeLemma(word.ToLowerInvariant());
            BeginUpdate();
            Selection.BeginUpdate();
            // Each pass walks pCount paragraphs from titleLine. While fewer than pCount are done,
            // an empty next line sets linkToNext, which keeps the inner loop going across the
            // blank line into the next paragraph. Once pCount is reached, an empty line ends the
            // pass.
            do
            {
                int lineNumberInParagraph = titleLine;
                int matchCount = 0;
                int paragraphCount = 1;
                // The start line and the counters are reset for each shorter lemma.
                paragraphtStartLine = titleLine;
                bool linkToNext = false;
                do
                {
                    matchCount += SelectRegexpWordInLine(lemma, lineNumberInParagraph, highlightStyle);
                    lineNumberInParagraph++;
                    if (paragraphCount < pCount)
                    {
                        linkToNext = (lineNumberInParagraph < Lines.Count && (string.IsNullOrEmpty(Lines[lineNumberInParagraph])));
                        if (linkToNext)
                        {
                            paragraphCount++;
                            if (matchCount == 0)
                            {
                                paragraphtStartLine = lineNumberInParagraph + 1;
                            }
                        }
                    }
                    else
                    {
                        linkToNext = false;
                    }
                } while ((lineNumberInParagraph < Lines.Count && !string.IsNullOrEmpty(Lines[lineNumberInParagraph])) || linkToNext);
                if (matchCount > 0)
                {
                    break;
                }
                lemma = lemma.SubstringFromBegin(lemma.Length - 1);
            } while (lemma.Length > 0);
            Selection.EndUpdate();
            EndUpdate();
            SelectLine(paragraphtStartLine);
        }

        public Place SelectLemmaOnLine(string lemma, int iLine)
        {
            // The lemma is compared, ignoring case, with the text of each lemma range the parser
            // recorded on the line, with Item2 as the exclusive end. The first equal range is
            // selected, and the place one column inside it is returned. With no table entry or no
            // equal range, the selection is left alone and (0,0) is returned.
            if (AmanuensisParser.LemmasRangesList.TryGetValue(iLine, out List<Tuple<int, int>> rangeListOnLine))
            {
                if (rangeListOnLine.Count > 0)
                {
                    foreach (Tuple<int, int> rangeLine in rangeListOnLine)
                    {
                        var rangeLineText = Lines[iLine];
                        rangeLineText = rangeLineText[rangeLine.Item1..rangeLine.Item2];
                        if (lemma.Equals(rangeLineText, StringComparison.InvariantCultureIgnoreCase))
                        {
                            BeginUpdate();
                            Selection.BeginUpdate();
                            Selection.Start = new Place(rangeLine.Item1, iLine);
                            Selection.End = new Place(rangeLine.Item2, iLine);
                            Selection.EndUpdate();
                            EndUpdate();
                            return new Place(rangeLine.Item1 + 1, iLine);
                        }
                    }
                }
            }
            return new Place(0,0);
        }

        /* Select word on place mouse  */
        public void SelectWordOnPlace(Place place)
        {
            if (place.iLine <= 1 || Lines[place.iLine].Length < 1)
            {
                BeginUpdate();
                Selection.BeginUpdate();
                Selection.EndUpdate();
                EndUpdate();
                return;
            }

            int iStartChar = place.iChar;
            int iEndChar = iStartChar;
            // Scans left from the clicked column to the first character that is not a letter or
            // digit, and the word starts just after it, or at column 0. A click past the end of
            // the line sets -1, and nothing is selected. On "ab cde" a click at 4 gives start 3. A
            // click on the space at 2 also gives 3, so the word to its right is taken.
            for (int iChar = place.iChar; iChar >= 0; iChar--)
            {
                if (iChar >= Lines[place.iLine].Length)
                {
                    iStartChar = -1;
                    break;
                }

                if (!char.IsLetterOrDigit(Lines[place.iLine][iChar]))
                {
                    iStartChar = iChar + 1;
                    break;
                }

                if (iChar == 0)
                {
                    iStartChar = 0;
                    break;
                }
            }

            if (iStartChar < 0)
            {
                BeginUpdate();
                Selection.BeginUpdate();
                Selection.EndUpdate();
                EndUpdate();
                return;
            }



            // Scans right to the first character that is not a letter or digit, or to the line
            // end. On "ab cde", from start 3 the scan reaches the last column, 5, and ends at 6,
            // selecting "cde".
            for (int iChar = iStartChar; iChar < Lines[place.iLine].Length; iChar++)
            {
                if (iChar >= Lines[place.iLine].Length)
                {
                    iEndChar = -1;
                    break;
                }

                if (!char.IsLetterOrDigit(Lines[place.iLine][iChar]))
                {
                    iEndChar = iChar;
                    break;
                }

                if (iChar == Lines[place.iLine].Length - 1)
                {
                    iEndChar = iChar + 1;
                    break;
                }
            }

            if (iEndChar <= 0)
            {
                BeginUpdate();
                Selection.BeginUpdate();
                Selection.EndUpdate();
                EndUpdate();
                return;
            }

            BeginUpdate();
            Selection.BeginUpdate();
            Selection.Start = new Place(iStartChar, place.iLine);
            Selection.End = new Place(iEndChar, place.iLine);
            Selection.EndUpdate();
            EndUpdate();
            return;
        }

        /* Select word on place mouse  */
        public void SelectWordByLengthOnPlace(Place place, int lemmaLength)
        {
            if (place.iLine <= 1 || Lines[place.iLine].Length < 1)
            {
                BeginUpdate();
                Selection.BeginUpdate();
                Selection.EndUpdate();
                EndUpdate();
                return;
            }

            // The start comes from the same leftward scan as in SelectWordOnPlace. The end is not
            // scanned but set to start plus lemmaLength, and nothing is selected when that passes
            // the line end, for example start 2 and length 5 on a 6-character line.
            int iStartChar = place.iChar;
            int iEndChar = iStartChar;
            for (int iChar = place.iChar; iChar >= 0; iChar--)
            {
                if (iChar >= Lines[place.iLine].Length)
                {
                    iStartChar = -1;
                    break;
                }

                if (!char.IsLetterOrDigit(Lines[place.iLine][iChar]))
                {
                    iStartChar = iChar + 1;
                    break;
                }

                if (iChar == 0)
                {
                    iStartChar = 0;
                    break;
                }
            }

            if (iStartChar < 0)
            {
                BeginUpdate();
                Selection.BeginUpdate();
                Selection.EndUpdate();
                EndUpdate();
                return;
            }

            if (iStartChar + lemmaLength > Lines[place.iLine].Length)
            {
                iEndChar = -1;
            }
            else
            {
                iEndChar = iStartChar + lemmaLength;
            }

            if (iEndChar <= 0)
            {
                BeginUpdate();
                Selection.BeginUpdate();
                Selection.EndUpdate();
                EndUpdate();
                return;
            }

            BeginUpdate();
            Selection.BeginUpdate();
            Selection.Start = new Place(iStartChar, place.iLine);
            Selection.End = new Place(iEndChar, place.iLine);
            Selection.EndUpdate();
            EndUpdate();
            return;
        }

        /* Select word on place mouse  */
        public void SelectLinkOnPlace(Place place)
        {
            // The first range holding the column is selected, searching references, forwarders,
            // sdw forwarders and lemmas in that order. Off any range, the selection is unchanged.
            Tuple<int, int> rangeLine = GetLinkOnPlace(place);
            if (rangeLine != null)
            {
                BeginUpdate();
                Selection.BeginUpdate();
                Selection.Start = new Place(rangeLine.Item1, place.iLine);
                Selection.End = new Place(rangeLine.Item2, place.iLine);
                Selection.EndUpdate();
                EndUpdate();
            }
        }

        public bool NoSelectionOnPlace(Place place)
        {
            return !Selection.Contains(place) || Selection.TextLength == 0;
        }

        public void ClearWordMarkers()
        {
            BeginUpdate();
            Selection.BeginUpdate();

            // Each recorded range is selected and its text replaced with the indentSpacesDic entry
            // keyed by the range's end column divided by 4 with integer division, so end column 8
            // gives key 2. This is the same key SelectLevelFromLine uses when it writes its arrow
            // into those columns.
            foreach (Range range in rangeList)
            {
                Selection = range;

                SelectedText = AmanuensisParser.indentSpacesDic[range.End.iChar / 4];
            }
            rangeList.Clear();
            Selection.EndUpdate();
            EndUpdate();
        }

        public void ClearWordMarkers(Style style)
        {
            foreach (Range range in rangeList)
            {
                // A null style falls back to blueBoldStyle. Only the style is removed, and the
                // text is left untouched.
                range.ClearStyle(new Style[] { style ?? AmanuensisParser.blueBoldStyle });
            }
            rangeList.Clear();
        }
        #endregion highlight words

        #region nav in the HS book
        public int SelectLevelAtLine(string lemma, int levelLine, int lemmaLine, int index)
        {
            // The key joins the three values with '#', so "amor", 120 and 3 give "amor#120#3". The
            // stored value is split on commas, spaces and semicolons into the level sequence
            // searched for below lemmaLine. The result is the line of the selected level, or -1
            // when there is no entry.
            string keyHS = $"{lemma}#{levelLine}#{index}";
            if (AmanuensisParser.HSForwarderLineToLevelDic.TryGetValue(keyHS, out string levelValue))
            {
                var levels = levelValue.Split(new char[] { ',', ' ', ';' });

                return levels.Length != 0 ? SelectLevelFromLine(levels, lemmaLine) : -1;
            }
            return -1;
        }

        /// <summary>
        /// Walks the indented lines below startLine and matches each wanted level in order against
        /// the first level range on a line, with ")", "." and spaces trimmed off. The walk stops at
        /// an empty or unindented line. If it fails, it returns -1.
        /// </summary>
        private int GetBestLineForLevels(int startLine, string[] levels)
        {
            int levelIndex = 0;
            int newStartLine = startLine;
            do
            {
                if (AmanuensisParser.LevelsRangesList.TryGetValue(newStartLine, out List<Tuple<int, int>> rangeListOnLine))
                {
                    if (rangeListOnLine.Count > 0)
                    {
                        if (levelIndex > levels.Length - 1)
                        {
                            break;
                        }

                        var rangeLine = rangeListOnLine[0];
                        // Item2 is the exclusive end of the level range, and trimming turns "α)"
                        // into "α".
                        if (Lines[newStartLine][rangeLine.Item1..rangeLine.Item2].Trim(new char[] { ')', '.', ' ' }) == levels[levelIndex])
                        {
                            if (levelIndex != levels.Length - 1)
                            {
                                levelIndex++;
                                newStartLine++;
                                continue;
                            }

                            return newStartLine;
                        }
                    }
                }
                newStartLine++;

            } while (newStartLine < Lines.Count && Lines[newStartLine].Length > 0 && Lines[newStartLine][0] == ' ');
            return -1;
        }

        /* level is like ε, α 1, α α 2 etc */

        private int SelectLevelFromLine(string[] levels, int fromLine)
        {
            // The found line, or -1, is returned to the caller whatever the lookup below finds.
            int lineNumber = GetBestLineForLevels(fromLine, levels);
            if (AmanuensisParser.LevelsRangesList.TryGetValue(lineNumber, out List<Tuple<int, int>> rangeListOnLine))
            {
                if (rangeListOnLine.Count > 0)
                {
                    var rangeLine = rangeListOnLine[0];
                    int iStartChar = 0;
                    // The text before the first level range is overwritten: the indentSpacesDic
                    // entry for iEndChar / 4 is cut to iEndChar - 1 characters and an arrow is
                    // appended, so the text keeps its length and the arrow sits just before the
                    // level. With Item1 at 8, key 2 gives seven characters plus "→". Item1 must be
                    // at least 1, and the entry at least iEndChar - 1 characters long. The range
                    // goes into rangeList so ClearWordMarkers() can write the spaces back.
                    int iEndChar = rangeLine.Item1;
                    BeginUpdate();
                    Selection.BeginUpdate();
                    Range range = new(this, new Place(iStartChar, lineNumber), new Place(iEndChar, lineNumber));
                    Selection = new Range(this, new Place(iStartChar, lineNumber), new Place(iEndChar, lineNumber));
                    SelectedText = AmanuensisParser.indentSpacesDic[iEndChar / 4].Substring(0, iEndChar - 1) + "→";
                    rangeList.Add(range);
                    Selection.EndUpdate();
                    EndUpdate();
                }
            }
            return lineNumber;
        }

        #endregion nav in the HS book

        #region select The word on the line next to the mouse click using list of ranges on line

        public string GetNearestLemmaAtLine(int iLine, bool onlyLemma = false)
        {
            int searchLine = iLine;
            do
            {
                if (AmanuensisParser.LemmasRangesList.TryGetValue(searchLine, out List<Tuple<int, int>> rangeListOnLine))
                {
                    if (rangeListOnLine.Count > 0)
                    {
                        if (!onlyLemma || (onlyLemma && rangeListOnLine[0].Item1 == 0))
                        {
                            return Lines[searchLine][rangeListOnLine[0].Item1..rangeListOnLine[0].Item2];
                        }
                    }
                }
                searchLine--;
            } while (searchLine >= 0);

            return string.Empty;
        }

        public string GetWordOnPlace(ref Dictionary<int, List<Tuple<int, int>>> dictionary, Place place, out int index)
        {
            // The dictionary must hold an entry for place.iLine, because the indexer is used
            // rather than TryGetValue. A range hits when the column lies from Item1 to Item2 with
            // both ends included, so a click just after a word still counts. A hit is selected,
            // index gets Item1 and its text is returned. Otherwise the selection is unchanged,
            // index is -1 and the result is empty.
            foreach (Tuple<int, int> rangeLine in dictionary[place.iLine])
            {
                if (rangeLine.Item1 <= place.iChar && rangeLine.Item2 >= place.iChar)
                {
                    BeginUpdate();
                    Selection.BeginUpdate();
                    Selection.Start = new Place(rangeLine.Item1, place.iLine);
                    Selection.End = new Place(rangeLine.Item2, place.iLine);
                    Selection.EndUpdate();
                    EndUpdate();
                    index = rangeLine.Item1;
                    return Lines[place.iLine][rangeLine.Item1..rangeLine.Item2];
                }
            }
            BeginUpdate();
            Selection.BeginUpdate();
            Selection.EndUpdate();
            EndUpdate();
            index = -1;
            return string.Empty;
        }
        /// <summary>
        /// Each of these three wrappers passes one parser table by reference to GetWordOnPlace.
        /// </summary>
        public string GetSdwOnPlace(Place place, out int index)
        {
            return GetWordOnPlace(ref AmanuensisParser.SdwForwardersRangesList, place, out index);
        }
        public string GetRefLinkOnPlace(Place place, out int index)
        {
            return GetWordOnPlace(ref AmanuensisParser.ReferencesRangesList, place, out index);
        }

        public string GetForwarderOnPlace(Place place, out int index)
        {
            return GetWordOnPlace(ref AmanuensisParser.ForwardersRangesList, place, out index);
        }

        private void FormatHS(ref Dictionary<int, List<Tuple<int, int>>> dictionary, TextStyle style)
        {
            foreach (int line in dictionary.Keys)
            {
                foreach (Tuple<int, int> rangeLine in dictionary[line])
                {
                    Place start = new(rangeLine.Item1, line);
                    Place end = new(rangeLine.Item2, line);
                    Range range = new(this, start, end);
                    // A range that SetStyle rejects is traced with its line and columns and then
                    // skipped, so the remaining ranges still get styled.
                    try
                    {
                        range.SetStyle(style);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine("Exception:" + ex.ToString());
                        Trace.WriteLine("Exception Line:" + line.ToString());
                        Trace.WriteLine("Exception Item1:" + rangeLine.Item1.ToString());
                        Trace.WriteLine("Exception Item2:" + rangeLine.Item2.ToString());
                    }
                }
            }
        }
        /// <summary>
        /// Styles each parser range table with its own style. Lemmas and levels share blue bold,
        /// and the three tables that the link hit tests search share blue underline.
        /// </summary>
        public void FormatHS()
        {
            FormatHS(ref AmanuensisParser.LemmasRangesList, AmanuensisParser.blueBoldStyle);
            FormatHS(ref AmanuensisParser.LevelsRangesList, AmanuensisParser.blueBoldStyle);
            FormatHS(ref AmanuensisParser.ReferencesRangesList, AmanuensisParser.blueUnderlineStyle);
            FormatHS(ref AmanuensisParser.BadReferencesRangesList, AmanuensisParser.badReferencesStyle);
            FormatHS(ref AmanuensisParser.ForwardersRangesList, AmanuensisParser.blueUnderlineStyle);
            FormatHS(ref AmanuensisParser.SdwForwardersRangesList, AmanuensisParser.blueUnderlineStyle);
            FormatHS(ref AmanuensisParser.LatinRangesList, AmanuensisParser.latinStyle);
            FormatHS(ref AmanuensisParser.TranslationRangesList, AmanuensisParser.translationStyle);
        }

        private static bool IsPlaceOnALink(Place place, ref Dictionary<int, List<Tuple<int, int>>> dictionnary)
        {
            if (dictionnary.TryGetValue(place.iLine, out List<Tuple<int, int>> dicoLineRanges))
            {
                if (dicoLineRanges.Count > 0)
                {
                    foreach (Tuple<int, int> rangeLine in dicoLineRanges)
                    {
                        if (rangeLine.Item1 <= place.iChar && rangeLine.Item2 >= place.iChar)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Only references, forwarders and sdw forwarders count as links here, while GetLinkOnPlace
        /// also searches the lemma ranges.
        /// </summary>
        public static bool IsPlaceOnALink(Place place)
        {
            return IsPlaceOnALink(place, ref AmanuensisParser.ReferencesRangesList) ||
                   IsPlaceOnALink(place, ref AmanuensisParser.ForwardersRangesList) ||
                   IsPlaceOnALink(place, ref AmanuensisParser.SdwForwardersRangesList);
        }

        /// <summary>
        /// Returns the first range on the place's line that holds the column, both ends included,
        /// or null.
        /// </summary>
        private static Tuple<int, int> GetLinkOnPlace(Place place, ref Dictionary<int, List<Tuple<int, int>>> dictionnary)
        {
            if (dictionnary.TryGetValue(place.iLine, out List<Tuple<int, int>> dicoLineRanges))
            {
                if (dicoLineRanges.Count > 0)
                {
                    foreach (Tuple<int, int> rangeLine in dicoLineRanges)
                    {
                        if (rangeLine.Item1 <= place.iChar && rangeLine.Item2 >= place.iChar)
                        {
                            return rangeLine;
                        }
                    }
                }
            }
            return null;
        }

        public static Tuple<int, int> GetLinkOnPlace(Place place)
        {
            Tuple<int, int> result;

            // The tables are tried in a fixed order and the first hit wins, so a column covered by
            // both a reference and a lemma yields the reference range.
            result = GetLinkOnPlace(place, ref AmanuensisParser.ReferencesRangesList);
            if (result != null)
            {
                return result;
            }

            result = GetLinkOnPlace(place, ref AmanuensisParser.ForwardersRangesList);
            if (result != null)
            {
                return result;
            }

            result = GetLinkOnPlace(place, ref AmanuensisParser.SdwForwardersRangesList);
            if (result != null)
            {
                return result;
            }

            result = GetLinkOnPlace(place, ref AmanuensisParser.LemmasRangesList);
            if (result != null)
            {
                return result;
            }

            return null;
        }

        /* The most important function, for HS book, based on the idea of level */
        public Place GoToHSLemma(string lemma, string levelKey, int levelLine = -1, int index = -1)
        {
            // Scrolls to the dictionary line that GetNearestLineInHS finds for the lemma. It then
            // writes back any arrows with ClearWordMarkers() and selects lemma.Length characters
            // from the start of the word holding column 1 of that line.
            int lemmaLine = AmanuensisParser.GetNearestLineInHS(lemma);
            Navigate(lemmaLine);
            Focus();
            ClearWordMarkers();
            SelectWordByLengthOnPlace(new Place(1, lemmaLine), lemma.Length);
            // A level is looked for only when levelLine is positive, and levelKey, not lemma,
            // forms the lookup key. The level line's place is returned only when a level was found
            // on a line other than levelLine. Otherwise the result is column 1 of the lemma line.
            if (levelLine > 0)
            {
                var levelLine2 = SelectLevelAtLine(levelKey, levelLine, lemmaLine, index);
                if (levelLine2 >= 0 && levelLine2 != levelLine)
                {
                    Navigate(levelLine2);
                    return new Place(1, levelLine2);
                }
            }
            return new Place(1, lemmaLine);
        }

        public Place GoToHSLemmaOrSublemma(string lemma)
        {
            // Unlike GoToHSLemma, there is no level step, and the lemma must equal a recorded
            // lemma range on the found line. The result is that of SelectLemmaOnLine, which is
            // (0,0) when nothing matches.
            int lemmaLine = AmanuensisParser.GetNearestLineInHS(lemma);
            Navigate(lemmaLine);
            Focus();
            ClearWordMarkers();
            return SelectLemmaOnLine(lemma, lemmaLine);
        }

        public void GoToRomtextParagraph(string labelLink, string lemma, TextStyle highlightStyle)
        {
            // HSLabelToRefDic must contain labelLink, because the indexer is used. An empty mapped
            // value stops the method here, before any navigation.
            string labelRomtext = AmanuensisParser.HSLabelToRefDic[labelLink];
            if (string.IsNullOrEmpty(labelRomtext))
            {
                return;
            }
            int lineNumber = AmanuensisParser.GetNearestLineInRomtext(labelRomtext);
            Navigate(lineNumber);
            Focus();

            // The kind of reference picks the search scope. An unprecise reference searches the
            // first three paragraphs. One that yields a header expression searches the first
            // paragraph, with that expression as the title pattern. Any other searches the first
            // paragraph alone. The headerExp here is the out local, not the field of the same
            // name.
            if (AmanuensisReflinks.IsUnpreciseReference(labelLink))
            {
                SelectWordRootInFirstNParagraphs(3, lineNumber, lemma, highlightStyle);
            }
            else if (AmanuensisReflinks.IsInternetReference(labelLink, out string headerExp))
            {
                SelectWordRootInFirstParagraph(headerExp, lineNumber, lemma, highlightStyle);
            }
            else
            {
                SelectWordRootInFirstNParagraphs(1, lineNumber, lemma, highlightStyle);
            }
        }
        #endregion nav in the book
        /// <summary>
        /// These underscore-prefixed methods work like SelectLinkOnPlace, FormatHS, IsPlaceOnALink
        /// and GetLinkOnPlace but on the parser's underscore-prefixed tables. _FormatHS also styles
        /// _SearchTitlesRangesList in blue bold.
        /// </summary>
        public void _SelectLinkOnPlace(Place place)
        {
            Tuple<int, int> rangeLine = _GetLinkOnPlace(place);
            if (rangeLine != null)
            {
                BeginUpdate();
                Selection.BeginUpdate();
                Selection.Start = new Place(rangeLine.Item1, place.iLine);
                Selection.End = new Place(rangeLine.Item2, place.iLine);
                Selection.EndUpdate();
                EndUpdate();
            }
        }

        public void _FormatHS()
        {
            FormatHS(ref AmanuensisParser._SearchTitlesRangesList, AmanuensisParser.blueBoldStyle);
            FormatHS(ref AmanuensisParser._LemmasRangesList, AmanuensisParser.blueBoldStyle);
            FormatHS(ref AmanuensisParser._LevelsRangesList, AmanuensisParser.blueBoldStyle);
            FormatHS(ref AmanuensisParser._ReferencesRangesList, AmanuensisParser.blueUnderlineStyle);
            FormatHS(ref AmanuensisParser._BadReferencesRangesList, AmanuensisParser.badReferencesStyle);
            FormatHS(ref AmanuensisParser._ForwardersRangesList, AmanuensisParser.blueUnderlineStyle);
            FormatHS(ref AmanuensisParser._SdwForwardersRangesList, AmanuensisParser.blueUnderlineStyle);
            FormatHS(ref AmanuensisParser._LatinRangesList, AmanuensisParser.latinStyle);
            FormatHS(ref AmanuensisParser._TranslationRangesList, AmanuensisParser.translationStyle);
        }


        public static bool _IsPlaceOnALink(Place place)
        {
            return IsPlaceOnALink(place, ref AmanuensisParser._ReferencesRangesList) ||
                   IsPlaceOnALink(place, ref AmanuensisParser._ForwardersRangesList) ||
                   IsPlaceOnALink(place, ref AmanuensisParser._SdwForwardersRangesList);
        }

        /// <summary>
        /// Searches in the same order as GetLinkOnPlace, with references, then forwarders, then sdw
        /// forwarders, then lemmas, and the first hit wins.
        /// </summary>
        public static Tuple<int, int> _GetLinkOnPlace(Place place)
        {
            Tuple<int, int> result;
            result = GetLinkOnPlace(place, ref AmanuensisParser._ReferencesRangesList);
            if (result != null)
            {
                return result;
            }

            result = GetLinkOnPlace(place, ref AmanuensisParser._ForwardersRangesList);
            if (result != null)
            {
                return result;
            }

            result = GetLinkOnPlace(place, ref AmanuensisParser._SdwForwardersRangesList);
            if (result != null)
            {
                return result;
            }

            result = GetLinkOnPlace(place, ref AmanuensisParser._LemmasRangesList);
            if (result != null)
            {
                return result;
            }

            return null;
        }
    }
}
