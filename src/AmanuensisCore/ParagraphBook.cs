/*
 * Models a text as a list of paragraphs and keeps the state of searches over it. Paragraph builds
 * a header and a body from a raw line or a range of source lines. When the body holds Greek, it
 * also keeps a parallel simple-betacode copy and the author and book details found in the first
 * line. It can turn a character offset back into a line and column. ParagraphBook collects
 * paragraphs, gives each a starting line that allows for one blank separator line, writes them
 * out, and maps places in a search-result view back to book lines. SearchElement holds a search
 * term with its refinements, and TheProperties declares the settings that concrete subclasses must
 * supply.
 */
using FastColoredTextBoxNS;
using GreekUtilities;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace AmanuensisCore {
    /// <summary>
    /// One unit of text whose Body always begins with the header text, so GetReducedBody can strip
    /// the header by its length.
    /// </summary>
    public class Paragraph {
        public bool IsGreek { get; set; }
        public string Header { get; set; }
        public string Body { get; set; }
        public string BodySimpleBetacode { get; set; }
        public int PNumber { get; set; }
        public int LineCount { get; set; }
        public int BookPosition { get; set; }
        public int CharPositionContext { get; set; }
        public int CharPositionSearch { get; set; }
        /// <summary>
        /// Defaults to AuthorMaxIndex; a constructor sets book details only when the parsed author
        /// index is below that value.
        /// </summary>
        public int AuthorIndex { get; set; } = AmanuensisParser.AuthorMaxIndex;
        public int BookNumber { get; set; } = -1;
        public string BookName { get; set; } = string.Empty;
        public string[] BodyLines { get; set; }
        public string[] BodySimpleBetacodeLines { get; set; }

        /// <summary>
        /// Takes the first key in ParagraphSubstitutes's enumeration order that prefixes the
        /// header, ignoring case, and swaps that prefix for its substitute. A header matching no
        /// key just gets a leading space.
        /// </summary>
        private string ReplaceHeaderTitle(string h) {
            foreach (string s in AmanuensisLogic.ParagraphSubstitutes.Keys) {
                if (h.ToLower().StartsWith(s.ToLower())) {
                    if (s == AmanuensisLogic.AcoIdentifier) {
                        h = ConvertAcoHeader(h);
                    }
                    // Cuts s.Length characters from the start of h; for the ACO key this is h
                    // after ConvertAcoHeader has rewritten it.
                    return AmanuensisLogic.ParagraphSubstitutes[s] + h.Remove(0, s.Length);
                }
            }
            return " " + h;
        }

        private string ConvertAcoHeader(string h) {
            // 1,13(13:512-516 ...): 12,1(12:1058-1062 ..), 13,48(13:530-531, 685-686 ..)
            h = Regex.Replace(h, @"\s*,\s*", ".");
            h = Regex.Replace(h, @"\s*€\s*", ", ");
            h = Regex.Replace(h, @"\s*£\s*", ", lines ");
            return h;
        }

        /// <summary>
        /// Applies only to the first key in ParagraphIncludeNewline that prefixes the header,
        /// ignoring case, and then returns. It puts a line break before the last "&lt;" after the
        /// header.
        /// </summary>
        private void InsertNewlineInBody(string h) {
            foreach (string k in AmanuensisLogic.ParagraphIncludeNewline.Keys) {
                if (h.ToLower().StartsWith(k.ToLower())) {
                    // Searches backward from the end of Body over Body.Length - Header.Length
                    // characters, so a "<" inside the header text is never found.
                    int lastAngleBracketIndex = Body.LastIndexOf("<", Body.Length - 1, Body.Length - Header.Length);
                    if (lastAngleBracketIndex > -1) {
                        // A space before the bracket is replaced together with it, so the new line
                        // does not end in a trailing space.
                        if (Body.Substring(lastAngleBracketIndex - 1, 1) == " ") {
                            Body = Body.Remove(lastAngleBracketIndex - 1, 2).Insert(lastAngleBracketIndex - 1, Environment.NewLine + "<");
                            if (IsGreek) {
                                // The betacode copy gets the same edit at the same index, with a
                                // space in place of "<". Both strings grow by the same amount, so
                                // their offsets stay aligned.
                                BodySimpleBetacode = BodySimpleBetacode.Remove(lastAngleBracketIndex - 1, 2).Insert(lastAngleBracketIndex - 1, Environment.NewLine + " ");
                            }
                        }
                        else {
                            Body = Body.Remove(lastAngleBracketIndex, 1).Insert(lastAngleBracketIndex, Environment.NewLine + "<");
                            if (IsGreek) {
                                BodySimpleBetacode = BodySimpleBetacode.Remove(lastAngleBracketIndex, 1).Insert(lastAngleBracketIndex, Environment.NewLine + " ");
                            }
                        }
                        // A line is counted only when the bracket lies beyond Header.Length + 1.
                        if (lastAngleBracketIndex > (Header.Length + 1)) {
                            LineCount++;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Single-line paragraph whose header comes from AmanuensisParser.Parse; the body is just
        /// the header.
        /// </summary>
        public Paragraph(int pNumber, string rawLine) {
            this.LineCount = 1;
            this.PNumber = pNumber;
            this.Header = AmanuensisParser.Parse(rawLine, pNumber);
            this.Body = this.Header;
        }

        /// <summary>
        /// Single-line paragraph that uses the given line as both header and body, unparsed.
        /// </summary>
        public Paragraph(string pLine, int pNumber) {
            this.LineCount = 1;
            this.Header = pLine;
            this.Body = this.Header;
            this.PNumber = pNumber;
        }

        /// <summary>
        /// Builds a paragraph from lines[begin] (the header) and lines begin+1 to end-1 (the body).
        /// LineCount starts at 2, for the header and one joined body line.
        /// </summary>
        public Paragraph(int pNumber, string[] lines, int begin, int end, CharacterProcessing charProcessing) {
            this.LineCount = 2;
            this.IsGreek = false;
            bool textIsCommentaryStart = false;
            this.PNumber = pNumber;
            // § becomes a space and a space is appended before the commentary check and the
            // whitespace collapse below.
            this.Header = (lines[begin].Trim() + " ").Replace("§", " ");
            string headerUnmodified = lines[begin].Trim();
            // Commentary text keeps each non-blank source line as its own line, so LineCount
            // starts at 1 and grows per line kept.
            if (this.Header.StartsWith(AmanuensisLogic.externalTextHeaderStart)) {
                textIsCommentaryStart = true;
                this.LineCount = 1;
            }
            // Any run of whitespace becomes one space before the title substitution matches
            // prefixes.
            this.Header = Regex.Replace(this.Header, @"[\s]+", " ");
            this.Header = ReplaceHeaderTitle(this.Header);
            StringBuilder b = new StringBuilder();
            // Non-commentary lines are joined with single spaces, with no space after the last
            // one.
            for (int i = begin + 1; i < end; i++) {
                if (textIsCommentaryStart) {
                    if (!string.IsNullOrWhiteSpace(lines[i])) {
                        b.AppendLine();
                        b.Append(lines[i].Trim());
                        LineCount++;
                    }
                }
                else if (i < (end - 1)) {
                    b.Append(lines[i].Trim()).Append(' ');
                }
                else {
                    b.Append(lines[i].Trim());
                }
            }
            // The header is lowercased with the invariant culture; the body text goes on the line
            // after it, with whitespace collapsed and trimmed.
            if (!textIsCommentaryStart) {
                this.Body = this.Header.ToLower(CultureInfo.InvariantCulture);
                if (b.ToString().Length > 0) {
                    this.Body += Environment.NewLine + Regex.Replace(b.ToString().Replace("§", " "), @"[\s]+", " ").Trim();
                }
            }
            else {
                this.Body = this.Header.ToLower(CultureInfo.InvariantCulture) + b.ToString();
            }

            // Equal lengths mean no body text was added, so the paragraph is only its header line.
            if (this.Header.Length == this.Body.Length) {
                this.LineCount = 1;
            }
            // The betacode copy exists only for Greek bodies; it is made before the newline
            // insertion so both strings get the same edit.
            if (charProcessing != null && charProcessing.ContainsGreekChar(this.Body)) {
                this.IsGreek = true;
                b.Clear();
                this.BodySimpleBetacode = charProcessing.ConvertToSimpleBetacode(this.Body);
            }
            // Uses the untrimmed-whitespace, unsubstituted header so the ParagraphIncludeNewline
            // keys match the source text.
            InsertNewlineInBody(headerUnmodified);

            this.AuthorIndex = AmanuensisParser.GetAuthorIndexForDigestParagraph(lines[begin]);
            // Book number and name are filled in only when an author was found, which
            // GetAuthorIndexForDigestParagraph signals with an index below AuthorMaxIndex.
            if (this.AuthorIndex < AmanuensisParser.AuthorMaxIndex) {
                AmanuensisParser.GetBookInformationForDigestParagraph(lines[begin], out int bNo, out string bName);
                this.BookNumber = bNo;
                this.BookName = bName;
            }
        }

        /// <summary>
        /// Builds a header-less paragraph from lines begin to end-1, keeping each line and its
        /// betacode twin in arrays. BookPosition becomes begin.
        /// </summary>
        public Paragraph(int pNumber, string[] lines, string[] betacodeLines, int begin, int end, bool lowerCase) {
            Header = string.Empty;
            BodyLines = new string[end - begin];
            BodySimpleBetacodeLines = new string[end - begin];
            for (var j = begin; j < end; j++) {
                // Rows past the end of lines are padded with a single space, so both arrays always
                // hold end - begin entries; the betacode array is read at the same index.
                if (j < lines.Length) {
                    BodyLines[j - begin] = lines[j];
                    BodySimpleBetacodeLines[j - begin] = betacodeLines[j];
                }
                else {
                    BodyLines[j - begin] = " ";
                    BodySimpleBetacodeLines[j - begin] = " ";
                }
                // Only the plain lines are lowercased; the betacode lines keep their case.
                if (lowerCase) {
                    BodyLines[j - begin] = BodyLines[j - begin].ToLower(CultureInfo.InvariantCulture);
                }
            }
            // Body and BodySimpleBetacode each end every line with AppendLine's
            // Environment.NewLine.
            LineCount = end - begin;
            PNumber = pNumber;
            StringBuilder b = new StringBuilder();
            foreach (string s in BodyLines) {
                b.AppendLine(s);
            }
            Body = b.ToString();
            b = new StringBuilder();
            foreach (string s in BodySimpleBetacodeLines) {
                b.AppendLine(s);
            }
            BodySimpleBetacode = b.ToString();
            AuthorIndex = AmanuensisParser.GetAuthorIndexForDigestParagraph(lines[begin]);
            if (AuthorIndex < AmanuensisParser.AuthorMaxIndex) {
                AmanuensisParser.GetBookInformationForDigestParagraph(lines[begin], out int bNo, out string bName);
                this.BookNumber = bNo;
                this.BookName = bName;
            }
            BookPosition = begin;
        }
        public void GetLineColumnBetacode(int charIndex, out int column, out int line) {
            line = 0;
            column = 0;
            int lineStartIndex = 0;
            for (var i = 0; i < LineCount; i++) {
                int oldLineStartIndex = lineStartIndex;
                lineStartIndex += BodySimpleBetacodeLines[i].Length + 2;
                if (charIndex < lineStartIndex) {
                    line = i;
                    column = charIndex - oldLineStartIndex;
                    break;
                }
            }
        }

        /// <summary>
        /// Relies on Body starting with Header.Length characters of header; with an empty header
        /// this is just the trimmed body.
        /// </summary>
        public string GetReducedBody() {
            return Body.Remove(0, Header.Length).Trim();
        }

        /// <summary>
        /// Splits Body on Environment.NewLine and finds the line holding charIndex; an index past
        /// the end leaves line and column at 0.
        /// </summary>
        public void GetLineColumn(int charIndex, out int column, out int line) {
            line = 0;
            column = 0;
            int lineStartIndex = 0;
            string[] m = Body.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
            for (var i = 0; i < m.Length; i++) {
                int oldLineStartIndex = lineStartIndex;
                // Each line is followed by Environment.NewLine, which Body was built with.
                lineStartIndex += m[i].Length + Environment.NewLine.Length;
                if (charIndex < lineStartIndex) {
                    line = i;
                    column = charIndex - oldLineStartIndex;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Ordered paragraph list plus the search result lists. The counter gives each appended
    /// paragraph its number, starting from 0.
    /// </summary>
    public class ParagraphBook {
        private int counter;
        private List<Paragraph> book = new List<Paragraph>();
        private bool lowerCase;
        /// <summary>
        /// Sum of the LineCounts of paragraphs added through AddParagraph, starting at -1.
        /// </summary>
        private int lastLine; // ZERO relative

        public bool IsAccentedTextSupported { get; set; }
        public string Title { get; set; }
        public List<Paragraph> Book { get => book; set => book = value; } // Zero Offset

        // SearchPlus
        public List<SearchElement> lastSearchPlus = new List<SearchElement>();
        // List of Book indexes for all search hits
        public List<int> searchIndices = new List<int>();
        public List<int> searchIndicesDigest = new List<int>();
        // List of search result strings
        public List<string> searchResults = new List<string>();
        public List<string> searchResultsDigest = new List<string>();
        public List<string> searchResultsFormatted = new List<string>();
        public List<string> searchResultsFormattedDigest = new List<string>();
        // List of global ranges for the search results for highlighting
        public List<Tuple<Place, Place>> GlobalHighlightRanges = new List<Tuple<Place, Place>>();
        public List<Tuple<Place, Place>> GlobalHighlightRangesDigest = new List<Tuple<Place, Place>>();
        // List of global ranges for the search results for highlighting during RefinementTest
        public List<Tuple<Place, Place>> TestRefinementGlobalHighlightRanges = new List<Tuple<Place, Place>>();
        public List<Tuple<Place, Place>> TestRefinementGlobalHighlightRangesDigest = new List<Tuple<Place, Place>>();

        public ParagraphBook(string title, bool lowerCase) {
            Title = title;
            counter = -1;
            this.lowerCase = lowerCase;
            this.lastLine = -1;
        }

        /// <summary>
        /// Replaces the entry at index, so Book must already hold more than index entries or the
        /// List indexer throws.
        /// </summary>
        public void AddParagraphWithIndex(string[] lines, int index, int begin, int end, CharacterProcessing charProcessing) {
            counter++;
            Paragraph h = new Paragraph(index, lines, begin, end, charProcessing);
            book[index] = h;
        }

        /// <summary>
        /// Numbers the paragraph with the next counter value and adds its LineCount to lastLine.
        /// </summary>
        public void AddParagraph(string[] lines, string[] betacodeLines, int begin, int end) {
            counter++;
            Paragraph h = new Paragraph(counter, lines, betacodeLines, begin, end, lowerCase);
            lastLine += h.LineCount;
            book.Add(h);
        }

        /// <summary>
        /// Gives each paragraph a starting line and adds one for the blank line that
        /// OutputParagraph writes after it. Line counts 2 and 3 give positions 0 and 3.
        /// </summary>
        public void SetParagraphPositions() {
            this.lastLine = -1;
            for (var i = 0; i < Book.Count; i++) {
                Book[i].BookPosition = this.lastLine + 1;
                lastLine += Book[i].LineCount + 1;
            }
        }

        /// <summary>
        /// Writes the header line, then the body without the header if it is not blank, then an
        /// empty separator line.
        /// </summary>
        public static void OutputParagraph(StringBuilder sb, Paragraph par) {
            sb.AppendLine(par.Header);
            string b = par.GetReducedBody();
            if (!string.IsNullOrWhiteSpace(b)) {
                sb.AppendLine(b);
            }
            sb.AppendLine(); // empty line between paragraphs
        }

        /// <summary>
        /// Adds the text of the lemma at or before search hit i above that hit's line. The first
        /// range of that lemma is stored under iLineSearch so it can be highlighted.
        /// </summary>
        public void OutputLemmaHeader(StringBuilder sb, int i, int iLineSearch) {
            // Add lemma for search
            int lemmaAtOrBefore = AmanuensisParser.GetLemmaAtOrBeforeLine(this.searchIndices[i]);
            if (lemmaAtOrBefore == this.searchIndices[i]) {
                // it is a lemma: next line has line number - no need to print the lemma again!
                sb.Append("\r\n");
                return;
            }
            // The lemma number is used as an index into Book; Item1 is the start of the range and
            // Item2 its length.
            Tuple<int, int> bookSearchRange = AmanuensisParser.LemmasRangesList[lemmaAtOrBefore][0];
            string part = this.Book[lemmaAtOrBefore].Body.Substring(bookSearchRange.Item1, bookSearchRange.Item2);
            if (!AmanuensisParser._SearchTitlesRangesList.ContainsKey(iLineSearch)) {
                AmanuensisParser._SearchTitlesRangesList.Add(iLineSearch, new List<Tuple<int, int>>());
            }
            AmanuensisParser._SearchTitlesRangesList[iLineSearch].Add(bookSearchRange);
            sb.Append($"{part}\r\n"); // new line follows the lemma ..
        }

        public bool TranslatePlace(FastColoredTextBoxNS.Place place, out FastColoredTextBoxNS.Place tPlace) {
            int searchIndicesIndex = (place.iLine - 1) / 3;
            if (place.iLine > 0 && searchIndicesIndex < searchIndices.Count) {
                int newPos = searchIndices[searchIndicesIndex];
                tPlace = new FastColoredTextBoxNS.Place(place.iChar, newPos);
                return true;
            }
            else {
                tPlace = place;
                return false;
            }
        }
    }

    /// <summary>
    /// A search pattern with its language and any refinement patterns; it converts implicitly to
    /// and from a string and to its language.
    /// </summary>
    public class SearchElement {
        public string SearchRegEx { get; set; }
        public LanguageType Language { get; set; }
        public List<string> Refinements { get; set; }

        public bool IsRefinement => Refinements.Count > 0;

        public SearchElement(string searchString, LanguageType language) {
            SearchRegEx = searchString;
            Language = language;
            Refinements = new List<string>();
        }
        public SearchElement(string searchString) : this(searchString, LanguageType.Betacode) { }
        public SearchElement() : this(" ", LanguageType.Betacode) { }

        /// <summary>
        /// With plus, gives "+pattern" followed by "-refinement" for each refinement and a space,
        /// so "abc" with refinement "x" gives "+abc-x ". Without plus, it gives " -pattern ".
        /// </summary>
        public string ToString(bool plus) {
            StringBuilder sb = new StringBuilder();
            if (plus) {
                sb.Append('+' + SearchRegEx);
                if (IsRefinement) {
                    foreach (string s in Refinements) {
                        sb.Append('-' + s);
                    }
                }
                sb.Append(' ');
            }
            else {
                sb.Append(" -" + SearchRegEx + " ");
            }
            return sb.ToString();
        }

        /// <summary>
        /// A plain string becomes an element with the Betacode language and no refinements.
        /// </summary>
        public static implicit operator SearchElement(string se) {
            return new SearchElement(se);
        }
        public static implicit operator string(SearchElement se) {
            return se.SearchRegEx;
        }
        public static implicit operator LanguageType(SearchElement se) {
            return se.Language;
        }
    }

    /// <summary>
    /// Settings that a concrete subclass must supply; the three protected strings are available to
    /// back the settable properties, and Save is left to the subclass.
    /// </summary>
    public abstract class TheProperties {
        protected string language = string.Empty;
        protected string usedFontFamily = string.Empty;
        protected string textLanguage = string.Empty;

        protected TheProperties() { }

        public abstract int maxSearchResults { get; }
        public abstract bool CopyTextOnly { get; }
        public abstract bool TraceOn { get; }
        public abstract bool AdvancedSearch { get; }
        public abstract bool SupportMultiCore { get; }
        public abstract bool AllLowerCase { get; }
        public abstract string HelpStartString { get; }

        public abstract string Language { get; set; }
        public abstract string UsedFontFamily { get; set; }
        public abstract string TextLanguage { get; set; }
        public abstract bool GenerateWordlist { get; }
        public abstract string AmanuensisRemoteUpdateURL { get; }

        public abstract string LatinLemmatizerURL { get; }
        public abstract string LatinLemmatizerModel { get; }
        public abstract string LatinLemmatizerParams { get; }

        public abstract string DumpRefLinksMask { get; }
        public abstract bool DumpLevelHierarchy { get; }
        public abstract bool DumpForwarderLinks { get; }
        public abstract bool DumpSdwForwarderLinks { get; }
        public abstract bool DumpSublemmas { get; }
        public abstract bool UseCachedHS { get; }

        public abstract void Save();
    }
}
