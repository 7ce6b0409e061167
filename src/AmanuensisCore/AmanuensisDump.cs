/*
 * Writes diagnostic text logs about a dictionary book, one log file per check, and each run
 * replaces the file the same check wrote before. Most checks walk the book's paragraphs by index
 * and read the ranges and tables AmanuensisParser holds for that index, such as lemma ranges,
 * forwarder ranges and the label-to-reference map. They log findings under the current lemma and
 * close with summary counts. The two formatting checks work differently: one scans the raw lines
 * before parsing and the other scans the paragraph bodies after it. GetForms and GetFoundForms
 * serve the references report by searching a separate line list, near a referenced line, for forms
 * of the current lemma.
 */
#nullable enable

#pragma warning disable CS8618, IDE1006, CA1822

using GreekUtilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace AmanuensisCore
{
    /// <summary>
    /// The class keeps no state of its own. Counters live in locals, and the paragraph ranges and
    /// lemma tables come from AmanuensisParser's static members, looked up by paragraph index, so
    /// those tables must describe this same book.
    /// </summary>
    [SuppressMessage("Style", "IDE0060:Supprimer le paramètre inutilisé", Justification = "<En attente>")]
    public static class AmanuensisDump
    {
        /// <summary>
        /// Uses the current directory when it is writable, and the per-user application data folder
        /// otherwise, and builds folder\logdirname\logfilename.log from it. An existing log is
        /// deleted because callers open it with FileMode.OpenOrCreate, which does not truncate, so
        /// a shorter new run would otherwise leave the tail of the older log in place. Only the
        /// directory is created, not the file, so a caller that returns before opening its stream
        /// leaves no log behind.
        /// </summary>
        private static string GetLogFile(string logfilename, string logdirname)
        {
            string appFolder = Directory.GetCurrentDirectory();
            if (!AmanuensisParser.HasWritePermission(appFolder))
            {
                appFolder = Application.UserAppDataPath;
            }
            string logFile = $"{appFolder}\\{logdirname}\\{logfilename}.log";
            if (File.Exists(logFile)) File.Delete(logFile);

            _ = Directory.CreateDirectory(Path.Combine(appFolder, logdirname));
            return logFile;
        }

        /// <summary>
        /// Writes, under each lemma title, the first word of every indented paragraph that follows
        /// it. It also counts how often the indentation jumps by more than one level at a time. A
        /// paragraph starts a new title when its first lemma range begins at character 0 and that
        /// text starts with an upper-case letter. Nothing is done, and no log is created, unless
        /// DumpLevelHierarchy is set.
        /// </summary>
        public static void LevelHierarchy(TheProperties theProperties, List<Paragraph> book)
        {
            if (!theProperties.DumpLevelHierarchy) return;

            Dictionary<string, int> lemmas = [];

            string logFile = GetLogFile("Amanuensis_levelHierarchy", "log");
            int level = 0, prevlevel;
            string str, LemmaName = string.Empty;
            bool title1 = true;

            int ntot = 0;
            int n0 = 0;
            int n1 = 0;

            StreamWriter logStream = new(new FileStream(logFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None));
            string lemmaName = string.Empty;

            for (int i = 0; i < book.Count; i++)
            {
                // prevlevel keeps the previous paragraph's level. Because level falls back to 0
                // for a paragraph without leading spaces, an indented paragraph after an
                // unindented one is compared with level 0.
                prevlevel = level;
                level = 0;
                if (AmanuensisParser.LemmasRangesList.TryGetValue(i, out List<Tuple<int, int>>? lemma) && lemma.Count > 0)
                {
                    string text = book[i].Body;
                    string word;
                    word = text[lemma[0].Item1..lemma[0].Item2];
                    if (char.IsUpper(word[0]) && lemma[0].Item1 == 0)
                    {
                        LemmaName = word;
                        title1 = true;
                        if (lemmas.TryGetValue(lemmaName, out int nb))
                        {
                            lemmas[lemmaName] = ++nb;
                        }
                        else
                        {
                            lemmas.Add(lemmaName, 1);
                        }
                    }
                }

                try
                {
                    // Only paragraphs that begin with spaces are counted. Group 1 is the
                    // indentation and group 2 the first token up to the next space.
                    Match m = Regex.Match(book[i].Body, @"^([ ]+)([^ ]+)");
                    if (m.Success)
                    {
                        ntot++;
                        // The title is written once, just before the first indented paragraph that
                        // follows it. The paragraphs' tokens are then appended to the same log
                        // line without separators.
                        if (title1)
                        {
                            logStream.WriteLine("");
                            logStream.WriteLine("");
                            logStream.Write(LemmaName + " ");
                            title1 = false;
                            lemmaName = string.Empty;
                        }
                        // Four spaces make one level and the remainder is dropped, so 8 spaces
                        // give level 2 and 6 give level 1. After a level-0 paragraph, a level-2
                        // paragraph is a jump of 2 and counts as not ok, while going back down by
                        // any number of levels counts as ok.
                        level = m.Groups[1].Value.Length / 4;
                        str = m.Groups[2].Value;
                        lemmaName += str;

                        logStream.Write(str);

                        if (level - prevlevel > 1)
                        {
                            n1++;
                        }
                        else
                        {
                            n0++;
                        }
                    }
                }
                catch (Exception exc)
                {
                    logStream.WriteLine("*** ERROR *** " + exc.Message);
                }

            }

            logStream.WriteLine("");
            logStream.WriteLine("**********************");
            logStream.WriteLine("Total level count     : " + ntot.ToString());
            logStream.WriteLine("Level count ok        : " + n0.ToString());
            logStream.WriteLine("Level count not ok    : " + n1.ToString());
            logStream.WriteLine("");
            // The per-lemma totals are listed with the highest count first.
            foreach (var l in (from entry in lemmas orderby entry.Value descending select entry).ToDictionary(pair => pair.Key, pair => pair.Value))
            {
                logStream.WriteLine($"{l.Value} {l.Key}");
            }
            logStream.WriteLine("**********************");

            logStream.Close();
        }

        /// <summary>
        /// Checks every forwarder range against the known lemma keys and logs each forwarder under
        /// the most recently seen lemma paragraph. Forwarders that match a key, either directly or
        /// through the nearest lemma's normalized form, are logged only when DumpForwarderLinks is
        /// set. Forwarders that match neither are logged and counted whatever that flag says.
        /// </summary>
        public static void ForwarderLinks(TheProperties theProperties, List<Paragraph> book)
        {
            string logFile = GetLogFile("Amanuensis_forwarders", "log");

            string lemmaName = string.Empty;
            bool title = true;

            int ntot = 0;
            int nLemmaFwd = 0;
            int nLemmaFwdToBeAdded = 0;

            StreamWriter logStream = new(new FileStream(logFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None));

            for (int i = 0; i < book.Count; i++)
            {
                // Each paragraph with a lemma range becomes the current lemma and re-arms the
                // title. The lemma name is therefore printed once, before the first logged
                // forwarder that follows it.
                if (AmanuensisParser.LemmasRangesList.TryGetValue(i, out List<Tuple<int, int>>? lemma) && lemma.Count > 0)
                {
                    string text = book[i].Body;
                    lemmaName = text[lemma[0].Item1..lemma[0].Item2];
                    title = true;
                }

                // An exception while handling a paragraph's forwarders is written to the log, the
                // rest of that paragraph's forwarders are skipped, and the loop goes on with the
                // next paragraph. An empty forwarder text, for instance, throws on fwd[0].
                try
                {
                    if (AmanuensisParser.ForwardersRangesList.ContainsKey(i) && AmanuensisParser.ForwardersRangesList[i].Count > 0)
                    {
                        foreach (Tuple<int, int> f in AmanuensisParser.ForwardersRangesList[i])
                        {
                            string text = book[i].Body;
                            string fwd = text[f.Item1..f.Item2].Trim();
                            // Only the first word is kept, and its first letter is then
                            // upper-cased to match the key form: ' abaco di ' becomes 'abaco' and
                            // then 'Abaco'.
                            if (fwd.Contains(' '))
                            {
                                fwd = fwd.Split(' ')[0];
                            }

                            ntot++;

                            fwd = char.ToUpper(fwd[0]) + fwd[1..fwd.Length];
                            if (AmanuensisParser.HSLemmasKeysList.Contains(fwd))
                            {
                                if (theProperties.DumpForwarderLinks)
                                {
                                    if (title)
                                    {
                                        logStream.WriteLine("");
                                        logStream.WriteLine(lemmaName);
                                        title = false;
                                    }
                                    nLemmaFwd++;
                                    // The key joins the forwarder, the paragraph index and the
                                    // range start, so the same word at two places in the book is
                                    // looked up separately. A hit supplies the index that is
                                    // written after '#'.
                                    string fwdTestKey = fwd + "#" + i + "#" + f.Item1;
                                    if (AmanuensisParser.HSForwarderLineToLevelDic.TryGetValue(fwdTestKey, out string? index))
                                    {
                                        logStream.WriteLine($" Forwarder {fwd}#{index} => is a lemma (with index indicator).");
                                    }
                                    else
                                    {
                                        logStream.WriteLine(" Forwarder " + fwd + " => is a lemma.");
                                    }
                                }
                            }
                            else
                            {
                                // A forwarder that is not a key but equals the normalized form of
                                // its nearest lemma counts as a lemma with a different spelling.
                                // Any other result is counted as needing a new entry.
                                var nearest = AmanuensisParser.GetNearestLemmaInHS(fwd);
                                if (AmanuensisParser.NormalizeLemma(nearest) == fwd)
                                {
                                    if (theProperties.DumpForwarderLinks)
                                    {
                                        if (title)
                                        {
                                            logStream.WriteLine("");
                                            logStream.WriteLine(lemmaName);
                                            title = false;
                                        }
                                        nLemmaFwd++;
                                        logStream.WriteLine($" Forwarder {fwd} => is a lemma (though correct spelling is {nearest}).");
                                    }
                                }
                                else
                                {
                                    if (title)
                                    {
                                        logStream.WriteLine("");
                                        logStream.WriteLine(lemmaName);
                                        title = false;
                                    }
                                    nLemmaFwdToBeAdded++;
                                    logStream.WriteLine($" Forwarder {fwd} => is not a lemma ({nearest} may be the nearest entry).");
                                }
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    logStream.WriteLine("*** ERROR *** " + exc.Message);
                }

            }

            logStream.WriteLine("");
            logStream.WriteLine("**************************");
            logStream.WriteLine("Total forwarder count    : " + ntot.ToString());
            logStream.WriteLine("Lemma forwarder          : " + nLemmaFwd.ToString());
            logStream.WriteLine("To be marked as sublemma : " + nLemmaFwdToBeAdded.ToString());
            logStream.WriteLine("**************************");

            logStream.Close();
        }

        /// <summary>
        /// Applies the same checks and log layout as ForwarderLinks to the sdw forwarder ranges,
        /// gated by DumpSdwForwarderLinks. The range text is not the target itself. It is trimmed,
        /// joined with the paragraph index and range start, and used as the key into
        /// HSLineSdwLemmaDic, whose value is the lemma that gets checked.
        /// </summary>
        public static void SdwForwarderLinks(TheProperties theProperties, List<Paragraph> book)
        {
            string logFile = GetLogFile("Amanuensis_sdwforwarders", "log");

            string lemmaName = string.Empty;
            bool title = true;

            int ntot = 0;
            int nLemmaFwd = 0;
            int nLemmaFwdToBeAdded = 0;

            StreamWriter logStream = new(new FileStream(logFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None));

            for (int i = 0; i < book.Count; i++)
            {
                if (AmanuensisParser.LemmasRangesList.TryGetValue(i, out List<Tuple<int, int>>? lemma) && lemma.Count > 0)
                {
                    string text = book[i].Body;
                    lemmaName = text[lemma[0].Item1..lemma[0].Item2];
                    title = true;
                }

                try
                {
                    if (AmanuensisParser.SdwForwardersRangesList.ContainsKey(i) && AmanuensisParser.SdwForwardersRangesList[i].Count > 0)
                    {
                        foreach (Tuple<int, int> f in AmanuensisParser.SdwForwardersRangesList[i])
                        {
                            string text = book[i].Body;
                            string key = text[f.Item1..f.Item2].Trim();
                            // The indexer throws when the key is missing. The catch logs the
                            // message and skips the rest of that paragraph's sdw forwarders.
                            string fwd = AmanuensisParser.HSLineSdwLemmaDic[key + "#" + i + "#" + f.Item1];
                            if (fwd.Contains(' '))
                            {
                                fwd = fwd.Split(' ')[0];
                            }

                            ntot++;
                            fwd = char.ToUpper(fwd[0]) + fwd[1..fwd.Length];
                            if (AmanuensisParser.HSLemmasKeysList.Contains(fwd))
                            {
                                if (theProperties.DumpSdwForwarderLinks)
                                {
                                    if (title)
                                    {
                                        logStream.WriteLine("");
                                        logStream.WriteLine(lemmaName);
                                        title = false;
                                    }
                                    nLemmaFwd++;
                                    // The index lookup reuses the raw range-text key, not the
                                    // capitalized target.
                                    string fwdkey = key + "#" + i + "#" + f.Item1;
                                    if (AmanuensisParser.HSForwarderLineToLevelDic.TryGetValue(fwdkey, out string? index))
                                    {
                                        logStream.WriteLine($" Sdw Forwarder {fwd}#{index} => is a lemma (with index indicator).");
                                    }
                                    else
                                    {
                                        logStream.WriteLine(" Sdw Forwarder " + fwd + " => is a lemma.");
                                    }
                                }
                            }
                            else
                            {
                                var nearest = AmanuensisParser.GetNearestLemmaInHS(fwd);
                                if (AmanuensisParser.NormalizeLemma(nearest) == fwd)
                                {
                                    if (theProperties.DumpSdwForwarderLinks)
                                    {
                                        if (title)
                                        {
                                            logStream.WriteLine("");
                                            logStream.WriteLine(lemmaName);
                                            title = false;
                                        }
                                        nLemmaFwd++;
                                        logStream.WriteLine($" Sdw Forwarder {fwd} => is a lemma (though correct spelling is {nearest}).");
                                    }
                                }
                                else
                                {
                                    if (title)
                                    {
                                        logStream.WriteLine("");
                                        logStream.WriteLine(lemmaName);
                                        title = false;
                                    }
                                    nLemmaFwdToBeAdded++;
                                    logStream.WriteLine($" Sdw Forwarder {fwd} => is not a lemma ({nearest} may be the nearest entry).");
                                }
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    logStream.WriteLine("*** ERROR *** " + exc.Message);
                }

            }

            logStream.WriteLine("");
            logStream.WriteLine("*****************************");
            logStream.WriteLine("Total sdw forwarder count   : " + ntot.ToString());
            logStream.WriteLine("Lemma sdw forwarder         : " + nLemmaFwd.ToString());
            logStream.WriteLine("Suspect lemma sdw forwarder : " + nLemmaFwdToBeAdded.ToString());
            logStream.WriteLine("*****************************");

            logStream.Close();
        }

        /// <summary>
        /// Logs each bad reference whose text matches the DumpRefLinksMask regex, grouped under the
        /// current lemma and its paragraph index. It then prints the total and also writes it to
        /// Trace. With an empty mask the method returns after GetLogFile has deleted the previous
        /// log, so no log is left. The summary block is written only when at least one reference
        /// was logged.
        /// </summary>
        public static void BadReferences(TheProperties theProperties, List<Paragraph> book)
        {
            string logFile = GetLogFile("Amanuensis_badReflinks", "log");

            int nout = 0;

            if (string.IsNullOrEmpty(theProperties.DumpRefLinksMask)) return;

            List<string> refLinks = new();
            string lemmaName = string.Empty;

            using StreamWriter logStream = new(new FileStream(logFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None));

            for (int i = 0; i < book.Count; i++)
            {
                refLinks.Clear();
                if (AmanuensisParser.LemmasRangesList.TryGetValue(i, out List<Tuple<int, int>>? lemma) && lemma.Count > 0)
                {
                    string text = book[i].Body;
                    Tuple<int, int> lemmaRange = lemma[0];
                    lemmaName = text[lemmaRange.Item1..lemmaRange.Item2];
                }

                try
                {
                    // If this call throws, refLinks keeps the cleared list from the top of the
                    // loop, so the line yields no entries.
                    refLinks = AmanuensisReflinks.GetBadReflinksForLine(i, book[i].Body);
                }
                catch (Exception exc)
                {
                    logStream.WriteLine("*** ERROR *** " + exc.Message);
                }

                if (refLinks.Count > 0)
                {
                    bool title1 = true;
                    foreach (string badlink in refLinks)
                    {
                        // The mask is a regular expression that may match anywhere in the link
                        // text.
                        if (Regex.Match(badlink, theProperties.DumpRefLinksMask).Success)
                        {
                            if (title1)
                            {
                                logStream.WriteLine("");
                                logStream.WriteLine("Lemma: " + lemmaName + " (line: " + i.ToString() + ")");
                                title1 = false;
                            }
                            nout++;
                            logStream.WriteLine(" *" + badlink + " => <null>");
                        }
                    }
                }
            }

            if (nout > 0)
            {
                logStream.WriteLine("");
                logStream.WriteLine("**********************");
                logStream.WriteLine("Total refs count     : " + nout.ToString());
                logStream.WriteLine("**********************");
            }
            logStream.Close();

            System.Diagnostics.Trace.WriteLine("Total HS BAD references count: " + nout.ToString());
        }

        /// <summary>
        /// Converts the wildcard needle to a regex and matches it case-insensitively within one
        /// line. For each match it appends to words the text from the match start up to the first
        /// character that is not a letter or digit. It returns the match count, or 0 when
        /// hayStackLine is past the end. words is appended to and never cleared here. For example,
        /// if the pattern matches at index 4 of 'the cats, dogs', the word runs from 4 to the comma
        /// at 8 and 'cats' is added.
        /// </summary>
        private static int GetRegexpWordInLine(IList<string> Lines, string needle, int hayStackLine, ref List<string> words)
        {
            if (hayStackLine >= Lines.Count) return 0;
            string haystack = Lines[hayStackLine];
            string pattern = AmanuensisParser.WildcardToRegex2(needle);
            MatchCollection mc = Regex.Matches(haystack, pattern, RegexOptions.IgnoreCase);
            if (mc.Count > 0)
            {
                for (int i = 0; i < mc.Count; i++)
                {
                    int j = mc[i].Index;
                    // This default end is used only when no non-alphanumeric character follows the
                    // match start. The loop then runs to the line end without a break, so the word
                    // ends with the line.
                    int k = haystack.Length;
                    for (int l = j; l < haystack.Length; l++)
                    {
                        if (!char.IsLetterOrDigit(haystack[l]))
                        {
                            k = l;
                            break;
                        }
                    }
                    words.Add(haystack[j..k]);

                }
            }
            return mc.Count;
        }

        /// <summary>
        /// Collects the words in Lines that match the normalized lower-case lemma, starting at
        /// titleLine and reading up to pCount blocks separated by blank lines. If a whole pass
        /// finds nothing, the search string is cut down through SubstringFromBegin and the pass
        /// restarts at titleLine. Passes stop at the first search string that gets a hit; once the
        /// string is empty, the empty list is returned.
        /// </summary>
        public static IList<string> GetForms(IList<string> Lines, int pCount, int titleLine, string word, out int outTitleLine)
        {
            List<string> result = new();

            string wordToSearch = AmanuensisParser.NormalizeLemma(word.ToLowerInvariant());

            List<string> words = new();
            do
            {
                int current = titleLine;
                int total = 0;
                int count = 1;
                // outTitleLine is reset on every pass so that moves made during a failed pass do
                // not carry over.
                outTitleLine = titleLine;
                bool emptyLine;
                do
                {
                    words.Clear();
                    total += GetRegexpWordInLine(Lines, wordToSearch, current, ref words);
                    // Once any match has been seen, every later line's words are added too. words
                    // is cleared before each line, so nothing is added twice.
                    if (total > 0) result.AddRange(words);

                    current++;
                    if (count < pCount)
                    {
                        emptyLine = current < Lines.Count && string.IsNullOrEmpty(Lines[current]);
                        if (emptyLine)
                        {
                            count++;
                            if (total == 0) outTitleLine = current + 1;
                        }
                    }
                    else emptyLine = false;
                } while ((current < Lines.Count && !string.IsNullOrEmpty(Lines[current]))
                   || emptyLine);

                if (total > 0) break;
                wordToSearch = wordToSearch.SubstringFromBegin(wordToSearch.Length - 1);
            } while (wordToSearch.Length > 0);

            return result;
        }

        /// <summary>
        /// Finds the line of Lines nearest the reference target and collects the lemma's forms from
        /// there. It reads three blocks when IsUnpreciseReference accepts the label, and one block
        /// otherwise.
        /// </summary>
        public static IList<string> GetFoundForms(IList<string> Lines, string labelLink, string refLink, string lemma, out int outTitleLine)
        {
            int iLine = AmanuensisParser.GetNearestLineInRomtext(refLink);
            if (AmanuensisReflinks.IsUnpreciseReference(labelLink))
            {
                return GetForms(Lines, 3, iLine, lemma, out outTitleLine);
            }
            else
            {
                return GetForms(Lines, 1, iLine, lemma, out outTitleLine);
            }
        }

        /// <summary>
        /// For each reference that matches DumpRefLinksMask, logs the resolved target and the
        /// nearest title, or &lt;null&gt; when it cannot be resolved. Resolved, unresolved and
        /// total counts follow at the end. With the Context tab's Lines, each resolved reference is
        /// followed by the forms of its lemma found in the referenced paragraph.
        /// </summary>
        public static void References(TheProperties theProperties, List<Paragraph> book, IList<string>? Lines)
        {
            // GetLogFile runs before the mask check, so an empty mask returns with the previous
            // log deleted and no new one written.
            string logFile = GetLogFile("Amanuensis_reflinks", "log");

            int nout = 0;
            int ntot = 0;
            int nresolved = 0;

            if (string.IsNullOrEmpty(theProperties.DumpRefLinksMask)) return;

            List<string> refLinks = new();
            string lemmaName = string.Empty;

            using StreamWriter logStream = new(new FileStream(logFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None));

            for (int i = 0; i < book.Count; i++)
            {
                refLinks.Clear();
                if (AmanuensisParser.LemmasRangesList.TryGetValue(i, out List<Tuple<int, int>>? lemma) && lemma.Count > 0)
                {
                    string text = book[i].Body;
                    Tuple<int, int> lemmaRange = lemma[0];
                    lemmaName = text[lemmaRange.Item1..lemmaRange.Item2];
                }

                try
                {
                    refLinks = AmanuensisReflinks.GetReflinksForLine(i, book[i].Body);
                }
                catch (Exception exc)
                {
                    logStream.WriteLine("*** ERROR *** " + exc.Message);
                }

                if (refLinks.Count > 0)
                {
                    string txt = string.Empty;
                    string key = string.Empty;
                    bool title1 = true;
                    foreach (string reflink in refLinks)
                    {
                        // Only links that match the mask are counted; the paragraph's other links
                        // are ignored entirely.
                        if (Regex.Match(reflink, theProperties.DumpRefLinksMask).Success)
                        {
                            if (title1)
                            {
                                logStream.WriteLine("");
                                logStream.WriteLine("Lemma: " + lemmaName + " (line: " + i.ToString() + ")");
                                title1 = false;
                            }
                            ntot++;
                            try
                            {
                                // key starts as the link itself and is replaced only when a
                                // previous: or next: target is transformed, so the log then shows
                                // the rewritten label.
                                key = reflink;
                                // A missing label leaves txt null, so the reference is reported
                                // as unresolved.
                                AmanuensisParser.HSLabelToRefDic.TryGetValue(key, out txt);
                                if (!string.IsNullOrEmpty(txt))
                                {
                                    // recalculate link if link is internal
                                    if (txt.StartsWith("previous:") || txt.StartsWith("next:"))
                                    {
                                        // GetNums supplies the numbers; the second one is passed
                                        // only when there are exactly two, and the prefix sets the
                                        // previous flag. Item1 of the result becomes the target
                                        // and Item2 the logged key.
                                        var nums = AmanuensisReflinks.GetNums(txt);
                                        Tuple<string, string, string> transformed = AmanuensisReflinks.TransformFromAnotherRefLink(reflink, string.Empty, book[i].Body, nums[0], nums.Length == 2 ? nums[1] : null, txt.StartsWith("previous:"));
                                        txt = transformed.Item1;
                                        key = transformed.Item2;
                                    }
                                }
                            }
                            catch (Exception exc)
                            {
                                logStream.WriteLine("*** ERROR ***" + exc.Message);
                            }
                            // Only a null target counts as unresolved. After an exception in the
                            // try above, txt keeps the value it had when the exception was thrown.
                            if (txt == null)
                            {
                                nout++;
                                {
                                    logStream.WriteLine(" *" + key + " => <null>");
                                }
                            }
                            else
                            {
                                string titleFound = AmanuensisParser.GetNearestTitleInRomtext(txt);
                                logStream.WriteLine($"  {key} => {txt} => {titleFound}");
                                // Forms are listed only when Lines was supplied; titleLine is the
                                // out value passed back from GetForms.
                                if (Lines != null)
                                {
                                    logStream.WriteLine($"     forms: {string.Join(", ", GetFoundForms(Lines, key, txt, lemmaName, out int titleLine))} (line {titleLine})");
                                }
                                nresolved++;
                            }
                        }
                    }
                }
            }

            logStream.WriteLine("");
            logStream.WriteLine("**********************");
            logStream.WriteLine("Total refs count     : " + ntot.ToString());
            logStream.WriteLine("Refs count resolved  : " + nresolved.ToString());
            logStream.WriteLine("Refs count unresolved: " + nout.ToString());
            logStream.WriteLine("**********************");

            logStream.Close();

            System.Diagnostics.Trace.WriteLine("Total HS references count: " + ntot.ToString());
        }

        /// <summary>
        /// Writes the same report without the forms lines.
        /// </summary>
        public static void References(TheProperties theProperties, List<Paragraph> book)
        {
            References(theProperties, book, null);
        }

        /// <summary>
        /// Gathers the trimmed, lower-cased contents of every lemma and sublemma tag across all
        /// lines, then logs each sublemma whose text also appears as a lemma. The lowering makes
        /// the comparison case-insensitive. A sublemma tagged several times is reported once for
        /// each occurrence, and each check scans the whole lemma list. Nothing is done, and no log
        /// is created, unless DumpSublemmas is set.
        /// </summary>
        public static void Sublemmas(TheProperties theProperties, string[] lines)
        {
            if (!theProperties.DumpSublemmas) return;

            string logFile = GetLogFile("Amanuensis_badSublemmas", "log");

            // [^>]+ cannot cross a '>', so content that contains '>' is not matched.
            Regex rLemma = new(@"<lemma>([^>]+)</lemma>");
            Regex rSublemma = new(@"<sublemma>([^>]+)</sublemma>");
            List<string> lemmas = new();
            List<string> sublemmas = new();

            for (int l = 0; l < lines.Length; l++)
            {
                foreach (Match match in rLemma.Matches(lines[l]))
                {
                    lemmas.Add(match.Groups[1].Value.Trim().ToLower());
                }
                foreach (Match match in rSublemma.Matches(lines[l]))
                {
                    sublemmas.Add(match.Groups[1].Value.Trim().ToLower());
                }
            }

            StreamWriter logStream = new(new FileStream(logFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None));
            foreach (string sublemma in sublemmas)
            {
                if (lemmas.Contains(sublemma))
                {
                    logStream.WriteLine($"'{sublemma}' is declared as sublemma though it already exists as lemma (should be forwarder).");
                }
            }
            logStream.Close();
        }

        /// <summary>
        /// Scans the raw lines before parsing and logs, with 1-based line numbers, tag layouts that
        /// look broken, unknown tag names, and lines whose bracket counts do not balance. The
        /// checks are independent, so one line can produce several entries.
        /// </summary>
        public static void PreBadFormatting(string[] lines)
        {
            string logFile = GetLogFile("Amanuensis_badXMLFormatting_precheck", "log");

            int n = 0;
            StreamWriter logStream = new(new FileStream(logFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None));
            for (int l = 0; l < lines.Length; l++)
            {
                // Matches an opening tag followed by a second opening tag with no '<' between
                // them, that is, with no closing tag in between. In '<b>x<i>y' the whole text is
                // reported. The char position given is that of group 1, just after the '<' and the
                // first letter.
                Match m = Regex.Match(lines[l], @"<[a-z]([^<]+)<[a-z]([^<]+)");
                if (m.Success)
                {
                    logStream.WriteLine($"Line {l + 1}, [char {m.Groups[1].Index}]: tagging syntax error on '{m.Groups[0].Value}'");
                    n++;
                }
                // Matches two closing tags with no '<' between them.
                m = Regex.Match(lines[l], @"</([^<]+)</([^<]+)");
                if (m.Success)
                {
                    logStream.WriteLine($"Line {l + 1}, [char {m.Groups[1].Index}]: tagging syntax error on '{m.Groups[0].Value}'");
                    n++;
                }
                // Matches a '<' whose tag is not closed by '>' before the next '<', as in '<b
                // x<i>'.
                m = Regex.Match(lines[l], @"<([^>]+)<");
                if (m.Success)
                {
                    logStream.WriteLine($"Line {l + 1}, [char {m.Groups[1].Index}]: tagging syntax error on '{m.Groups[0].Value}'");
                    n++;
                }

                // Tag names are checked only on lines with more than one tag. The name is the text
                // up to the first space, so 'lemma id=3' is checked as 'lemma'. The optional '/?'
                // keeps a closing tag's '/' out of the name.
                MatchCollection mc = Regex.Matches(lines[l], @"</?([^<]+)>");
                if (mc.Count > 1)
                {
                    foreach (Match item in mc)
                    {
                        string value = item.Groups[1].Value.Contains(' ') ? item.Groups[1].Value.Split(' ')[0] : item.Groups[1].Value;
                        if (!AmanuensisParser.tags.Contains(value))
                        {
                            logStream.WriteLine($"Line {l + 1}, [char {item.Groups[1].Index}]: tag name '{value}' unexpected. Tag context detected: '{item.Groups[0].Value}'");
                            n++;
                        }
                    }
                }

                // For '<b>x</b>' there are 2 '<', 2 '>' and one '</', and 2 / 2 equals 1, so
                // nothing is reported. Because the division is integer, a count of 3 '<' with one
                // '</' also passes the second check.
                var nOpeningTag = lines[l].Count(f => f == '<');
                var nClosingTag = lines[l].Count(f => f == '>');
                var nEndTag = lines[l].Count("</");
                if (nOpeningTag != nClosingTag)
                {
                    logStream.WriteLine($"Line {l + 1}, number of < and > are differents.");
                }
                if (nOpeningTag / 2 != nEndTag)
                {
                    logStream.WriteLine($"Line {l + 1}, number of opening < and closing /> are differents.");
                }
            }
            logStream.Close();
        }

        /// <summary>
        /// Runs on the parsed paragraphs and logs every paragraph that still contains '&lt;' or
        /// '&gt;', with its 1-based number and its whole body.
        /// </summary>
        public static void PostBadFormatting(List<Paragraph> book)
        {
            string logFile = GetLogFile("Amanuensis_badXMLFormatting_postcheck", "log");

            int n = 0;
            StreamWriter logStream = new(new FileStream(logFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None));
            char[] chars = ['<', '>'];
            for (int l = 0; l < book.Count; l++)
            {
                if (book[l].Body.IndexOfAny(chars) != -1)
                {
                    n++;
                    logStream.WriteLine($"Line {l + 1}, tagging syntax error on '{book[l].Body}'");
                }
            }
            logStream.Close();
        }
    }
}
