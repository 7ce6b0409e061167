using System;
using System.Text.RegularExpressions;

namespace AmanuensisCore
{
    public static partial class AmanuensisReflinks
    {
        /// <summary>
        /// Turns one citation into three link targets and three matching labels, and returns true
        /// on the first pattern that matches. A target joins its parts with ", " after a leading
        /// "X. " prefix, as in "C. 1, 4, 1, 0". Its label is the same parts joined by "." with no
        /// spaces, as in "C.1.4.1.0". A part the citation does not give is written as "0", so every
        /// legal-collection target keeps the same number of fields. On no match all six outputs are
        /// null and the result is false. Callers must check the return value before using any
        /// output.
        /// </summary>
        public static Boolean TransformRefLinkWithLabel(String reflink,
            out String targetLink1, out String labelLink1,
            out String targetLink2, out String labelLink2,
            out String targetLink3, out String labelLink3)
        {
            Match m;

            //first standardize the notation
            reflink = reflink.Trim();
            // The replacements run in the order of substArrayKeys, and each works on the text left
            // by the ones before it. A key can therefore match text that an earlier replacement
            // produced. Reordering the keys can change the normalised form, and so which pattern
            // below matches.
            foreach (String k in substArrayKeys)
            {
                // Each key is replaced wherever it occurs, not only the first time. The patterns
                // below assume the spacing and abbreviations that this normalisation produces.
                if (reflink.Contains(k, StringComparison.CurrentCulture))
                {
                    reflink = reflink.Replace(k, substArray[k].Item1);
                };
            }

            // parse pattern ENG1: "l. 1. 2. 3 C. 1, 4"
            m = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+)\. ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            // The patterns are tried in a fixed order and the first success returns at once. A new
            // pattern placed above an existing one wins for every input both accept. Every pattern
            // is anchored with ^ and $, and ".?" lets one trailing character of any kind through,
            // usually a closing full stop. ENG1 example: "l. 1. 2. 3 C. 1, 4" gives "C. 1, 4, 1,
            // 0", "C. 1, 4, 2, 0" and "C. 1, 4, 3, 0".
            if (m.Success)
            {
                // Group 4 is the collection letter (C, D or I), and groups 5 and 6 are the two
                // numbers after it. Each of the three leading numbers becomes its own target, with
                // paragraph 0.
                targetLink1 = m.Groups[4].Value + ". " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[1].Value + ", 0";
                labelLink1 = m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[1].Value + ".0";
                targetLink2 = m.Groups[4].Value + ". " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[2].Value + ", 0";
                labelLink2 = m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[2].Value + ".0";
                targetLink3 = m.Groups[4].Value + ". " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[3].Value + ", 0";
                labelLink3 = m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[3].Value + ".0";
                return true;
            }

            // parse pattern ENG2: "l. 1 § 2. 3. 4 C. 1, 4"
            m = Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+)\. ([0-9]+)\. ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            // ENG2: the "§ 2" belongs only to the first number. For "l. 1 § 2. 3. 4 C. 1, 4", the
            // first target is "C. 1, 4, 1, 2", and the others are "C. 1, 4, 3, 0" and "C. 1, 4, 4,
            // 0".
            if (m.Success)
            {
                targetLink1 = m.Groups[5].Value + ". " + m.Groups[6].Value + ", " + m.Groups[7].Value + ", " + m.Groups[1].Value + ", " + m.Groups[2].Value;
                labelLink1 = m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[7].Value + "." + m.Groups[1].Value + "." + m.Groups[2].Value;
                targetLink2 = m.Groups[5].Value + ". " + m.Groups[6].Value + ", " + m.Groups[7].Value + ", " + m.Groups[3].Value + ", 0";
                labelLink2 = m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[7].Value + "." + m.Groups[3].Value + ".0";
                targetLink3 = m.Groups[5].Value + ". " + m.Groups[6].Value + ", " + m.Groups[7].Value + ", " + m.Groups[4].Value + ", 0";
                labelLink3 = m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[7].Value + "." + m.Groups[4].Value + ".0";
                return true;
            }

            // parse pattern ENG3: "l. 1. 2. 3 § 4 C. 1, 4"
            m = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+)\. ([0-9]+) § ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            // ENG3: the "§" belongs to the last number. For "l. 1. 2. 3 § 4 C. 1, 4", the third
            // target is "C. 1, 4, 3, 4", and the first two carry paragraph 0.
            if (m.Success)
            {
                targetLink1 = m.Groups[5].Value + ". " + m.Groups[6].Value + ", " + m.Groups[7].Value + ", " + m.Groups[1].Value + ", 0";
                labelLink1 = m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[7].Value + "." + m.Groups[1].Value + ".0";
                targetLink2 = m.Groups[5].Value + ". " + m.Groups[6].Value + ", " + m.Groups[7].Value + ", " + m.Groups[2].Value + ", 0";
                labelLink2 = m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[7].Value + "." + m.Groups[2].Value + ".0";
                targetLink3 = m.Groups[5].Value + ". " + m.Groups[6].Value + ", " + m.Groups[7].Value + ", " + m.Groups[3].Value + ", " + m.Groups[4].Value;
                labelLink3 = m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[7].Value + "." + m.Groups[3].Value + "." + m.Groups[4].Value;
                return true;
            }

            // parse pattern ENG4: "l. 1. 2. 3 pr. C. 1, 4"
            m = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+)\. ([0-9]+) pr\. (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            // ENG4: a trailing "pr." adds nothing to the output, so the targets are the same as
            // for ENG1 without the "pr.".
            if (m.Success)
            {
                targetLink1 = m.Groups[4].Value + ". " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[1].Value + ", 0";
                labelLink1 = m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[1].Value + ".0";
                targetLink2 = m.Groups[4].Value + ". " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[2].Value + ", 0";
                labelLink2 = m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[2].Value + ".0";
                targetLink3 = m.Groups[4].Value + ". " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[3].Value + ", 0";
                labelLink3 = m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[3].Value + ".0";
                return true;
            }

            // parse pattern ENG5: "tit. C. 1, 2. C. 3, 4. C. 5, 6"
            m = Regex.Match(reflink, @"^tit\. (C|D|I)\. ([0-9]+), ([0-9]+)\. (C|D|I)\. ([0-9]+), ([0-9]+)\. (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            // ENG5: three whole titles, each with its own collection letter. For "tit. C. 1, 2. D.
            // 3, 4. I. 5, 6", the targets are "C. 1, 2, 0, 0", "D. 3, 4, 0, 0" and "I. 5, 6, 0,
            // 0".
            if (m.Success)
            {
                targetLink1 = m.Groups[1].Value + ". " + m.Groups[2].Value + ", " + m.Groups[3].Value + ", 0, 0";
                labelLink1 = m.Groups[1].Value + "." + m.Groups[2].Value + "." + m.Groups[3].Value + ".0.0";
                targetLink2 = m.Groups[4].Value + ". " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", 0, 0";
                labelLink2 = m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[6].Value + ".0.0";
                targetLink3 = m.Groups[7].Value + ". " + m.Groups[8].Value + ", " + m.Groups[9].Value + ", 0, 0";
                labelLink3 = m.Groups[7].Value + "." + m.Groups[8].Value + "." + m.Groups[9].Value + ".0.0";
                return true;
            }

            // parse pattern ENG6: "l. 1 pr. 2 pr. 3 C. 1, 4"
            m = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. ([0-9]+) pr\. ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            // ENG6: the first two numbers get paragraph 0. The third target reuses group 2 as its
            // number, with group 3 as its paragraph. For "l. 1 pr. 2 pr. 3 C. 1, 4", the third
            // target is "C. 1, 4, 2, 3".
            if (m.Success)
            {
                targetLink1 = m.Groups[4].Value + ". " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[1].Value + ", 0";
                labelLink1 = m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[1].Value + ".0";
                targetLink2 = m.Groups[4].Value + ". " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[2].Value + ", 0";
                labelLink2 = m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[2].Value + ".0";
                targetLink3 = m.Groups[4].Value + ". " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[2].Value + ", " + m.Groups[3].Value;
                labelLink3 = m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[2].Value + "." + m.Groups[3].Value;
                return true;
            }

            // parse pattern ENG7: "l. 1 pr. § 2-3 C. 1, 4"
            m = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. § ([0-9]+) ?[-|–|—] ?([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            // ENG7: a range of paragraphs under one number, with a hyphen, en dash or em dash and
            // optional spaces around it. For "l. 1 pr. § 2-3 C. 1, 4", the targets are "C. 1, 4,
            // 1, 0", "C. 1, 4, 1, 2" and "C. 1, 4, 1, 3".
            if (m.Success)
            {
                targetLink1 = m.Groups[4].Value + ". " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[1].Value + ", 0";
                labelLink1 = m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[1].Value + ".0";
                targetLink2 = m.Groups[4].Value + ". " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[1].Value + ", " + m.Groups[2].Value;
                labelLink2 = m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[1].Value + "." + m.Groups[2].Value;
                targetLink3 = m.Groups[4].Value + ". " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[1].Value + ", " + m.Groups[3].Value;
                labelLink3 = m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[1].Value + "." + m.Groups[3].Value;
                return true;
            }

            // parse pattern ENG8: "l. 1 pr. 2 § 3. 4 C. 1, 4"
            m = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. ([0-9]+) § ([0-9]+)\. ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            if (m.Success)
            {
                targetLink1 = m.Groups[5].Value + ". " + m.Groups[6].Value + ", " + m.Groups[7].Value + ", " + m.Groups[1].Value + ", 0";
                labelLink1 = m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[7].Value + "." + m.Groups[1].Value + ".0";
                targetLink2 = m.Groups[5].Value + ". " + m.Groups[6].Value + ", " + m.Groups[7].Value + ", " + m.Groups[2].Value + ", " + m.Groups[3].Value;
                labelLink2 = m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[7].Value + "." + m.Groups[2].Value + "." + m.Groups[3].Value;
                targetLink3 = m.Groups[5].Value + ". " + m.Groups[6].Value + ", " + m.Groups[7].Value + ", " + m.Groups[2].Value + ", " + m.Groups[4].Value;
                labelLink3 = m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[7].Value + "." + m.Groups[2].Value + "." + m.Groups[4].Value;
                return true;
            }

            // parse pattern ENG9: "l. 1 pr. 2 pr. 3 pr. D. 32"
            m = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. ([0-9]+) pr\. ([0-9]+) pr\. D\. (3[0-2]+).?$");
            // ENG9: this pattern only accepts the literal "D." and a number matched by the group
            // shown. Its targets have only two numbers after "D. ", not the four used by the "C.
            // x, y" forms. For "l. 1 pr. 2 pr. 3 pr. D. 32", the targets are "D. 32, 1, 0", "D.
            // 32, 2, 0" and "D. 32, 3, 0".
            if (m.Success)
            {
                targetLink1 = "D. " + m.Groups[4].Value + ", " + m.Groups[1].Value + ", 0";
                labelLink1 = "D." + m.Groups[4].Value + "." + m.Groups[1].Value + ".0";
                targetLink2 = "D. " + m.Groups[4].Value + ", " + m.Groups[2].Value + ", 0";
                labelLink2 = "D." + m.Groups[4].Value + "." + m.Groups[2].Value + ".0";
                targetLink3 = "D. " + m.Groups[4].Value + ", " + m.Groups[3].Value + ", 0";
                labelLink3 = "D." + m.Groups[4].Value + "." + m.Groups[3].Value + ".0";
                return true;
            }

            // parse pattern ENG10: "l. 1 pr. § 2, 3 D. 32"
            m = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. § ([0-9]+), ([0-9]+) D\. (3[0-2]+).?$");
            // ENG10: for "l. 1 pr. § 2, 3 D. 32", the targets are "D. 32, 1, 0", "D. 32, 1, 2" and
            // "D. 32, 1, 3".
            if (m.Success)
            {
                targetLink1 = "D. " + m.Groups[4].Value + ", " + m.Groups[1].Value + ", 0";
                labelLink1 = "D." + m.Groups[4].Value + "." + m.Groups[1].Value + ".0";
                targetLink2 = "D. " + m.Groups[4].Value + ", " + m.Groups[1].Value + ", " + m.Groups[2].Value;
                labelLink2 = "D." + m.Groups[4].Value + "." + m.Groups[1].Value + "." + m.Groups[2].Value;
                targetLink3 = "D. " + m.Groups[4].Value + ", " + m.Groups[1].Value + ", " + m.Groups[3].Value;
                labelLink3 = "D." + m.Groups[4].Value + "." + m.Groups[1].Value + "." + m.Groups[3].Value;
                return true;
            }

            // parse pattern ENG11: "Gai. I, 2. 3. 4"
            m = Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([IVXLCM]+)(,|\.)? ([0-9]+)\. ([0-9]+)\. ([0-9]+).?$");
            // ENG11: for Gai, Coll and Paul, the book is written in capital Roman numerals, and
            // the dot and the comma after it are optional. Group 3 only absorbs that separator and
            // is never used. The collection name is copied as matched, and ". " is added after it
            // in the target.
            if (m.Success)
            {
                // ParseRoman converts the matched numeral, and that number, not the numeral, goes
                // into both the target and the label.
                Int32 n = ParseRoman(m.Groups[2].Value.ToCharArray());
                // The target has two parts only. Nothing is padded with "0" here, unlike the
                // legal-collection forms.
                targetLink1 = m.Groups[1].Value + ". " + n + ", " + m.Groups[4].Value;
                labelLink1 = m.Groups[1].Value + "." + n + "." + m.Groups[4].Value;
                targetLink2 = m.Groups[1].Value + ". " + n + ", " + m.Groups[5].Value;
                labelLink2 = m.Groups[1].Value + "." + n + "." + m.Groups[5].Value;
                targetLink3 = m.Groups[1].Value + ". " + n + ", " + m.Groups[6].Value;
                labelLink3 = m.Groups[1].Value + "." + n + "." + m.Groups[6].Value;
                return true;
            }

            // parse pattern ENG12: "Gai. I, 2 § 3. 4. 5"
            m = Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([IVXLCM]+)(,|\.)? ([0-9]+) § ([0-9]+)\. ([0-9]+)\. ([0-9]+).?$");
            if (m.Success)
            {
                // ENG12: the "§" numbers all hang under group 4. If "I" converts to 1, then "Gai.
                // I, 2 § 3. 4. 5" gives "Gai. 1, 2, 3", "Gai. 1, 2, 4" and "Gai. 1, 2, 5".
                Int32 n = ParseRoman(m.Groups[2].Value.ToCharArray());
                targetLink1 = m.Groups[1].Value + ". " + n + ", " + m.Groups[4].Value + ", " + m.Groups[5].Value;
                labelLink1 = m.Groups[1].Value + "." + n + "." + m.Groups[4].Value + "." + m.Groups[5].Value;
                targetLink2 = m.Groups[1].Value + ". " + n + ", " + m.Groups[4].Value + ", " + m.Groups[6].Value;
                labelLink2 = m.Groups[1].Value + "." + n + "." + m.Groups[4].Value + "." + m.Groups[6].Value;
                targetLink3 = m.Groups[1].Value + ". " + n + ", " + m.Groups[4].Value + ", " + m.Groups[7].Value;
                labelLink3 = m.Groups[1].Value + "." + n + "." + m.Groups[4].Value + "." + m.Groups[7].Value;
                return true;
            }

            // parse pattern ENG13: "Gai. I, 2 a. 3. 4"
            m = Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([IVXLCM]+)(,|\.)? ([0-9]+) ?([a-z])\. ([0-9]+)\. ([0-9]+).?$");
            if (m.Success)
            {
                // ENG13: a single lowercase letter after a number, with or without a space before
                // it.
                Int32 n = ParseRoman(m.Groups[2].Value.ToCharArray());
                // In the target the letter follows the number after a space, as in "Gai. 1, 2 a".
                // In the label it follows directly, as in "Gai.1.2a".
                targetLink1 = m.Groups[1].Value + ". " + n + ", " + m.Groups[4].Value + " " + m.Groups[5].Value;
                labelLink1 = m.Groups[1].Value + "." + n + "." + m.Groups[4].Value + m.Groups[5].Value;
                targetLink2 = m.Groups[1].Value + ". " + n + ", " + m.Groups[6].Value;
                labelLink2 = m.Groups[1].Value + "." + n + "." + m.Groups[6].Value;
                targetLink3 = m.Groups[1].Value + ". " + n + ", " + m.Groups[7].Value;
                labelLink3 = m.Groups[1].Value + "." + n + "." + m.Groups[7].Value;
                return true;
            }

            // parse pattern ENG14: "Gai. I, 2. 3 a. 4"
            m = Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([IVXLCM]+)(,|\.)? ([0-9]+)\. ([0-9]+) ?([a-z])\. ([0-9]+).?$");
            if (m.Success)
            {
                // ENG14: the same letter handling as ENG13, applied to the second number.
                Int32 n = ParseRoman(m.Groups[2].Value.ToCharArray());
                targetLink1 = m.Groups[1].Value + ". " + n + ", " + m.Groups[4].Value;
                labelLink1 = m.Groups[1].Value + "." + n + "." + m.Groups[4].Value;
                targetLink2 = m.Groups[1].Value + ". " + n + ", " + m.Groups[5].Value + " " + m.Groups[6].Value;
                labelLink2 = m.Groups[1].Value + "." + n + "." + m.Groups[5].Value + m.Groups[6].Value;
                targetLink3 = m.Groups[1].Value + ". " + n + ", " + m.Groups[7].Value;
                labelLink3 = m.Groups[1].Value + "." + n + "." + m.Groups[7].Value;
                return true;
            }

            // parse pattern ENG15: "Gai. I, 2. 3. 4 a"
            m = Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([IVXLCM]+)(,|\.)? ([0-9]+)\. ([0-9]+)\. ([0-9]+) ?([a-z]).?$");
            if (m.Success)
            {
                // ENG15: the same letter handling, applied to the third number. The letter's
                // trailing dot is optional here because ".?" absorbs it.
                Int32 n = ParseRoman(m.Groups[2].Value.ToCharArray());
                targetLink1 = m.Groups[1].Value + ". " + n + ", " + m.Groups[4].Value;
                labelLink1 = m.Groups[1].Value + "." + n + "." + m.Groups[4].Value;
                targetLink2 = m.Groups[1].Value + ". " + n + ", " + m.Groups[5].Value;
                labelLink2 = m.Groups[1].Value + "." + n + "." + m.Groups[5].Value;
                targetLink3 = m.Groups[1].Value + ". " + n + ", " + m.Groups[6].Value + " " + m.Groups[7].Value;
                labelLink3 = m.Groups[1].Value + "." + n + "." + m.Groups[6].Value + m.Groups[7].Value;
                return true;
            }

            // parse pattern ENG16: "Iul. ep. nov. c. 1 § 2. 3. 4"
            m = Regex.Match(reflink, @"^(Iul\. ep\. nov)\. c\. ([0-9]+) § ([0-9]+)\. ([0-9]+)\. ([0-9]+).?$");
            if (m.Success)
            {
                // ENG16: the name is rebuilt from fixed text, not copied from the match. The label
                // runs it together as "Iul.ep.nov.". Group 2, the "c." number, is shared by all
                // three targets.
                targetLink1 = "Iul. ep. nov. " + m.Groups[2].Value + ", " + m.Groups[3].Value;
                labelLink1 = "Iul.ep.nov." + m.Groups[2].Value + "." + m.Groups[3].Value;
                targetLink2 = "Iul. ep. nov. " + m.Groups[2].Value + ", " + m.Groups[4].Value;
                labelLink2 = "Iul.ep.nov." + m.Groups[2].Value + "." + m.Groups[4].Value;
                targetLink3 = "Iul. ep. nov. " + m.Groups[2].Value + ", " + m.Groups[5].Value;
                labelLink3 = "Iul.ep.nov." + m.Groups[2].Value + "." + m.Groups[5].Value;
                return true;
            }

            // parse pattern ENG17: "Ulp. I, 2. 3. 4" which means "Epit. Ulp. 1, 2" etc.
            m = Regex.Match(reflink, @"^(Ulp)\.? ([IVXLCM]+)(,|\.)? ([0-9]+)\. ([0-9]+)\. ([0-9]+).?$");
            if (m.Success)
            {
                // ENG17: "Ulp." citations become targets under "Epit. Ulp.". For example, "Ulp. I,
                // 2. 3. 4" gives "Epit. Ulp. 1, 2" and so on, if "I" converts to 1.
                Int32 n = ParseRoman(m.Groups[2].Value.ToCharArray());
                targetLink1 = "Epit. " + m.Groups[1].Value + ". " + n + ", " + m.Groups[4].Value;
                labelLink1 = "Epit." + m.Groups[1].Value + "." + n + "." + m.Groups[4].Value;
                targetLink2 = "Epit. " + m.Groups[1].Value + ". " + n + ", " + m.Groups[5].Value;
                labelLink2 = "Epit." + m.Groups[1].Value + "." + n + "." + m.Groups[5].Value;
                targetLink3 = "Epit. " + m.Groups[1].Value + ". " + n + ", " + m.Groups[6].Value;
                labelLink3 = "Epit." + m.Groups[1].Value + "." + n + "." + m.Groups[6].Value;
                return true;
            }

            // parse pattern ENG18: "Gai. I, 2. IV, 3-4"
            m = Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([IVXLCM]+)(,|\.)? ([0-9]+)\. ([IVXLCM]+)(,|\.)? ([0-9]+) ?[-|–|—] ?([0-9]+).?$");
            if (m.Success)
            {
                // ENG18: two books. The first number belongs to book n1, and both ends of the
                // range belong to book n2. This pattern must stay above ENG19 and ENG20 only where
                // their inputs overlap. As written, a Roman numeral in group 5 cannot match their
                // digit groups.
                Int32 n1 = ParseRoman(m.Groups[2].Value.ToCharArray());
                Int32 n2 = ParseRoman(m.Groups[5].Value.ToCharArray());
                targetLink1 = m.Groups[1].Value + ". " + n1 + ", " + m.Groups[4].Value;
                labelLink1 = m.Groups[1].Value + "." + n1 + "." + m.Groups[4].Value;
                targetLink2 = m.Groups[1].Value + ". " + n2 + ", " + m.Groups[7].Value;
                labelLink2 = m.Groups[1].Value + "." + n2 + "." + m.Groups[7].Value;
                targetLink3 = m.Groups[1].Value + ". " + n2 + ", " + m.Groups[8].Value;
                labelLink3 = m.Groups[1].Value + "." + n2 + "." + m.Groups[8].Value;
                return true;
            }

            // parse pattern ENG19: "Gai. I, 2. 3-4"
            m = Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([IVXLCM]+)(,|\.)? ([0-9]+)\. ([0-9]+) ?[-|–|—] ?([0-9]+).?$");
            if (m.Success)
            {
                // ENG19: one book and a range. The two ends of the range become targets 2 and 3,
                // and the numbers in between are not listed.
                Int32 n = ParseRoman(m.Groups[2].Value.ToCharArray());
                targetLink1 = m.Groups[1].Value + ". " + n + ", " + m.Groups[4].Value;
                labelLink1 = m.Groups[1].Value + "." + n + "." + m.Groups[4].Value;
                targetLink2 = m.Groups[1].Value + ". " + n + ", " + m.Groups[5].Value;
                labelLink2 = m.Groups[1].Value + "." + n + "." + m.Groups[5].Value;
                targetLink3 = m.Groups[1].Value + ". " + n + ", " + m.Groups[6].Value;
                labelLink3 = m.Groups[1].Value + "." + n + "." + m.Groups[6].Value;
                return true;
            }

            // parse pattern ENG20: "Gai. I, 2. 3. IV, 4"
            m = Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([IVXLCM]+)(,|\.)? ([0-9]+)\. ([0-9]+)\. ([IVXLCM]+)(,|\.)? ([0-9]+).?$");
            if (m.Success)
            {
                // ENG20: the third number carries its own book n2, while the first two stay under
                // n1.
                Int32 n1 = ParseRoman(m.Groups[2].Value.ToCharArray());
                Int32 n2 = ParseRoman(m.Groups[6].Value.ToCharArray());
                targetLink1 = m.Groups[1].Value + ". " + n1 + ", " + m.Groups[4].Value;
                labelLink1 = m.Groups[1].Value + "." + n1 + "." + m.Groups[4].Value;
                targetLink2 = m.Groups[1].Value + ". " + n1 + ", " + m.Groups[5].Value;
                labelLink2 = m.Groups[1].Value + "." + n1 + "." + m.Groups[5].Value;
                targetLink3 = m.Groups[1].Value + ". " + n2 + ", " + m.Groups[8].Value;
                labelLink3 = m.Groups[1].Value + "." + n2 + "." + m.Groups[8].Value;
                return true;
            }

            // parse pattern ENG21: "Gai. I, 2-3. 4"
            m = Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([IVXLCM]+)(,|\.)? ([0-9]+) ?[-|–|—] ?([0-9]+)\. ([0-9]+)\.?$");
            if (m.Success)
            {
                // ENG21: a range followed by one more number, all under one book. This pattern
                // ends with an optional literal dot instead of ".?", so any other trailing
                // character makes it fail.
                Int32 n = ParseRoman(m.Groups[2].Value.ToCharArray());
                targetLink1 = m.Groups[1].Value + ". " + n + ", " + m.Groups[4].Value;
                labelLink1 = m.Groups[1].Value + "." + n + "." + m.Groups[4].Value;
                targetLink2 = m.Groups[1].Value + ". " + n + ", " + m.Groups[5].Value;
                labelLink2 = m.Groups[1].Value + "." + n + "." + m.Groups[5].Value;
                targetLink3 = m.Groups[1].Value + ". " + n + ", " + m.Groups[6].Value;
                labelLink3 = m.Groups[1].Value + "." + n + "." + m.Groups[6].Value;
                return true;
            }

            // parse pattern ENG22: "Ulp. I, 2. 3. IV, 4"
            m = Regex.Match(reflink, @"^(Ulp)\.? ([IVXLCM]+)(,|\.)? ([0-9]+)\. ([0-9]+)\. ([IVXLCM]+)(,|\.)? ([0-9]+).?$");
            if (m.Success)
            {
                // ENG22: the same layout as ENG20, with the "Epit. Ulp." prefix that ENG17 uses.
                Int32 n1 = ParseRoman(m.Groups[2].Value.ToCharArray());
                Int32 n2 = ParseRoman(m.Groups[6].Value.ToCharArray());
                targetLink1 = "Epit. " + m.Groups[1].Value + ". " + n1 + ", " + m.Groups[4].Value;
                labelLink1 = "Epit." + m.Groups[1].Value + "." + n1 + "." + m.Groups[4].Value;
                targetLink2 = "Epit. " + m.Groups[1].Value + ". " + n1 + ", " + m.Groups[5].Value;
                labelLink2 = "Epit." + m.Groups[1].Value + "." + n1 + "." + m.Groups[5].Value;
                targetLink3 = "Epit. " + m.Groups[1].Value + ". " + n2 + ", " + m.Groups[8].Value;
                labelLink3 = "Epit." + m.Groups[1].Value + "." + n2 + "." + m.Groups[8].Value;
                return true;
            }

            // parse pattern ENG23: "Gai. I, 2. IV, 3. 4"
            m = Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([IVXLCM]+)(,|\.)? ([0-9]+)\. ([IVXLCM]+)(,|\.)? ([0-9]+)\. ([0-9]+).?$");
            if (m.Success)
            {
                // ENG23: the first number is under book n1, and the next two are under book n2.
                Int32 n1 = ParseRoman(m.Groups[2].Value.ToCharArray());
                Int32 n2 = ParseRoman(m.Groups[5].Value.ToCharArray());
                targetLink1 = m.Groups[1].Value + ". " + n1 + ", " + m.Groups[4].Value;
                labelLink1 = m.Groups[1].Value + "." + n1 + "." + m.Groups[4].Value;
                targetLink2 = m.Groups[1].Value + ". " + n2 + ", " + m.Groups[7].Value;
                labelLink2 = m.Groups[1].Value + "." + n2 + "." + m.Groups[7].Value;
                targetLink3 = m.Groups[1].Value + ". " + n2 + ", " + m.Groups[8].Value;
                labelLink3 = m.Groups[1].Value + "." + n2 + "." + m.Groups[8].Value;
                return true;
            }

            // parse pattern ENG24: "Ulp. I, 2. IV, 3. 4"
            m = Regex.Match(reflink, @"^(Ulp)\.? ([IVXLCM]+)(,|\.)? ([0-9]+)\. ([IVXLCM]+)(,|\.)? ([0-9]+)\. ([0-9]+).?$");
            if (m.Success)
            {
                // ENG24: the same layout as ENG23, with the "Epit. Ulp." prefix.
                Int32 n1 = ParseRoman(m.Groups[2].Value.ToCharArray());
                Int32 n2 = ParseRoman(m.Groups[5].Value.ToCharArray());
                targetLink1 = "Epit. " + m.Groups[1].Value + ". " + n1 + ", " + m.Groups[4].Value;
                labelLink1 = "Epit." + m.Groups[1].Value + "." + n1 + "." + m.Groups[4].Value;
                targetLink2 = "Epit. " + m.Groups[1].Value + ". " + n2 + ", " + m.Groups[7].Value;
                labelLink2 = "Epit." + m.Groups[1].Value + "." + n2 + "." + m.Groups[7].Value;
                targetLink3 = "Epit. " + m.Groups[1].Value + ". " + n2 + ", " + m.Groups[8].Value;
                labelLink3 = "Epit." + m.Groups[1].Value + "." + n2 + "." + m.Groups[8].Value;
                return true;
            }

            // parse pattern ENG25: "Gai. I, 2. IV, 3. XI, 4"
            m = Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([IVXLCM]+)(,|\.)? ([0-9]+)\. ([IVXLCM]+)(,|\.)? ([0-9]+)\. ([IVXLCM]+)(,|\.)? ([0-9]+).?$");
            if (m.Success)
            {
                // ENG25: three books, one number each. Groups 3, 6 and 9 only take up the
                // separators.
                Int32 n1 = ParseRoman(m.Groups[2].Value.ToCharArray());
                Int32 n2 = ParseRoman(m.Groups[5].Value.ToCharArray());
                Int32 n3 = ParseRoman(m.Groups[8].Value.ToCharArray());
                targetLink1 = m.Groups[1].Value + ". " + n1 + ", " + m.Groups[4].Value;
                labelLink1 = m.Groups[1].Value + "." + n1 + "." + m.Groups[4].Value;
                targetLink2 = m.Groups[1].Value + ". " + n2 + ", " + m.Groups[7].Value;
                labelLink2 = m.Groups[1].Value + "." + n2 + "." + m.Groups[7].Value;
                targetLink3 = m.Groups[1].Value + ". " + n3 + ", " + m.Groups[10].Value;
                labelLink3 = m.Groups[1].Value + "." + n3 + "." + m.Groups[10].Value;
                return true;
            }

            // parse pattern ENG26: "Ulp. I, 2. IV, 3. XI, 4"
            m = Regex.Match(reflink, @"^(Ulp)\.? ([IVXLCM]+)(,|\.)? ([0-9]+)\. ([IVXLCM]+)(,|\.)? ([0-9]+)\. ([IVXLCM]+)(,|\.)? ([0-9]+).?$");
            if (m.Success)
            {
                // ENG26: the same layout as ENG25, with the "Epit. Ulp." prefix.
                Int32 n1 = ParseRoman(m.Groups[2].Value.ToCharArray());
                Int32 n2 = ParseRoman(m.Groups[5].Value.ToCharArray());
                Int32 n3 = ParseRoman(m.Groups[8].Value.ToCharArray());
                targetLink1 = "Epit. " + m.Groups[1].Value + ". " + n1 + ", " + m.Groups[4].Value;
                labelLink1 = "Epit." + m.Groups[1].Value + "." + n1 + "." + m.Groups[4].Value;
                targetLink2 = "Epit. " + m.Groups[1].Value + ". " + n2 + ", " + m.Groups[7].Value;
                labelLink2 = "Epit." + m.Groups[1].Value + "." + n2 + "." + m.Groups[7].Value;
                targetLink3 = "Epit. " + m.Groups[1].Value + ". " + n3 + ", " + m.Groups[10].Value;
                labelLink3 = "Epit." + m.Groups[1].Value + "." + n3 + "." + m.Groups[10].Value;
                return true;
            }

            // parse pattern ENG27: "l. 1. 2. 3 C. Th. 1, 4"
            m = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+)\. ([0-9]+) C\. Th\. ([0-9]+), ([0-9]+).?$");
            // ENG27: "C. Th." cannot match the C/D/I patterns above, because they need digits
            // right after "C. ". The target prefix becomes "CTh." with no space inside. For "l. 1.
            // 2. 3 C. Th. 1, 4", the first target is "CTh. 1, 4, 1, 0".
            if (m.Success)
            {
                targetLink1 = "CTh. " + m.Groups[4].Value + ", " + m.Groups[5].Value + ", " + m.Groups[1].Value + ", 0";
                labelLink1 = "CTh." + m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[1].Value + ".0";
                targetLink2 = "CTh. " + m.Groups[4].Value + ", " + m.Groups[5].Value + ", " + m.Groups[2].Value + ", 0";
                labelLink2 = "CTh." + m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[2].Value + ".0";
                targetLink3 = "CTh. " + m.Groups[4].Value + ", " + m.Groups[5].Value + ", " + m.Groups[3].Value + ", 0";
                labelLink3 = "CTh." + m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[3].Value + ".0";
                return true;
            }

            // parse pattern ENG28: "l. 1 pr. 2. 3 C. Th. 1, 4"
            m = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. ([0-9]+)\. ([0-9]+) C\. Th\. ([0-9]+), ([0-9]+).?$");
            // ENG28: the two numbers after "pr." are paragraphs of the first number. For "l. 1 pr.
            // 2. 3 C. Th. 1, 4", the targets are "CTh. 1, 4, 1, 0", "CTh. 1, 4, 1, 2" and "CTh. 1,
            // 4, 1, 3".
            if (m.Success)
            {
                targetLink1 = "CTh. " + m.Groups[4].Value + ", " + m.Groups[5].Value + ", " + m.Groups[1].Value + ", 0";
                labelLink1 = "CTh." + m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[1].Value + ".0";
                targetLink2 = "CTh. " + m.Groups[4].Value + ", " + m.Groups[5].Value + ", " + m.Groups[1].Value + ", " + m.Groups[2].Value;
                labelLink2 = "CTh." + m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[1].Value + "." + m.Groups[2].Value;
                targetLink3 = "CTh. " + m.Groups[4].Value + ", " + m.Groups[5].Value + ", " + m.Groups[1].Value + ", " + m.Groups[3].Value;
                labelLink3 = "CTh." + m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[1].Value + "." + m.Groups[3].Value;
                return true;
            }

            // parse pattern ENG29: "l. 1 pr. § 2. 3 D. 1, 4"
            m = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. § ([0-9]+)\. ([0-9]+) D\. ([0-9]+), ([0-9]+).?$");
            // ENG29: the same layout as ENG28, for "D." with two numbers. For "l. 1 pr. § 2. 3 D.
            // 1, 4", the targets are "D. 1, 4, 1, 0", "D. 1, 4, 1, 2" and "D. 1, 4, 1, 3".
            if (m.Success)
            {
                targetLink1 = "D. " + m.Groups[4].Value + ", " + m.Groups[5].Value + ", " + m.Groups[1].Value + ", 0";
                labelLink1 = "D." + m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[1].Value + ".0";
                targetLink2 = "D. " + m.Groups[4].Value + ", " + m.Groups[5].Value + ", " + m.Groups[1].Value + ", " + m.Groups[2].Value;
                labelLink2 = "D." + m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[1].Value + "." + m.Groups[2].Value;
                targetLink3 = "D. " + m.Groups[4].Value + ", " + m.Groups[5].Value + ", " + m.Groups[1].Value + ", " + m.Groups[3].Value;
                labelLink3 = "D." + m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[1].Value + "." + m.Groups[3].Value;
                return true;
            }

            // parse pattern ENG30: "l. 1 pr. 2 pr. 3 § 4 D. 1, 4"
            m = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. ([0-9]+) pr\. ([0-9]+) § ([0-9]+) D\. ([0-9]+), ([0-9]+).?$");
            // ENG30: four numbers are read, but only three targets exist. The "§" number becomes
            // the paragraph of the third target, as in "D. 1, 4, 3, 4".
            if (m.Success)
            {
                targetLink1 = "D. " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[1].Value + ", 0";
                labelLink1 = "D." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[1].Value + ".0";
                targetLink2 = "D. " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[2].Value + ", 0";
                labelLink2 = "D." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[2].Value + ".0";
                targetLink3 = "D. " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[3].Value + ", " + m.Groups[4].Value;
                labelLink3 = "D." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[3].Value + "." + m.Groups[4].Value;
                return true;
            }

            // parse pattern ENG31: "l. 1. 2 § 3. 4 D. 1, 4"
            m = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+) § ([0-9]+)\. ([0-9]+) D\. ([0-9]+), ([0-9]+).?$");
            // ENG31: the "§" number becomes the paragraph of the second number, as in "D. 1, 4, 2,
            // 3". The fourth number gets paragraph 0.
            if (m.Success)
            {
                targetLink1 = "D. " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[1].Value + ", 0";
                labelLink1 = "D." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[1].Value + ".0";
                targetLink2 = "D. " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[2].Value + ", " + m.Groups[3].Value;
                labelLink2 = "D." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[2].Value + "." + m.Groups[3].Value;
                targetLink3 = "D. " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[4].Value + ", 0";
                labelLink3 = "D." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[4].Value + ".0";
                return true;
            }

            // parse pattern ENG32: "l. 1. 2 pr. 3 C. 1, 4"
            m = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+) pr\. ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            // ENG32: the number after "pr." is a paragraph of the second number. For "l. 1. 2 pr.
            // 3 C. 1, 4", the third target is "C. 1, 4, 2, 3".
            if (m.Success)
            {
                targetLink1 = m.Groups[4].Value + ". " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[1].Value + ", 0";
                labelLink1 = m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[1].Value + ".0";
                targetLink2 = m.Groups[4].Value + ". " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[2].Value + ", 0";
                labelLink2 = m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[2].Value + ".0";
                targetLink3 = m.Groups[4].Value + ". " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[2].Value + ", " + m.Groups[3].Value;
                labelLink3 = m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[2].Value + "." + m.Groups[3].Value;
                return true;
            }

            // parse pattern ENG33: "l. 1. 2 pr. 3 § 4 D. 1, 4"
            m = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+) pr\. ([0-9]+) § ([0-9]+) D\. ([0-9]+), ([0-9]+).?$");
            if (m.Success)
            {
                // ENG33: the first two numbers get paragraph 0, and the third target is number 3
                // with "§" 4, as in "D. 1, 4, 3, 4".
                targetLink1 = "D. " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[1].Value + ", 0";
                labelLink1 = "D." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[1].Value + ".0";
                targetLink2 = "D. " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[2].Value + ", 0";
                labelLink2 = "D." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[2].Value + ".0";
                targetLink3 = "D. " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[3].Value + ", " + m.Groups[4].Value;
                labelLink3 = "D." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[3].Value + "." + m.Groups[4].Value;
                return true;
            }

            // parse pattern ENG34: "l. 1 pr. 2. 3 C. 1, 4"
            m = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. ([0-9]+)\. ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            if (m.Success)
            {
                // ENG34: the same output as ENG28, but with the collection letter taken from the
                // match.
                targetLink1 = m.Groups[4].Value + ". " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[1].Value + ", 0";
                labelLink1 = m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[1].Value + ".0";
                targetLink2 = m.Groups[4].Value + ". " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[1].Value + ", " + m.Groups[2].Value;
                labelLink2 = m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[1].Value + "." + m.Groups[2].Value;
                targetLink3 = m.Groups[4].Value + ". " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[1].Value + ", " + m.Groups[3].Value;
                labelLink3 = m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[1].Value + "." + m.Groups[3].Value;
                return true;
            }

            // parse pattern ENG35: "l. 1 pr. 2. 3 § 4 C. 1, 4"
            m = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. ([0-9]+)\. ([0-9]+) § ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            if (m.Success)
            {
                // ENG35: the second target is a paragraph of the first number, and the third joins
                // number 3 with its "§" 4. This gives "C. 1, 4, 1, 2" and "C. 1, 4, 3, 4".
                targetLink1 = m.Groups[5].Value + ". " + m.Groups[6].Value + ", " + m.Groups[7].Value + ", " + m.Groups[1].Value + ", 0";
                labelLink1 = m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[7].Value + "." + m.Groups[1].Value + ".0";
                targetLink2 = m.Groups[5].Value + ". " + m.Groups[6].Value + ", " + m.Groups[7].Value + ", " + m.Groups[1].Value + ", " + m.Groups[2].Value;
                labelLink2 = m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[7].Value + "." + m.Groups[1].Value + "." + m.Groups[2].Value;
                targetLink3 = m.Groups[5].Value + ". " + m.Groups[6].Value + ", " + m.Groups[7].Value + ", " + m.Groups[3].Value + ", " + m.Groups[4].Value;
                labelLink3 = m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[7].Value + "." + m.Groups[3].Value + "." + m.Groups[4].Value;
                return true;
            }

            // parse pattern ENG36: "l. 1 pr. 2. 3 pr. C. 1, 4"
            m = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. ([0-9]+)\. ([0-9]+) pr\. (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            if (m.Success)
            {
                // ENG36: the trailing "pr." is dropped, and the third number gets paragraph 0.
                targetLink1 = m.Groups[4].Value + ". " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[1].Value + ", 0";
                labelLink1 = m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[1].Value + ".0";
                targetLink2 = m.Groups[4].Value + ". " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[1].Value + ", " + m.Groups[2].Value;
                labelLink2 = m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[1].Value + "." + m.Groups[2].Value;
                targetLink3 = m.Groups[4].Value + ". " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[3].Value + ", 0";
                labelLink3 = m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[3].Value + ".0";
                return true;
            }

            // parse pattern ENG37: "Vat. fr. 1. 2. 3"
            m = Regex.Match(reflink, @"^Vat(,|\.)? fr(,|\.)? ([0-9]+)\. ([0-9]+)\. ([0-9]+).?$");
            // ENG37: "Vat" and "fr" may each be followed by a comma, a dot or nothing. The output
            // always uses "Vat. fr." in the target and "Vat.fr." in the label.
            if (m.Success)
            {
                targetLink1 = "Vat. fr. " + m.Groups[3].Value;
                labelLink1 = "Vat.fr." + m.Groups[3].Value;
                targetLink2 = "Vat. fr. " + m.Groups[4].Value;
                labelLink2 = "Vat.fr." + m.Groups[4].Value;
                targetLink3 = "Vat. fr. " + m.Groups[5].Value;
                labelLink3 = "Vat.fr." + m.Groups[5].Value;
                return true;
            }

            // parse pattern ENG38: "l. 1. 2-3 C. 1, 4"
            m = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+) ?[-|–|—] ?([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            if (m.Success)
            {
                // ENG38: both ends of the range become separate law numbers, each with paragraph
                // 0. For "l. 1. 2-3 C. 1, 4", the targets are "C. 1, 4, 1, 0", "C. 1, 4, 2, 0" and
                // "C. 1, 4, 3, 0".
                targetLink1 = m.Groups[4].Value + ". " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[1].Value + ", 0";
                labelLink1 = m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[1].Value + ".0";
                targetLink2 = m.Groups[4].Value + ". " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[2].Value + ", 0";
                labelLink2 = m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[2].Value + ".0";
                targetLink3 = m.Groups[4].Value + ". " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[3].Value + ", 0";
                labelLink3 = m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[3].Value + ".0";
                return true;
            }

            // parse pattern ENG39: "l. 1. 2 pr. § 3 C. 1, 4"
            m = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+) pr\. § ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
            if (m.Success)
            {
                // ENG39: the "§" after "pr." belongs to the second number, as in "C. 1, 4, 2, 3".
                targetLink1 = m.Groups[4].Value + ". " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[1].Value + ", 0";
                labelLink1 = m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[1].Value + ".0";
                targetLink2 = m.Groups[4].Value + ". " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[2].Value + ", 0";
                labelLink2 = m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[2].Value + ".0";
                targetLink3 = m.Groups[4].Value + ". " + m.Groups[5].Value + ", " + m.Groups[6].Value + ", " + m.Groups[2].Value + ", " + m.Groups[3].Value;
                labelLink3 = m.Groups[4].Value + "." + m.Groups[5].Value + "." + m.Groups[6].Value + "." + m.Groups[2].Value + "." + m.Groups[3].Value;
                return true;
            }

            // no match
            targetLink1 = null;
            // All outputs are set to null together, so a false result never leaves a partly filled
            // set.
            labelLink1 = null;
            targetLink2 = null;
            labelLink2 = null;
            targetLink3 = null;
            labelLink3 = null;
            return false;
        }


    }
}
