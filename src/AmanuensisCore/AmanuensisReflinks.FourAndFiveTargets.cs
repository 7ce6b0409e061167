/*
 * Converts one gothofredian citation string into four or five parallel TEI target strings, each
 * with a matching dotted label, through two overloads of TransformRefLinkWithLabel that differ
 * only in how many out pairs they fill. Each overload trims the input and rewrites every key from
 * substArrayKeys found in it to the uniform form stored as Item1 of substArray. It then tries a
 * fixed sequence of anchored regular expressions, and the first one that matches builds all
 * outputs and returns true. When no pattern matches, every out string is set to null and the
 * result is false.
 */
using System;
using System.Text.RegularExpressions;

namespace AmanuensisCore
{
    /// <summary>
    /// Static class that contains all the functions for transforming reflinks (the references to
    /// the Corpus Juris Civilis) of gotofred Denis into reflinks of TEI format.
    /// </summary>
    public static partial class AmanuensisReflinks
    {
        /// <summary>
        /// Transforms a given reflink from gothofredian notation into TEI format.
        /// Some rare references of the Corpus Juris Civilis can have five references (all possible references at the moment)
        /// </summary>
        /// <param name="reflink">Given reflink in gothofredian notation</param>
        /// <param name="targetLink1">First target reference in TEI format</param>
        /// <param name="labelLink1">First target reference in TEI format as label</param>
        /// <param name="targetLink2">Second target reference in TEI format</param>
        /// <param name="labelLink2">Second reference in TEI format as label</param>
        /// <param name="targetLink3">Third reference in TEI format</param>
        /// <param name="labelLink3">Third reference in TEI format as label</param>
        /// <param name="targetLink4">Fourth reference in TEI format</param>
        /// <param name="labelLink4">Fourth reference in TEI format as label</param>
        /// <param name="targetLink5">Fifth reference in TEI format</param>
        /// <param name="labelLink5">Fifth reference in TEI format as label</param>
        /// <returns>true if operation was successfull, false if operation failed.</returns>
        public static bool TransformRefLinkWithLabel(string reflink, out string targetLink1, out string labelLink1, out string targetLink2, out string labelLink2, out string targetLink3, out string labelLink3, out string targetLink4, out string labelLink4, out string targetLink5, out string labelLink5)
        {
            // Trimming lets the ^ and $ anchors in every pattern below match despite surrounding
            // whitespace; a null reflink throws a NullReferenceException here before any pattern
            // is tried.
            reflink = reflink.Trim();
            // Reused by every pattern attempt below; each Regex.Match call overwrites the previous
            // result.
            Match match;
            // first replace all found keys in the reflink by the uniform key value of the parameter substArray
            foreach (string key in substArrayKeys)
            {
                // Substitution runs before any matching, so the patterns only need to recognise
                // the uniform spelling; keys are applied one after another on the already
                // rewritten string, so a later key can also hit text produced by an earlier
                // replacement.
                if (reflink.Contains(key, StringComparison.CurrentCulture))
                {
                    // Every occurrence of the key is replaced by Item1 of its substArray entry; no
                    // other tuple item is read here.
                    reflink = reflink.Replace(key, substArray[key].Item1);
                }
            }
            // l. 1. 2. 3. 4. 5 C. 1, 2 (very rare citation)
            match = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+)\. ([0-9]+)\. ([0-9]+)\. ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            // Five laws of one title, each without a paragraph, e.g. "l. 1. 2. 3. 4. 5 C. 1, 2"
            // gives groups 1 to 5 = 1..5, group 6 = C, group 7 = 1, group 8 = 2; the trailing .?
            // accepts one optional final character such as a period.
            if (match.Success)
            {
                // Target layout is work, book, title, law, paragraph; with no paragraph given the
                // last part is written as 0, so the example yields "C. 1, 2, 1, 0" and the fifth
                // target "C. 1, 2, 5, 0".
                targetLink1 = $"{match.Groups[6].Value}. {match.Groups[7].Value}, {match.Groups[8].Value}, {match.Groups[1].Value}, 0";
                // The label holds the same parts joined by periods without spaces, "C.1.2.1.0" for
                // the example above.
                labelLink1 = $"{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[8].Value}.{match.Groups[1].Value}.0";
                targetLink2 = $"{match.Groups[6].Value}. {match.Groups[7].Value}, {match.Groups[8].Value}, {match.Groups[2].Value}, 0";
                labelLink2 = $"{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[8].Value}.{match.Groups[2].Value}.0";
                targetLink3 = $"{match.Groups[6].Value}. {match.Groups[7].Value}, {match.Groups[8].Value}, {match.Groups[3].Value}, 0";
                labelLink3 = $"{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[8].Value}.{match.Groups[3].Value}.0";
                targetLink4 = $"{match.Groups[6].Value}. {match.Groups[7].Value}, {match.Groups[8].Value}, {match.Groups[4].Value}, 0";
                labelLink4 = $"{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[8].Value}.{match.Groups[4].Value}.0";
                targetLink5 = $"{match.Groups[6].Value}. {match.Groups[7].Value}, {match.Groups[8].Value}, {match.Groups[5].Value}, 0";
                labelLink5 = $"{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[8].Value}.{match.Groups[5].Value}.0";
                // Returning here means later patterns are never tried for this input, so the order
                // of the checks decides which reading a citation gets.
                return true;
            }
            // l. 1 § 2. 3. 4. 5. 6 C. 1, 2
            match = Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+)\. ([0-9]+)\. ([0-9]+)\. ([0-9]+)\. ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            // One law with five paragraphs, e.g. "l. 1 § 2. 3. 4. 5. 6 C. 1, 2": group 1 is the
            // single law and groups 2 to 6 are its paragraphs; the work letter moves to group 7.
            if (match.Success)
            {
                // All five targets share law group 1 and differ only in the paragraph, giving "C.
                // 1, 2, 1, 2" up to "C. 1, 2, 1, 6".
                targetLink1 = $"{match.Groups[7].Value}. {match.Groups[8].Value}, {match.Groups[9].Value}, {match.Groups[1].Value}, {match.Groups[2].Value}";
                labelLink1 = $"{match.Groups[7].Value}.{match.Groups[8].Value}.{match.Groups[9].Value}.{match.Groups[1].Value}.{match.Groups[2].Value}";
                targetLink2 = $"{match.Groups[7].Value}. {match.Groups[8].Value}, {match.Groups[9].Value}, {match.Groups[1].Value}, {match.Groups[3].Value}";
                labelLink2 = $"{match.Groups[7].Value}.{match.Groups[8].Value}.{match.Groups[9].Value}.{match.Groups[1].Value}.{match.Groups[3].Value}";
                targetLink3 = $"{match.Groups[7].Value}. {match.Groups[8].Value}, {match.Groups[9].Value}, {match.Groups[1].Value}, {match.Groups[4].Value}";
                labelLink3 = $"{match.Groups[7].Value}.{match.Groups[8].Value}.{match.Groups[9].Value}.{match.Groups[1].Value}.{match.Groups[4].Value}";
                targetLink4 = $"{match.Groups[7].Value}. {match.Groups[8].Value}, {match.Groups[9].Value}, {match.Groups[1].Value}, {match.Groups[5].Value}";
                labelLink4 = $"{match.Groups[7].Value}.{match.Groups[8].Value}.{match.Groups[9].Value}.{match.Groups[1].Value}.{match.Groups[5].Value}";
                targetLink5 = $"{match.Groups[7].Value}. {match.Groups[8].Value}, {match.Groups[9].Value}, {match.Groups[1].Value}, {match.Groups[6].Value}";
                labelLink5 = $"{match.Groups[7].Value}.{match.Groups[8].Value}.{match.Groups[9].Value}.{match.Groups[1].Value}.{match.Groups[6].Value}";
                return true;
            }
            // l. 1. 2. 3. 4. 5. C. Th.
            match = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+)\. ([0-9]+)\. ([0-9]+)\. ([0-9]+)\.? C\. Th\. ([0-9]+), ([0-9]+).?$");
            // Five laws of the Theodosian code; the optional period before " C. Th." allows "l. 1.
            // 2. 3. 4. 5. C. Th. 7, 8" as well as the form without that period, and groups 6 and 7
            // are book and title.
            if (match.Success)
            {
                // The work is written as the fixed prefix CTh, so the example gives "CTh. 7, 8, 1,
                // 0" and label "CTh.7.8.1.0".
                targetLink1 = $"CTh. {match.Groups[6].Value}, {match.Groups[7].Value}, {match.Groups[1].Value}, 0";
                labelLink1 = $"CTh.{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[1].Value}.0";
                targetLink2 = $"CTh. {match.Groups[6].Value}, {match.Groups[7].Value}, {match.Groups[2].Value}, 0";
                labelLink2 = $"CTh.{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[2].Value}.0";
                targetLink3 = $"CTh. {match.Groups[6].Value}, {match.Groups[7].Value}, {match.Groups[3].Value}, 0";
                labelLink3 = $"CTh.{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[3].Value}.0";
                targetLink4 = $"CTh. {match.Groups[6].Value}, {match.Groups[7].Value}, {match.Groups[4].Value}, 0";
                labelLink4 = $"CTh.{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[4].Value}.0";
                targetLink5 = $"CTh. {match.Groups[6].Value}, {match.Groups[7].Value}, {match.Groups[5].Value}, 0";
                labelLink5 = $"CTh.{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[5].Value}.0";
                return true;
            }
            // Gai. I, 1. 2. 3. 4. 5.
            match = Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([0-9IVXLCM]+)(,|\.)? ([0-9]+)\. ([0-9]+)\. ([0-9]+)\. ([0-9]+)\. ([0-9]+).?$");
            // Five sections of one book of Gai, Coll or Paul, e.g. "Gai. I, 1. 2. 3. 4. 5."; group
            // 1 is the work without its period, group 3 the optional comma or period after the
            // book, and groups 4 to 8 the sections.
            if (match.Success)
            {
                // The book captured as text is turned into an integer by ParseRoman, and that
                // integer is what appears in every target and label of this branch.
                int book = ParseRoman(match.Groups[2].Value.ToCharArray());
                // These targets have only work, book and section, e.g. "Gai. {book}, 1"; the
                // period after the work is always written back regardless of whether the input had
                // it.
                targetLink1 = $"{match.Groups[1].Value}. {book}, {match.Groups[4].Value}";
                labelLink1 = $"{match.Groups[1].Value}.{book}.{match.Groups[4].Value}";

                targetLink2 = $"{match.Groups[1].Value}. {book}, {match.Groups[5].Value}";
                labelLink2 = $"{match.Groups[1].Value}.{book}.{match.Groups[5].Value}";

                targetLink3 = $"{match.Groups[1].Value}. {book}, {match.Groups[6].Value}";
                labelLink3 = $"{match.Groups[1].Value}.{book}.{match.Groups[6].Value}";
                targetLink4 = $"{match.Groups[1].Value}. {book}, {match.Groups[7].Value}";
                labelLink4 = $"{match.Groups[1].Value}.{book}.{match.Groups[7].Value}";
                targetLink5 = $"{match.Groups[1].Value}. {book}, {match.Groups[8].Value}";
                labelLink5 = $"{match.Groups[1].Value}.{book}.{match.Groups[8].Value}";
                return true;
            }
            // C# requires every out parameter to be assigned on each path, so a failed match still
            // sets all ten to null before returning false.
            targetLink1 = null;
            labelLink1 = null;
            targetLink2 = null;
            labelLink2 = null;
            targetLink3 = null;
            labelLink3 = null;
            targetLink4 = null;
            labelLink4 = null;
            targetLink5 = null;
            labelLink5 = null;
            return false;
        }

        /// <summary>
        /// Transforms a given reflink from gothofredian notation into TEI format.
        /// Some references (like from the Novellae) can have four references
        /// </summary>
        /// <param name="reflink">Given reflink in gothofredian notation</param>
        /// <param name="targetLink1">First target reference in TEI format</param>
        /// <param name="labelLink1">First target reference in TEI format as label</param>
        /// <param name="targetLink2">Second target reference in TEI format</param>
        /// <param name="labelLink2">Second target reference in TEI format as label</param>
        /// <param name="targetLink3">Third target reference in TEI format</param>
        /// <param name="labelLink3">Third target reference in TEI format as label</param>
        /// <param name="targetLink4">Fourth target reference in TEI format</param>
        /// <param name="labelLink4">Fourth target reference in TEI format as label</param>
        /// <returns>true if operation was successfull, false if operation failed.</returns>
        public static bool TransformRefLinkWithLabel(string reflink, out string targetLink1, out string labelLink1, out string targetLink2, out string labelLink2, out string targetLink3, out string labelLink3, out string targetLink4, out string labelLink4)
        {
            // Same preparation as the five-target overload: trimming for the anchors, and a null
            // reflink throws here.
            reflink = reflink.Trim();
            Match match;
            // first replace all found keys in the reflink by the uniform key value of the parameter substArray
            foreach (string key in substArrayKeys)
            {
                // Substitution must precede the pattern checks below, which are written only for
                // the uniform spellings produced here.
                if (reflink.Contains(key, StringComparison.CurrentCulture))
                {
                    reflink = reflink.Replace(key, substArray[key].Item1);
                }
            }
            // l. 5 § 5. 2. 1. 1 C. 1, 20
            match = Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+)\. ([0-9]+)\. ([0-9]+)\. ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            // One law with four paragraphs, e.g. "l. 5 § 5. 2. 1. 1 C. 1, 20": group 1 = 5, groups
            // 2 to 5 = 5, 2, 1, 1, group 6 = C, groups 7 and 8 = 1 and 20.
            if (match.Success)
            {
                // Each target keeps law group 1 and takes the next paragraph, so the example gives
                // "C. 1, 20, 5, 5", then "5, 2", "5, 1" and "5, 1" as the last two parts.
                targetLink1 = $"{match.Groups[6].Value}. {match.Groups[7].Value}, {match.Groups[8].Value}, {match.Groups[1].Value}, {match.Groups[2].Value}";
                labelLink1 = $"{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[8].Value}.{match.Groups[1].Value}.{match.Groups[2].Value}";
                targetLink2 = $"{match.Groups[6].Value}. {match.Groups[7].Value}, {match.Groups[8].Value}, {match.Groups[1].Value}, {match.Groups[3].Value}";
                labelLink2 = $"{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[8].Value}.{match.Groups[1].Value}.{match.Groups[3].Value}";
                targetLink3 = $"{match.Groups[6].Value}. {match.Groups[7].Value}, {match.Groups[8].Value}, {match.Groups[1].Value}, {match.Groups[4].Value}";
                labelLink3 = $"{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[8].Value}.{match.Groups[1].Value}.{match.Groups[4].Value}";
                targetLink4 = $"{match.Groups[6].Value}. {match.Groups[7].Value}, {match.Groups[8].Value}, {match.Groups[1].Value}, {match.Groups[5].Value}";
                labelLink4 = $"{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[8].Value}.{match.Groups[1].Value}.{match.Groups[5].Value}";
                return true;
            }
            // l. 5 pr. 5. 2. 1. C. 1, 20
            match = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. ([0-9]+)\. ([0-9]+)\. ([0-9]+)\. (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            // This pattern requires a period right before " C."; the later pr. pattern without
            // that period covers the other spelling, so the two never match the same string.
            if (match.Success)
            {
                // The principium is written as paragraph 0 in the first target, and groups 2 to 4
                // follow as paragraphs of the same law; "l. 5 pr. 5. 2. 1. C. 1, 20" gives "C. 1,
                // 20, 5, 0", then "5, 5", "5, 2", "5, 1".
                targetLink1 = $"{match.Groups[5].Value}. {match.Groups[6].Value}, {match.Groups[7].Value}, {match.Groups[1].Value}, 0";
                labelLink1 = $"{match.Groups[5].Value}.{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[1].Value}.0";
                targetLink2 = $"{match.Groups[5].Value}. {match.Groups[6].Value}, {match.Groups[7].Value}, {match.Groups[1].Value}, {match.Groups[2].Value}";
                labelLink2 = $"{match.Groups[5].Value}.{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[1].Value}.{match.Groups[2].Value}";
                targetLink3 = $"{match.Groups[5].Value}. {match.Groups[6].Value}, {match.Groups[7].Value}, {match.Groups[1].Value}, {match.Groups[3].Value}";
                labelLink3 = $"{match.Groups[5].Value}.{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[1].Value}.{match.Groups[3].Value}";
                targetLink4 = $"{match.Groups[5].Value}. {match.Groups[6].Value}, {match.Groups[7].Value}, {match.Groups[1].Value}, {match.Groups[4].Value}";
                labelLink4 = $"{match.Groups[5].Value}.{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[1].Value}.{match.Groups[4].Value}";
                return true;
            }
            // l. 1. 2. 3. 4 C. 1, 2
            match = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+)\. ([0-9]+)\. ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            // Four laws of one title with no paragraphs and no period before " C.", e.g. "l. 1. 2.
            // 3. 4 C. 1, 2"; group 5 is the work letter.
            if (match.Success)
            {
                // Each target takes its own law with paragraph 0, so the example gives "C. 1, 2,
                // 1, 0" through "C. 1, 2, 4, 0".
                targetLink1 = $"{match.Groups[5].Value}. {match.Groups[6].Value}, {match.Groups[7].Value}, {match.Groups[1].Value}, 0";
                labelLink1 = $"{match.Groups[5].Value}.{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[1].Value}.0";
                targetLink2 = $"{match.Groups[5].Value}. {match.Groups[6].Value}, {match.Groups[7].Value}, {match.Groups[2].Value}, 0";
                labelLink2 = $"{match.Groups[5].Value}.{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[2].Value}.0";
                targetLink3 = $"{match.Groups[5].Value}. {match.Groups[6].Value}, {match.Groups[7].Value}, {match.Groups[3].Value}, 0";
                labelLink3 = $"{match.Groups[5].Value}.{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[3].Value}.0";
                targetLink4 = $"{match.Groups[5].Value}. {match.Groups[6].Value}, {match.Groups[7].Value}, {match.Groups[4].Value}, 0";
                labelLink4 = $"{match.Groups[5].Value}.{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[4].Value}.0";
                return true;
            }
            // l. 1. 2. 3. 4. C. Th. 1, 2
            match = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+)\. ([0-9]+)\. ([0-9]+)\.? C\. Th\. ([0-9]+), ([0-9]+).?$");
            // Theodosian variant of the four-law form, with an optional period before " C. Th."
            // and book and title in groups 5 and 6.
            if (match.Success)
            {
                // "l. 1. 2. 3. 4. C. Th. 1, 2" gives "CTh. 1, 2, 1, 0" through "CTh. 1, 2, 4, 0".
                targetLink1 = $"CTh. {match.Groups[5].Value}, {match.Groups[6].Value}, {match.Groups[1].Value}, 0";
                labelLink1 = $"CTh.{match.Groups[5].Value}.{match.Groups[6].Value}.{match.Groups[1].Value}.0";
                targetLink2 = $"CTh. {match.Groups[5].Value}, {match.Groups[6].Value}, {match.Groups[2].Value}, 0";
                labelLink2 = $"CTh.{match.Groups[5].Value}.{match.Groups[6].Value}.{match.Groups[2].Value}.0";
                targetLink3 = $"CTh. {match.Groups[5].Value}, {match.Groups[6].Value}, {match.Groups[3].Value}, 0";
                labelLink3 = $"CTh.{match.Groups[5].Value}.{match.Groups[6].Value}.{match.Groups[3].Value}.0";
                targetLink4 = $"CTh. {match.Groups[5].Value}, {match.Groups[6].Value}, {match.Groups[4].Value}, 0";
                labelLink4 = $"CTh.{match.Groups[5].Value}.{match.Groups[6].Value}.{match.Groups[4].Value}.0";
                return true;
            }
            // Gai. I, 1. 2. 3. 4.
            match = Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([IVXLCM]+)(,|\.)? ([0-9]+)\. ([0-9]+)\. ([0-9]+)\. ([0-9]+).?$");
            // Four sections of one book; unlike the five-section form this book group accepts only
            // Roman numeral letters.
            if (match.Success)
            {
                // The single converted book number is shared by all four targets.
                int book = ParseRoman(match.Groups[2].Value.ToCharArray());
                targetLink1 = $"{match.Groups[1].Value}. {book}, {match.Groups[4].Value}";
                labelLink1 = $"{match.Groups[1].Value}.{book}.{match.Groups[4].Value}";
                targetLink2 = $"{match.Groups[1].Value}. {book}, {match.Groups[5].Value}";
                labelLink2 = $"{match.Groups[1].Value}.{book}.{match.Groups[5].Value}";
                targetLink3 = $"{match.Groups[1].Value}. {book}, {match.Groups[6].Value}";
                labelLink3 = $"{match.Groups[1].Value}.{book}.{match.Groups[6].Value}";
                targetLink4 = $"{match.Groups[1].Value}. {book}, {match.Groups[7].Value}";
                labelLink4 = $"{match.Groups[1].Value}.{book}.{match.Groups[7].Value}";
                return true;
            }
            // Gai. I, 1. 2. 3. II, 4.
            match = Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([IVXLCM]+)(,|\.)? ([0-9]+)\. ([0-9]+)\. ([0-9]+)\. ([IVXLCM]+)(,|\.)? ([0-9]+).?$");
            // Three sections of one book followed by one section of a second book, e.g. "Gai. I,
            // 1. 2. 3. II, 4.": group 7 is the second book, group 8 its separator and group 9 its
            // section.
            if (match.Success)
            {
                int book = ParseRoman(match.Groups[2].Value.ToCharArray());
                // The second book is converted separately and used only for the fourth target.
                int secondBook = ParseRoman(match.Groups[7].Value.ToCharArray());
                targetLink1 = $"{match.Groups[1].Value}. {book}, {match.Groups[4].Value}";
                labelLink1 = $"{match.Groups[1].Value}.{book}.{match.Groups[4].Value}";
                targetLink2 = $"{match.Groups[1].Value}. {book}, {match.Groups[5].Value}";
                labelLink2 = $"{match.Groups[1].Value}.{book}.{match.Groups[5].Value}";
                targetLink3 = $"{match.Groups[1].Value}. {book}, {match.Groups[6].Value}";
                labelLink3 = $"{match.Groups[1].Value}.{book}.{match.Groups[6].Value}";
                // Only this target switches books, so the example yields three targets in the
                // first book and the last one with section 4 in the second.
                targetLink4 = $"{match.Groups[1].Value}. {secondBook}, {match.Groups[9].Value}";
                labelLink4 = $"{match.Groups[1].Value}.{secondBook}.{match.Groups[9].Value}";
                return true;
            }
            // Gai. I, 1 – 15. 5. 2.
            match = Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([IVXLCM]+)(,|\.)? ([0-9]+) ?[-|–|—] ?([0-9]+)\. ([0-9]+)\. ([0-9]+).?$");
            // A section range followed by further sections, e.g. "Gai. I, 1 – 15. 5. 2."; the dash
            // may be a hyphen, en dash or em dash with optional spaces around it.
            if (match.Success)
            {
                int book = ParseRoman(match.Groups[2].Value.ToCharArray());
                // Both ends of the range become separate targets, sections 1 and 15 in the
                // example, and the sections between them are not produced; groups 6 and 7 give the
                // third and fourth targets.
                targetLink1 = $"{match.Groups[1].Value}. {book}, {match.Groups[4].Value}";
                labelLink1 = $"{match.Groups[1].Value}.{book}.{match.Groups[4].Value}";

                targetLink2 = $"{match.Groups[1].Value}. {book}, {match.Groups[5].Value}";
                labelLink2 = $"{match.Groups[1].Value}.{book}.{match.Groups[5].Value}";

                targetLink3 = $"{match.Groups[1].Value}. {book}, {match.Groups[6].Value}";
                labelLink3 = $"{match.Groups[1].Value}.{book}.{match.Groups[6].Value}";

                targetLink4 = $"{match.Groups[1].Value}. {book}, {match.Groups[7].Value}";
                labelLink4 = $"{match.Groups[1].Value}.{book}.{match.Groups[7].Value}";
                return true;
            }
            // l. 5 pr. § 5. 2. 1 C. 1, 20
            match = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. § ([0-9]+)\. ([0-9]+)\. ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            // Principium followed by paragraphs with a § sign, e.g. "l. 5 pr. § 5. 2. 1 C. 1, 20";
            // the group numbering and output match the pr. form without §.
            if (match.Success)
            {
                // The example yields "C. 1, 20, 5, 0" for the principium, then paragraphs 5, 2 and
                // 1 of law 5.
                targetLink1 = $"{match.Groups[5].Value}. {match.Groups[6].Value}, {match.Groups[7].Value}, {match.Groups[1].Value}, 0";
                labelLink1 = $"{match.Groups[5].Value}.{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[1].Value}.0";
                targetLink2 = $"{match.Groups[5].Value}. {match.Groups[6].Value}, {match.Groups[7].Value}, {match.Groups[1].Value}, {match.Groups[2].Value}";
                labelLink2 = $"{match.Groups[5].Value}.{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[1].Value}.{match.Groups[2].Value}";
                targetLink3 = $"{match.Groups[5].Value}. {match.Groups[6].Value}, {match.Groups[7].Value}, {match.Groups[1].Value}, {match.Groups[3].Value}";
                labelLink3 = $"{match.Groups[5].Value}.{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[1].Value}.{match.Groups[3].Value}";
                targetLink4 = $"{match.Groups[5].Value}. {match.Groups[6].Value}, {match.Groups[7].Value}, {match.Groups[1].Value}, {match.Groups[4].Value}";
                labelLink4 = $"{match.Groups[5].Value}.{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[1].Value}.{match.Groups[4].Value}";
                return true;
            }
            // l. 1. 2. 3. 4 § 5 C. 1, 2
            match = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+)\. ([0-9]+)\. ([0-9]+) § ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            // Four laws where only the last one has a paragraph, e.g. "l. 1. 2. 3. 4 § 5 C. 1, 2";
            // group 5 is that paragraph and the work letter moves to group 6.
            if (match.Success)
            {
                targetLink1 = $"{match.Groups[6].Value}. {match.Groups[7].Value}, {match.Groups[8].Value}, {match.Groups[1].Value}, 0";
                labelLink1 = $"{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[8].Value}.{match.Groups[1].Value}.0";
                targetLink2 = $"{match.Groups[6].Value}. {match.Groups[7].Value}, {match.Groups[8].Value}, {match.Groups[2].Value}, 0";
                labelLink2 = $"{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[8].Value}.{match.Groups[2].Value}.0";
                targetLink3 = $"{match.Groups[6].Value}. {match.Groups[7].Value}, {match.Groups[8].Value}, {match.Groups[3].Value}, 0";
                labelLink3 = $"{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[8].Value}.{match.Groups[3].Value}.0";
                // Only the fourth target uses the paragraph, giving "C. 1, 2, 4, 5", while the
                // first three end in 0.
                targetLink4 = $"{match.Groups[6].Value}. {match.Groups[7].Value}, {match.Groups[8].Value}, {match.Groups[4].Value}, {match.Groups[5].Value}";
                labelLink4 = $"{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[8].Value}.{match.Groups[4].Value}.{match.Groups[5].Value}";
                return true;
            }
            // l. 5 pr. 5. 2. 1 C. 1, 20
            match = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. ([0-9]+)\. ([0-9]+)\. ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            // Same as the earlier pr. pattern except that no period stands before " C.", so "l. 5
            // pr. 5. 2. 1 C. 1, 20" lands here.
            if (match.Success)
            {
                // The output layout is identical to the earlier pr. branch: paragraph 0 first,
                // then groups 2 to 4.
                targetLink1 = $"{match.Groups[5].Value}. {match.Groups[6].Value}, {match.Groups[7].Value}, {match.Groups[1].Value}, 0";
                labelLink1 = $"{match.Groups[5].Value}.{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[1].Value}.0";
                targetLink2 = $"{match.Groups[5].Value}. {match.Groups[6].Value}, {match.Groups[7].Value}, {match.Groups[1].Value}, {match.Groups[2].Value}";
                labelLink2 = $"{match.Groups[5].Value}.{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[1].Value}.{match.Groups[2].Value}";
                targetLink3 = $"{match.Groups[5].Value}. {match.Groups[6].Value}, {match.Groups[7].Value}, {match.Groups[1].Value}, {match.Groups[3].Value}";
                labelLink3 = $"{match.Groups[5].Value}.{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[1].Value}.{match.Groups[3].Value}";
                targetLink4 = $"{match.Groups[5].Value}. {match.Groups[6].Value}, {match.Groups[7].Value}, {match.Groups[1].Value}, {match.Groups[4].Value}";
                labelLink4 = $"{match.Groups[5].Value}.{match.Groups[6].Value}.{match.Groups[7].Value}.{match.Groups[1].Value}.{match.Groups[4].Value}";
                return true;
            }
            // Vat. fr. 1. 2. 3. 4
            match = Regex.Match(reflink, @"^Vat(,|\.)? fr(,|\.)? ([0-9]+)\. ([0-9]+)\. ([0-9]+)\. ([0-9]+).?$");
            // Four fragment numbers; groups 1 and 2 only capture whether a comma or period follows
            // Vat and fr, so the numbers sit in groups 3 to 6.
            if (match.Success)
            {
                // Whatever separators the input used, the target is always written as "Vat. fr. N"
                // and the label as "Vat.fr.N", e.g. "Vat.fr.3" for a third group of 3.
                targetLink1 = "Vat. fr. " + match.Groups[3].Value;
                labelLink1 = "Vat.fr." + match.Groups[3].Value;
                targetLink2 = "Vat. fr. " + match.Groups[4].Value;
                labelLink2 = "Vat.fr." + match.Groups[4].Value;
                targetLink3 = "Vat. fr. " + match.Groups[5].Value;
                labelLink3 = "Vat.fr." + match.Groups[5].Value;
                targetLink4 = "Vat. fr. " + match.Groups[6].Value;
                labelLink4 = "Vat.fr." + match.Groups[6].Value;
                return true;
            }
            //Default value if there is no pattern fitting
            targetLink1 = null;
            labelLink1 = null;
            targetLink2 = null;
            labelLink2 = null;
            targetLink3 = null;
            labelLink3 = null;
            targetLink4 = null;
            labelLink4 = null;
            return false;
        }
    }
}
