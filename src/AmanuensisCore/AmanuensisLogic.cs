using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using FastColoredTextBoxNS;
using GreekUtilities;

namespace AmanuensisCore
{
    /// <summary>
    /// The kind of corpus the program is built for; it only names the tables below.
    /// </summary>
    public enum AmanuensisType
    {
        RomanLaw
    }

    /// <summary>
    /// The program logic behind the form: the Romtext corpus and the Heumann-Seckel dictionary as
    /// paragraph books, their loading, the search histories and the tables the parser reads.
    /// </summary>
    public class AmanuensisLogic
    {
        // Titles and texts of the About tab and the status bar
        public static readonly string ToolstripS1 = "Amanuensis V1.0";
        public static readonly string copyrightDate = "© 2024";
        public static readonly string Copyright = "(C) 2024 Anton Berger && Paul Keller";
        public static readonly string GriechischeBuchstaben = "Greek";
        public static readonly string ErcText1 = "A reader for Roman-law texts";
        public static readonly string ErcText2 = "Corpus iuris, Codex Th., ACO";
        public static readonly string ErcText3 = "and the Heumann-Seckel lexicon";
        public static readonly string Wellavo = "Anton Berger";
        public static readonly string Peter = "Paul Keller";
        public static readonly string Ester = "Lena";
        public static readonly string Evdetix = "Marc";
        // Placeholder addresses under the reserved example domain.
        public static readonly string WebWellavo = "https://www.example.org/anton-berger";
        public static readonly string WebPeter = "https://www.example.org/paul-keller";
        public static readonly string WebEster = "https://www.example.org/lena";
        public static readonly string WebEvdetix = "https://www.example.org/marc";
        public static readonly string WebPeterHilfe = "https://www.example.org/amanuensis";
        public static readonly string WebMelsatix = "https://www.example.org/melsatix";
        public static readonly string WebMelsatixHilfe = "https://www.example.org/amanuensis/help";
        public static readonly string HelpFile = "Amanuensis-Help.html";

        /// <summary>
        /// Dates of the installed databases romtext.txt and HS.txt, which carry no date in their
        /// names; a downloaded file is named like romtext-2024-3-7.txt.
        /// </summary>
        public static readonly DateTime romtextDefaultDate = new DateTime(2024, 1, 1);
        public static readonly DateTime HSDefaultDate = new DateTime(2024, 1, 1);

        /// <summary>
        /// Marks breaks in the source text; searches treat it like a blank.
        /// </summary>
        public static readonly string IgnoreChar = "|";

        /// <summary>
        /// Header prefix of a Romtext paragraph and the prefix shown instead.
        /// </summary>
        public static readonly Dictionary<string, string> ParagraphSubstitutes = new Dictionary<string, string>
        {
            { "$D. ", "D. " },
            { "$C. ", "C. " },
            { "$I. ", "I. " },
            { "$Gai. ", "Gai. " },
            { "$CTh. ", "CTh. " },
            { "$Nov.Iust.", "Nov.Iust." },
            { "$ACO ", "ACO " },
            { "$Comm. ", "Comm. " }
        };

        /// <summary>
        /// Header of the Acta Conciliorum Oecumenicorum, whose numbers are rewritten.
        /// </summary>
        public static readonly string AcoIdentifier = "$ACO ";

        /// <summary>
        /// Headers of paragraphs whose text after the last "&lt;" (the Greek original) starts a
        /// line of its own.
        /// </summary>
        public static readonly Dictionary<string, string> ParagraphIncludeNewline = new Dictionary<string, string>
        {
            { "$Nov.Iust.", "Latin translation and Greek original" }
        };

        /// <summary>
        /// Header of a commentary, which keeps one line per source line.
        /// </summary>
        public static readonly string externalTextHeaderStart = "$Comm. ";

        /// <summary>
        /// Word beginnings whose consonants assimilate, and the expression that matches both
        /// spellings.
        /// </summary>
        public static readonly Dictionary<string, string> Assimilations = new Dictionary<string, string>
        {
            { "adc", "a[dc]c" },
            { "acc", "a[dc]c" },
            { "adp", "a[dp]p" },
            { "app", "a[dp]p" },
            { "inm", "i[nm]m" },
            { "imm", "i[nm]m" },
            { "conl", "co[nl]l" },
            { "coll", "co[nl]l" }
        };

        /// <summary>
        /// Vowels and the expression that also matches them with a macron or an accent.
        /// </summary>
        public static readonly Dictionary<string, string> Accentuations = new Dictionary<string, string>
        {
            { "a", "[aāá]" },
            { "e", "[eēé]" },
            { "i", "[iīí]" },
            { "o", "[oōó]" },
            { "u", "[uūú]" }
        };

        public static string LatinTextFile { get; set; } = string.Empty;
        public static string HSTextFile { get; set; } = string.Empty;
        public static string ResourcesDir { get; private set; } = string.Empty;

        /// <summary>
        /// The folder updates are downloaded into; it is created when missing.
        /// </summary>
        public static string AmanuensisPath
        {
            get
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AmanuensisData");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        private readonly TheProperties properties;
        private readonly string startupPath;
        private readonly string textFile;
        private readonly string hsFile;

        public ParagraphBook romtextBook;
        public ParagraphBook HSBook;
        // First line of each hit in the last search result and in the Digest tab
        private readonly List<int> resultFirstLines = new List<int>();
        private readonly List<int> digestFirstLines = new List<int>();
        public History MyHistory { get; } = new History(50);
        public History MyHSHistory { get; } = new History(50);
        public History MyNavHistory { get; } = new History(50);
        public CharacterProcessing charProcessing = new CharacterProcessing(false, false);
        public RegexOptions regExOptions = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;
        public PrivateFontCollection myFonts;
        private FontFamily ownFontFamily;

        /// <summary>
        /// The font family of the text views. Mono cannot measure a family of a private font
        /// collection, so there the installed family of that name is kept instead.
        /// </summary>
        public FontFamily myOwnFontFamily
        {
            get => ownFontFamily;
            set => ownFontFamily = Type.GetType("Mono.Runtime") == null ? value : new FontFamily(value.Name);
        }

        /// <summary>
        /// Language code and display name of each language whose Strings.po ships, and English.
        /// </summary>
        public Dictionary<string, string> suppLang = new Dictionary<string, string> { { "en", "English" } };

        /// <summary>
        /// traceFile is the trace log's path without its "_01.txt" ending; textFile and hsFile are
        /// the installed databases in startupPath, an empty hsFile meaning HS.txt.
        /// </summary>
        public AmanuensisLogic(TheProperties properties, string traceFile, string startupPath, string textFile, string hsFile, AmanuensisType type)
        {
            this.properties = properties;
            this.startupPath = startupPath;
            this.textFile = textFile;
            this.hsFile = string.IsNullOrEmpty(hsFile) ? "HS.txt" : hsFile;
            if (properties.TraceOn)
            {
                string traceLog = traceFile + "_01.txt";
                Directory.CreateDirectory(Path.GetDirectoryName(traceLog));
                Trace.Listeners.Add(new TextWriterTraceListener(traceLog));
                Trace.AutoFlush = true;
            }
            Trace.WriteLine(DateTime.Now.ToString() + " : Amanuensis logic for " + type.ToString());

            ResourcesDir = Path.Combine(startupPath, "Languages");
            if (Directory.Exists(ResourcesDir))
            {
                foreach (string dir in Directory.GetDirectories(ResourcesDir).OrderBy(d => d))
                {
                    string code = Path.GetFileName(dir);
                    if (File.Exists(Path.Combine(dir, "Strings.po")))
                    {
                        suppLang[code] = CultureInfo.GetCultureInfo(code).NativeName;
                    }
                }
            }
            romtextBook = new ParagraphBook("Romtext", properties.AllLowerCase);
            HSBook = new ParagraphBook("Heumann-Seckel", properties.AllLowerCase);
        }

        /// <summary>
        /// Writes one HS paragraph as one line, so that HS line i is paragraph i.
        /// </summary>
        public static void OutputHSParagraph(StringBuilder sb, Paragraph par)
        {
            sb.AppendLine(par.Body);
        }

        /// <summary>
        /// The newest file named prefix-year-month-day.txt that an update put into
        /// AmanuensisPath, or else the installed file.
        /// </summary>
        private string GetDatabaseFile(string prefix, string installedFile)
        {
            string newest = Path.Combine(startupPath, installedFile);
            DateTime newestDate = DateTime.MinValue;
            foreach (string file in Directory.GetFiles(AmanuensisPath, prefix + "-*.txt"))
            {
                Match m = Regex.Match(Path.GetFileName(file), "^" + prefix + @"-([0-9]+-[0-9]+-[0-9]+)\.txt$");
                if (m.Success && DateTime.TryParseExact(m.Groups[1].Value, "yyyy-M-d", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date) && date > newestDate)
                {
                    newestDate = date;
                    newest = file;
                }
            }
            return newest;
        }

        private static string[] ReadLines(string file)
        {
            try
            {
                return File.ReadAllLines(file, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Can't read " + file + ": " + ex.Message);
                return null;
            }
        }

        public bool VerifyDatabase()
        {
            return ReadLines(GetDatabaseFile("romtext", textFile)) != null;
        }

        /// <summary>
        /// Reads the Romtext: a paragraph is a header line starting with "$" and the lines up to
        /// the next header. Fills romtextBook, its positions in the Context tab and the title
        /// tables that HS references are resolved with.
        /// </summary>
        public bool LoadLatinTextTxtFile()
        {
            LatinTextFile = GetDatabaseFile("romtext", textFile);
            string[] lines = ReadLines(LatinTextFile);
            if (lines == null)
            {
                return false;
            }
            List<int> headers = Enumerable.Range(0, lines.Length).Where(i => lines[i].StartsWith("$")).ToList();
            ParagraphBook book = new ParagraphBook("Romtext", properties.AllLowerCase);
            book.Book.AddRange(new Paragraph[headers.Count]);
            Action<int> addParagraph = i => book.AddParagraphWithIndex(lines, i, headers[i], i + 1 < headers.Count ? headers[i + 1] : lines.Length, charProcessing);
            if (properties.SupportMultiCore)
            {
                Parallel.For(0, headers.Count, addParagraph);
            }
            else
            {
                for (int i = 0; i < headers.Count; i++)
                {
                    addParagraph(i);
                }
            }
            book.SetParagraphPositions();
            romtextBook = book;

            AmanuensisParser.RomtextLineTitleDic.Clear();
            foreach (Paragraph p in book.Book)
            {
                string title = p.Header.Trim();
                if (!AmanuensisParser.RomtextLineTitleDic.ContainsKey(title))
                {
                    AmanuensisParser.RomtextLineTitleDic[title] = p.BookPosition;
                }
            }
            AmanuensisParser.RomtextTitleKeysList = AmanuensisParser.RomtextLineTitleDic.Keys.ToList();
            AmanuensisParser.RomtextTitleKeysList.Sort();
            Trace.WriteLine(DateTime.Now.ToString() + " : " + book.Book.Count.ToString() + " paragraphs read from " + LatinTextFile);
            return true;
        }

        /// <summary>
        /// Reads the HS dictionary, one paragraph per line, parsed or, with UseCachedHS, taken
        /// from the parse cache when there is one; then runs the dumps that are switched on, the
        /// formatting checks while the trace is on.
        /// </summary>
        public bool LoadHSTextTxtFile()
        {
            HSTextFile = GetDatabaseFile("HS", hsFile);
            string[] lines = ReadLines(HSTextFile);
            if (lines == null)
            {
                return false;
            }
            HSBook = new ParagraphBook("Heumann-Seckel", properties.AllLowerCase);
            if (properties.UseCachedHS && File.Exists(AmanuensisParser.GetCacheDirectory() + "\\HSContent.json"))
            {
                string[] content = AmanuensisParser.DeserializeData().Split('\n');
                for (int i = 0; i < content.Length; i++)
                {
                    HSBook.Book.Add(new Paragraph(content[i], i));
                }
            }
            else
            {
                AmanuensisParser.Init();
                for (int i = 0; i < lines.Length; i++)
                {
                    HSBook.Book.Add(new Paragraph(i, lines[i]));
                }
                if (properties.UseCachedHS)
                {
                    AmanuensisParser.SerializeData(string.Join("\n", HSBook.Book.Select(p => p.Body)));
                }
            }

            if (properties.TraceOn)
            {
                AmanuensisDump.PreBadFormatting(lines);
                AmanuensisDump.PostBadFormatting(HSBook.Book);
            }
            AmanuensisDump.Sublemmas(properties, lines);
            AmanuensisDump.LevelHierarchy(properties, HSBook.Book);
            if (properties.DumpForwarderLinks)
            {
                AmanuensisDump.ForwarderLinks(properties, HSBook.Book);
            }
            if (properties.DumpSdwForwarderLinks)
            {
                AmanuensisDump.SdwForwarderLinks(properties, HSBook.Book);
            }
            if (!string.IsNullOrEmpty(properties.DumpRefLinksMask))
            {
                AmanuensisDump.BadReferences(properties, HSBook.Book);
                AmanuensisDump.References(properties, HSBook.Book);
            }
            Trace.WriteLine(DateTime.Now.ToString() + " : " + HSBook.Book.Count.ToString() + " lines read from " + HSTextFile);
            return true;
        }

        /// <summary>
        /// Searches the book for the user's pattern with the wildcards *, ** and ?. A pattern with
        /// Greek letters is searched, as simple betacode, in the Greek paragraphs only.
        /// </summary>
        public void SearchStandard(ref ParagraphBook book, string searchString, LanguageType language)
        {
            if (charProcessing.ContainsGreekChar(searchString))
            {
                searchString = charProcessing.ConvertToSimpleBetacode(searchString);
                language = LanguageType.Greek;
            }
            SearchRegularExpression(ref book, AmanuensisParser.WildcardToRegex(searchString, language, book.IsAccentedTextSupported), language);
        }

        /// <summary>
        /// Fills the book's search lists anew: the paragraphs that match, those of the Digest in
        /// the chronological order of their authors, the words found, and the search itself, from
        /// which the highlights are taken. At most maxSearchResults paragraphs are kept.
        /// </summary>
        public void SearchRegularExpression(ref ParagraphBook book, string regex, LanguageType language)
        {
            book.searchIndices.Clear();
            book.searchIndicesDigest.Clear();
            book.searchResults.Clear();
            book.lastSearchPlus.Clear();
            book.lastSearchPlus.Add(new SearchElement(regex, language));
            Regex searchRegex = new Regex(regex, regExOptions);
            for (int i = 0; i < book.Book.Count && book.searchIndices.Count < properties.maxSearchResults; i++)
            {
                Paragraph p = book.Book[i];
                string text = SearchedText(p, language);
                MatchCollection matches = text == null ? null : searchRegex.Matches(text);
                if (matches == null || matches.Count == 0)
                {
                    continue;
                }
                book.searchIndices.Add(i);
                if (p.AuthorIndex < AmanuensisParser.AuthorMaxIndex)
                {
                    book.searchIndicesDigest.Add(i);
                }
                foreach (Match match in matches)
                {
                    book.searchResults.Add(p.Body.Substring(match.Index, match.Length));
                }
            }
            SortChronologically(book, book.searchIndicesDigest);
        }

        /// <summary>
        /// A Greek search runs over the simple betacode of the Greek paragraphs, which has the
        /// char positions of their text; other searches run over the text.
        /// </summary>
        private static string SearchedText(Paragraph p, LanguageType language)
        {
            if (language == LanguageType.Greek)
            {
                return p.IsGreek ? p.BodySimpleBetacode : null;
            }
            return p.Body;
        }

        private static void SortChronologically(ParagraphBook book, List<int> indices)
        {
            List<int> sorted = indices.OrderBy(i => book.Book[i].AuthorIndex).ThenBy(i => i).ToList();
            indices.Clear();
            indices.AddRange(sorted);
        }

        /// <summary>
        /// The matches of the searches in the paragraph, as places relative to its first line.
        /// </summary>
        private List<Tuple<Place, Place>> GetMatchPlaces(Paragraph p, List<SearchElement> searchElements)
        {
            List<Tuple<Place, Place>> places = new List<Tuple<Place, Place>>();
            foreach (SearchElement element in searchElements)
            {
                string text = SearchedText(p, element.Language);
                if (text == null)
                {
                    continue;
                }
                foreach (Match match in Regex.Matches(text, element.SearchRegEx, regExOptions))
                {
                    p.GetLineColumn(match.Index, out int startChar, out int startLine);
                    p.GetLineColumn(match.Index + match.Length, out int endChar, out int endLine);
                    places.Add(Tuple.Create(new Place(startChar, startLine), new Place(endChar, endLine)));
                }
            }
            return places;
        }

        private List<Tuple<Place, Place>> GetMatchPlaces(Paragraph p, List<SearchElement> searchElements, int firstLine)
        {
            return GetMatchPlaces(p, searchElements).Select(t => Tuple.Create(new Place(t.Item1.iChar, t.Item1.iLine + firstLine), new Place(t.Item2.iChar, t.Item2.iLine + firstLine))).ToList();
        }

        /// <summary>
        /// The result text: a header line and an empty line, then for the Romtext each hit's
        /// paragraph as in the Context tab, with the first line of each recorded for
        /// GetChapterFromLine. For the dictionary each hit takes three lines: an empty one, the
        /// lemma it belongs to, and the hit itself. The matches go into GlobalHighlightRanges.
        /// </summary>
        public string OutputIndicesR(ref ParagraphBook book, bool dictionary)
        {
            if (!dictionary)
            {
                return OutputParagraphs(book, book.searchIndices, book.GlobalHighlightRanges, resultFirstLines, book.lastSearchPlus);
            }
            StringBuilder sb = new StringBuilder();
            AmanuensisParser._SearchTitlesRangesList.Clear();
            book.GlobalHighlightRanges.Clear();
            sb.Append(LangStrings.Translate("Hits: {0}", book.searchIndices.Count)).Append("\r\n");
            for (int k = 0; k < book.searchIndices.Count; k++)
            {
                Paragraph p = book.Book[book.searchIndices[k]];
                sb.Append("\r\n");
                book.OutputLemmaHeader(sb, k, 3 * k + 2);
                sb.Append(p.Body).Append("\r\n");
                book.GlobalHighlightRanges.AddRange(GetMatchPlaces(p, book.lastSearchPlus, 3 * k + 3));
            }
            return sb.ToString();
        }

        /// <summary>
        /// The Digest hits of the last search, with their matches highlighted.
        /// </summary>
        public string OutputIndicesRDigest(ref ParagraphBook book)
        {
            return OutputParagraphs(book, book.searchIndicesDigest, book.GlobalHighlightRangesDigest, digestFirstLines, book.lastSearchPlus);
        }

        /// <summary>
        /// The Digest paragraphs FillDigestTab chose, without highlights.
        /// </summary>
        public string OutputIndicesRDigest2(ref ParagraphBook book)
        {
            return OutputParagraphs(book, book.searchIndicesDigest, book.GlobalHighlightRangesDigest, digestFirstLines, new List<SearchElement>());
        }

        private string OutputParagraphs(ParagraphBook book, List<int> indices, List<Tuple<Place, Place>> ranges, List<int> firstLines, List<SearchElement> searchElements)
        {
            StringBuilder sb = new StringBuilder();
            ranges.Clear();
            firstLines.Clear();
            sb.AppendLine(LangStrings.Translate("Hits: {0}", indices.Count));
            sb.AppendLine();
            int line = 2;
            foreach (int index in indices)
            {
                Paragraph p = book.Book[index];
                firstLines.Add(line);
                ranges.AddRange(GetMatchPlaces(p, searchElements, line));
                ParagraphBook.OutputParagraph(sb, p);
                line += p.LineCount + 1;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Chooses every paragraph whose title starts with the prefix, in the chronological order
        /// of the Digest authors.
        /// </summary>
        public void FillDigestTab(ref ParagraphBook book, string prefix)
        {
            book.searchIndicesDigest.Clear();
            for (int i = 0; i < book.Book.Count; i++)
            {
                if (book.Book[i].Header.StartsWith(prefix))
                {
                    book.searchIndicesDigest.Add(i);
                }
            }
            SortChronologically(book, book.searchIndicesDigest);
        }

        /// <summary>
        /// The paragraph index of a line of the search result.
        /// </summary>
        public int GetChapterFromLine(int line)
        {
            return GetChapter(romtextBook.searchIndices, resultFirstLines, line);
        }

        /// <summary>
        /// The paragraph index of a line of the Digest tab.
        /// </summary>
        public int GetChapterFromLineDigest(int line)
        {
            return GetChapter(romtextBook.searchIndicesDigest, digestFirstLines, line);
        }

        private static int GetChapter(List<int> indices, List<int> firstLines, int line)
        {
            int k = firstLines.BinarySearch(line);
            if (k < 0)
            {
                k = ~k - 1;
            }
            return indices[Math.Max(0, Math.Min(k, indices.Count - 1))];
        }

        /// <summary>
        /// The first line of the paragraph in the Context tab.
        /// </summary>
        public int GetLineFromChapter(int chapter)
        {
            return romtextBook.Book[chapter].BookPosition;
        }

        /// <summary>
        /// Adds the matches of the given searches, or of the book's last search, in the paragraph,
        /// as places relative to its first line.
        /// </summary>
        public void GetLocalHighlightRange(ref ParagraphBook book, int chapter, List<Tuple<Place, Place>> ranges, List<SearchElement> searchElements)
        {
            ranges.AddRange(GetMatchPlaces(book.Book[chapter], searchElements ?? book.lastSearchPlus));
        }

        /// <summary>
        /// One line per different word found by the last Romtext search, with its count.
        /// </summary>
        public int PrepareSearchResultList()
        {
            romtextBook.searchResultsFormatted.Clear();
            foreach (IGrouping<string, string> word in romtextBook.searchResults.Select(AmanuensisParser.NormalizeWord).GroupBy(w => w).OrderBy(g => g.Key))
            {
                romtextBook.searchResultsFormatted.Add($"{word.Key} ({word.Count()})");
            }
            return romtextBook.searchResultsFormatted.Count;
        }

        /// <summary>
        /// For Greek input, each Latin letter becomes the Greek letter whose simple betacode it is,
        /// and Greek letters become small ones; other text is returned as it is.
        /// </summary>
        public string FilterInputText(string text, LanguageType language)
        {
            if (language != LanguageType.Greek)
            {
                return text;
            }
            StringBuilder sb = new StringBuilder();
            foreach (char c in text.ToLowerInvariant())
            {
                char greek = c;
                for (char g = 'α'; g <= 'ω'; g++)
                {
                    if (g != 'ς' && charProcessing.ConvertToSimpleBetacode(g.ToString()) == c.ToString())
                    {
                        greek = g;
                        break;
                    }
                }
                sb.Append(greek);
            }
            return sb.ToString();
        }
    }
}
