/*
 * Turns the references found in document lines into pairs of strings: a target link with spaced,
 * comma-separated parts such as "D. 12, 1, 5", and a label link with dotted parts such as
 * "D.12.1.5". References are gathered in one of two ways: from character ranges that
 * AmanuensisParser keeps per line number, or by matching xmlRefRegexp over raw line text. An
 * incomplete reference is resolved by walking to its preceding or following neighbour among the
 * references of the last and current lines, and converting the first neighbour that fits a
 * TransformRefLinkWithLabel pattern, optionally with caller-supplied numbers appended. Those
 * overloads share the substitution tables substArray and substArrayKeys and the marks
 * indicatorPrevious and indicatorForward, which record in the label the direction the reference
 * was taken from. Separate helpers convert numerals, renumber or shorten Nov. Theodos. and Nov.
 * Val. citations, and classify finished labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Schema;

namespace AmanuensisCore
{
    public static partial class AmanuensisReflinks
    {
        /// <summary>
        /// Converts decimal text into numeral text by greedy subtraction over romanToArabicMap, in
        /// the map's enumeration order. Each pair appends its key num / value times and leaves num
        /// % value for the pairs after it. Text that int.TryParse rejects comes back unchanged, and
        /// "0" yields an empty string. For example, with pairs enumerated as 10, 9, 5, 4, 1, the
        /// input "14" appends the 10-key once, leaves 4, then appends the 4-key once.
        /// </summary>
        private static string ParseArabic(char[] arabic)
        {
            string str = new string(arabic);
            int num;
            if (!int.TryParse(str, out num))
            {
                return str;
            }

            string output = String.Empty;
            foreach (var pair in romanToArabicMap)
            {
                output += String.Join(string.Empty,
                    Enumerable.Repeat(pair.Key, num / pair.Value));
                // Keeping only the remainder stops later, smaller pairs from counting the part
                // already written, so the result depends on the map listing larger values first.
                num %= pair.Value;
            }
            return output;
        }

        /// <summary>
        /// Builds the Nov. Theodos. target and label and returns true on every path. For laws 1, 3,
        /// 4, 8, 23, 24 and 25 the format strings skip argument {1}, so the chapter is dropped. Law
        /// 3, chapter 2, paragraph 5 gives "Nov. Theodos. 3, 5" and "Nov.Theodos.3.5", while law 2
        /// with the same numbers gives "Nov. Theodos. 2, 2, 5". The paragraph is printed as given,
        /// including a negative value.
        /// </summary>
        private static bool NovTheodFormat(int law, int chapter, int paragraph, out string targetLink, out string labelLink)
        {
            switch (law)
            {
                case 1:
                case 3:
                case 4:
                case 8:
                case 23:
                case 24:
                case 25:
                    targetLink = string.Format("Nov. Theodos. {0}, {2}", law, chapter, paragraph);
                    labelLink = string.Format("Nov.Theodos.{0}.{2}", law, chapter, paragraph);
                    return true;
                default:
                    targetLink = string.Format("Nov. Theodos. {0}, {1}, {2}", law, chapter, paragraph);
                    labelLink = string.Format("Nov.Theodos.{0}.{1}.{2}", law, chapter, paragraph);
                    return true;
            }
        }

        /// <summary>
        /// Builds the Nov. Val. target and label and returns true on every path. For laws below 5
        /// (zero and negatives included) and for laws 6, 7, 8, 10 and 11, it prints law, chapter
        /// and paragraph. When paragraph is exactly -1 it prints only law and chapter; any other
        /// negative paragraph is printed as it is. From 13 on, a negative paragraph of any value
        /// counts as missing, and the printed law number can differ from the input.
        /// </summary>
        private static bool NovValFormat(int law, int chapter, int paragraph, out string targetLink, out string labelLink)
        {
            // 5, 9, 12
            if(law >= 5)
            {
                if (law < 13)
                {
                    switch (law)
                    {
                        // Laws 5, 9 and 12 print law and paragraph with the chapter dropped, and a
                        // negative paragraph is clamped to 0, so law 9, chapter 4, paragraph -1
                        // gives "Nov. Val. 9, 0".
                        case 5:
                        case 9:
                        case 12:
                            if (paragraph < 0)
                            {
                                paragraph = 0;
                            }
                            targetLink = string.Format("Nov. Val. {0}, {2}", law, chapter, paragraph);
                            labelLink = string.Format("Nov.Val.{0}.{2}", law, chapter, paragraph);
                            return true;
                        default:
                            if (paragraph != -1)
                            {
                                targetLink = string.Format("Nov. Val. {0}, {1}, {2}", law, chapter, paragraph);
                                labelLink = string.Format("Nov.Val.{0}.{1}.{2}", law, chapter, paragraph);
                            }
                            else
                            {
                                targetLink = string.Format("Nov. Val. {0}, {1}", law, chapter);
                                labelLink = string.Format("Nov.Val.{0}.{1}", law, chapter);
                            }
                            return true;
                    }
                }
                else
                {
                    switch (law)
                    {
                        // Laws 13 to 18 are printed under another number, with the chapter dropped
                        // and the paragraph clamped to at least 0. The mapping is 13 to 14, 14 to
                        // 16, 15 to 20, 16 to 17, 17 to 18 and 18 to 13, so law 15, paragraph 2
                        // gives "Nov. Val. 20, 2".
                        case 13:
                            if (paragraph < 0)
                            {
                                paragraph = 0;
                            }
                            targetLink = string.Format("Nov. Val. 14, {2}", law, chapter, paragraph);
                            labelLink = string.Format("Nov.Val.14.{2}", law, chapter, paragraph);
                            return true;
                        case 14:
                            if (paragraph < 0)
                            {
                                paragraph = 0;
                            }
                            targetLink = string.Format("Nov. Val. 16, {2}", law, chapter, paragraph);
                            labelLink = string.Format("Nov.Val.16.{2}", law, chapter, paragraph);
                            return true;
                        case 15:
                            if (paragraph < 0)
                            {
                                paragraph = 0;
                            }
                            targetLink = string.Format("Nov. Val. 20, {2}", law, chapter, paragraph);
                            labelLink = string.Format("Nov.Val.20.{2}", law, chapter, paragraph);
                            return true;
                        case 16:
                            if (paragraph < 0)
                            {
                                paragraph = 0;
                            }
                            targetLink = string.Format("Nov. Val. 17, {2}", law, chapter, paragraph);
                            labelLink = string.Format("Nov.Val.17.{2}", law, chapter, paragraph);
                            return true;
                        case 17:
                            if (paragraph < 0)
                            {
                                paragraph = 0;
                            }
                            targetLink = string.Format("Nov. Val. 18, {2}", law, chapter, paragraph);
                            labelLink = string.Format("Nov.Val.18.{2}", law, chapter, paragraph);
                            return true;
                        case 18:
                            if (paragraph < 0)
                            {
                                paragraph = 0;
                            }
                            targetLink = string.Format("Nov. Val. 13, {2}", law, chapter, paragraph);
                            labelLink = string.Format("Nov.Val.13.{2}", law, chapter, paragraph);
                            return true;
                        // Law 19 keeps its number but, like laws 13 to 18, prints only the law and
                        // the clamped paragraph.
                        case 19:
                            if (paragraph < 0)
                            {
                                paragraph = 0;
                            }
                            targetLink = string.Format("Nov. Val. {0}, {2}", law, chapter, paragraph);
                            labelLink = string.Format("Nov.Val.{0}.{2}", law, chapter, paragraph);
                            return true;
                        // Law 20 is printed as 21 and keeps its chapter. With chapter 2 and
                        // paragraph 3 it gives "Nov. Val. 21, 2, 3"; with a negative paragraph it
                        // gives only "Nov. Val. 21, 2".
                        case 20:
                            if (paragraph < 0)
                            {
                                law += 1;
                                targetLink = string.Format("Nov. Val. {0}, {1}", law, chapter);
                                labelLink = string.Format("Nov.Val.{0}.{1}", law, chapter);
                            }
                            else
                            {
                                law += 1;
                                targetLink = string.Format("Nov. Val. {0}, {1}, {2}", law, chapter, paragraph);
                                labelLink = string.Format("Nov.Val.{0}.{1}.{2}", law, chapter, paragraph);
                            }
                            return true;
                        // Laws above 20 are shifted up by one but never print all three numbers.
                        // Law 22, chapter 3, paragraph 4 gives "Nov. Val. 23, 4", and the same law
                        // with paragraph -1 gives "Nov. Val. 23, 3".
                        default:
                            if (paragraph < 0)
                            {
                                law += 1;
                                targetLink = string.Format("Nov. Val. {0}, {1}", law, chapter);
                                labelLink = string.Format("Nov.Val.{0}.{1}", law, chapter);
                            }
                            else
                            {
                                law += 1;
                                targetLink = string.Format("Nov. Val. {0}, {2}", law, chapter, paragraph);
                                labelLink = string.Format("Nov.Val.{0}.{2}", law, chapter, paragraph);
                            }
                            return true;
                    }
                }
            }
            else
            {
                if (paragraph != -1)
                {
                    targetLink = string.Format("Nov. Val. {0}, {1}, {2}", law, chapter, paragraph);
                    labelLink = string.Format("Nov.Val.{0}.{1}.{2}", law, chapter, paragraph);
                }
                else
                {
                    targetLink = string.Format("Nov. Val. {0}, {1}", law, chapter);
                    labelLink = string.Format("Nov.Val.{0}.{1}", law, chapter);
                }
                return true;
            }
        }

        /// <summary>
        /// Reports whether a dotted label is a C. reference with exactly three numbers or a Coll.
        /// reference with exactly two, matched over the whole string. "C.4.32.1" and "Coll.3.2"
        /// return true. "C.4.32.1.2" and "C. 4, 32, 1" return false, because the anchors demand the
        /// dotted, space-free form and nothing more. A null label makes Regex.Match throw
        /// ArgumentNullException.
        /// </summary>
        public static bool IsUnpreciseReference(string labelLink)
        {
            Match match = Regex.Match(labelLink, @"^C\.[0-9]+\.[0-9]+\.[0-9]+$");

            if (match.Success)
            {
                return true;
            }

            match = Regex.Match(labelLink, @"^Coll\.[0-9]+\.[0-9]+$");

            if (match.Success)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Matches two spaced forms that end in "§" and a number, and returns a fixed Latin title
        /// for each through titlePattern. Any other input sets titlePattern to an empty string and
        /// returns false. "Const. Cordi § 3" returns true with the Cordi title, while "Const. Cordi
        /// §3" fails because the pattern needs a space after §.
        /// </summary>
        public static bool IsInternetReference(string labelLink, out string titlePattern)
        {
            Match match = Regex.Match(labelLink, @"^C\. Summa Reip\. § [0-9]+$");

            if (match.Success)
            {
                titlePattern = "Summa rei publicae tuitio";
                return true;
            }

            match = Regex.Match(labelLink, @"^Const\. Cordi § [0-9]+$");

            if (match.Success)
            {
                titlePattern = "Cordi nobis est, patres conscripti";
                return true;
            }

            titlePattern = string.Empty;
            return false;
        }

        /// <summary>
        /// Reads a numeral into an int, and decimal text is parsed directly. Otherwise each
        /// character is looked up in romanToArabicMap2: it is added when it is the last one or when
        /// the next is not larger, and subtracted when the next maps to a larger value. With X=10,
        /// I=1 and V=5, "XIV" gives +10, then -1 because V is larger, then +5 for the last
        /// character, so 14. Any character missing from the map makes the whole result 0, and an
        /// empty array also gives 0.
        /// </summary>
        private static int ParseRoman(char[] roman)
        {
            string str = new string(roman);
            int num;
            if (int.TryParse(str, out num))
            {
                return num;
            }

            int result = 0;
            for (int i = 0; i < roman.Length; i++)
            {
                if (!romanToArabicMap2.ContainsKey(roman[i]))
                {
                    return 0;
                }
                else
                {
                    if (i == roman.Length - 1)
                    {
                        result += romanToArabicMap2[roman[i]];
                    }
                    else
                    {
                        // The next character is checked for presence before its value is read, so
                        // the lookup cannot throw. If it is absent, the current value is added,
                        // and the next iteration returns 0 for that character anyway.
                        if (romanToArabicMap2.ContainsKey(roman[i + 1]) && romanToArabicMap2[roman[i+1]] > romanToArabicMap2[roman[i]])
                        {
                            result -= romanToArabicMap2[roman[i]];
                        }
                        else
                        {
                            result += romanToArabicMap2[roman[i]];
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Splits a number list written after a colon. Only the text between the first and second
        /// colon is used, trimmed of spaces and split on single spaces. "x: 3 4" gives ["3", "4"],
        /// and a double space yields an empty entry between the numbers. Text without a colon comes
        /// back whole in a one-element array, and a null argument throws.
        /// </summary>
        public static string[] GetNums(string numstring)
        {
            if (numstring.Contains(':'))
            {
                return numstring.Split(':')[1].Trim(' ').Split(' ');
            }
            else
            {
                return new string[] { numstring };
            }
        }

        /// <summary>
        /// Returns the element just before the first occurrence of reflink at index 1 or later,
        /// compared exactly, so reflink must be trimmed like the list entries. An occurrence only
        /// at index 0, or none at all, gives an empty string. If reflink fills both index 0 and
        /// index 1, the result is reflink itself, which the walk in TransformFromAnotherRefLink
        /// then meets as already tried.
        /// </summary>
        private static string GetPreviousRefLink(string reflink, List<string> reflinks)
        {
            for (int i = 1; i < reflinks.Count; i++)
            {
                if (reflinks[i] == reflink)
                {
                    return reflinks[i - 1];
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the element after the first occurrence of reflink whose successor differs from
        /// it, so a run of identical entries is skipped: in [A, A, B] the next of A is B. A reflink
        /// found only as the last element, or not found, gives an empty string.
        /// </summary>
        private static string GetNextRefLink(string reflink, List<string> reflinks)
        {
            for (int i = 0; i < reflinks.Count - 1; i++)
            {
                if (reflinks[i] == reflink && reflinks[i + 1] != reflink)
                {
                    return reflinks[i + 1];
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Cuts the references of one line out of its text, using the (start, end) pairs stored for
        /// linenum in AmanuensisParser.ReferencesRangesList. End is exclusive, since Substring gets
        /// end minus start as the length: the range (4, 15) takes characters 4 to 14 and then trims
        /// them. A line with no entry gives an empty list. Each range must lie within line, or
        /// Substring throws ArgumentOutOfRangeException.
        /// </summary>
        public static List<string> GetReflinksForLine(int linenum, string line)
        {
            var result = new List<string>();
            List<Tuple<int, int>> ReferencesRanges;
            if (AmanuensisParser.ReferencesRangesList.TryGetValue(linenum, out ReferencesRanges))
            {
                if (ReferencesRanges.Count > 0)
                {
                    foreach (Tuple<int, int> ReferencesRange in ReferencesRanges)
                    {
                        result.Add(line.Substring(ReferencesRange.Item1, ReferencesRange.Item2 - ReferencesRange.Item1).Trim());
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Collects group 1 of every xmlRefRegexp match in line, trimmed and in the order the
        /// matches occur. A line with no match gives an empty list.
        /// </summary>
        public static List<string> GetReflinksForLine(string line)
        {
            var result = new List<string>();

            result.AddRange(xmlRefRegexp.Matches(line).Cast<Match>().Select(match => match.Groups[1].Value.Trim()));
            return result;
        }

        /// <summary>
        /// Appends the same matches to an existing list, so calls on successive lines build one
        /// list in reading order.
        /// </summary>
        public static void GetReflinksForLine(ref List<string> reflinks, string line)
        {
            reflinks.AddRange(xmlRefRegexp.Matches(line).Cast<Match>().Select(match => match.Groups[1].Value.Trim()));
        }

        /// <summary>
        /// Works like the line-number overload of GetReflinksForLine but reads
        /// AmanuensisParser.BadReferencesRangesList. It also does not trim the cut text, so spaces
        /// at the edges of a range are kept.
        /// </summary>
        public static List<string> GetBadReflinksForLine(int linenum, string line)
        {
            var result = new List<string>();
            List<Tuple<int, int>> BadReferencesRanges;
            if (AmanuensisParser.BadReferencesRangesList.TryGetValue(linenum, out BadReferencesRanges))
            {
                if (BadReferencesRanges.Count > 0)
                {
                    foreach (Tuple<int, int> BadReferencesRange in BadReferencesRanges)
                    {
                        result.Add(line.Substring(BadReferencesRange.Item1, BadReferencesRange.Item2 - BadReferencesRange.Item1));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Resolves an incomplete reference from a neighbouring reference and returns target link,
        /// label link and the neighbour that produced them. With references ["l. 5 D. 12, 1", R]
        /// and reflink R, a backward walk reaches the first entry and gives "D. 12, 1, 5" with the
        /// label "D.12.1.5" prefixed by indicatorPrevious. If the walk runs and no neighbour
        /// converts, the first two items are null, as TransformRefLinkWithLabel sets them on
        /// failure. If neither line holds a reference, they stay empty and the third item is the
        /// trimmed reflink.
        /// </summary>
        public static Tuple<string, string, string> TransformFromAnotherRefLink(string reflink, string rawFullCurrentLine, string rawFullLastLine, bool previous = true)
        {
            string targetLink = string.Empty;
            string labelLink = string.Empty;
            string anotherReflink = reflink.Trim();
            // The last line's references come first and the current line's are appended, so a
            // backward step from the current line's first reference lands on the last reference of
            // the line above.
            List<string> reflinks = GetReflinksForLine(rawFullLastLine);
            GetReflinksForLine(ref reflinks, rawFullCurrentLine);
            if (reflinks.Count > 0)
            {
                targetLink = string.Empty;
                labelLink = string.Empty;
                // The walk stops when a neighbour converts, the search returns an empty string,
                // for example when reflink is absent from the list, or it comes back to a reference
                // already tried, as repeated references make it do. This guarantees the loop ends.
                HashSet<string> tried = new HashSet<string>();
                while (string.IsNullOrEmpty(targetLink) && !string.IsNullOrEmpty(anotherReflink) && tried.Add(anotherReflink))
                {
                    // Each step starts from the reference just tried, not from the original
                    // reflink, so successive failures move further away from it.
                    anotherReflink = previous ? GetPreviousRefLink(anotherReflink, reflinks) : GetNextRefLink(anotherReflink, reflinks);

                    TransformRefLinkWithLabel(previous, anotherReflink, out targetLink, out labelLink);
                }
            }
            return Tuple.Create(targetLink, labelLink, anotherReflink);
        }

        public static Tuple<string, string, string> TransformFromAnotherRefLink(string reflink, string rawFullCurrentLine, string rawFullLastLine, string num1, string num2, bool previous = true)
        {
            string targetLink = string.Empty;
            string labelLink = string.Empty;
            string anotherReflink = reflink.Trim();
            List<string> reflinks = GetReflinksForLine(rawFullLastLine);
            GetReflinksForLine(ref reflinks, rawFullCurrentLine);
            if (reflinks.Count > 0)
            {
                targetLink = string.Empty;
                labelLink = string.Empty;
                HashSet<string> tried = new HashSet<string>();
                while (string.IsNullOrEmpty(targetLink) && !string.IsNullOrEmpty(anotherReflink) && tried.Add(anotherReflink))
                {
                    anotherReflink = previous ? GetPreviousRefLink(anotherReflink, reflinks) : GetNextRefLink(anotherReflink, reflinks);

                    // An empty num2 means only one number was given, so the single-number overload
                    // is used, which keeps or drops the neighbour's law number depending on its
                    // form.
                    if (!string.IsNullOrEmpty(num2))
                    {
                        TransformRefLinkWithLabel(previous, anotherReflink, num1, num2, out targetLink, out labelLink);
                    }
                    else
                    {
                        TransformRefLinkWithLabel(previous, anotherReflink, num1, out targetLink, out labelLink);
                    }
                }
            }
            return Tuple.Create(targetLink, labelLink, anotherReflink);
        }

        /// <summary>
        /// Converts a neighbour reference using two caller numbers. After trimming, each key from
        /// substArrayKeys that the text contains is replaced by the first item of its substArray
        /// entry, in key order, so an earlier replacement can create or remove text that a later
        /// key looks for. Every pattern keeps only the letter and the numbers after it, then
        /// appends num1 and num2. The pattern tail ".?$" allows one extra character of any kind at
        /// the end, such as a trailing full stop.
        /// </summary>
        private static bool TransformRefLinkWithLabel(bool isPreviousLink, string reflink, string num1, string num2, out string targetLink, out string labelLink)
        {
            reflink = reflink.Trim();
            foreach (var key in substArrayKeys)
            {
                if (reflink.Contains(key, StringComparison.CurrentCulture))
                {
                    reflink = reflink.Replace(key, substArray[key].Item1);
                }
            }
            // Exactly one of the two marks is non-empty: a backward lookup prefixes the label and
            // a forward lookup suffixes it.
            string arrowPrevious = isPreviousLink ? indicatorPrevious : string.Empty;
            string arrowForward = isPreviousLink ? string.Empty : indicatorForward;
            // "l. 5 § 2 D. 12, 1" with num1 "7" and num2 "3" gives "D. 12, 1, 7, 3" and the label
            // "D.12.1.7.3" with its direction mark; the neighbour's 5 and 2 are discarded.
            Match match = Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            if (match.Success)
            {
                targetLink = $"{match.Groups[3].Value}. {match.Groups[4].Value}, {match.Groups[5].Value}, {num1}, {num2}";
                labelLink = $"{arrowPrevious}{match.Groups[3].Value}.{match.Groups[4].Value}.{match.Groups[5].Value}.{num1}.{num2}{arrowForward}";
                return true;
            }
            match = Regex.Match(reflink, @"^l\. ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            if (match.Success)
            {
                targetLink = $"{match.Groups[2].Value}. {match.Groups[3].Value}, {match.Groups[4].Value}, {num1}, {num2}";
                labelLink = $"{arrowPrevious}{match.Groups[2].Value}.{match.Groups[3].Value}.{match.Groups[4].Value}.{num1}.{num2}{arrowForward}";
                return true;
            }
            // C. Th. references are written as CTh. in both outputs. The (C|D|I) patterns above
            // cannot take them because they need digits right after "C. ".
            match = Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+) C\. Th\. ([0-9]+), ([0-9]+).?$");
            if (match.Success)
            {
                targetLink = $"CTh. {match.Groups[3].Value}, {match.Groups[4].Value}, {num1}, {num2}";
                labelLink = $"{arrowPrevious}CTh.{match.Groups[3].Value}.{match.Groups[4].Value}.{num1}.{num2}{arrowForward}";
                return true;
            }
            match = Regex.Match(reflink, @"^l\. ([0-9]+) C\. Th\. ([0-9]+), ([0-9]+).?$");
            if (match.Success)
            {
                targetLink = $"CTh. {match.Groups[2].Value}, {match.Groups[3].Value}, {num1}, {num2}";
                labelLink = $"{arrowPrevious}CTh.{match.Groups[2].Value}.{match.Groups[3].Value}.{num1}.{num2}{arrowForward}";
                return true;
            }
            match = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. ?(C|D|I)\. ([0-9]+), ([0-9]+).?$");
            if (match.Success)
            {
                targetLink = $"{match.Groups[2].Value}. {match.Groups[3].Value}, {match.Groups[4].Value}, {num1}, {num2}";
                labelLink = $"{arrowPrevious}{match.Groups[2].Value}.{match.Groups[3].Value}.{match.Groups[4].Value}.{num1}.{num2}{arrowForward}";
                return true;
            }
            match = Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+)\. ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            if (match.Success)
            {
                targetLink = $"{match.Groups[4].Value}. {match.Groups[5].Value}, {match.Groups[6].Value}, {num1}, {num2}";
                labelLink = $"{arrowPrevious}{match.Groups[4].Value}.{match.Groups[5].Value}.{match.Groups[6].Value}.{num1}.{num2}{arrowForward}";
                return true;
            }
            match = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            if (match.Success)
            {
                targetLink = $"{match.Groups[3].Value}. {match.Groups[4].Value}, {match.Groups[5].Value}, {num1}, {num2}";
                labelLink = $"{arrowPrevious}{match.Groups[3].Value}.{match.Groups[4].Value}.{match.Groups[5].Value}.{num1}.{num2}{arrowForward}";
                return true;
            }
            // Only D. 30, 31 or 32 are accepted here, and one number follows D. in the output: "l.
            // 4 pr. D. 31" with numbers 2 and 6 gives "D. 31, 2, 6".
            match = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. D\. (3[0-2]).?$");
            if (match.Success)
            {
                targetLink = $"D. {match.Groups[2].Value}, {num1}, {num2}";
                labelLink = $"{arrowPrevious}D.{match.Groups[2].Value}.{num1}.{num2}{arrowForward}";
                return true;
            }
            // When no pattern matches, both outputs are null, which the callers' while loop reads
            // as a reason to try the next neighbour.
            targetLink = null;
            labelLink = null;
            return false;
        }

        /// <summary>
        /// Converts a neighbour reference using one caller number, with the same substitutions and
        /// direction marks as the two-number overload. Where the neighbour has a § number, its law
        /// number is kept and num takes the place of the §: "l. 5 § 2 D. 12, 1" with num "3" gives
        /// "D. 12, 1, 5, 3". A neighbour with only a law number, such as "l. 5 D. 12, 1", gives "D.
        /// 12, 1, 3, 0" instead, with the law dropped and 0 added.
        /// </summary>
        private static bool TransformRefLinkWithLabel(bool isPreviousLink,string reflink, string num, out string targetLink, out string labelLink)
        {
            reflink = reflink.Trim();
            foreach (var key in substArrayKeys)
            {
                if (reflink.Contains(key, StringComparison.CurrentCulture))
                {
                    reflink = reflink.Replace(key, substArray[key].Item1);
                }
            }
            string arrowPrevious = isPreviousLink ? indicatorPrevious : string.Empty;
            string arrowForward = isPreviousLink ? string.Empty : indicatorForward;
            Match match = Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            if (match.Success)
            {
                targetLink = $"{match.Groups[3].Value}. {match.Groups[4].Value}, {match.Groups[5].Value}, {match.Groups[1].Value}, {num}";
                labelLink = $"{arrowPrevious}{match.Groups[3].Value}.{match.Groups[4].Value}.{match.Groups[5].Value}.{match.Groups[1].Value}.{num}{arrowForward}";
                return true;
            }
            match = Regex.Match(reflink, @"^l\. ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            if (match.Success)
            {
                targetLink = $"{match.Groups[2].Value}. {match.Groups[3].Value}, {match.Groups[4].Value}, {num}, 0";
                labelLink = $"{arrowPrevious}{match.Groups[2].Value}.{match.Groups[3].Value}.{match.Groups[4].Value}.{num}.0{arrowForward}";
                return true;
            }
            match = Regex.Match(reflink, @"^l\. ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            if (match.Success)
            {
                targetLink = $"{match.Groups[2].Value}. {match.Groups[3].Value}, {match.Groups[4].Value}, {match.Groups[1].Value}, {num}";
                labelLink = $"{arrowPrevious}{match.Groups[2].Value}.{match.Groups[3].Value}.{match.Groups[4].Value}.{match.Groups[1].Value}.{num}{arrowForward}";
                return true;
            }
            match = Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+) C\. Th\. ([0-9]+), ([0-9]+).?$");
            if (match.Success)
            {
                targetLink = $"CTh. {match.Groups[3].Value}, {match.Groups[4].Value}, {match.Groups[1].Value}, {num}";
                labelLink = $"{arrowPrevious}CTh.{match.Groups[3].Value}.{match.Groups[4].Value}.{match.Groups[1].Value}.{num}{arrowForward}";
                return true;
            }
            match = Regex.Match(reflink, @"^l\. ([0-9]+) C\. Th\. ([0-9]+), ([0-9]+).?$");
            if (match.Success)
            {
                targetLink = $"CTh. {match.Groups[2].Value}, {match.Groups[3].Value}, {match.Groups[1].Value}, {num}";
                labelLink = $"{arrowPrevious}CTh.{match.Groups[2].Value}.{match.Groups[3].Value}.{match.Groups[1].Value}.{num}{arrowForward}";
                return true;
            }
            // The space after "pr." is optional, so "l. 4 pr.D. 12, 1" and "l. 4 pr. D. 12, 1"
            // both match, and with num "2" both give "D. 12, 1, 4, 2".
            match = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. ?(C|D|I)\. ([0-9]+), ([0-9]+).?$");
            if (match.Success)
            {
                targetLink = $"{match.Groups[2].Value}. {match.Groups[3].Value}, {match.Groups[4].Value}, {match.Groups[1].Value}, {num}";
                labelLink = $"{arrowPrevious}{match.Groups[2].Value}.{match.Groups[3].Value}.{match.Groups[4].Value}.{match.Groups[1].Value}.{num}{arrowForward}";
                return true;
            }
            // The number after the § period, group 3, is dropped: "l. 5 § 2. 3 D. 12, 1" with num
            // "9" gives "D. 12, 1, 5, 9".
            match = Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+)\. ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            if (match.Success)
            {
                targetLink = $"{match.Groups[4].Value}. {match.Groups[5].Value}, {match.Groups[6].Value}, {match.Groups[1].Value}, {num}";
                labelLink = $"{arrowPrevious}{match.Groups[4].Value}.{match.Groups[5].Value}.{match.Groups[6].Value}.{match.Groups[1].Value}.{num}{arrowForward}";
                return true;
            }
            // A law written with two dotted numbers keeps only the first: "l. 5. 2 D. 12, 1" with
            // num "9" gives "D. 12, 1, 5, 9".
            match = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            if (match.Success)
            {
                targetLink = $"{match.Groups[3].Value}. {match.Groups[4].Value}, {match.Groups[5].Value}, {match.Groups[1].Value}, {num}";
                labelLink = $"{arrowPrevious}{match.Groups[3].Value}.{match.Groups[4].Value}.{match.Groups[5].Value}.{match.Groups[1].Value}.{num}{arrowForward}";
                return true;
            }
            // D. 30 to 32 take no second number after the letter: "l. 4 pr. D. 31" with num "2"
            // gives "D. 31, 4, 2".
            match = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. D\. (3[0-2]).?$");
            if (match.Success)
            {
                targetLink = $"D. {match.Groups[2].Value}, {match.Groups[1].Value}, {num}";
                labelLink = $"{arrowPrevious}D.{match.Groups[2].Value}.{match.Groups[1].Value}.{num}{arrowForward}";
                return true;
            }
            targetLink = null;
            labelLink = null;
            return false;
        }

        /// <summary>
        /// <para>
        /// Функция используется для получения ссылки-цели
        /// и ссылки-метки для ссылки на другой источник, когда
        /// новая ссылка в тексте неполная ("из предыдущей"
        /// или "из следующей" ссылки).
        /// </para>
        /// <para>
        /// <code>TransformRefLinkWithLabel(true, reflink, out string targetLink, out string labelLink)</code>
        /// </para>
        /// </summary>
        private static bool TransformRefLinkWithLabel(bool isPreviousLink, string reflink, out string targetLink, out string labelLink)
        {
            // Trims and substitutes as the numbered overloads do, then builds the result only from
            // numbers found in the neighbour text. With a §, the law and § numbers follow the
            // letter and its two numbers, so "l. 5 § 2 D. 12, 1" gives "D. 12, 1, 5, 2". Forms
            // with a dotted second number after the law or §, or with D. 30 to 32 after pr., match
            // no pattern here and return false.
            reflink = reflink.Trim();
            foreach (var key in substArrayKeys)
            {
                if (reflink.Contains(key, StringComparison.CurrentCulture))
                {
                    reflink = reflink.Replace(key, substArray[key].Item1);
                }
            }
            string arrowPrevious = isPreviousLink ? indicatorPrevious : string.Empty;
            string arrowForward = isPreviousLink ? string.Empty : indicatorForward;
            Match match = Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            if (match.Success)
            {
                targetLink = $"{match.Groups[3].Value}. {match.Groups[4].Value}, {match.Groups[5].Value}, {match.Groups[1].Value}, {match.Groups[2].Value}";
                labelLink = $"{arrowPrevious}{match.Groups[3].Value}.{match.Groups[4].Value}.{match.Groups[5].Value}.{match.Groups[1].Value}.{match.Groups[2].Value}{arrowForward}";
                return true;
            }
            match = Regex.Match(reflink, @"^l\. ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            if (match.Success)
            {
                // A law cited without a paragraph keeps its law number. For example, "l. 5 D. 12,
                // 1" gives "D. 12, 1, 5".
                targetLink = $"{match.Groups[2].Value}. {match.Groups[3].Value}, {match.Groups[4].Value}, {match.Groups[1].Value}";
                labelLink = $"{arrowPrevious}{match.Groups[2].Value}.{match.Groups[3].Value}.{match.Groups[4].Value}.{match.Groups[1].Value}{arrowForward}";
                return true;
            }
            match = Regex.Match(reflink, @"^l\. ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            if (match.Success)
            {
                targetLink = $"{match.Groups[2].Value}. {match.Groups[3].Value}, {match.Groups[4].Value}, {match.Groups[1].Value}";
                labelLink = $"{arrowPrevious}{match.Groups[2].Value}.{match.Groups[3].Value}.{match.Groups[4].Value}.{match.Groups[1].Value}{arrowForward}";
                return true;
            }
            // With a §, the C. Th. form keeps both the law and § numbers: "l. 3 § 1 C. Th. 9, 2"
            // gives "CTh. 9, 2, 3, 1".
            match = Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+) C\. Th\. ([0-9]+), ([0-9]+).?$");
            if (match.Success)
            {
                targetLink = $"CTh. {match.Groups[3].Value}, {match.Groups[4].Value}, {match.Groups[1].Value}, {match.Groups[2].Value}";
                labelLink = $"{arrowPrevious}CTh.{match.Groups[3].Value}.{match.Groups[4].Value}.{match.Groups[1].Value}.{match.Groups[2].Value}{arrowForward}";
                return true;
            }
            match = Regex.Match(reflink, @"^l\. ([0-9]+) C\. Th\. ([0-9]+), ([0-9]+).?$");
            if (match.Success)
            {
                targetLink = $"CTh. {match.Groups[2].Value}, {match.Groups[3].Value}, {match.Groups[1].Value}";
                labelLink = $"{arrowPrevious}CTh.{match.Groups[2].Value}.{match.Groups[3].Value}.{match.Groups[1].Value}{arrowForward}";
                return true;
            }
            // A pr. reference gets 0 as its last number: "l. 4 pr. D. 12, 1" gives "D. 12, 1, 4,
            // 0" and the label "D.12.1.4.0" with its direction mark.
            match = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. ?(C|D|I)\. ([0-9]+), ([0-9]+).?$");
            if (match.Success)
            {
                targetLink = $"{match.Groups[2].Value}. {match.Groups[3].Value}, {match.Groups[4].Value}, {match.Groups[1].Value}, 0";
                labelLink = $"{arrowPrevious}{match.Groups[2].Value}.{match.Groups[3].Value}.{match.Groups[4].Value}.{match.Groups[1].Value}.0{arrowForward}";
                return true;
            }
            // Null outputs on no match let TransformFromAnotherRefLink move on to the next
            // neighbour.
            targetLink = null;
            labelLink = null;
            return false;
        }
    }
}
