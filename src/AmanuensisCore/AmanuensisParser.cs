/*
 * Keeps the parsed state of a tag-annotated lexicon text (the HS collections) and of the Romtext
 * titles in static collections, and turns user search patterns into regular expressions. Parse is
 * called once per source line with that line's number. It loops over ParseNextTag, which strips
 * the first known tag from the line and reports the display text plus character offsets. Parse
 * then files those offsets in per-line range dictionaries and fills the lemma, forwarder and
 * reference lookup tables. rawFullLastLine carries the previous raw line into reference
 * resolution, so lines are expected to be parsed in order. SerializeData and DeserializeData store
 * and reload the same collections as JSON files in a cache directory, and
 * ApplyIndicesForFormatting and SetHightlightingData copy ranges into underscore-prefixed
 * dictionaries keyed by display line.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using FastColoredTextBoxNS;
using Newtonsoft.Json;


namespace AmanuensisCore
{
  public static class AmanuensisParser
    {
        /// <summary>
        /// Constant copy of the default single-letter wildcard class, a regex class that matches
        /// exactly one Unicode letter of any script.
        /// </summary>
        public const string qMarkConst = @"[\p{L}]";
        /// <summary>
        /// Mutable field that starts equal to qMarkConst. This is the field the wildcard converters
        /// read when they replace each escaped '?' of a search pattern, so changing it at run time
        /// changes what '?' matches.
        /// </summary>
        public static string qMark = @"[\p{L}]";
        /// <summary>
        /// Regex that captures, in group 1, the text between an opening and a closing ref tag, as
        /// long as that text contains no '&lt;'.
        /// </summary>
        public static readonly string xmlRefRegexp = "<ref>([^<]+)</ref>";

        // Pre-formatted strings for tags indent, saves a lot of system format routine calls
        public static readonly string[] indentSpacesDic = { "", "    ", "        ", "            ", "                ", "                    ", "                        " };
        // Order is important here
        public static readonly string[] tags = { "ref", "not-ref", "sdw", "lat", "trans", "lemma", "sublemma", "level", "forwarder" };

        // Forwarder line to Level dictionary
        // This is needed because sdw forwarder's content may have different level values than a main forwarder's content
        // We need the level value corresponding to the sdw forwarder 
        public static SortedDictionary<string, string> HSForwarderLineToLevelDic = new SortedDictionary<string, string>();
        // Maps normalized basic forms to their lemma
        public static SortedDictionary<string, string> HSVerbsMap = new SortedDictionary<string, string>();
        /// <summary>
        /// This Dictionary is needed for the Find method.
        /// It contains the respective line number for a lemma.
        /// Lemmas and their line numbers are collected inside the Parse method
        /// and saved inside this dictionary.  
        /// </summary>
        public static SortedDictionary<string, int> HSLineLemmaDic = new SortedDictionary<string, int>();
        /// <summary>
        /// Maps the NormalizeLemma form of a lemma key to the capitalized key it came from. Parse
        /// adds an entry only when the two differ, so a miss means the normalized form is itself
        /// the key.
        /// </summary>
        public static SortedDictionary<string, string> HSLemmaFromNormalizedDic = new SortedDictionary<string, string>();
        public static SortedDictionary<string, string> HSLineSdwLemmaDic = new SortedDictionary<string, string>();
        /// <summary>
        /// Maps each displayed reference label to its resolved link text. Entries are written with
        /// the indexer, so a label seen again later overwrites the earlier link.
        /// </summary>
        public static SortedDictionary<string, string> HSLabelToRefDic = new SortedDictionary<string, string>();

        /// <summary>
        /// This List is needed for the Find method.
        /// It contains the lemmas of the HS-Lexicon.
        /// </summary>
        public static List<string> HSLemmasKeysList = new List<string>();
        /// <summary>
        /// Filled in step with HSLemmasKeysList: both lists are appended together in Parse, so
        /// index i holds the same lemma in both, here in its NormalizeLemma form.
        /// </summary>
        public static List<string> HSCleanLemmasKeysList = new List<string>();
        /// <summary>
        /// Dictionary containing the respective line for section titles.
        /// This is needed for the search function.
        /// </summary>
        public static SortedDictionary<string, int> RomtextLineTitleDic = new SortedDictionary<string, int>();

        /// <summary>
        /// This is needed for the Find method.
        /// It contains the section titles of the Romtext.
        /// </summary>
        public static List<string> RomtextTitleKeysList = new List<string>();

        // Code below concerns HS parsing and formatting
        // Dictionaries concerning each XML tag used in the HS

        public static Dictionary<int, List<Tuple<int, int>>> LemmasRangesList = new Dictionary<int, List<Tuple<int, int>>>();
        /// <summary>
        /// Each range dictionary is keyed by source line number. Each value lists (start, end)
        /// character offsets into the display text that Parse returns for that line. Parse replaces
        /// every line's lists before reading the line, so parsing a line again discards its old
        /// ranges.
        /// </summary>
        public static Dictionary<int, List<Tuple<int, int>>> ForwardersRangesList = new Dictionary<int, List<Tuple<int, int>>>();
        /// <summary>
        /// Ranges of sdw tags, kept apart from plain forwarders so that each can get its own style.
        /// </summary>
        public static Dictionary<int, List<Tuple<int, int>>> SdwForwardersRangesList = new Dictionary<int, List<Tuple<int, int>>>();
        public static Dictionary<int, List<Tuple<int, int>>> LevelsRangesList = new Dictionary<int, List<Tuple<int, int>>>();
        public static Dictionary<int, List<Tuple<int, int>>> ReferencesRangesList = new Dictionary<int, List<Tuple<int, int>>>();
        /// <summary>
        /// Ranges of ref tags whose link could not be resolved. For these, the raw tag content is
        /// what ends up in the display text.
        /// </summary>
        public static Dictionary<int, List<Tuple<int, int>>> BadReferencesRangesList = new Dictionary<int, List<Tuple<int, int>>>();
        public static Dictionary<int, List<Tuple<int, int>>> LatinRangesList = new Dictionary<int, List<Tuple<int, int>>>();
        public static Dictionary<int, List<Tuple<int, int>>> TranslationRangesList = new Dictionary<int, List<Tuple<int, int>>>();

        /// <summary>
        /// The underscore-prefixed dictionaries hold the same kind of ranges, but keyed by line
        /// number in a result view. They are filled either by ApplyIndicesForFormatting from the
        /// source-keyed dictionaries above or by SetHightlightingData from a HistoryElement. Only
        /// SetHightlightingData sets _SearchTitlesRangesList.
        /// </summary>
        public static Dictionary<int, List<Tuple<int, int>>> _SearchTitlesRangesList = new Dictionary<int, List<Tuple<int, int>>>();
        public static Dictionary<int, List<Tuple<int, int>>> _LemmasRangesList = new Dictionary<int, List<Tuple<int, int>>>();
        public static Dictionary<int, List<Tuple<int, int>>> _ForwardersRangesList = new Dictionary<int, List<Tuple<int, int>>>();
        public static Dictionary<int, List<Tuple<int, int>>> _SdwForwardersRangesList = new Dictionary<int, List<Tuple<int, int>>>();
        public static Dictionary<int, List<Tuple<int, int>>> _LevelsRangesList = new Dictionary<int, List<Tuple<int, int>>>();
        public static Dictionary<int, List<Tuple<int, int>>> _ReferencesRangesList = new Dictionary<int, List<Tuple<int, int>>>();
        public static Dictionary<int, List<Tuple<int, int>>> _BadReferencesRangesList = new Dictionary<int, List<Tuple<int, int>>>();
        public static Dictionary<int, List<Tuple<int, int>>> _LatinRangesList = new Dictionary<int, List<Tuple<int, int>>>();
        public static Dictionary<int, List<Tuple<int, int>>> _TranslationRangesList = new Dictionary<int, List<Tuple<int, int>>>();

        /// <summary>
        /// Xml tags to highlight
        /// </summary>              

        public static readonly TextStyle blueBoldStyle   = new TextStyle(new SolidBrush(Color.Blue), new SolidBrush(Color.FromArgb(150, Color.FromArgb(16643558))), FontStyle.Bold);
        /// <summary>
        /// Every style takes a text brush, a background brush, and a font style.
        /// Color.FromArgb(150, …) gives the background color an alpha of 150, so the highlight is
        /// partly transparent.
        /// </summary>
        public static readonly TextStyle blueUnderlineStyle = new TextStyle(new SolidBrush(Color.Blue), new SolidBrush(Color.FromArgb(150, Color.FromArgb(16643558))), FontStyle.Underline);

        /// <summary>
        /// Background used for ranges in BadReferencesRangesList, with plain black text.
        /// </summary>
        public static readonly TextStyle badReferencesStyle     = new TextStyle(new SolidBrush(Color.Black), new SolidBrush(Color.FromArgb(150, Color.FromArgb( 0xfee8ec))), FontStyle.Regular);
        public static readonly TextStyle latinStyle     = new TextStyle(new SolidBrush(Color.Black), new SolidBrush(Color.FromArgb(150, Color.FromArgb(16643576))), FontStyle.Italic);
        public static readonly TextStyle translationStyle = new TextStyle(new SolidBrush(Color.Black), new SolidBrush(Color.FromArgb(150, Color.FromArgb(16643558))), FontStyle.Bold);

        /// <summary>
        /// Pasted verbatim inside a regex character class by NormalizeWord, so the backslashes
        /// escape class metacharacters. The set also contains a space and a double quote.
        /// </summary>
        private static readonly string specialChars = @"\*\-\^<>()\[\]\{\}!?§$%&#'_=`´\/|,\.;: """;
        /// <summary>
        /// A single space, used by ParseNextTag to split a tag's name from its attribute text at
        /// the first space.
        /// </summary>
        private static readonly char[] chDelimiter = new char[] { ' ' };

        /// <summary>
        /// Lookup is case-insensitive, and the key must include any trailing dot exactly. The table
        /// holds 41 entries valued 1 to 41, so the fallback index DList.Count + 1 used below is 42.
        /// </summary>
        private static readonly Dictionary<string, int> DList = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            { "Muc.",1 },
            { "Gallus",2 },
            { "Alf.", 3 },
            { "Lab.", 4 },
            { "Proc.", 5 },
            { "Iav.", 6 },
            { "Ner.", 7 },
            { "Cels.", 8 },
            { "Iul.", 9 },
            { "Mauric.", 10 },
            { "Pomp.", 11 },
            { "Valens", 12 },
            { "Afr.", 13 },
            { "Clem.", 14 },
            { "Ven.", 15 },
            { "Saturn.", 16 },
            { "Gai.", 17 },
            { "Maec.", 18 },
            { "Marcell.", 19 },
            { "Papir.", 20 },
            { "Tarrunt.", 21 },
            { "Scaev.", 22 },
            { "Flor.", 23 },
            { "Pap.", 24 },
            { "Call.", 25 },
            { "Men.", 26 },
            { "Tert.", 27 },
            { "Tryph.", 28 },
            { "Claud.", 29 },
            { "Ulp.", 30 },
            { "Paul.", 31 },
            { "Marcian.", 32 },
            { "Macer", 33 },
            { "Aquila", 34 },
            { "Mod.", 35 },
            { "Licin.", 36 },
            { "Furius", 37 },
            { "Rutil.", 38 },
            { "Arcad.", 39 },
            { "Hermog.", 40 },
            { "R.", 41 }
        };
        /// <summary>
        /// Returned for titles that do not begin with "$D. ", so such titles get an index above
        /// every table value and above the fallback 42.
        /// </summary>
        public static int AuthorMaxIndex { get; } = 100;

        /// <summary>
        /// Empties the lemma, verb, sdw, forwarder and label lookups. It does not touch the range
        /// dictionaries or the Romtext title collections, which Parse and DeserializeData overwrite
        /// per entry or wholesale.
        /// </summary>
        public static void Init()
        {
            
            HSForwarderLineToLevelDic.Clear();
            HSVerbsMap.Clear();
            HSLineLemmaDic.Clear();
            HSLemmaFromNormalizedDic.Clear();
            HSLemmasKeysList.Clear();
            HSLineSdwLemmaDic.Clear();
            HSCleanLemmasKeysList.Clear();
            HSLabelToRefDic.Clear();


        }

        /// <summary>
        /// Writes each collection to its own JSON file in the cache directory, overwriting earlier
        /// files. The file names must match the ones DeserializeData reads, so a new collection has
        /// to be added to both methods. HSContent is stored as a JSON string and is what
        /// DeserializeData returns.
        /// </summary>
        public static void SerializeData(string HSContent)
        {
            string cacheDirectory = GetCacheDirectory();

            File.WriteAllText(cacheDirectory + "\\HSContent.json", JsonConvert.SerializeObject(HSContent));
            File.WriteAllText(cacheDirectory + "\\HSForwarderLineToLevelDic.json", JsonConvert.SerializeObject(HSForwarderLineToLevelDic));
            File.WriteAllText(cacheDirectory + "\\HSVerbsMap.json", JsonConvert.SerializeObject(HSVerbsMap));
            File.WriteAllText(cacheDirectory + "\\HSLineLemmaDic.json", JsonConvert.SerializeObject(HSLineLemmaDic));
            File.WriteAllText(cacheDirectory + "\\HSLemmaFromNormalizedDic.json", JsonConvert.SerializeObject(HSLemmaFromNormalizedDic));
            File.WriteAllText(cacheDirectory + "\\HSLineSdwLemmaDic.json", JsonConvert.SerializeObject(HSLineSdwLemmaDic));
            File.WriteAllText(cacheDirectory + "\\HSLemmasKeysList.json", JsonConvert.SerializeObject(HSLemmasKeysList));
            File.WriteAllText(cacheDirectory + "\\HSCleanLemmasKeysList.json", JsonConvert.SerializeObject(HSCleanLemmasKeysList));
            File.WriteAllText(cacheDirectory + "\\HSLabelToRefDic.json", JsonConvert.SerializeObject(HSLabelToRefDic));
            File.WriteAllText(cacheDirectory + "\\RomtextTitleKeysList.json", JsonConvert.SerializeObject(RomtextTitleKeysList));
            File.WriteAllText(cacheDirectory + "\\RomtextLineTitleDic.json", JsonConvert.SerializeObject(RomtextLineTitleDic));
            File.WriteAllText(cacheDirectory + "\\LemmasRangesList.json", JsonConvert.SerializeObject(LemmasRangesList));
            File.WriteAllText(cacheDirectory + "\\ForwardersRangesList.json", JsonConvert.SerializeObject(ForwardersRangesList));
            File.WriteAllText(cacheDirectory + "\\SdwForwardersRangesList.json", JsonConvert.SerializeObject(SdwForwardersRangesList));
            File.WriteAllText(cacheDirectory + "\\LevelsRangesList.json", JsonConvert.SerializeObject(LevelsRangesList));
            File.WriteAllText(cacheDirectory + "\\ReferencesRangesList.json", JsonConvert.SerializeObject(ReferencesRangesList));
            File.WriteAllText(cacheDirectory + "\\BadReferencesRangesList.json", JsonConvert.SerializeObject(BadReferencesRangesList));
            File.WriteAllText(cacheDirectory + "\\LatinRangesList.json", JsonConvert.SerializeObject(LatinRangesList));
            File.WriteAllText(cacheDirectory + "\\TranslationRangesList.json", JsonConvert.SerializeObject(TranslationRangesList));
            File.WriteAllText(cacheDirectory + "\\LatinTextFile.json", JsonConvert.SerializeObject(AmanuensisLogic.LatinTextFile));
            File.WriteAllText(cacheDirectory + "\\HSTextFile.json", JsonConvert.SerializeObject(AmanuensisLogic.HSTextFile));
        }

        /// <summary>
        /// Probes write access by creating and deleting a file. Only UnauthorizedAccessException
        /// yields false; any other I/O exception escapes to the caller. A null path becomes an
        /// empty one, so the probe then lands in the current directory.
        /// </summary>
        public static bool HasWritePermission(string directoryPath)
        {
            try
            {
                string testFile = Path.Combine(directoryPath ?? string.Empty, "Amanuensis_test.log");
                File.Create(testFile).Close();
                File.Delete(testFile);
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }

            return true;
        }
        // get cache directory path according to executing app directory
        // create it if it doesn't exist
        public static string GetCacheDirectory(bool bCreate = true)
        {
            // Get this app execution directory
            string executePath = System.IO.Directory.GetCurrentDirectory();

            // secondary path if no rights to write inside the execution directory (for ex. /Program Files/Amanuensis/)
            if (!HasWritePermission(executePath))
                executePath = Application.UserAppDataPath;

            // The cache folder is always named "cache" under whichever base directory passed the
            // write probe. The probe still runs when bCreate is false.
            string sPath = Path.Combine(executePath, "cache");

            // With bCreate false, as used by DeleteCacheDirectory, the path is only computed,
            // never created.
            if (bCreate && !Directory.Exists(sPath))
            {
                try
                {
                    Directory.CreateDirectory(sPath);
                }
                catch (UnauthorizedAccessException)
                {
                    // When the folder cannot be created for lack of rights, this fixed path is
                    // returned instead and is not created here.
                    return @"c:\no_amanuensis_cache_dir\";
                }
            }

            return (sPath);
        }

        // delete all cache files
        public static void DeleteCacheDirectory()
        {
            try
            {
                // Deletes the folder and everything in it recursively. Any exception, including
                // from the write probe inside GetCacheDirectory, is swallowed.
                string sPath = GetCacheDirectory(false);
                if (Directory.Exists(sPath))
                    Directory.Delete(sPath, true);
            }
            catch (Exception)
            {
                // Errors are just ignored
            }
        }

        /// <summary>
        /// Init runs first, and then each collection is replaced by a fresh instance read from its
        /// file. If a file is missing or malformed, the exception leaves the collections assigned
        /// before it already replaced and the rest as they were. Returns the HS content stored by
        /// SerializeData.
        /// </summary>
        public static string DeserializeData()
        {
            string cacheDirectory = GetCacheDirectory();

            Init();
            AmanuensisLogic.LatinTextFile = JsonConvert.DeserializeObject<string>(File.ReadAllText(cacheDirectory + "\\LatinTextFile.json"));
            AmanuensisLogic.HSTextFile = JsonConvert.DeserializeObject<string>(File.ReadAllText(cacheDirectory + "\\HSTextFile.json"));
            HSForwarderLineToLevelDic = JsonConvert.DeserializeObject<SortedDictionary<string, string>>(File.ReadAllText(cacheDirectory + "\\HSForwarderLineToLevelDic.json"));
            HSVerbsMap = JsonConvert.DeserializeObject<SortedDictionary<string, string>>(File.ReadAllText(cacheDirectory + "\\HSVerbsMap.json"));
            HSLineLemmaDic = JsonConvert.DeserializeObject<SortedDictionary<string, int>>(File.ReadAllText(cacheDirectory + "\\HSLineLemmaDic.json"));
            HSLemmaFromNormalizedDic = JsonConvert.DeserializeObject<SortedDictionary<string, string>>(File.ReadAllText(cacheDirectory + "\\HSLemmaFromNormalizedDic.json"));
            HSLineSdwLemmaDic = JsonConvert.DeserializeObject<SortedDictionary<string, string>>(File.ReadAllText(cacheDirectory + "\\HSLineSdwLemmaDic.json"));
            HSLemmasKeysList = JsonConvert.DeserializeObject<List<string>>(File.ReadAllText(cacheDirectory + "\\HSLemmasKeysList.json"));
            HSCleanLemmasKeysList = JsonConvert.DeserializeObject<List<string>>(File.ReadAllText(cacheDirectory + "\\HSCleanLemmasKeysList.json"));
            HSLabelToRefDic = JsonConvert.DeserializeObject<SortedDictionary<string, string>>(File.ReadAllText(cacheDirectory + "\\HSLabelToRefDic.json"));
            RomtextTitleKeysList = JsonConvert.DeserializeObject<List<string>>(File.ReadAllText(cacheDirectory + "\\RomtextTitleKeysList.json"));
            RomtextLineTitleDic = JsonConvert.DeserializeObject<SortedDictionary<string, int>>(File.ReadAllText(cacheDirectory + "\\RomtextLineTitleDic.json"));
            LemmasRangesList = JsonConvert.DeserializeObject<Dictionary<int, List<Tuple<int, int>>>>(File.ReadAllText(cacheDirectory + "\\LemmasRangesList.json"));
            ForwardersRangesList = JsonConvert.DeserializeObject<Dictionary<int, List<Tuple<int, int>>>>(File.ReadAllText(cacheDirectory + "\\ForwardersRangesList.json"));
            SdwForwardersRangesList = JsonConvert.DeserializeObject<Dictionary<int, List<Tuple<int, int>>>>(File.ReadAllText(cacheDirectory + "\\SdwForwardersRangesList.json"));
            LevelsRangesList = JsonConvert.DeserializeObject<Dictionary<int, List<Tuple<int, int>>>>(File.ReadAllText(cacheDirectory + "\\LevelsRangesList.json"));
            ReferencesRangesList = JsonConvert.DeserializeObject<Dictionary<int, List<Tuple<int, int>>>>(File.ReadAllText(cacheDirectory + "\\ReferencesRangesList.json"));
            BadReferencesRangesList = JsonConvert.DeserializeObject<Dictionary<int, List<Tuple<int, int>>>>(File.ReadAllText(cacheDirectory + "\\BadReferencesRangesList.json"));
            LatinRangesList = JsonConvert.DeserializeObject<Dictionary<int, List<Tuple<int, int>>>>(File.ReadAllText(cacheDirectory + "\\LatinRangesList.json"));
            TranslationRangesList = JsonConvert.DeserializeObject<Dictionary<int, List<Tuple<int, int>>>>(File.ReadAllText(cacheDirectory + "\\TranslationRangesList.json"));

            return JsonConvert.DeserializeObject<string>(File.ReadAllText(cacheDirectory + "\\HSContent.json"));
        }

        /// <summary>
        /// Lowercases and trims the word and strips leading and trailing special characters.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string NormalizeWord(string item)
        {
            // Lowercases with the current culture and trims. It then strips a leading run and a
            // trailing run of specialChars (\Z also accepts a final newline) and trims again. For
            // example, "  (Verbum).," becomes "(verbum).,", then "verbum).,", then "verbum". A
            // null item throws.
            return Regex.Replace(Regex.Replace(item.ToLower().Trim(), @"\A[" + specialChars + "]+", ""), @"[" + specialChars + "]+\\Z", "").Trim();
        }

        /// <summary>
        /// FormD decomposition splits an accented letter into its base letter plus combining marks.
        /// Only upper-case letters, lower-case letters and space separators survive, so marks,
        /// digits, punctuation and hyphens vanish and case is kept. For example, "Café-Au" becomes
        /// "CafeAu".
        /// </summary>
        public static string NormalizeLemma(string name)
        {
            var normalizedString = name.Normalize(NormalizationForm.FormD);
            var stringBuilder = new StringBuilder();

            foreach (var c in normalizedString)
            {
                var unicodeCategory = CharUnicodeInfo.GetUnicodeCategory(c);
                if (unicodeCategory == UnicodeCategory.UppercaseLetter ||
                    unicodeCategory == UnicodeCategory.LowercaseLetter ||
                    unicodeCategory == UnicodeCategory.SpaceSeparator)
                {
                    stringBuilder.Append(c);
                }
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// The pattern takes a '&lt;' up to the nearest '&gt;' with no '&lt;' in between. Replacing
        /// repeatedly until nothing matches also removes tags that only form once inner ones are
        /// gone. For example, "&lt;&lt;a&gt;b&gt;" loses "&lt;a&gt;" in the first pass and the
        /// resulting "&lt;b&gt;" in the second, leaving "".
        /// </summary>
        private static string RemoveXmlParts(string text)
        {
            string regexStr = @"<[^<]*?>";

            var xmlMatch = Regex.Match(text, regexStr);

            string workingtext = text;
            int found = 0;
            while(xmlMatch.Success)
            {
                found++;
                workingtext = Regex.Replace(workingtext, regexStr, "");
                xmlMatch = Regex.Match(workingtext, regexStr);
            }
            return workingtext;
        }

        internal static bool DecodeBetacodeFromFile(string targetFilename, bool ignoreXmlTags = true)
        {
            bool success;
            // This UTF-8 encoding substitutes "%" for undecodable bytes when reading and for
            // unencodable characters when writing, so a damaged file loads instead of throwing.
            Encoding utf8PercentFallbackEncoding = UTF8Encoding.GetEncoding("utf-8",
                                                                               new EncoderReplacementFallback("%"),
                                                                               new DecoderReplacementFallback("%"));
            try
            {
                success = true;
                string workingstring = DecodeBetacode(File.ReadAllText(targetFilename, utf8PercentFallbackEncoding), ignoreXmlTags);

                // The file is overwritten in place. Since any exception is caught and reported as
                // false, a failed read leaves the file unchanged.
                File.WriteAllText(targetFilename, workingstring, utf8PercentFallbackEncoding);
                
            }
            catch (Exception ex)
            {
                success = false;
            }

            return success;
        }

        private static string DecodeBetacode(string text, bool ignoreXmlTags)
        {
            // Matches entity-like tokens: '&', two to eight ASCII letters, ';'. Each one is
            // replaced by a single space, so "a&amp;b" becomes "a b".
            string regexPattern = "&[A-Za-z]{2,8};";
            var Matches = Regex.Matches(text, regexPattern);

            PrintMatches(Matches);

            var result = Regex.Replace(text, regexPattern, " ");


            return result;
        }

        private static void PrintMatches(MatchCollection matchColl)
        {
            // Tallies how many times each distinct match text occurs, in a dictionary local to
            // this method.
            Dictionary<string, int> keyCount = new Dictionary<string, int>();
            foreach (Match match in matchColl)
            {
                if (keyCount.ContainsKey(match.Value))
                    keyCount[match.Value]++;
                else
                    keyCount.Add(match.Value, 1);
            }

            foreach (KeyValuePair<string, int> valuePair in keyCount)
            {
            }
        }

        public static int GetAuthorIndexForDigestParagraph(string paragraphTitle)
        {
            // Three title shapes are tried: four, three, then two comma-separated numbering
            // groups, followed by a token of letters and dots. Because each pattern needs a space
            // right after its last group, a title matches only the pattern with its own group
            // count. The middle groups may contain the letters a–e.
            if (paragraphTitle.StartsWith("$D. "))
            {
                Match match = Regex.Match(paragraphTitle, @"^\$D\. +[0-9]+, [0-9]+, [0-9abcde]+, [0-9abcde]+ +([A-Za-z\.]+)");
                if (!match.Success)
                {
                    match = Regex.Match(paragraphTitle, @"^\$D\. +[0-9]+, [0-9abcde]+, [0-9abcde]+ +([A-Za-z\.]+)");
                    if (!match.Success)
                    {
                        match = Regex.Match(paragraphTitle, @"^\$D\. +[0-9]+, [0-9]+ +([A-Za-z\.]+)");
                    }
                }
                if (match.Success)
                {
                    // For example, "$D. 1, 2, 3, 4 R. 7 x" matches the first pattern, and group 1
                    // is "R.", giving 41. "r." also gives 41 because the lookup ignores case,
                    // while "R" without a dot or an unlisted token gives 42.
                    if (DList.TryGetValue(match.Groups[1].Value, out int iAuthor))
                        return iAuthor;
                    else
                        return DList.Count + 1;
                }
                else
                {
                    // A "$D. " title that fits none of the three shapes gets the same fallback as
                    // an unknown token.
                    return DList.Count + 1;
                }
            }
            else
            {
                return AuthorMaxIndex;
            }
        }

        // return Book number and Book title
        public static bool GetBookInformationForDigestParagraph(string paragraphTitle, out int bookNumber, out string bookName)
        {
            // Uses the same three title shapes as GetAuthorIndexForDigestParagraph. Here exactly
            // one space must follow the token, then a number (group 1) and a space, and the rest
            // of the line (group 2) is the book name. For example, "$D. 1, 2 R. 7 Some title"
            // gives 7 and "Some title".
            Match match = Regex.Match(paragraphTitle, @"^\$D\. +[0-9]+, [0-9]+, [0-9abcde]+, [0-9abcde]+ +[A-Za-z\.]+ ([0-9]+) (.*)");
            if (!match.Success)
            {
                match = Regex.Match(paragraphTitle, @"^\$D\. +[0-9]+, [0-9abcde]+, [0-9abcde]+ +[A-Za-z\.]+ ([0-9]+) (.*)");
                if (!match.Success)
                {
                    match = Regex.Match(paragraphTitle, @"^\$D\. +[0-9]+, [0-9]+ +[A-Za-z\.]+ ([0-9]+) (.*)");
                }
            }

            if (match.Success)
            {
                // The digit run is parsed with int.Parse, so a number too long for int throws
                // OverflowException.
                bookNumber = int.Parse(match.Groups[1].Value);
                bookName = match.Groups[2].Value;
                return true;
            }

            // On failure the outputs are empty and -1, which callers can test in addition to the
            // return value.
            bookName = string.Empty;
            bookNumber = -1;
            return false;
        }

        internal static bool RemoveXmlPartsFromFile(string targetFilename)
        {
            bool success;
            // Reads and writes with the same "%" fallback encoding as DecodeBetacodeFromFile, so
            // an unreadable file is replaced by its tag-stripped text instead of failing.
            Encoding utf8PercentFallbackEncoding = UTF8Encoding.GetEncoding("utf-8",
                                                                               new EncoderReplacementFallback("%"),
                                                                               new DecoderReplacementFallback("%"));
            try
            {
                success = true;
                string workingstring = RemoveXmlParts(File.ReadAllText(targetFilename, 
                                                      utf8PercentFallbackEncoding));

                File.WriteAllText(targetFilename, workingstring, utf8PercentFallbackEncoding);
            }
            catch (Exception ex)
            {
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Checks a regex-expression the user entered in the search textbox,
        /// whether an ending "(que|ve)?" is definded within the search expression.
        /// If there is no ending like "((* BGM ?))", it appends "(que|ve)?" to it.
        /// The question mark tells the regex-machine that "(que|ve)" is optional. 
        /// </summary>
        /// <param name="str"></param>
        private static string AddEndings(string str)
        {
            // The input arrives already passed through Regex.Escape, so a space appears as "\ "
            // and a '?' wildcard appears as "\?". An empty string would make the Substring call
            // throw, which WildcardToRegex prevents by returning early for blank patterns.
            string enclitics = str;
            // "enclitics" is just the name we gave to those endings.
            // The insertion of "(que|ve)?" to any pattern cautions the search machine
            // to focus solely on the word stem and found all its inflected forms, with or without endings.

            if (Regex.Match(enclitics.Substring(enclitics.Length - 1, 1), @"[A-Za-z?]").Success)
            {
                // Appends the optional ending only when the last character is an ASCII letter or
                // the '?' of an escaped wildcard. A trailing '*', already turned into \S*, ends in
                // '*' and gets none. For example, "amic" becomes "amic(que|ve)?".
                enclitics += @"(que|ve)?";
            }

            // Inserts the same optional ending before every escaped space that follows a letter or
            // '?'. For example, "bon\ amic(que|ve)?" becomes "bon(que|ve)?\ amic(que|ve)?".
            enclitics = Regex.Replace(enclitics, @"(?<=[A-Za-z?])\\ ", @"(que|ve)?\ ");


            return enclitics;
        }

        private static string AddAccentuation(string firstPart, string secondPart)
        {
            // Each key of AmanuensisLogic.Accentuations is applied as a regex to the second part,
            // and the matches are replaced with the mapped value, in the dictionary's key order.
            // The first part is left untouched and becomes the other branch of the alternation.
            var temp = secondPart;
            // Go through all chars that should be replaced via regx
            foreach (string key in AmanuensisLogic.Accentuations.Keys)
            {
                // The value of the regx pair is the char that is supposed to be used instead.
                temp = Regex.Replace(temp, key, AmanuensisLogic.Accentuations[key]);
            }
            // The result always opens with "((", and WildcardToRegex tests for this shape before
            // it adds word boundaries.
            return $@"(({firstPart})|({temp}))";
        }
        private static string AddAssimilation(string str)
        {
            // The leading space lets every key, itself prefixed with a space, match at the very
            // start as well as after each escaped space. Assimilations therefore apply only at
            // word starts, and the space is stripped again before returning.
            string result = @" " + str;

            foreach (string key in AmanuensisLogic.Assimilations.Keys)
            {
                // The Value is the expression that should be used instead of desired matches.
                string keyPattern = Add_U_V_Handling(@" " + key);
                // Each key first goes through Add_U_V_Handling, so a key written with 'u' also
                // matches text written with 'v' and the reverse.
                result = Regex.Replace(result, keyPattern, @" " + AmanuensisLogic.Assimilations[key]);
            }

            // Remove blank space at start ( " "+string )
            result = result.Substring(1, result.Length - 1);

            return result;
        }

        private static string Add_U_V_Handling(string str)
        {
            // Replaces every lower-case 'u' or 'v' with a class accepting either one; upper-case
            // letters are untouched. For example, "uva" becomes "[uv][uv]a", and the appended
            // endings become "(q[uv]e|[uv]e)?".
            return Regex.Replace(str, "[uv]", "[uv]");
        }

        /// <summary>
        /// Checks whether the remote version is newer than the local version
        /// </summary>
        /// <param name="remoteVersion"></param>
        /// <param name="localVersion"></param>
        /// <returns>true if remote version is newer</returns>
        public static bool IsNewer(string remoteVersion, string localVersion)
        {
            // System.Version compares component by component, so "1.10" counts as newer than
            // "1.9", unlike a string comparison. Malformed version text throws from the
            // constructor.
            var remote = new Version(remoteVersion);
            var local = new Version(localVersion);
            return (remote.CompareTo(local) > 0);
        }

        /// <summary>
        /// Converts a user wildcard pattern into a regex: "**" matches any run within a line, '*'
        /// matches a run of non-space characters, and '?' matches one letter. For the Greek
        /// language type it also adds optional endings, assimilations, u/v equivalence and, if
        /// requested, an accent-variant alternative. Spaces then become flexible separators, with
        /// word boundaries at whichever ends start or finish with a letter, digit, underscore or
        /// '?'.
        /// </summary>
        public static string WildcardToRegex(string pattern, 
                                             GreekUtilities.LanguageType languageType = GreekUtilities.LanguageType.Greek,
                                             Boolean IsAccentedTextSupported = false)
        {
            if (string.IsNullOrWhiteSpace(pattern))
            {
                // A blank pattern yields a regex matching one literal space.
                return @"\ ";
            }

            string endBoundary = string.Empty;
            string startBoundary = string.Empty;
            // Check at the end of the search input string, wether there is any letter or "*" (allowing this for searching end)
            if (Regex.Match(pattern.Substring(pattern.Length - 1, 1), @"[?\w]").Success)
            {
                // Assign boundary (preventing that "%%) &&23822:4????" is matched side by side
                endBoundary = @"\b";
            }

            // A pattern that starts or ends with a character such as '*' or '(' gets no boundary
            // on that side, so the search can run into neighbouring text there.
            if (Regex.Match(pattern.Substring(0, 1), @"[?\w]").Success)
            {
                startBoundary = @"\b";
            }

            // This will be appended and prechanged later in this method
            string space = @"[" + AmanuensisLogic.IgnoreChar + @" ]*";
            // AmanuensisLogic.IgnoreChar is inserted raw into both character classes. space
            // accepts zero or more separators, while dblSpace demands at least one and is used
            // after digits, so "12 3" cannot match "123".
            string dblSpace = @"[" + AmanuensisLogic.IgnoreChar + @" ]+";

            // Replace double and single asteriks, 
            // obv. .*? = stands for "everything but line breaks" 
            // and \S* could be "2020:&PE:54" (+ all other special chars and numbers)
            string result = Regex.Escape(InsertBlanks(pattern)).Replace(@"\*\*", ".*?").Replace(@"\*", @"\S*");
            // A snapshot taken before the language-specific rewriting, used only to build the
            // accent alternative.
            string unAccented = result;

            if (languageType == GreekUtilities.LanguageType.Greek)
            {
                // Convert stem searches like ( "* B" to: "* B(que|ve)?" ), to find end/endings like "B" and "BQUE"
                result = AddEndings(result);

                // for non-Greek as source language, maybe no point to search for endings. Entering it manually will work out though

                result = result.Replace(@"\?", qMark);

                // Runs after AddEndings and after the '?' replacement. AddEndings must see the
                // trailing "\?" before it turns into a letter class, because a trailing ']' would
                // get no ending.
                result = AddAssimilation(result);

                // Runs last in this branch, so the u and v letters in the appended endings and in
                // the assimilation replacements also become interchangeable.
                result = Add_U_V_Handling(result);

                if (IsAccentedTextSupported)
                {
                    // The accent branch gets the start boundary and the '?' replacement, but no
                    // endings, assimilation or u/v handling.
                    unAccented = startBoundary + unAccented.Replace(@"\?", qMark);
                    result = AddAccentuation(result, unAccented);
                }
            }
            else
            {
                // Outside the Greek branch only the '?' wildcard is translated; endings have to be
                // typed into the pattern.
                result = result.Replace(@"\?", qMark);
            }

            // If the expression already begins with a word boundary nested inside one to three
            // opening parentheses, only the end boundary is added, so the start does not get two
            // boundaries.
            if (result.StartsWith(@"(\b") || result.StartsWith(@"((\b") || result.StartsWith(@"(((\b"))
            {
                // Do nothing beside adding the boundary at the end
                result += endBoundary;
            }
            else 
            {
                // Set word boundaries for whole search expression
                result = startBoundary + result + endBoundary;
            }

            // If any digit may occure left & right of the space, a more
            // restrictive regex pattern is used to ensure strict conditions
            result = Regex.Replace(result, @"(?<=[0-9])\\ ", dblSpace);

            // Replace and emulate spaces. 
            // This has to be done at the very end as otherwise normal wildcard expressions like "x*y"
            // would be irrevocably converted into "x[\w+ ]*y" like expression.
            result = Regex.Replace(result, @"(?<![0-9])\\ ", space);
            // For example, in non-Greek mode "bon amic" escapes to "bon\ amic", gains \b at both
            // ends, and its escaped space becomes the space class. "12 3" instead becomes "\b12" +
            // dblSpace + "3\b", because the digit lookbehind sees the '2' before the backslash.
            return result;
        }

        /// <summary>
        /// Builds the same expression as WildcardToRegex, except that it never adds an end boundary
        /// and never builds an accent alternative. Its start boundary is skipped only when the
        /// result already begins with "(\b".
        /// </summary>
        public static string WildcardToRegex2(string pattern, GreekUtilities.LanguageType languageType = GreekUtilities.LanguageType.Greek)
        {
            if (string.IsNullOrWhiteSpace(pattern))
            {
                return @"\ ";
            }
            
            // Set only when the first character is a letter, digit, underscore or '?'; a pattern
            // starting with '*' or a bracket stays open on the left.
            string leftBoundary = string.Empty;
            // Check at the start of the search input string, wether there is any letter or "*"
            if (Regex.Match(pattern.Substring(0, 1), @"[?\w]").Success)
            {
                // Assign boundary (preventing that "%%) &&23822:4????" is matched side by side
                leftBoundary = @"\b";
            }

            // This will be appended and prechanged later in this method
            string space = @"[" + AmanuensisLogic.IgnoreChar + @" ]*";
            // Same separator classes as in WildcardToRegex: after a digit at least one separator
            // is required, elsewhere none.
            string dblSpace = @"[" + AmanuensisLogic.IgnoreChar + @" ]+";

            // Replace double and single asteriks, 
            // obv. .*? = stands for "everything but line breaks" 
            // and \S* could be "2020:&PE:54" (+ all other special chars and numbers)
            string result = Regex.Escape(InsertBlanks(pattern)).Replace(@"\*\*", ".*?").Replace(@"\*", @"\S*");

            // As in WildcardToRegex, endings are added before '?' is translated, and u/v handling
            // comes after assimilation.
            if (languageType == GreekUtilities.LanguageType.Greek)
            {
                // Convert stem searches like ( "* B" to: "* B(que|ve)?" ), to find end/endings like "B" and "BQUE"
                result = AddEndings(result);

                // for non-Greek as source language, maybe no point to search for endings. Entering it manually will work out though

                result = result.Replace(@"\?", qMark);

                // Applies AmanuensisLogic.Assimilations only at the start of the pattern and after
                // escaped spaces.
                result = AddAssimilation(result);

                // Turns every 'u' or 'v' left in the expression, including those in the appended
                // endings, into a class accepting either one.
                result = Add_U_V_Handling(result);
            }
            else
            {
                result = result.Replace(@"\?", qMark);
            }

            // Set word boundary at the start of the search expression, unless it already starts with one
            if (!result.StartsWith(@"(\b"))
            {
                // An expression starting with a boundary inside one parenthesis is left as it is;
                // any other shape gets leftBoundary, which may be empty.
                result = leftBoundary + result;
            }

            // If any digit may occure left & right of the space, a more
            // restrictive regex pattern is used to ensure strict conditions
            result = Regex.Replace(result, @"(?<=[0-9])\\ ", dblSpace);

            // Replace and emulate spaces. 
            // This has to be done at the very end as otherwise normal wildcard expressions like "x*y"
            // would be irrevocably converted into "x[\w+ ]*y" like expression.
            result = Regex.Replace(result, @"(?<![0-9])\\ ", space);



            // The expression has no trailing boundary, so a match may continue into the rest of a
            // word.
            return result;
        }

        /// <summary>
        /// Tries an exact key first. Otherwise it turns basicForm into a Greek-mode wildcard regex
        /// and scans HSVerbsMap keys in their sorted order, returning the first key containing a
        /// match anywhere. The keys were stored as NormalizeLemma forms, so the exact test succeeds
        /// only for input already in that form.
        /// </summary>
        public static bool BasicFormMatch(string basicForm, out string matchedForm)
        {
            if (HSVerbsMap.ContainsKey(basicForm))
            {
                matchedForm = basicForm;
                return true;
            }

            var basicFormPattern = WildcardToRegex(basicForm);
            // Iterate over all keys in the verbmap
            foreach (string key in HSVerbsMap.Keys)
            {
                // Check whether the key matches the basic form pattern.
                if (Regex.Match(key, basicFormPattern).Success)
                {
                    matchedForm = key;
                    return true;
                }
            }
            // No key matched, so the output is empty and the result false.
            matchedForm = string.Empty;
            return false;
        }

        /// <summary>
        /// Surrounds each listed character with spaces, then collapses every whitespace run (tabs
        /// and newlines too) into one space and trims. For example, "a(b)" becomes "a ( b )". Since
        /// spaces later become the zero-or-more separator class, the search still matches "a(b)"
        /// written without spaces.
        /// </summary>
        private static string InsertBlanks(string pattern)
        {
            string result = pattern;
            // Add blank spaces before and after each special char to allow instant visualisation inside the searchbar
            string charsToSurround = @"<>()[]{}!§$%&#'_=`´\/|";
            foreach (char ch in charsToSurround)
            {
                string cch = ch.ToString();
                result = result.Replace(cch, " " + cch + " ");
            }

            // We don't want more than 1 blank space between each character
            result = Regex.Replace(result, @"[\s]+", " ");
            return result.Trim();
        }

        /// <summary>
        /// Walks back from line down to 0 and returns the first line whose first lemma range starts
        /// at offset 0, meaning a line that begins with a lemma. Returns -1 when none is found. A
        /// negative start runs the body once and then ends with -1.
        /// </summary>
        public static int GetLemmaAtOrBeforeLine(int line)
        {
            int startLine = line;

            do
            {
                if (LemmasRangesList.TryGetValue(startLine, out var list))
                {
                    if ((list.Count > 0) && (LemmasRangesList[startLine][0].Item1 == 0))
                    {
                        return startLine;
                    }
                }

                startLine--;

            } while (startLine >= 0);

            return -1;
        }

        /// <summary>
        /// Each dictionary is emptied and then replaced by a new dictionary built from hist.
        /// ToDictionary copies only the key-to-list pairs, so the range lists themselves remain the
        /// ones held by hist.
        /// </summary>
        public static void SetHightlightingData(HistoryElement hist)
        {
            _SearchTitlesRangesList.Clear();
            _LemmasRangesList.Clear();
            _ForwardersRangesList.Clear();
            _SdwForwardersRangesList.Clear();
            _LevelsRangesList.Clear();
            _ReferencesRangesList.Clear();
            _BadReferencesRangesList.Clear();
            _LatinRangesList.Clear();
            _TranslationRangesList.Clear();

            _SearchTitlesRangesList = hist._SearchTitlesRangesList.ToDictionary(entry => entry.Key,
                                                                               entry => entry.Value);
            _LemmasRangesList = hist._LemmasRangesList.ToDictionary(entry => entry.Key,
                                                                              entry => entry.Value);
            _ForwardersRangesList = hist._ForwardersRangesList.ToDictionary(entry => entry.Key,
                                                                            entry => entry.Value);
            _SdwForwardersRangesList = hist._SdwForwardersRangesList.ToDictionary(entry => entry.Key,
                                                                              entry => entry.Value);
            _LevelsRangesList = hist._LevelsRangesList.ToDictionary(entry => entry.Key,
                                                                            entry => entry.Value);
            _ReferencesRangesList = hist._ReferencesRangesList.ToDictionary(entry => entry.Key,
                                                                            entry => entry.Value);
            _BadReferencesRangesList = hist._BadReferencesRangesList.ToDictionary(entry => entry.Key,
                                                                            entry => entry.Value);
            _LatinRangesList = hist._LatinRangesList.ToDictionary(entry => entry.Key,
                                                                          entry => entry.Value);
            _TranslationRangesList = hist._TranslationRangesList.ToDictionary(entry => entry.Key,
                                                                              entry => entry.Value);
        }

        public static void ApplyIndicesForFormatting(List<int> indices)
        {
            _LemmasRangesList.Clear();
            _ForwardersRangesList.Clear();
            _SdwForwardersRangesList.Clear();
            _LevelsRangesList.Clear();
            _ReferencesRangesList.Clear();
            _BadReferencesRangesList.Clear();
            _LatinRangesList.Clear();
            _TranslationRangesList.Clear();

            int line = 2;
            foreach (int i in indices)
            {
                line++;
                if (LemmasRangesList.ContainsKey(i) && LemmasRangesList[i].Count > 0)
                {
                    _LemmasRangesList.Add(line, LemmasRangesList[i]);
                }
                if (ForwardersRangesList.ContainsKey(i) && ForwardersRangesList[i].Count > 0)
                {
                    _ForwardersRangesList.Add(line, ForwardersRangesList[i]);
                }
                if (SdwForwardersRangesList.ContainsKey(i) && SdwForwardersRangesList[i].Count > 0)
                {
                    _SdwForwardersRangesList.Add(line, SdwForwardersRangesList[i]);
                }
                if (LevelsRangesList.ContainsKey(i) && LevelsRangesList[i].Count > 0)
                {
                    _LevelsRangesList.Add(line, LevelsRangesList[i]);
                }
                if (ReferencesRangesList.ContainsKey(i) && ReferencesRangesList[i].Count > 0)
                {
                    _ReferencesRangesList.Add(line, ReferencesRangesList[i]);
                }
                if (BadReferencesRangesList.ContainsKey(i) && BadReferencesRangesList[i].Count > 0)
                {
                    _BadReferencesRangesList.Add(line, BadReferencesRangesList[i]);
                }
                if (LatinRangesList.ContainsKey(i) && LatinRangesList[i].Count > 0)
                {
                    _LatinRangesList.Add(line, LatinRangesList[i]);
                }
                if (TranslationRangesList.ContainsKey(i) && TranslationRangesList[i].Count > 0)
                {
                    _TranslationRangesList.Add(line, TranslationRangesList[i]);
                }
                line += 2;

            }
        }

        /// <summary>
        /// BinarySearch assumes RomtextTitleKeysList is sorted by the default string comparer. A
        /// miss gives the bitwise complement of the insertion point, which picks the first title
        /// greater than key, clamped to the last title. With ["A","C","E"], "D" gives "E" and "Z"
        /// also gives "E". An empty list throws.
        /// </summary>
        public static string GetNearestTitleInRomtext(string key)
        {
            int index = RomtextTitleKeysList.BinarySearch(key);

            if (index >= 0)
            {
                return RomtextTitleKeysList[index];
            }
            return RomtextTitleKeysList[Math.Min(~index, RomtextTitleKeysList.Count - 1)];
        }

        /// <summary>
        /// A title missing from RomtextLineTitleDic throws KeyNotFoundException.
        /// </summary>
        public static int GetNearestLineInRomtext(string key)
        {
            string nearestTitle = GetNearestTitleInRomtext(key);

            return RomtextLineTitleDic[nearestTitle];
        }

        public static string GetNearestLemmaInHS(string word)
        {
            // Upper-cases the first character the same way Parse builds lemma keys, so the search
            // compares like with like. An empty word throws here.
            string key = char.ToUpper(word[0]) + word[1..];

            // As with the Romtext titles, a miss resolves to the first greater key or to the last
            // key; this relies on HSLemmasKeysList being in ascending order.
            int index = HSLemmasKeysList.BinarySearch(key);
            if (index >= 0)
            {
                return HSLemmasKeysList[index];
            }
            return HSLemmasKeysList[Math.Min(~index, HSLemmasKeysList.Count - 1)];
        }

        public static int GetNearestLineInHS(string word)
        {
            if ((word == string.Empty) || AmanuensisCore.AmanuensisParser.CharProcessing.ContainsGreekChar(word))
            {
                return 0;
            }
           
            string key = GetNearestLemmaInHS(word);

            // The key comes from HSLemmasKeysList, and Parse adds keys there only together with an
            // HSLineLemmaDic entry, so the lookup finds it.
            return HSLineLemmaDic[key];
        }

        /// <summary>
        /// Result of parsing one tag: name, inner text, up to two attributes, and up to five
        /// (start, end) offset pairs into Result, where -1 marks an unused pair. Result is the line
        /// with that tag replaced by its display text. Being a struct passed by ref, it is written
        /// in place in the static field.
        /// </summary>
        private struct XmlTag
        {
            public string Name;
            public string Value;
            public string Param1Name;
            public string Param1Value;
            public string Param2Name;
            public string Param2Value;
            public int iStart;
            public int iEnd;
            public int iStart2;
            public int iEnd2;
            public int iStart3;
            public int iEnd3;
            public int iStart4;
            public int iEnd4;
            public int iStart5;
            public int iEnd5;
            public string Result;
            public bool IsOnError;
            /// <summary>
            /// Parse calls this once per line. ParseNextTag resets only pairs 2 to 5 for each tag,
            /// while every branch sets iStart, iEnd and Result itself.
            /// </summary>
            public void Init()
            {
                Name = string.Empty;
                Value = string.Empty;
                Param1Name= string.Empty;
                Param1Value = string.Empty;
                Param2Name = string.Empty;
                Param2Value = string.Empty;
                iStart = -1;
                iEnd = -1;
                iStart2 = -1;
                iEnd2 = -1;
                iStart3 = -1;
                iEnd3 = -1;
                iStart4 = -1;
                iEnd4 = -1;
                iStart5 = -1;
                iEnd5 = -1;
                Result = string.Empty;
                IsOnError = false;
            }
        }

        // Collections for formating output
        // XML tag parser
        private static XmlTag xmlTag = new XmlTag();
        /// <summary>
        /// Display pieces produced by the single-link TransformRefLinkWithLabel overload. The list
        /// is cleared before each ref tag, and its contents are appended after the label.
        /// </summary>
        private static List<string> substList = new List<string>();
        /// <summary>
        /// Raw text of the line parsed just before, handed to TransformFromAnotherRefLink. It is
        /// set at the end of Parse, so it reflects the previous call, not necessarily the previous
        /// line number.
        /// </summary>
        private static string rawFullLastLine = string.Empty;
        /// <summary>
        /// Finds the first '&lt;' and the first '&gt;' after it in input, checks the name against
        /// tags, and replaces the whole tagged span with its display text in xmlTag.Result. Returns
        /// false when no complete known tag is found, which ends the loop in Parse.
        /// </summary>
        private static bool ParseNextTag(string input, ref XmlTag xmlTag, ref string rawFullLine)
        {
            int firstCharIndex;
            firstCharIndex = input.IndexOf('<');
            if (firstCharIndex < 0)
                return false;

            // The '>' that closes the tag is the first one after the '<'; a '>' in the text before
            // the tag is skipped.
            int closeIndex = input.IndexOf('>', firstCharIndex);
            if (closeIndex < 0)
                return false;

            // Everything between the brackets. For example, '<level n="2">' gives 'level n="2"'.
            string tagContent = input[(firstCharIndex + 1)..closeIndex];
            string name = string.Empty;
            string param1Name = string.Empty;
            string param1Value = string.Empty;
            string param2Name = string.Empty;
            string param2Value = string.Empty;
        
            // Attribute text is accepted only as exactly one or exactly two name="value" pairs,
            // with lower-case names and values free of quotes. Any other form leaves both
            // parameters empty, but the tag is still processed.
            if (tagContent.Contains(chDelimiter[0]))
            {
                string[] byParams = tagContent.Split(chDelimiter, 2);
                if (byParams.Length < 2)
                    return false;
                tagContent = byParams[0];
                Match attribs = Regex.Match(byParams[1], @"^ *([a-z]+)=""([^""]+)"" *$");
                if (attribs.Success)
                {
                    param1Name = attribs.Groups[1].Value;
                    param1Value = attribs.Groups[2].Value;
                }
                else
                {
                    attribs = Regex.Match(byParams[1], @"^ *([a-z]+)=""([^""]+)"" *([a-z]+)=""([^""]+)"" *$");
                    if (attribs.Success)
                    {
                        param1Name = attribs.Groups[1].Value;
                        param1Value = attribs.Groups[2].Value;
                        param2Name = attribs.Groups[3].Value;
                        param2Value = attribs.Groups[4].Value;
                    }
                }

            }

            // Only names listed in tags are handled. If the first '<' on the line opens an unknown
            // or closing tag, false is returned and Parse stops for this line, even if known tags
            // follow.
            if (Array.IndexOf(tags, tagContent) < 0)
                return false;

            // Takes the earliest closing tag of this name. When same-named tags are nested, the
            // value therefore runs from the outer opening tag to the inner closing tag.
            int closingTagIndex = input.IndexOf("</" + tagContent + ">");
            if (closingTagIndex < 0)
                return false;

            // Skips the closing tag, whose length is the name plus three for "</" and ">". For
            // "lat" that is 6 characters.
            int afterClosingTagIndex = closingTagIndex + tagContent.Length + 3;
            if (closingTagIndex < closeIndex + 1)
                return false;

            // The inner text may still contain other tags, which stay in Result for later passes
            // of the loop in Parse.
            string tagValue = input[(closeIndex + 1)..closingTagIndex];
            xmlTag.Name = tagContent;
            xmlTag.Value = tagValue;
            xmlTag.Param1Name = param1Name;
            xmlTag.Param1Value = param1Value;
            xmlTag.Param2Name = param2Name;
            xmlTag.Param2Value = param2Value;
            xmlTag.iStart2 = -1;
            xmlTag.iEnd2 = -1;
            xmlTag.iStart3 = -1;
            xmlTag.iEnd3 = -1;
            xmlTag.iStart4 = -1;
            xmlTag.iEnd4 = -1;
            xmlTag.iStart5 = -1;
            xmlTag.iEnd5 = -1;

            int level;
            switch (tagContent)
            {
                case "level":
                    // The level is read from the first attribute, whatever its name. It must parse
                    // as an integer from 0 to 6, the range of indentSpacesDic, or this line
                    // throws.
                    level = int.Parse(param1Value);
                    // The indent is added at the start of the line, so offsets shift by four per
                    // level. For level 2 with '<' at 5 and value "abc", the range is (13, 16), and
                    // Result starts with eight spaces.
                    xmlTag.iStart = level * 4 + firstCharIndex;
                    xmlTag.iEnd = level * 4 + firstCharIndex + tagValue.Length;
                    xmlTag.Result = indentSpacesDic[level] + input[0..firstCharIndex] + tagValue + input[afterClosingTagIndex..];
                    break;
                case "ref":
                    string refContent = tagValue;
                    substList.Clear();
                    string refLinkText, label;
                    // The TransformRefLinkWithLabel overloads are tried from one link up to five,
                    // and the first that succeeds decides the layout. In the single-link case, the
                    // returned link text may instead be a command that points to a neighbouring
                    // reference, which is resolved below.
                    if (AmanuensisReflinks.TransformRefLinkWithLabel(refContent, out refLinkText, out label, ref substList))
                    {
                        if (refLinkText.StartsWith("previous:") || refLinkText.StartsWith("next:"))
                        {
                            string[] nums = AmanuensisReflinks.GetNums(refLinkText);
                            // The direction is backward only when the command starts with
                            // "previous: " including the space; nums holds one or two numbers.
                            var fromOther = AmanuensisReflinks.TransformFromAnotherRefLink(refContent, rawFullLine, rawFullLastLine, nums[0], nums.Length >= 2 ? nums[1] : null, refLinkText.StartsWith("previous: "));
                            refLinkText = fromOther.Item1;
                            label = fromOther.Item2;
                        }
                        else if (refLinkText.StartsWith("doubleprevious:") || refLinkText.StartsWith("doublenext:"))
                        {
                            string command = refLinkText;
                            string[] nums = AmanuensisReflinks.GetNums(command);
                            bool isBackward = command.StartsWith("doubleprevious: ");
                            var first = AmanuensisReflinks.TransformFromAnotherRefLink(refContent, rawFullLine, rawFullLastLine, nums[0], nums.Length >= 2 ? nums[1] : null, isBackward);
                            refLinkText = first.Item1;
                            label = first.Item2;
                            if (!string.IsNullOrEmpty(refLinkText))
                            {
                                // Runs only after the first link resolved. nums must hold at least
                                // three entries here. Both labels are shown joined by ';', and
                                // each one's range skips that single delimiter.
                                var second = AmanuensisReflinks.TransformFromAnotherRefLink(refContent, rawFullLine, rawFullLastLine, nums[2], nums.Length >= 4 ? nums[3] : null, isBackward);
                                HSLabelToRefDic[label] = refLinkText;
                                HSLabelToRefDic[second.Item2] = second.Item1;
                                xmlTag.IsOnError = false;
                                xmlTag.iStart = firstCharIndex;
                                xmlTag.iEnd = xmlTag.iStart + label.Length;
                                xmlTag.iStart2 = xmlTag.iEnd + 1;
                                // For example, with '<' at 10 and labels "A 1" and "A 2", the
                                // ranges are (10, 13) and (14, 17), and the display text reads "A
                                // 1;A 2".
                                xmlTag.iEnd2 = xmlTag.iStart2 + second.Item2.Length;
                                xmlTag.Result = input[0..firstCharIndex] + label + ";" + second.Item2 + input[afterClosingTagIndex..];
                                break;
                            }
                        }
                        else if (refLinkText.StartsWith("tripleprevious:") || refLinkText.StartsWith("triplenext:"))
                        {
                            string command = refLinkText;
                            string[] nums = AmanuensisReflinks.GetNums(command);
                            bool isBackward = command.StartsWith("tripleprevious: ");
                            var first = AmanuensisReflinks.TransformFromAnotherRefLink(refContent, rawFullLine, rawFullLastLine, nums[0], nums.Length >= 2 ? nums[1] : null, isBackward);
                            refLinkText = first.Item1;
                            label = first.Item2;
                            if (!string.IsNullOrEmpty(refLinkText))
                            {
                                var second = AmanuensisReflinks.TransformFromAnotherRefLink(refContent, rawFullLine, rawFullLastLine, nums[2], nums.Length >= 4 ? nums[3] : null, isBackward);
                                // If the second link resolves to nothing, control falls through to
                                // the shared code below with only the first label, which counts as
                                // resolved.
                                if (!string.IsNullOrEmpty(second.Item1))
                                {
                                    var third = AmanuensisReflinks.TransformFromAnotherRefLink(refContent, rawFullLine, rawFullLastLine, nums[4], nums.Length >= 6 ? nums[5] : null, isBackward);
                                    HSLabelToRefDic[label] = refLinkText;
                                    HSLabelToRefDic[second.Item2] = second.Item1;
                                    HSLabelToRefDic[third.Item2] = third.Item1;
                                    xmlTag.IsOnError = false;
                                    xmlTag.iStart = firstCharIndex;
                                    xmlTag.iEnd = xmlTag.iStart + label.Length;
                                    xmlTag.iStart2 = xmlTag.iEnd + 1;
                                    xmlTag.iEnd2 = xmlTag.iStart2 + second.Item2.Length;
                                    xmlTag.iStart3 = xmlTag.iEnd2 + 1;
                                    xmlTag.iEnd3 = xmlTag.iStart3 + third.Item2.Length;
                                    xmlTag.Result = input[0..firstCharIndex] + label + ";" + second.Item2 + ";" + third.Item2 + input[afterClosingTagIndex..];
                                    break;
                                }
                            }
                        }
                        else if (refLinkText.Equals("previous") || refLinkText.Equals("next"))
                        {
                            // A bare "previous" or "next" is resolved by the overload without
                            // numbers, with the direction taken from the exact word.
                            var fromOther = AmanuensisReflinks.TransformFromAnotherRefLink(refContent, rawFullLine, rawFullLastLine, refLinkText.Equals("previous"));
                            refLinkText = fromOther.Item1;
                            label = fromOther.Item2;
                        }

                        string displayedText = string.Empty;
                        // An empty link, whether from the start or after a failed neighbour
                        // lookup, marks the tag as an error. The raw inner text is then displayed
                        // and no label is registered.
                        bool isProcessed = !string.IsNullOrEmpty(refLinkText);
                        if (isProcessed)
                        {
                            HSLabelToRefDic[label] = refLinkText; // register the processed refLink inside SortedDictionary HSLabelToRef
                            // Store the substList result in another string
                            foreach (string subresult in substList)
                                displayedText += subresult;
                        }
                        // The recorded range covers only the label. The substList text appended
                        // after it is not highlighted.
                        tagValue = isProcessed ? label : refContent;
                        xmlTag.IsOnError = !isProcessed;
                        xmlTag.iStart = firstCharIndex;
                        xmlTag.iEnd = xmlTag.iStart + tagValue.Length;
                        xmlTag.Result = input[0..firstCharIndex] + tagValue + displayedText + input[afterClosingTagIndex..];
                    }
                    else if (AmanuensisReflinks.TransformRefLinkWithLabel(refContent, out refLinkText, out label, out string refLinkText2, out string label2, out char charDelim))
                    {
                        HSLabelToRefDic[label] = refLinkText; // register the processed refLink inside SortedDictionary HSLabelToRef
                        HSLabelToRefDic[label2] = refLinkText2; // register the processed refLink inside SortedDictionary HSLabelToRef
                        xmlTag.IsOnError = string.IsNullOrEmpty(refLinkText);
                        tagValue = label + charDelim + label2;
                        xmlTag.iStart = firstCharIndex;
                        xmlTag.iEnd = xmlTag.iStart + label.Length;
                        xmlTag.iStart2 = xmlTag.iEnd + 1;
                        xmlTag.iEnd2 = xmlTag.iStart2 + label2.Length;
                        xmlTag.Result = input[0..firstCharIndex] + tagValue + input[afterClosingTagIndex..];
                    }
                    else if (AmanuensisReflinks.TransformRefLinkWithLabel(refContent, out refLinkText, out label, out refLinkText2, out label2, out string refLinkText3, out string label3))
                    {
                        HSLabelToRefDic[label] = refLinkText;
                        HSLabelToRefDic[label2] = refLinkText2;
                        HSLabelToRefDic[label3] = refLinkText3;
                        xmlTag.IsOnError = string.IsNullOrEmpty(refLinkText);
                        xmlTag.iStart = firstCharIndex;
                        xmlTag.iEnd = xmlTag.iStart + label.Length;
                        xmlTag.iStart2 = xmlTag.iEnd + 1;
                        xmlTag.iEnd2 = xmlTag.iStart2 + label2.Length;
                        xmlTag.iStart3 = xmlTag.iEnd2 + 1;
                        xmlTag.iEnd3 = xmlTag.iStart3 + label3.Length;
                        xmlTag.Result = input[0..firstCharIndex] + label + ";" + label2 + ";" + label3 + input[afterClosingTagIndex..];
                    }
                    else if (AmanuensisReflinks.TransformRefLinkWithLabel(refContent, out refLinkText, out label, out refLinkText2, out label2, out string refLinkText3bis, out string label3bis, out string refLinkText4, out string label4))
                    {
                        HSLabelToRefDic[label] = refLinkText;
                        HSLabelToRefDic[label2] = refLinkText2;
                        HSLabelToRefDic[label3bis] = refLinkText3bis;
                        HSLabelToRefDic[label4] = refLinkText4;
                        xmlTag.IsOnError = string.IsNullOrEmpty(refLinkText);
                        xmlTag.iStart = firstCharIndex;
                        xmlTag.iEnd = xmlTag.iStart + label.Length;
                        xmlTag.iStart2 = xmlTag.iEnd + 1;
                        xmlTag.iEnd2 = xmlTag.iStart2 + label2.Length;
                        xmlTag.iStart3 = xmlTag.iEnd2 + 1;
                        xmlTag.iEnd3 = xmlTag.iStart3 + label3bis.Length;
                        xmlTag.iStart4 = xmlTag.iEnd3 + 1;
                        xmlTag.iEnd4 = xmlTag.iStart4 + label4.Length;
                        xmlTag.Result = input[0..firstCharIndex] + label + ";" + label2 + ";" + label3bis + ";" + label4 + input[afterClosingTagIndex..];
                    }
                    else if (AmanuensisReflinks.TransformRefLinkWithLabel(refContent, out refLinkText, out label, out refLinkText2, out label2, out string refLinkText3terms, out string label3terms, out string refLinkText4terms, out string label4terms, out string refLinkText5terms, out string label5terms))
                    {
                        HSLabelToRefDic[label] = refLinkText;
                        HSLabelToRefDic[label2] = refLinkText2;
                        HSLabelToRefDic[label3terms] = refLinkText3terms;
                        HSLabelToRefDic[label4terms] = refLinkText4terms;
                        HSLabelToRefDic[label5terms] = refLinkText5terms;
                        xmlTag.IsOnError = string.IsNullOrEmpty(refLinkText);
                        xmlTag.iStart = firstCharIndex;
                        xmlTag.iEnd = xmlTag.iStart + label.Length;
                        xmlTag.iStart2 = xmlTag.iEnd + 1;
                        xmlTag.iEnd2 = xmlTag.iStart2 + label2.Length;
                        xmlTag.iStart3 = xmlTag.iEnd2 + 1;
                        xmlTag.iEnd3 = xmlTag.iStart3 + label3terms.Length;
                        xmlTag.iStart4 = xmlTag.iEnd3 + 1;
                        xmlTag.iEnd4 = xmlTag.iStart4 + label4terms.Length;
                        xmlTag.iStart5 = xmlTag.iEnd4 + 1;
                        xmlTag.iEnd5 = xmlTag.iStart5 + label5terms.Length;
                        xmlTag.Result = input[0..firstCharIndex] + label + ";" + label2 + ";" + label3terms + ";" + label4terms + ";" + label5terms + input[afterClosingTagIndex..];
                    }
                    else
                    {
                        // No overload accepted the content, so it is displayed raw and recorded as
                        // a bad reference.
                        xmlTag.IsOnError = true;
                        xmlTag.iStart = firstCharIndex;
                        xmlTag.iEnd = xmlTag.iStart + refContent.Length;
                        xmlTag.Result = input[0..firstCharIndex] + refContent + input[afterClosingTagIndex..];
                    }
                    break;
                default:
                    // For the other tags, the markup is dropped and the inner text is kept in
                    // place, with its range starting where '<' was.
                    xmlTag.iStart = firstCharIndex;
                    xmlTag.iEnd = firstCharIndex + tagValue.Length;
                    xmlTag.Result = input[0..firstCharIndex] + tagValue + input[afterClosingTagIndex..];
                    break;
            }

            return true;
        }

        public static string Parse(string line, int lNumber)
        {
            string workingLine = line;
            // Strips spaces, hyphens and the two dash characters in the array from both ends
            // before any tag is parsed.
            workingLine = workingLine.Trim(new char[] { ' ', '—', '-', '–' });
            // A comma directly after a closing lemma or sublemma tag is removed. For example,
            // "<lemma>x</lemma>, y" becomes "<lemma>x</lemma> y".
            workingLine = workingLine.Replace("</lemma>,", "</lemma>");
            workingLine = workingLine.Replace("</sublemma>,", "</sublemma>");
           
            // A fresh list for every category, so each line has an entry, possibly empty, in every
            // range dictionary. Later readers rely on this for ContainsKey checks.
            LemmasRangesList[lNumber] = new List<Tuple<int, int>>();
            ForwardersRangesList[lNumber] = new List<Tuple<int, int>>();
            SdwForwardersRangesList[lNumber] = new List<Tuple<int, int>>();
            LevelsRangesList[lNumber] = new List<Tuple<int, int>>();
            ReferencesRangesList[lNumber] = new List<Tuple<int, int>>();
            BadReferencesRangesList[lNumber] = new List<Tuple<int, int>>();
            LatinRangesList[lNumber] = new List<Tuple<int, int>>();
            TranslationRangesList[lNumber] = new List<Tuple<int, int>>();

            xmlTag.Init();

            bool bProcess;
            do
            {
                // The untrimmed original line, not workingLine, is passed as the raw line for
                // neighbour-reference resolution.
                bProcess = ParseNextTag(workingLine, ref xmlTag, ref line);
                if (bProcess)
                {

                    switch (xmlTag.Name)
                    {
                        case "ref":
                            if (xmlTag.IsOnError)
                            {
                                BadReferencesRangesList[lNumber].Add(new Tuple<int, int>(xmlTag.iStart, xmlTag.iEnd));
                            }
                            else
                            {
                                ReferencesRangesList[lNumber].Add(new Tuple<int, int>(xmlTag.iStart, xmlTag.iEnd));
                                // Unused pairs hold -1, and used ones start at least at 1 because
                                // they follow a label and a delimiter, so "> 0" tells them apart.
                                if (xmlTag.iStart2 > 0)
                                {
                                    ReferencesRangesList[lNumber].Add(new Tuple<int, int>(xmlTag.iStart2, xmlTag.iEnd2));
                                }
                                if (xmlTag.iStart3 > 0)
                                {
                                    ReferencesRangesList[lNumber].Add(new Tuple<int, int>(xmlTag.iStart3, xmlTag.iEnd3));
                                }
                                if (xmlTag.iStart4 > 0)
                                {
                                    ReferencesRangesList[lNumber].Add(new Tuple<int, int>(xmlTag.iStart4, xmlTag.iEnd4));
                                }
                                if (xmlTag.iStart5 > 0)
                                {
                                    ReferencesRangesList[lNumber].Add(new Tuple<int, int>(xmlTag.iStart5, xmlTag.iEnd5));
                                }
                            }
                            break;
                        // sdw displays the Sdw lemma
                        case "sdw":
                            SdwForwardersRangesList[lNumber].Add(new Tuple<int, int>(xmlTag.iStart, xmlTag.iEnd));

                            // The sdw target is recorded only when it is the first attribute, and
                            // a level only when it is the second.
                            if (xmlTag.Param1Name == "target")
                            {
                                string targetLemma = xmlTag.Param1Value;
                                string key2 = $"{xmlTag.Value}#{lNumber}#{xmlTag.iStart}";
                                HSLineSdwLemmaDic[key2] = targetLemma;

                                if (xmlTag.Param2Name == "level")
                                {
                                    HSForwarderLineToLevelDic[key2] = xmlTag.Param2Value;
                                }
                            }

                            break;
                        case "lat":
                            LatinRangesList[lNumber].Add(new Tuple<int, int>(xmlTag.iStart, xmlTag.iEnd));
                            break;
                        case "lemma":
                        case "sublemma":

                            // The range is recorded for every lemma or sublemma, including
                            // subsidiary ones that are skipped further down.
                            LemmasRangesList[lNumber].Add(new Tuple<int, int>(xmlTag.iStart, xmlTag.iEnd));

                            // Check whether just a single lemma or multple lemmas exist.
                            // If so, then put each one into the hs verb map
                            if (xmlTag.Param1Name == "basic")
                            {
                                // For example, basic="amo, amare" stores "amo" and "amare", after
                                // NormalizeLemma, each mapping to this tag's text. A later tag
                                // with the same normalized form overwrites the entry. The first
                                // attribute wins if both are named basic.
                                string[] basicLemmas1 = xmlTag.Param1Value.Split(',').Select(s => s.Trim()).ToArray();
                                if (basicLemmas1.Length > 0)
                                {
                                    foreach (string basiclemma in basicLemmas1)
                                    {
                                        var s = NormalizeLemma(basiclemma);
                                        HSVerbsMap[s] = xmlTag.Value;

                                    }
                                }
                            }
                            else if (xmlTag.Param2Name == "basic")
                            {
                                string[] basicLemmas2 = xmlTag.Param2Value.Split(',').Select(s => s.Trim()).ToArray();
                                if (basicLemmas2.Length > 0)
                                {
                                    foreach (string basiclemma in basicLemmas2)
                                    {
                                        var s = NormalizeLemma(basiclemma);
                                        HSVerbsMap[s] = xmlTag.Value;

                                    }

                                }

                            }

                            // don't collect subsidiary as "real" lemmas 
                            if (((xmlTag.Param1Name == "subsidiary") && (xmlTag.Param1Value == "true")) || 
                                ((xmlTag.Param2Name == "subsidiary") && (xmlTag.Param2Value == "true")))
                            {
                                // Subsidiary lemmas keep their range and verb-map entries but get
                                // no line or key-list entries.
                                break;
                            }

                            // Store the associated line for the xmlTag.Value (Lemma name)
                            
                            string key;
                            key = xmlTag.Value;
                            // Upper-cases the first character with the current culture, so "amor"
                            // becomes "Amor". An empty lemma text would throw here.
                            key = char.ToUpper(key[0]) + key[1..];

                            // protection from duplicates
                            if (!HSLineLemmaDic.ContainsKey(key))
                            {
                                // ATTENTION kann zu einer falschen Zuweisung führen, wenn ein von einer früheren Zeile
                                // aufgeführtes Lemma an einer späteren Zeile nochmals aufgeführt wird. Dies ist recht selten.
                                HSLineLemmaDic[key] = lNumber;
                                // The first line on which a key appears is the one kept, and the
                                // key list is appended in parse order, not in sorted order.
                                HSLemmasKeysList.Add(key);

                                string normalizedKey = NormalizeLemma(key);
                                HSCleanLemmasKeysList.Add(normalizedKey);
                                if (key != normalizedKey)
                                {
                                    // For example, "Amór" normalizes to "Amor", so "Amor" maps
                                    // back to "Amór".
                                    HSLemmaFromNormalizedDic[normalizedKey] = key;
                                }
                            }
                            break;
                        case "level":
                            LevelsRangesList[lNumber].Add(new Tuple<int, int>(xmlTag.iStart, xmlTag.iEnd));
                            break;
                        case "forwarder":
                            // The level is recorded only when it is the first attribute, and the
                            // forwarder range is added either way.
                            ForwardersRangesList[lNumber].Add(new Tuple<int, int>(xmlTag.iStart, xmlTag.iEnd));

                            if (xmlTag.Param1Name == "level")
                            {
                                string value = xmlTag.Param1Value;

                                // Level value belongs to the forwarder (not the target lemma value)

                                // For the level dictionary, we only want the head words before blank spaces
                                // Ex: "αἴτιος (level 0)" where we only want "αἴτιος"
                                string headWord = xmlTag.Value;
                                if (headWord.Contains(' '))
                                {
                                    // Only the text before the first space forms the key, so the
                                    // value must not start with a space or be empty, or the
                                    // capitalization below throws.
                                    headWord = headWord.Split(' ')[0];
                                }

                                string forwarderKey;
                                forwarderKey = headWord;
                                forwarderKey = char.ToUpper(forwarderKey[0]) + forwarderKey[1..];
                                string key2 = $"{forwarderKey}#{lNumber}#{xmlTag.iStart}";
                                HSForwarderLineToLevelDic[key2] = value;
                            }
                            break;
                        case "trans":
                            TranslationRangesList[lNumber].Add(new Tuple<int, int>(xmlTag.iStart, xmlTag.iEnd));
                            break;
                       
                    }
                    // The next pass works on the text with this tag already replaced, so offsets
                    // from later tags refer to the updated string.
                    workingLine = xmlTag.Result;
                }
            } while (bProcess);
            // Saved only after the whole line is done, so every ref on this line sees the same
            // previous line.
            rawFullLastLine = line;

            // The returned text has all the tags that were processed replaced by their display
            // text; an unknown or unmatched tag and everything after it remain as raw text.
            return workingLine;
        }

        /// <summary>
        /// Used only by GetNearestLineInHS, to reject words for which ContainsGreekChar is true.
        /// </summary>
        private static readonly GreekUtilities.CharacterProcessing CharProcessing = new GreekUtilities.CharacterProcessing(false, false);
    }
}
