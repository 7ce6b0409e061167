/*
 * Turns one Roman-law citation string into a link target and a link label by testing it against a
 * long, ordered series of anchored regular expressions. Before any matching, the trimmed text is
 * rewritten through the shared substitution table (substArrayKeys and substArray), and the
 * non-empty second item of each applied entry is appended to the caller's substList. The first
 * pattern that matches decides the output and no later pattern is tried, so the order of the
 * checks is part of the behaviour. Full references give a spaced target and a dotted label.
 * References that point to earlier or later text give a target with a prefix such as "previous:",
 * "next:" or "doubleprevious:" and an empty label. When nothing matches, both outputs are null and
 * false is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace AmanuensisCore {
    public static partial class AmanuensisReflinks {


        /// <summary>
        /// Returns true when some pattern recognises the citation, and false with both outputs set
        /// to null otherwise. The Theod. and Val. novel branches instead return whatever
        /// NovTheodFormat or NovValFormat returns. substList must be a usable list whenever an
        /// applied substitution carries a second item, because that item is added to it. Since
        /// reflink is passed by value, the trimming and substitutions below never change the
        /// caller's string.
        /// </summary>
        public static bool TransformRefLinkWithLabel(string reflink, out string targetLink, out string labelLink, ref List<string> substList) {
            // Every pattern below is anchored with ^ and $, so surrounding whitespace would make
            // all of them fail; trimming first lets padded input still match.
            reflink = reflink.Trim();

            // Keys are applied in the order substArrayKeys yields them, and each Replace works on
            // the already rewritten text, so a later key sees the output of earlier ones. The list
            // additions happen before any pattern is tried, so they remain even when the method
            // finally returns false.
            foreach (string key in substArrayKeys) {
                // The comparison is ordinal, as Replace is, so a key found is also replaced.
                if (reflink.Contains(key, StringComparison.Ordinal)) {
                    // Item1 of the table entry is the replacement text, and every occurrence of
                    // the key is replaced at once.
                    reflink = reflink.Replace(key, substArray[key].Item1);
                    if (!string.IsNullOrEmpty(substArray[key].Item2)) {
                        // Only non-empty second items are recorded, and one item is added per key
                        // found, not per occurrence.
                        substList.Add(substArray[key].Item2);
                    }
                }
            }

            // l. 11 § 9 C. 1, 11 [11] = C. 1, 11, 11, 9
            if (Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+)\.? (C|D|I)\. ([0-9]+), ([0-9]+).?$").Success) {
                // Group numbers follow the order of the parentheses: 1 is the law, 2 the
                // paragraph, 3 the work letter, 4 and 5 the book and title. The unescaped final .?
                // accepts one optional trailing character of any kind, not only a period.
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+)\.? (C|D|I)\. ([0-9]+), ([0-9]+).?$");
                // The target rearranges the groups as work, book, title, law, paragraph, joined by
                // comma and space.
                targetLink = $"{x.Groups[3].Value}. {x.Groups[4].Value}, {x.Groups[5].Value}, {x.Groups[1].Value}, {x.Groups[2].Value}";
                // The label uses the same order with dots and no spaces, so "l. 11 § 9 C. 1, 11"
                // gives "C.1.11.11.9".
                labelLink = $"{x.Groups[3].Value}.{x.Groups[4].Value}.{x.Groups[5].Value}.{x.Groups[1].Value}.{x.Groups[2].Value}";
                return true;
            }

            // l. 36 C. 3, 1, 15 [36] = C. 3, 1, 15, 36
            if (Regex.Match(reflink, @"^l\. ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$").Success) {
                // With no paragraph, only four numbers are produced: "l. 36 C. 3, 1, 15" gives the
                // label "C.3.1.15.36". A period directly after the law number is not accepted
                // here; that form is handled by a later check.
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
                targetLink = $"{x.Groups[2].Value}. {x.Groups[3].Value}, {x.Groups[4].Value}, {x.Groups[1].Value}";
                labelLink = $"{x.Groups[2].Value}.{x.Groups[3].Value}.{x.Groups[4].Value}.{x.Groups[1].Value}";
                return true;
            }

            // l. 20a C. 1, 9, 11 [20a] = C. 1, 9, 11, 20a
            if (Regex.Match(reflink, @"^l\. ([0-9]+) ?([a-z]) (C|D|I)\. ([0-9]+), ([0-9]+).?$").Success) {
                // The optional space lets "20a" and "20 a" both match, and the letter is joined
                // onto the law number in both outputs, giving the label "C.1.9.11.20a".
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) ?([a-z]) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
                targetLink = $"{x.Groups[3].Value}. {x.Groups[4].Value}, {x.Groups[5].Value}, {x.Groups[1].Value}{x.Groups[2].Value}";
                labelLink = $"{x.Groups[3].Value}.{x.Groups[4].Value}.{x.Groups[5].Value}.{x.Groups[1].Value}{x.Groups[2].Value}";
                return true;
            }

            // l. 39 pr. D. 1, 5, 20 [39] = D. 1, 5, 20, 0
            if (Regex.Match(reflink, @"^l\. ([0-9]+) pr\. ?(C|D|I)\. ([0-9]+), ([0-9]+).?$").Success) {
                // "pr." becomes a paragraph of 0, and the space after "pr." is optional. "l. 39
                // pr. D. 1, 5, 20" gives the label "D.1.5.20.39.0".
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. ?(C|D|I)\. ([0-9]+), ([0-9]+).?$");
                targetLink = $"{x.Groups[2].Value}. {x.Groups[3].Value}, {x.Groups[4].Value}, {x.Groups[1].Value}, 0";
                labelLink = $"{x.Groups[2].Value}.{x.Groups[3].Value}.{x.Groups[4].Value}.{x.Groups[1].Value}.0";
                return true;
            }

            // l. 34 C. Th. 9, 21 [34] = CTh. 9, 21, 34
            if (Regex.Match(reflink, @"^l\. ([0-9]+)\.? C\. Th\. ([0-9]+), ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+)\.? C\. Th\. ([0-9]+), ([0-9]+).?$");
                targetLink = $"CTh. {x.Groups[2].Value}, {x.Groups[3].Value}, {x.Groups[1].Value}";
                labelLink = $"CTh.{x.Groups[2].Value}.{x.Groups[3].Value}.{x.Groups[1].Value}";
                return true;
            }

            // l. 50 § 2 C. Th. 9, 22 [50] = CTh. 9, 22, 50, 2
            if (Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+) C\. Th\. ([0-9]+), ([0-9]+).?$").Success) {
                // Group 2 is the paragraph, so the target ends in law then paragraph, as in "CTh.
                // 9, 22, 50, 2".
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+) C\. Th\. ([0-9]+), ([0-9]+).?$");
                targetLink = $"CTh. {x.Groups[3].Value}, {x.Groups[4].Value}, {x.Groups[1].Value}, {x.Groups[2].Value}";
                labelLink = $"CTh.{x.Groups[3].Value}.{x.Groups[4].Value}.{x.Groups[1].Value}.{x.Groups[2].Value}";
                return true; 
            }

            // l. 49 pr. C. Th. 7, 18 [49] = CTh. 7, 18, 49, 0
            if (Regex.Match(reflink, @"^l\. ([0-9]+) pr\. C\. Th\. ([0-9]+), ([0-9]+).?$").Success) {
                // "pr." is mapped to a trailing 0, as with the other codes, giving "CTh.7.18.49.0"
                // for the example above.
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. C\. Th\. ([0-9]+), ([0-9]+).?$");
                targetLink = $"CTh. {x.Groups[2].Value}, {x.Groups[3].Value}, {x.Groups[1].Value}, 0";
                labelLink = $"CTh.{x.Groups[2].Value}.{x.Groups[3].Value}.{x.Groups[1].Value}.0";
                return true;
            }

            // l. 36 § 1 D. 32 [36] = D. 32, 36, 1
            if (Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+) D\. (3[0-2]).?$").Success) {
                // Only D. 30, 31 and 32 are accepted here, and they carry no title number, so the
                // output has three numbers: "D.32.36.1" for the example above.
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+) D\. (3[0-2]).?$");
                targetLink = $"D. {x.Groups[3].Value}, {x.Groups[1].Value}, {x.Groups[2].Value}";
                labelLink = $"D.{x.Groups[3].Value}.{x.Groups[1].Value}.{x.Groups[2].Value}";
                return true;
            }

            // l. 5 pr. D. 32 [5] = D. 32, 5, 0
            if (Regex.Match(reflink, @"^l\. ([0-9]+) pr\. ?(C|D)\. (3[0-2]+).?$").Success) {
                // The book must be a 3 followed by one or more of the digits 0 to 2. A missing
                // title is again treated as a three-number reference ending in 0, and C. as well
                // as D. is allowed.
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. ?(C|D)\. (3[0-2]+).?$");
                targetLink = $"{x.Groups[2].Value}. {x.Groups[3].Value}, {x.Groups[1].Value}, 0";
                labelLink = $"{x.Groups[2].Value}.{x.Groups[3].Value}.{x.Groups[1].Value}.0";
                return true;
            }

            // l. 34 § 4 eod. = 34, 4 eod.
            if (Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+) (eod|cit)\.$").Success) {
                // Relative references carry no work or title, so the target holds only the numbers
                // after a "previous:" prefix and the label is empty. "eod." and "cit." are handled
                // alike. "l. 34 § 4 eod." gives "previous: 34 4".
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+) (eod|cit)\.$");
                targetLink = "previous: " + x.Groups[1].Value + " " + x.Groups[2].Value;
                labelLink = string.Empty;
                return true;
            }

            // l. 79 eod. = 79 eod.
            if (Regex.Match(reflink, @"^l\. ([0-9]+) (eod|cit)\.$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) (eod|cit)\.$");
                // A law with no paragraph keeps just its number, for example "previous: 79".
                targetLink = "previous: " + x.Groups[1].Value;
                labelLink = string.Empty;
                return true;
            }

            // l. 30 pr. eod. = 30 pr. eod.
            if (Regex.Match(reflink, @"^l\. ([0-9]+) pr\. (eod|cit)\.$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. (eod|cit)\.$");
                // "pr." is written as a trailing 0: "l. 30 pr. eod." gives "previous: 30 0".
                targetLink = "previous: " + x.Groups[1].Value + " 0";
                labelLink = string.Empty;
                return true;
            }

            // § 38 cit.
            if (Regex.Match(reflink, @"^§ ([0-9]+) (eod|cit)\.$").Success) {
                Match x = Regex.Match(reflink, @"^§ ([0-9]+) (eod|cit)\.$");
                // A bare paragraph is emitted the same way as a bare law number: "§ 38 cit." gives
                // "previous: 38".
                targetLink = "previous: " + x.Groups[1].Value;
                labelLink = string.Empty;
                return true;
            }

            // l. 45 pr. D. cit.
            if (Regex.Match(reflink, @"^l\. ([0-9]+) pr\. D\. (eod|cit)\.$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. D\. (eod|cit)\.$");
                // The work letter "D." is dropped, so "l. 45 pr. D. cit." gives "previous: 45 0",
                // the same as without it.
                targetLink = "previous: " + x.Groups[1].Value + " 0";
                labelLink = string.Empty;
                return true;
            }

            // l. 16 D. cit.
            if (Regex.Match(reflink, @"^l\. ([0-9]+) D\. (eod|cit)\.$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) D\. (eod|cit)\.$");
                // "l. 16 D. cit." gives "previous: 16"; the letter D. is matched but not carried
                // into the output.
                targetLink = "previous: " + x.Groups[1].Value;
                labelLink = string.Empty;
                return true;
            }

            // l. 11 § 1 C. cit.
            if (Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+) (C|D|I)\. (eod|cit)\.$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+) (C|D|I)\. (eod|cit)\.$");
                // Any of C., D. or I. is accepted and then discarded: "l. 11 § 1 C. cit." gives
                // "previous: 11 1".
                targetLink = "previous: " + x.Groups[1].Value + " " + x.Groups[2].Value;
                labelLink = string.Empty;
                return true;
            }

            // l. c.
            if (Regex.Match(reflink, @"^l\. c\.$").Success) {
                // "l. c." gives a bare "previous:" prefix with no numbers after it. No groups are
                // read, so no Match object is built.
                targetLink = "previous:";
                labelLink = string.Empty;
                return true;
            }

            // l. 10 § 7. 9 cit. = 10 7 9 0 cit.
            if (Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+)\. ([0-9]+) (eod|cit)\.$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+)\. ([0-9]+) (eod|cit)\.$");
                // Two locations are written as law and paragraph pairs after the prefix
                // "doubleprevious:". The second law gets paragraph 0.
                targetLink = $"doubleprevious: {x.Groups[1].Value} {x.Groups[2].Value} {x.Groups[3].Value} 0";
                labelLink = string.Empty;
                return true;
            }

            // l. 7. 13 § 2 cit. = 7 0 13 2 cit.
            if (Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+) § ([0-9]+) (eod|cit)\.$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+) § ([0-9]+) (eod|cit)\.$");
                // The first law has no paragraph, so a 0 is inserted after it: "doubleprevious: 7
                // 0 13 2".
                targetLink = $"doubleprevious: {x.Groups[1].Value} 0 {x.Groups[2].Value} {x.Groups[3].Value}";
                labelLink = string.Empty;
                return true;
            }

            // l. 25 pr. 23 § 1 cit. = 25 0 23 1 cit.
            if (Regex.Match(reflink, @"^l\. ([0-9]+) pr\. ([0-9]+) § ([0-9]+) (eod|cit)\.?$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. ([0-9]+) § ([0-9]+) (eod|cit)\.?$");
                // Unlike the neighbouring checks, the final period after "eod" or "cit" is
                // optional here.
                targetLink = $"doubleprevious: {x.Groups[1].Value} 0 {x.Groups[2].Value} {x.Groups[3].Value}";
                labelLink = string.Empty;
                return true;
            }

            // l. 71. 13 cit.
            if (Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+) (eod|cit)\.$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+) (eod|cit)\.$");
                // Both laws lack a paragraph, so each is followed by 0: "l. 71. 13 cit." gives
                // "doubleprevious: 71 0 13 0".
                targetLink = $"doubleprevious: {x.Groups[1].Value} 0 {x.Groups[2].Value} 0";
                labelLink = string.Empty;
                return true;
            }

            // l. 15 pr. 14 pr. cit.
            if (Regex.Match(reflink, @"^l\. ([0-9]+) pr\. ([0-9]+) pr\. (eod|cit)\.$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. ([0-9]+) pr\. (eod|cit)\.$");
                // Each "pr." becomes 0: "l. 15 pr. 14 pr. cit." gives "doubleprevious: 15 0 14 0".
                targetLink = $"doubleprevious: {x.Groups[1].Value} 0 {x.Groups[2].Value} 0";
                labelLink = string.Empty;
                return true;
            }

            // l. 9. 3 C. h. t.
            if (Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+) (C|D)\. h\. t\.$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+) (C|D)\. h\. t\.$");
                // "h. t." references with two laws use the same "doubleprevious:" form as "cit."
                // ones: "l. 9. 3 C. h. t." gives "doubleprevious: 9 0 3 0".
                targetLink = $"doubleprevious: {x.Groups[1].Value} 0 {x.Groups[2].Value} 0";
                labelLink = string.Empty;
                return true;
            }

            // l. 9 pr. § 1 C. h. t.
            if (Regex.Match(reflink, @"^l\. ([0-9]+) pr\. § ([0-9]+) (C|D)\. h\. t\.$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. § ([0-9]+) (C|D)\. h\. t\.$");
                // Group 1 is written twice, so the law number appears in both pairs: "l. 9 pr. § 1
                // C. h. t." gives "doubleprevious: 9 0 9 1".
                targetLink = $"doubleprevious: {x.Groups[1].Value} 0 {x.Groups[1].Value} {x.Groups[2].Value}";
                labelLink = string.Empty;
                return true;
            }

            // l. 43 § 9.
            if (Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+)\.?$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+)\.?$");
                // A law and paragraph with nothing after them are emitted with a "next:" prefix
                // rather than "previous:": "l. 43 § 9." gives "next: 43 9". The final period is
                // optional.
                targetLink = "next: " + x.Groups[1].Value + " " + x.Groups[2].Value;
                labelLink = string.Empty;
                return true;
            }

            // l. 9 pr.
            if (Regex.Match(reflink, @"^l\. ([0-9]+) pr\.$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) pr\.$");
                // "l. 9 pr." gives "next: 9 0".
                targetLink = "next: " + x.Groups[1].Value + " 0";
                labelLink = string.Empty;
                return true;
            }

            // l. 29.
            if (Regex.Match(reflink, @"^l\. ([0-9]+)\.?$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+)\.?$");
                // This comes after the § and pr. checks, which it would not match anyway because
                // of the $ anchor. "l. 29." and "l. 29" both give "next: 29".
                targetLink = "next: " + x.Groups[1].Value;
                labelLink = string.Empty;
                return true;
            }

            // l. 10 C. h. t.
            if (Regex.Match(reflink, @"^l\. ([0-9]+) (C|D)\. h\. t\.$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) (C|D)\. h\. t\.$");
                // "h. t." references with a C. or D. letter give a "previous:" target like "cit."
                // ones: "l. 10 C. h. t." gives "previous: 10".
                targetLink = "previous: " + x.Groups[1].Value;
                labelLink = string.Empty;
                return true;
            }

            // l. 51 h. t.
            if (Regex.Match(reflink, @"^l\. ([0-9]+) h\. t\.$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) h\. t\.$");
                // Same output as the check above, without the work letter in the input.
                targetLink = "previous: " + x.Groups[1].Value;
                labelLink = string.Empty;
                return true;
            }

            // l. 1 § 1 D. h. t.
            if (Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+) (C|D)\. h\. t\.$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+) (C|D)\. h\. t\.$");
                // "l. 1 § 1 D. h. t." gives "previous: 1 1".
                targetLink = "previous: " + x.Groups[1].Value + " " + x.Groups[2].Value;
                labelLink = string.Empty;
                return true;
            }

            // l. 1 § 5 h. t.
            if (Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+) h\. t\.$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+) h\. t\.$");
                // "l. 1 § 5 h. t." gives "previous: 1 5".
                targetLink = "previous: " + x.Groups[1].Value + " " + x.Groups[2].Value;
                labelLink = string.Empty;
                return true;
            }

            // l. 34 pr. C. h. t.
            if (Regex.Match(reflink, @"^l\. ([0-9]+) pr\. (C|D)\. h\. t\.$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. (C|D)\. h\. t\.$");
                // "l. 34 pr. C. h. t." gives "previous: 34 0".
                targetLink = "previous: " + x.Groups[1].Value + " 0";
                labelLink = string.Empty;
                return true;
            }

            // l. 16 pr. h. t. = 16 0 h. t.
            if (Regex.Match(reflink, @"^l\. ([0-9]+) pr\. h\. t\.$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. h\. t\.$");
                // Same mapping as above for the form without a work letter.
                targetLink = "previous: " + x.Groups[1].Value + " 0";
                labelLink = string.Empty;
                return true;
            }

            // l. 1 pr. § 1.
            if (Regex.Match(reflink, @"^l\. ([0-9]+) pr\. § ([0-9]+)\.?$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. § ([0-9]+)\.?$");
                // The law number is repeated, so "l. 1 pr. § 1." gives "doublenext: 1 0 1 1",
                // which is the beginning and the first paragraph of one law.
                targetLink = $"doublenext: {x.Groups[1].Value} 0 {x.Groups[1].Value} {x.Groups[2].Value}";
                labelLink = string.Empty;
                return true;
            }

            // l. 45. 1 pr.
            if (Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+) pr\.$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+) pr\.$");
                // "l. 45. 1 pr." gives "doublenext: 45 0 1 0".
                targetLink = $"doublenext: {x.Groups[1].Value} 0 {x.Groups[2].Value} 0";
                labelLink = string.Empty;
                return true;
            }

            // l. 27 pr. 1 § 1.
            if (Regex.Match(reflink, @"^l\. ([0-9]+) pr\. ([0-9]+) § ([0-9]+)\.?$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. ([0-9]+) § ([0-9]+)\.?$");
                // "l. 27 pr. 1 § 1." gives "doublenext: 27 0 1 1".
                targetLink = $"doublenext: {x.Groups[1].Value} 0 {x.Groups[2].Value} {x.Groups[3].Value}";
                labelLink = string.Empty;
                return true;
            }

            // l. 1 § 1. 4.
            if (Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+)\. ([0-9]+)\.?$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+)\. ([0-9]+)\.?$");
                // Two paragraphs of one law become two pairs sharing that law: "l. 1 § 1. 4."
                // gives "doublenext: 1 1 1 4".
                targetLink = $"doublenext: {x.Groups[1].Value} {x.Groups[2].Value} {x.Groups[1].Value} {x.Groups[3].Value}";
                labelLink = string.Empty;
                return true;
            }

            // l. 1 § 1 - 4.
            if (Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+) ?- ?([0-9]+)\.?$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+) ?- ?([0-9]+)\.?$");
                // A range keeps only its two ends, so "l. 1 § 1 - 4." gives the same "doublenext:
                // 1 1 1 4" as the list form above. The spaces around the hyphen are optional.
                targetLink = $"doublenext: {x.Groups[1].Value} {x.Groups[2].Value} {x.Groups[1].Value} {x.Groups[3].Value}";
                labelLink = string.Empty;
                return true;
            }

            // l. 1. 1 § 3.
            if (Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+) § ([0-9]+)\.?$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+) § ([0-9]+)\.?$");
                // "l. 1. 1 § 3." gives "doublenext: 1 0 1 3".
                targetLink = $"doublenext: {x.Groups[1].Value} 0 {x.Groups[2].Value} {x.Groups[3].Value}";
                labelLink = string.Empty;
                return true;
            }

            // Gai. 1, 1 = Gai. 1, 1
            if (Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([0-9IVXLCM]+)(,|\.)? ([0-9]+)[^a-z]?$").Success) {
                // Group 3 holds only the optional comma or period after the book, so the section
                // is group 4. The book may be written in Roman numerals or digits. The final
                // [^a-z]? keeps forms such as "37a" or "37 a" out of this branch, so they reach
                // the letter check further down.
                Match x = Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([0-9IVXLCM]+)(,|\.)? ([0-9]+)[^a-z]?$");
                // ParseRoman receives the book characters and its integer result replaces the book
                // text in both outputs.
                int i = ParseRoman(x.Groups[2].Value.ToCharArray());
                targetLink = $"{x.Groups[1].Value}. {i}, {x.Groups[4].Value}";
                labelLink = $"{x.Groups[1].Value}.{i}.{x.Groups[4].Value}";
                return true;
            }

            // Gai. 2 § 5 = Gai. 2, 5
            if (Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([0-9IVXLCM]+)(,|\.)? § ([0-9]+).?$").Success) {
                // Here the section follows a § sign instead of a comma, and the result has the
                // same shape: "Gai. 2 § 5" gives the label "Gai.2.5".
                Match x = Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([0-9IVXLCM]+)(,|\.)? § ([0-9]+).?$");
                int i = ParseRoman(x.Groups[2].Value.ToCharArray());
                targetLink = $"{x.Groups[1].Value}. {i}, {x.Groups[4].Value}";
                labelLink = $"{x.Groups[1].Value}.{i}.{x.Groups[4].Value}";
                return true;
            }

            // Gai. 2, 224 cit. = Gai. 2, 224
            if (Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([0-9IVXLCM]+)(,|\.)? ([0-9]+) cit\.?$").Success) {
                // "cit." after a full Gaius-style reference is dropped, so the output equals the
                // reference without it: "Gai.2.224".
                Match x = Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([0-9IVXLCM]+)(,|\.)? ([0-9]+) cit\.?$");
                int i = ParseRoman(x.Groups[2].Value.ToCharArray());
                targetLink = $"{x.Groups[1].Value}. {i}, {x.Groups[4].Value}";
                labelLink = $"{x.Groups[1].Value}.{i}.{x.Groups[4].Value}";
                return true;
            }

            // Gai. 1, 37 a = Gai. 1, 37a
            if (Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([0-9IVXLCM]+)(,|\.)? ([0-9]+) ?([a-z]).?$").Success) {
                // The optional space means "37 a" and "37a" both produce a section of "37a" with
                // no space.
                Match x = Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([0-9IVXLCM]+)(,|\.)? ([0-9]+) ?([a-z]).?$");
                int i = ParseRoman(x.Groups[2].Value.ToCharArray());
                targetLink = $"{x.Groups[1].Value}. {i}, {x.Groups[4].Value}{x.Groups[5].Value}";
                labelLink = $"{x.Groups[1].Value}.{i}.{x.Groups[4].Value}{x.Groups[5].Value}";
                return true;
            }

            // Gai. 4, 139, 140 = Gai. 4, 139, 140
            if (Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([0-9IVXLCM]+)(,|\.)? ([0-9]+), ([0-9]+)[^a-z]?$").Success) {
                Match x = Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([0-9IVXLCM]+)(,|\.)? ([0-9]+), ([0-9]+)[^a-z]?$");
                // Two sections separated by a comma are both kept: "Gai. 4, 139, 140" gives the
                // label "Gai.4.139.140".
                int i = ParseRoman(x.Groups[2].Value.ToCharArray());
                targetLink = $"{x.Groups[1].Value}. {i}, {x.Groups[4].Value}, {x.Groups[5].Value}";
                labelLink = $"{x.Groups[1].Value}.{i}.{x.Groups[4].Value}.{x.Groups[5].Value}";
                return true;
            }

            // Gai. 1, 121 a, 125 = Gai. 1, 121a, 125
            if (Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([0-9IVXLCM]+)(,|\.)? ([0-9]+), ([0-9]+) ?([a-z]).?$").Success) {
                Match x = Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([0-9IVXLCM]+)(,|\.)? ([0-9]+), ([0-9]+) ?([a-z]).?$");
                // The letter belongs to the second section: "Gai. 1, 121 a, 125" gives the label
                // "Gai.1.121a.125"? No — group 4 is "121" and groups 5 and 6 are the number and
                // letter that follow the comma, so only the last section takes a letter here.
                int i = ParseRoman(x.Groups[2].Value.ToCharArray());
                targetLink = $"{x.Groups[1].Value}. {i}, {x.Groups[4].Value}, {x.Groups[5].Value}{x.Groups[6].Value}";
                labelLink = $"{x.Groups[1].Value}.{i}.{x.Groups[4].Value}.{x.Groups[5].Value}{x.Groups[6].Value}";
                return true;
            }

            // Gai. 2, 8 § 2 = Gai. 2, 8, 2
            if (Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([0-9IVXLCM]+)(,|\.)? ([0-9]+) § ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([0-9IVXLCM]+)(,|\.)? ([0-9]+) § ([0-9]+).?$");
                // A § after the section becomes a third number: "Gai. 2, 8 § 2" gives the label
                // "Gai.2.8.2".
                int i = ParseRoman(x.Groups[2].Value.ToCharArray());
                targetLink = $"{x.Groups[1].Value}. {i}, {x.Groups[4].Value}, {x.Groups[5].Value}";
                labelLink = $"{x.Groups[1].Value}.{i}.{x.Groups[4].Value}.{x.Groups[5].Value}";
                return true;
            }

            // Paul. 5, 15 a § 3 = Paul. 5, 15a, 3
            if (Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([0-9IVXLCM]+)(,|\.)? ([0-9]+) ?([a-z]) § ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([0-9IVXLCM]+)(,|\.)? ([0-9]+) ?([a-z]) § ([0-9]+).?$");
                // Letter and section are joined before the § number, giving the label
                // "Paul.5.15a.3".
                int i = ParseRoman(x.Groups[2].Value.ToCharArray());
                targetLink = $"{x.Groups[1].Value}. {i}, {x.Groups[4].Value}{x.Groups[5].Value}, {x.Groups[6].Value}";
                labelLink = $"{x.Groups[1].Value}.{i}.{x.Groups[4].Value}{x.Groups[5].Value}.{x.Groups[6].Value}";
                return true;
            }

            // Gai. 2, 214 ff. Gai. 2, 202 sq.
            if (Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([0-9IVXLCM]+)(,|\.)? ([0-9]+).? (sqq|ff|sq)\.$").Success) {
                Match x = Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([0-9IVXLCM]+)(,|\.)? ([0-9]+).? (sqq|ff|sq)\.$");
                // "sq.", "sqq." and "ff." only widen the range, so just the starting section is
                // linked: "Gai. 2, 214 ff." gives "Gai. 2, 214".
                int i = ParseRoman(x.Groups[2].Value.ToCharArray());
                targetLink = $"{x.Groups[1].Value}. {i}, {x.Groups[4].Value}";
                labelLink = $"{x.Groups[1].Value}.{i}.{x.Groups[4].Value}";
                return true;
            }

            // Gai. 1, 123, 2 rubr.
            if (Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([0-9IVXLCM]+)(,|\.)? ([0-9]+), ([0-9]+) rubr\.?$").Success) {
                Match x = Regex.Match(reflink, @"^(Gai|Coll|Paul)\.? ([0-9IVXLCM]+)(,|\.)? ([0-9]+), ([0-9]+) rubr\.?$");
                // The trailing "rubr." is matched and dropped, leaving a two-section reference.
                int i = ParseRoman(x.Groups[2].Value.ToCharArray());
                targetLink = $"{x.Groups[1].Value}. {i}, {x.Groups[4].Value}, {x.Groups[5].Value}";
                labelLink = $"{x.Groups[1].Value}.{i}.{x.Groups[4].Value}.{x.Groups[5].Value}";
                return true;
            }

            // Gai. Aug. 5 = Gai. Aug. 5
            if (Regex.Match(reflink, @"^Gai(,|\.)? Aug(,|\.)? ([0-9]+).?$").Success) {
                // Either a comma or a period may follow "Gai" and "Aug"; both outputs are rebuilt
                // with periods.
                Match x = Regex.Match(reflink, @"^Gai(,|\.)? Aug(,|\.)? ([0-9]+).?$");
                targetLink = "Gai. Aug. " + x.Groups[3].Value;
                labelLink = "Gai.Aug." + x.Groups[3].Value;
                return true;
            }

            // § 18 I. 2, 2 = I. 2, 2, 18
            if (Regex.Match(reflink, @"^§ ([0-9]+) I\. ([0-9]+), ([0-9]+).?$").Success) {
                // Institutes references with a leading paragraph get three numbers, with the
                // paragraph last: "§ 18 I. 2, 2" gives the label "I.2.2.18". A form with a period
                // after the paragraph number falls through to the general § check near the end.
                Match x = Regex.Match(reflink, @"^§ ([0-9]+) I\. ([0-9]+), ([0-9]+).?$");
                targetLink = $"I. {x.Groups[2].Value}, {x.Groups[3].Value}, {x.Groups[1].Value}";
                labelLink = $"I.{x.Groups[2].Value}.{x.Groups[3].Value}.{x.Groups[1].Value}";
                return true;
            }

            // § 16 a D. 2, 13
            if (Regex.Match(reflink, @"^§ ([0-9]+) ?([a-z]) (C|D|I)\. ([0-9]+), ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^§ ([0-9]+) ?([a-z]) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
                // The letter is joined onto the paragraph number: "§ 16 a D. 2, 13" gives a target
                // ending in "16a" and a label ending in "16a".
                targetLink = $"{x.Groups[3].Value}. {x.Groups[4].Value}, {x.Groups[5].Value}, {x.Groups[1].Value}{x.Groups[2].Value}";
                labelLink = $"{x.Groups[3].Value}.{x.Groups[4].Value}.{x.Groups[5].Value}.{x.Groups[1].Value}{x.Groups[2].Value}";
                return true;
            }

            // rubr. D. 24, 1 = D. 24, 1, 0, 0
            if (Regex.Match(reflink, @"^rubr\. (C|D)\. ([0-9]+), ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^rubr\. (C|D)\. ([0-9]+), ([0-9]+).?$");
                // For C. and D. a title heading is padded to four numbers with two zeros, so
                // "rubr. D. 24, 1" gives the label "D.24.1.0.0".
                targetLink = $"{x.Groups[1].Value}. {x.Groups[2].Value}, {x.Groups[3].Value}, 0, 0";
                labelLink = $"{x.Groups[1].Value}.{x.Groups[2].Value}.{x.Groups[3].Value}.0.0";
                return true;
            }

            // rubr. I. 2, 1 = I. 2, 1, 0
            if (Regex.Match(reflink, @"^rubr\. (I)\. ([0-9]+), ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^rubr\. (I)\. ([0-9]+), ([0-9]+).?$");
                // The Institutes get only one zero, making a three-number reference: "I.2.1.0".
                targetLink = $"{x.Groups[1].Value}. {x.Groups[2].Value}, {x.Groups[3].Value}, 0";
                labelLink = $"{x.Groups[1].Value}.{x.Groups[2].Value}.{x.Groups[3].Value}.0";
                return true;
            }

            // D. 24, 1 = D. 24, 1, 0, 0
            if (Regex.Match(reflink, @"^(C|D)\. ([0-9]+), ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^(C|D)\. ([0-9]+), ([0-9]+).?$");
                // A bare C. or D. title is padded like a rubric: two zeros after book and title.
                targetLink = $"{x.Groups[1].Value}. {x.Groups[2].Value}, {x.Groups[3].Value}, 0, 0";
                labelLink = $"{x.Groups[1].Value}.{x.Groups[2].Value}.{x.Groups[3].Value}.0.0";
                return true;
            }

            // I. 2, 2 = I. 2, 2, 0
            if (Regex.Match(reflink, @"^(I)\. ([0-9]+), ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^(I)\. ([0-9]+), ([0-9]+).?$");
                // A bare Institutes title gets a single zero, matching the three-number form used
                // for I.
                targetLink = $"{x.Groups[1].Value}. {x.Groups[2].Value}, {x.Groups[3].Value}, 0";
                labelLink = $"{x.Groups[1].Value}.{x.Groups[2].Value}.{x.Groups[3].Value}.0";
                return true;
            }

            // C. Th. 4, 5 = CTh. 4, 5, 0, 0
            if (Regex.Match(reflink, @"^C\. Th\. ([0-9]+), ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^C\. Th\. ([0-9]+), ([0-9]+).?$");
                // A bare Theodosian title gets two zeros; the label here begins with "Cth.".
                targetLink = $"CTh. {x.Groups[1].Value}, {x.Groups[2].Value}, 0, 0";
                labelLink = $"Cth.{x.Groups[1].Value}.{x.Groups[2].Value}.0.0";
                return true;
            }

            // rubr. C. Th. 9, 34
            if (Regex.Match(reflink, @"^rubr\. C\. Th\. ([0-9]+), ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^rubr\. C\. Th\. ([0-9]+), ([0-9]+).?$");
                // The rubric form gives the same target and label as the bare title above.
                targetLink = $"CTh. {x.Groups[1].Value}, {x.Groups[2].Value}, 0, 0";
                labelLink = $"Cth.{x.Groups[1].Value}.{x.Groups[2].Value}.0.0";
                return true;
            }

            // tit. D. 3, 1
            if (Regex.Match(reflink, @"^tit\. (C|D)\. ([0-9]+), ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^tit\. (C|D)\. ([0-9]+), ([0-9]+).?$");
                // "tit." is treated exactly like "rubr.": two zeros for C. and D.
                targetLink = $"{x.Groups[1].Value}. {x.Groups[2].Value}, {x.Groups[3].Value}, 0, 0";
                labelLink = $"{x.Groups[1].Value}.{x.Groups[2].Value}.{x.Groups[3].Value}.0.0";
                return true;
            }

            // tit. I. 3, 1
            if (Regex.Match(reflink, @"^tit\. (I)\. ([0-9]+), ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^tit\. (I)\. ([0-9]+), ([0-9]+).?$");
                // "tit." for the Institutes gives one zero.
                targetLink = $"{x.Groups[1].Value}. {x.Groups[2].Value}, {x.Groups[3].Value}, 0";
                labelLink = $"{x.Groups[1].Value}.{x.Groups[2].Value}.{x.Groups[3].Value}.0";
                return true;
            }

            // tit. C. Th. 6, 4
            if (Regex.Match(reflink, @"^tit\. C\. Th\. ([0-9]+), ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^tit\. C\. Th\. ([0-9]+), ([0-9]+).?$");
                // "tit." for the Theodosian Code gives the same output as the bare title form.
                targetLink = $"CTh. {x.Groups[1].Value}, {x.Groups[2].Value}, 0, 0";
                labelLink = $"Cth.{x.Groups[1].Value}.{x.Groups[2].Value}.0.0";
                return true;
            }

            // pr. I. 1, 17
            if (Regex.Match(reflink, @"^pr\. I\. ([0-9]+), ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^pr\. I\. ([0-9]+), ([0-9]+).?$");
                // "pr." before an Institutes title becomes a section of 0: "pr. I. 1, 17" gives
                // "I. 1, 17, 0".
                targetLink = $"I. {x.Groups[1].Value}, {x.Groups[2].Value}, 0";
                labelLink = $"I.{x.Groups[1].Value}.{x.Groups[2].Value}.0";
                return true;
            }

            // l. D. 2, 15
            if (Regex.Match(reflink, @"^l\. (C|D)\. ([0-9]+), ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^l\. (C|D)\. ([0-9]+), ([0-9]+).?$");
                // An "l." with no law number is treated as a reference to the whole title, with
                // two zeros.
                targetLink = $"{x.Groups[1].Value}. {x.Groups[2].Value}, {x.Groups[3].Value}, 0, 0";
                labelLink = $"{x.Groups[1].Value}.{x.Groups[2].Value}.{x.Groups[3].Value}.0.0";
                return true;
            }

            // l. C. Th. 4, 22
            if (Regex.Match(reflink, @"^l\. C\. Th\. ([0-9]+), ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^l\. C\. Th\. ([0-9]+), ([0-9]+).?$");
                // The no-number form for the Theodosian Code; unlike the bare title checks, this
                // label begins with "CTh.".
                targetLink = $"CTh. {x.Groups[1].Value}, {x.Groups[2].Value}, 0, 0";
                labelLink = $"CTh.{x.Groups[1].Value}.{x.Groups[2].Value}.0.0";
                return true;
            }

            // l. 1 D. 32 = D. 32, 1, 0
            if (Regex.Match(reflink, @"^l\. ([0-9]+) D\. (3[0-2]).?$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) D\. (3[0-2]).?$");
                // The law number becomes the title-level number and 0 is appended, giving the
                // label "D.32.1.0".
                targetLink = $"D. {x.Groups[2].Value}, {x.Groups[1].Value}, 0";
                labelLink = $"D.{x.Groups[2].Value}.{x.Groups[1].Value}.0";
                return true;
            }

            // C. Omnem § 22 = Const. Omnem 22
            if (Regex.Match(reflink, @"^C\. (Omnem|Tanta|Deo Auctore) § ([0-9]+)$").Success) {
                Match x = Regex.Match(reflink, @"^C\. (Omnem|Tanta|Deo Auctore) § ([0-9]+)$");
                // Group 1 can contain a space ("Deo Auctore"), and the label keeps it: "C. Deo
                // Auctore § 3" gives "Const.Deo Auctore.3".
                targetLink = "Const. " + x.Groups[1].Value + " " + x.Groups[2].Value;
                labelLink = "Const." + x.Groups[1].Value + "." + x.Groups[2].Value;
                return true;
            }

            // Const. Sirm. 8 = Const. Sirm. 8
            if (Regex.Match(reflink, @"^Const\. Sirm\. ([0-9]+)\.?$").Success) {
                Match x = Regex.Match(reflink, @"^Const\. Sirm\. ([0-9]+)\.?$");
                // Target and label keep only the number: "Const.Sirm.8".
                targetLink = "Const. Sirm. " + x.Groups[1].Value;
                labelLink = "Const.Sirm." + x.Groups[1].Value;
                return true;
            }

            // lex Rubria c. 2
            if (Regex.Match(reflink, @"^lex Rubria c\. ([0-9]+)$").Success) {
                Match x = Regex.Match(reflink, @"^lex Rubria c\. ([0-9]+)$");
                // ParseArabic returns a string that is placed into the outputs as the chapter.
                string caput = ParseArabic(x.Groups[1].Value.ToCharArray());
                targetLink = "Lex Rubria. " + caput;
                labelLink = "Lex.Rubria." + caput;
                return true;
            }

            // C. Summa Reip. § 3
            if (Regex.Match(reflink, @"^C\. Summa Reip\. § ([0-9]+)$").Success) {
                // The paragraph number is matched but not used; the target is a fixed string and
                // the label is the whole trimmed, substituted input.
                targetLink = "ExtraCod 529 Iustinianus      Blume";
                labelLink = reflink;
                return true;
            }

            // Const. Cordi § 12
            if (Regex.Match(reflink, @"^Const\. Cordi § ([0-9]+)$").Success) {
                // As above, a fixed target with the full input as label, whatever the paragraph
                // number.
                targetLink = "ExtraCod 534 Iustinianus      Blume";
                labelLink = reflink;
                return true;
            }

            // Const. 'Haec quae' pr.
            if (Regex.Match(reflink, @"^Const\. 'Haec quae' pr\.$").Success) {
                // Fixed target; only this exact quoted form, with straight single quotes, matches.
                targetLink = "ExtraCod 528 Iustinianus      Blume";
                labelLink = reflink;
                return true;
            }

            // Consult. 1, 1
            if (Regex.Match(reflink, @"^(Consult)\.? ([0-9IVXLCM]+)(,|\.)? ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^(Consult)\.? ([0-9IVXLCM]+)(,|\.)? ([0-9]+).?$");
                // The book goes through ParseArabic, and both outputs end with a period: "Consult.
                // 1, 1" gives the label "Consult.1.1.".
                string book = ParseArabic(x.Groups[2].Value.ToCharArray());
                targetLink = $"{x.Groups[1].Value}. {book} {x.Groups[4].Value}.";
                labelLink = $"{x.Groups[1].Value}.{book}.{x.Groups[4].Value}.";
                return true;
            }

            // Consult. 8a, 1
            if (Regex.Match(reflink, @"^(Consult)\.? ([0-9IVXLCM]+)a(,|\.)? ([0-9]+).?$").Success) {
                // The literal "a" sits outside group 2, so the book passed to ParseArabic has no
                // letter and "a" is added back afterwards: "Consult. 8a, 1" gives the label
                // "Consult.8a.1.".
                Match x = Regex.Match(reflink, @"^(Consult)\.? ([0-9IVXLCM]+)a(,|\.)? ([0-9]+).?$");
                string book = ParseArabic(x.Groups[2].Value.ToCharArray());
                targetLink = $"{x.Groups[1].Value}. {book}a {x.Groups[4].Value}.";
                labelLink = $"{x.Groups[1].Value}.{book}a.{x.Groups[4].Value}.";
                return true;
            }

            // Ulp. 3, 1 = Epit. Ulp. 3, 1
            if (Regex.Match(reflink, @"^(Ulp)\.? ([0-9IVXLCM]+)(,|\.)? ([0-9]+)[^a-z]?$").Success) {
                // Ulpian references get an "Epit." prefix and their book goes through ParseRoman,
                // as in the Gaius branches. The [^a-z]? again sends forms that end in a letter to
                // the next check.
                Match x = Regex.Match(reflink, @"^(Ulp)\.? ([0-9IVXLCM]+)(,|\.)? ([0-9]+)[^a-z]?$");
                int i = ParseRoman(x.Groups[2].Value.ToCharArray());
                targetLink = $"Epit. {x.Groups[1].Value}. {i}, {x.Groups[4].Value}";
                labelLink = $"Epit.{x.Groups[1].Value}.{i}.{x.Groups[4].Value}";
                return true;
            }

            // Ulp. 11, 25a = Epit. Ulp. 11, 25a
            if (Regex.Match(reflink, @"^(Ulp)\.? ([0-9IVXLCM]+)(,|\.)? ([0-9]+) ?([a-z]).?$").Success) {
                Match x = Regex.Match(reflink, @"^(Ulp)\.? ([0-9IVXLCM]+)(,|\.)? ([0-9]+) ?([a-z]).?$");
                // The letter is joined to the section number: "Ulp. 11, 25 a" gives the label
                // "Epit.Ulp.11.25a".
                int i = ParseRoman(x.Groups[2].Value.ToCharArray());
                targetLink = $"Epit. {x.Groups[1].Value}. {i}, {x.Groups[4].Value}{x.Groups[5].Value}";
                labelLink = $"Epit.{x.Groups[1].Value}.{i}.{x.Groups[4].Value}{x.Groups[5].Value}";
                return true;
            }

            // Iul. ep. nov. c. 2 § 3 = Iul. ep. nov. 2, 3
            if (Regex.Match(reflink, @"^Iul\. ep\. nov\. c\. ([0-9]+) § ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^Iul\. ep\. nov\. c\. ([0-9]+) § ([0-9]+).?$");
                // "Iul. ep. nov. c. 2 § 3" gives the label "Iul.ep.nov.2.3".
                targetLink = "Iul. ep. nov. " + x.Groups[1].Value + ", " + x.Groups[2].Value;
                labelLink = "Iul.ep.nov." + x.Groups[1].Value + "." + x.Groups[2].Value;
                return true;
            }

            // Iul. ep. nov. 1, 2 § 3 = Iul. ep. nov. 1, 3
            if (Regex.Match(reflink, @"^Iul\. ep\. nov\. ([0-9]+), ([0-9]+) § ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^Iul\. ep\. nov\. ([0-9]+), ([0-9]+) § ([0-9]+).?$");
                // The middle number (group 2) is dropped, giving the label "Iul.ep.nov.1.3".
                targetLink = "Iul. ep. nov. " + x.Groups[1].Value + ", " + x.Groups[3].Value;
                labelLink = "Iul.ep.nov." + x.Groups[1].Value + "." + x.Groups[3].Value;
                return true;
            }

            // Iul. ep. nov. 1 § 1 = Iul. ep. nov. 1, 1
            if (Regex.Match(reflink, @"^Iul\. ep\. nov\. ([0-9]+) § ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^Iul\. ep\. nov\. ([0-9]+) § ([0-9]+).?$");
                // Same two-number output as the chapter form above, without the "c.".
                targetLink = "Iul. ep. nov. " + x.Groups[1].Value + ", " + x.Groups[2].Value;
                labelLink = "Iul.ep.nov." + x.Groups[1].Value + "." + x.Groups[2].Value;
                return true;
            }

            // Ulp. Disp. fr. 1 = Ulp. Disp. fr. 1
            if (Regex.Match(reflink, @"^Ulp\. Disp\. fr\. ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^Ulp\. Disp\. fr\. ([0-9]+).?$");
                // "Ulp. Disp. fr. 1" gives the label "Ulp.Disp.fr.1".
                targetLink = "Ulp. Disp. fr. " + x.Groups[1].Value;
                labelLink = "Ulp.Disp.fr." + x.Groups[1].Value;
                return true;
            }

            // Ulp. prooem. 12 = Epit. Ulp. 1, 12
            if (Regex.Match(reflink, @"^Ulp\. prooem\. ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^Ulp\. prooem\. ([0-9]+).?$");
                // The prooemium is placed in book 1: "Ulp. prooem. 12" gives the label
                // "Epit.Ulp.1.12".
                targetLink = "Epit. Ulp. 1, " + x.Groups[1].Value;
                labelLink = "Epit.Ulp.1." + x.Groups[1].Value;
                return true;
            }

            // Ulp. VIII = Epit. Ulp. 8
            if (Regex.Match(reflink, @"^(Ulp)\.? ([0-9IVXLCM]+)$").Success) {
                Match x = Regex.Match(reflink, @"^(Ulp)\.? ([0-9IVXLCM]+)$");
                // A book alone gets section 0 after ParseRoman converts it: "Ulp. VIII" gives the
                // label "Epit.Ulp.8.0".
                int i = ParseRoman(x.Groups[2].Value.ToCharArray());
                targetLink = $"Epit. {x.Groups[1].Value}. {i}, 0";
                labelLink = $"Epit.{x.Groups[1].Value}.{i}.0";
                return true;
            }

            // fr. de I. F. 10
            if (Regex.Match(reflink, @"^fr\. de I\. F\. ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^fr\. de I\. F\. ([0-9]+).?$");
                // The label drops the spaces: "fr.de.I.F.10".
                targetLink = "fr. de I. F. " + x.Groups[1].Value;
                labelLink = "fr.de.I.F." + x.Groups[1].Value;
                return true;
            }

            // fr. de I. F. § 26
            if (Regex.Match(reflink, @"^fr\. de I\. F\. § ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^fr\. de I\. F\. § ([0-9]+).?$");
                // The § form gives the same target and label as the form without §.
                targetLink = "fr. de I. F. " + x.Groups[1].Value;
                labelLink = "fr.de.I.F." + x.Groups[1].Value;
                return true;
            }

            // Nov. Anthem. tit. 125 l. 1 § 7
            if (Regex.Match(reflink, @"^Nov\. Anthem\. tit\. ([0-9]+) l\. ([0-9]+) § ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^Nov\. Anthem\. tit\. ([0-9]+) l\. ([0-9]+) § ([0-9]+).?$");
                // The law number (group 2) is dropped; only title and paragraph are kept: "Nov.
                // Anthem. tit. 125 l. 1 § 7" gives "Nov. Anthem. 125, 7".
                targetLink = "Nov. Anthem. " + x.Groups[1].Value + ", " + x.Groups[3].Value;
                labelLink = "Nov.Anthem." + x.Groups[1].Value + "." + x.Groups[3].Value;
                return true;
            }

            // Nov. Anthem. tit. 125 l. 1 pr.
            if (Regex.Match(reflink, @"^Nov\. Anthem\. tit\. ([0-9]+) l\. ([0-9]+) pr\.$").Success) {
                Match x = Regex.Match(reflink, @"^Nov\. Anthem\. tit\. ([0-9]+) l\. ([0-9]+) pr\.$");
                // "pr." becomes 0 after the title, and the law number is again dropped.
                targetLink = "Nov. Anthem. " + x.Groups[1].Value + ", 0";
                labelLink = "Nov.Anthem." + x.Groups[1].Value + ".0";
                return true;
            }

            // Nov. Anthem. tit. l. 1 pr.
            if (Regex.Match(reflink, @"^Nov\. Anthem\. tit\. l\. ([0-9]+) pr\.$").Success) {
                Match x = Regex.Match(reflink, @"^Nov\. Anthem\. tit\. l\. ([0-9]+) pr\.$");
                // With no title number, the number after "l." takes the title position: "Nov.
                // Anthem. tit. l. 1 pr." gives "Nov. Anthem. 1, 0".
                targetLink = "Nov. Anthem. " + x.Groups[1].Value + ", 0";
                labelLink = "Nov.Anthem." + x.Groups[1].Value + ".0";
                return true;
            }

            // Nov. Maior. tit. 2 l. 2 § 1
            if (Regex.Match(reflink, @"^Nov\. (Maiorian|Maior)\. tit\. ([0-9]+) l\. ([0-9]+) § ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^Nov\. (Maiorian|Maior)\. tit\. ([0-9]+) l\. ([0-9]+) § ([0-9]+).?$");
                // "Maiorian" and "Maior" are both written as "Maior". The law number (group 3) is
                // dropped, so the example gives "Nov. Maior. 2, 1".
                targetLink = "Nov. Maior. " + x.Groups[2].Value + ", " + x.Groups[4].Value;
                labelLink = "Nov.Maior." + x.Groups[2].Value + "." + x.Groups[4].Value;
                return true;
            }

            // Nov. Maior. tit. 2 l. 2 pr.
            if (Regex.Match(reflink, @"^Nov\. (Maiorian|Maior)\. tit\. ([0-9]+) l\. ([0-9]+) pr\.$").Success) {
                Match x = Regex.Match(reflink, @"^Nov\. (Maiorian|Maior)\. tit\. ([0-9]+) l\. ([0-9]+) pr\.$");
                // "pr." becomes 0 after the title; the law number is dropped.
                targetLink = "Nov. Maior. " + x.Groups[2].Value + ", 0";
                labelLink = "Nov.Maior." + x.Groups[2].Value + ".0";
                return true;
            }

            // Nov. Maior. tit. 2 l. 2
            if (Regex.Match(reflink, @"^Nov\. (Maiorian|Maior)\. tit\. ([0-9]+) l\. ([0-9]+)$").Success) {
                Match x = Regex.Match(reflink, @"^Nov\. (Maiorian|Maior)\. tit\. ([0-9]+) l\. ([0-9]+)$");
                // Without a paragraph the law number is kept and 0 appended: "Nov. Maior. tit. 2
                // l. 2" gives "Nov. Maior. 2, 2, 0".
                targetLink = $"Nov. Maior. {x.Groups[2].Value}, {x.Groups[3].Value}, 0";
                labelLink = $"Nov.Maior.{x.Groups[2].Value}.{x.Groups[3].Value}.0";
                return true;
            }

            // Nov. Marc. tit. 3 l. 3 § 2
            if (Regex.Match(reflink, @"^Nov\. (Marcian|Marc)\. tit\. ([0-9]+) l\. ([0-9]+) § ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^Nov\. (Marcian|Marc)\. tit\. ([0-9]+) l\. ([0-9]+) § ([0-9]+).?$");
                // "Marcian" and "Marc" are both written "Marc"; as for Maior, the law number is
                // dropped, giving "Nov. Marc. 3, 2".
                targetLink = "Nov. Marc. " + x.Groups[2].Value + ", " + x.Groups[4].Value;
                labelLink = "Nov.Marc." + x.Groups[2].Value + "." + x.Groups[4].Value;
                return true;
            }

            // Nov. Marc. tit. 3 l. 3 pr.
            if (Regex.Match(reflink, @"^Nov\. (Marcian|Marc)\. tit\. ([0-9]+) l\. ([0-9]+) pr\.$").Success) {
                Match x = Regex.Match(reflink, @"^Nov\. (Marcian|Marc)\. tit\. ([0-9]+) l\. ([0-9]+) pr\.$");
                // "pr." gives a paragraph of 0 after the title.
                targetLink = "Nov. Marc. " + x.Groups[2].Value + ", 0";
                labelLink = "Nov.Marc." + x.Groups[2].Value + ".0";
                return true;
            }

            // Nov. Marc. tit. l. 1 pr. = Nov. Marc. 5, 0
            if (Regex.Match(reflink, @"^Nov\. (Marcian|Marc)\. tit\. l\. ([0-9]+) pr\.?$").Success) {
                Match x = Regex.Match(reflink, @"^Nov\. (Marcian|Marc)\. tit\. l\. ([0-9]+) pr\.?$");
                // The law number is matched but the outputs are fixed, so every input of this
                // shape gives "Nov. Marc. 5, 0".
                targetLink = "Nov. Marc. 5, 0";
                labelLink = "Nov.Marc.5.0";
                return true;
            }

            // Nov. Theod. II., tit. 8 l. 1 § 2 = Nov. Theod. 8, 1, 2
            if (Regex.Match(reflink, @"^Nov\. Theod\. II\., tit\. ([0-9]+) l\. ([0-9]+) § ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^Nov\. Theod\. II\., tit\. ([0-9]+) l\. ([0-9]+) § ([0-9]+).?$");
                // The three numbers are parsed to int and passed to NovTheodFormat, whose return
                // value and outputs become this method's. A digit run too large for int makes
                // Convert.ToInt32 throw OverflowException.
                int titleno = Convert.ToInt32(x.Groups[1].Value);
                int lexno = Convert.ToInt32(x.Groups[2].Value);
                int capno = Convert.ToInt32(x.Groups[3].Value);
                return NovTheodFormat(titleno, lexno, capno, out targetLink, out labelLink);
            }

            // Nov. Theod. II., tit. 15 l. 1 pr. =  Nov. Theod. 15, 1
            if (Regex.Match(reflink, @"^Nov\. Theod\. II\., tit\. ([0-9]+) l\. ([0-9]+) pr\.$").Success) {
                Match x = Regex.Match(reflink, @"^Nov\. Theod\. II\., tit\. ([0-9]+) l\. ([0-9]+) pr\.$");
                int titleno = Convert.ToInt32(x.Groups[1].Value);
                int lexno = Convert.ToInt32(x.Groups[2].Value);
                // "pr." is passed as chapter 0.
                int capno = 0;
                return NovTheodFormat(titleno, lexno, capno, out targetLink, out labelLink);
            }

            // Nov. Theod. II., tit. 15. 1 pr. = Nov. Theod. 15, 1
            if (Regex.Match(reflink, @"^Nov\. Theod\. II\., tit\. ([0-9]+)\. ([0-9]+) pr\.$").Success) {
                // Same as the "l." form above, for input that puts a period after the title
                // instead of "l.".
                Match x = Regex.Match(reflink, @"^Nov\. Theod\. II\., tit\. ([0-9]+)\. ([0-9]+) pr\.$");
                int titleno = Convert.ToInt32(x.Groups[1].Value);
                int lexno = Convert.ToInt32(x.Groups[2].Value);
                int capno = 0;
                return NovTheodFormat(titleno, lexno, capno, out targetLink, out labelLink);
            }

            // Nov. Theod. II., tit. 12 = Nov. Theod. 12
            if (Regex.Match(reflink, @"^Nov\. Theod\. II\., tit\. ([0-9]+)\.?$").Success) {
                Match x = Regex.Match(reflink, @"^Nov\. Theod\. II\., tit\. ([0-9]+)\.?$");
                int titleno = Convert.ToInt32(x.Groups[1].Value);
                // A title alone is passed with law 0 and chapter 0.
                int lexno = 0;
                int capno = 0;
                return NovTheodFormat(titleno, lexno, capno, out targetLink, out labelLink);
            }

            // Nov. Val. III., tit. 3 l. 1 § 1
            if (Regex.Match(reflink, @"^Nov\. (Val|Valent)\. III\., tit\. ([0-9]+) l\. ([0-9]+) § ([0-9]+).?$").Success) {
                // Valentinian novels go through NovValFormat the same way; "Val" and "Valent" are
                // both accepted, so the numbers start at group 2.
                Match x = Regex.Match(reflink, @"^Nov\. (Val|Valent)\. III\., tit\. ([0-9]+) l\. ([0-9]+) § ([0-9]+).?$");
                int titleno = Convert.ToInt32(x.Groups[2].Value);
                int lexno = Convert.ToInt32(x.Groups[3].Value);
                int capno = Convert.ToInt32(x.Groups[4].Value);
                return NovValFormat(titleno, lexno, capno, out targetLink, out labelLink);
            }

            // Nov. Val. III., tit. 3 l. 1 1 
            if (Regex.Match(reflink, @"^Nov\. (Val|Valent)\. III\., tit\. ([0-9]+) l\. ([0-9]+) ([0-9]+).?$").Success) {
                // A number written after the law without a § sign is taken as the chapter.
                Match x = Regex.Match(reflink, @"^Nov\. (Val|Valent)\. III\., tit\. ([0-9]+) l\. ([0-9]+) ([0-9]+).?$");
                int titleno = Convert.ToInt32(x.Groups[2].Value);
                int lexno = Convert.ToInt32(x.Groups[3].Value);
                int capno = Convert.ToInt32(x.Groups[4].Value);
                return NovValFormat(titleno, lexno, capno, out targetLink, out labelLink);
            }

            // Nov. Val. III., tit. 3. l. 1 § 1
            if (Regex.Match(reflink, @"^Nov\. (Val|Valent)\. III\., tit\. ([0-9]+)\.? l\. ([0-9]+) § ([0-9]+).?$").Success) {
                // This allows a period after the title number; the form without it is already
                // taken by the first Val check.
                Match x = Regex.Match(reflink, @"^Nov\. (Val|Valent)\. III\., tit\. ([0-9]+)\.? l\. ([0-9]+) § ([0-9]+).?$");
                int titleno = Convert.ToInt32(x.Groups[2].Value);
                int lexno = Convert.ToInt32(x.Groups[3].Value);
                int capno = Convert.ToInt32(x.Groups[4].Value);
                return NovValFormat(titleno, lexno, capno, out targetLink, out labelLink);
            }

            // Nov. Val. III., tit. 15 l. 1 pr. = Nov. Val. 15, 1
            if (Regex.Match(reflink, @"^Nov\. (Val|Valent)\. III\., tit\. ([0-9]+) l\. ([0-9]+) pr\.$").Success) {
                Match x = Regex.Match(reflink, @"^Nov\. (Val|Valent)\. III\., tit\. ([0-9]+) l\. ([0-9]+) pr\.$");
                int titleno = Convert.ToInt32(x.Groups[2].Value);
                int lexno = Convert.ToInt32(x.Groups[3].Value);
                // "pr." is passed as chapter 0.
                int capno = 0;
                return NovValFormat(titleno, lexno, capno, out targetLink, out labelLink);
            }

            // Nov. Val. III., tit. 15 l. 1 = Nov. Val. 15, 1
            if (Regex.Match(reflink, @"^Nov\. (Val|Valent)\. III\., tit\. ([0-9]+) l\. ([0-9]+)\.?$").Success) {
                Match x = Regex.Match(reflink, @"^Nov\. (Val|Valent)\. III\., tit\. ([0-9]+) l\. ([0-9]+)\.?$");
                int titleno = Convert.ToInt32(x.Groups[2].Value);
                int lexno = Convert.ToInt32(x.Groups[3].Value);
                // A law with no paragraph passes chapter -1, which keeps it apart from the "pr."
                // case that passes 0.
                int capno = -1;
                return NovValFormat(titleno, lexno, capno, out targetLink, out labelLink);
            }

            // Nov. Val. III., tit. 12 § 2
            if (Regex.Match(reflink, @"^Nov\. (Val|Valent)\. III\., tit\. ([0-9]+) § ([0-9]+)\.?$").Success) {
                Match x = Regex.Match(reflink, @"^Nov\. (Val|Valent)\. III\., tit\. ([0-9]+) § ([0-9]+)\.?$");
                int titleno = Convert.ToInt32(x.Groups[2].Value);
                // Here the § number is passed in the law position, with chapter -1.
                int lexno = Convert.ToInt32(x.Groups[3].Value);
                int capno = -1;
                return NovValFormat(titleno, lexno, capno, out targetLink, out labelLink);
            }

            // Nov. Val. III., tit. 3 = Nov. Val. 3
            if (Regex.Match(reflink, @"^Nov\. (Val|Valent)\. III\., tit\. ([0-9]+)\.?$").Success) {
                Match x = Regex.Match(reflink, @"^Nov\. (Val|Valent)\. III\., tit\. ([0-9]+)\.?$");
                int titleno = Convert.ToInt32(x.Groups[2].Value);
                // A title alone passes law 0 and chapter -1.
                int lexno = 0;
                int capno = -1;
                return NovValFormat(titleno, lexno, capno, out targetLink, out labelLink);
            }

            // Nov. Severi II = Nov. Sev.
            if (Regex.Match(reflink, @"^Nov\. Severi II.?$").Success) {
                // The "II" may be followed by one more character of any kind; both outputs are
                // fixed.
                targetLink = "Nov. Sev.";
                labelLink = "Nov.Sev.";
                return true;
            }

            // Nov. 33 c. 2
            if (Regex.Match(reflink, @"^Nov\. ([0-9]+) c\. ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^Nov\. ([0-9]+) c\. ([0-9]+).?$");
                // The novel number chooses the form of the target. For novels 33, 35, 37, 52, 104
                // and 162 the target names only the novel. Any other number gets " CAPUT " and the
                // chapter returned by ParseArabic. The label gives novel and chapter in both
                // cases: "Nov. 33 c. 2" gives "Nov.Iust.33.2".
                switch (Convert.ToInt32(x.Groups[1].Value)) {
                    case 33:
                    case 37:
                    case 35:
                    case 52:
                    case 162:
                    case 104:
                        // The target holds just the novel number, with no space after "Nov.Iust.".
                        targetLink = "Nov.Iust." + x.Groups[1].Value;
                        labelLink = "Nov.Iust." + x.Groups[1].Value + "." + x.Groups[2].Value;
                        return true;
                    default:
                        // For the example "Nov. 5 c. 2" the target is "Nov.Iust.5 CAPUT " followed
                        // by ParseArabic's result for "2".
                        string caput = ParseArabic(x.Groups[2].Value.ToCharArray());
                        targetLink = "Nov.Iust." + x.Groups[1].Value + " CAPUT " + caput;
                        labelLink = "Nov.Iust." + x.Groups[1].Value + "." + x.Groups[2].Value;
                        return true;
                }
            }

            // Nov. 33 c. 2 § 1
            if (Regex.Match(reflink, @"^Nov\. ([0-9]+) c\. ([0-9]+) § ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^Nov\. ([0-9]+) c\. ([0-9]+) § ([0-9]+).?$");
                // The § number is matched but not used; target and label depend only on novel and
                // chapter, as in the check above.
                switch (Convert.ToInt32(x.Groups[1].Value)) {
                    case 33:
                    case 37:
                    case 35:
                    case 52:
                    case 162:
                    case 104:
                        targetLink = "Nov.Iust." + x.Groups[1].Value;
                        labelLink = "Nov.Iust." + x.Groups[1].Value + "." + x.Groups[2].Value;
                        return true;
                    default:
                        string caput = ParseArabic(x.Groups[2].Value.ToCharArray());
                        targetLink = "Nov.Iust." + x.Groups[1].Value + " CAPUT " + caput;
                        labelLink = "Nov.Iust." + x.Groups[1].Value + "." + x.Groups[2].Value;
                        return true;
                }
            }

            // Nov. 43 c. 4 pr. (= 128 c. 3)
            if (Regex.Match(reflink, @"^Nov\. ([0-9]+) c\. ([0-9]+) pr\.$").Success) {
                Match x = Regex.Match(reflink, @"^Nov\. ([0-9]+) c\. ([0-9]+) pr\.$");
                // "pr." after the chapter is ignored, so this gives the same outputs as "Nov. 43
                // c. 4".
                switch (Convert.ToInt32(x.Groups[1].Value)) {
                    case 33:
                    case 37:
                    case 35:
                    case 52:
                    case 162:
                    case 104:
                        targetLink = "Nov.Iust." + x.Groups[1].Value;
                        labelLink = "Nov.Iust." + x.Groups[1].Value + "." + x.Groups[2].Value;
                        return true;
                    default:
                        string caput = ParseArabic(x.Groups[2].Value.ToCharArray());
                        targetLink = "Nov.Iust." + x.Groups[1].Value + " CAPUT " + caput;
                        labelLink = "Nov.Iust." + x.Groups[1].Value + "." + x.Groups[2].Value;
                        return true;
                }
            }

            // Nov. 43 § 3
            if (Regex.Match(reflink, @"^Nov\. ([0-9]+) § ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^Nov\. ([0-9]+) § ([0-9]+).?$");
                // With no "c.", the § number takes the chapter's place in both the label and the
                // CAPUT part: "Nov. 43 § 3" gives the label "Nov.Iust.43.3".
                switch (Convert.ToInt32(x.Groups[1].Value)) {
                    case 33:
                    case 37:
                    case 35:
                    case 52:
                    case 162:
                    case 104:
                        targetLink = "Nov.Iust." + x.Groups[1].Value;
                        labelLink = "Nov.Iust." + x.Groups[1].Value + "." + x.Groups[2].Value;
                        return true;
                    default:
                        string caput = ParseArabic(x.Groups[2].Value.ToCharArray());
                        targetLink = "Nov.Iust." + x.Groups[1].Value + " CAPUT " + caput;
                        labelLink = "Nov.Iust." + x.Groups[1].Value + "." + x.Groups[2].Value;
                        return true;
                }
            }

            // Nov. 5 pr.
            if (Regex.Match(reflink, @"^Nov\. ([0-9]+) pr\.$").Success) {
                Match x = Regex.Match(reflink, @"^Nov\. ([0-9]+) pr\.$");
                // "pr." adds 0 to the label only; the target is just the novel.
                targetLink = "Nov.Iust." + x.Groups[1].Value;
                labelLink = "Nov.Iust." + x.Groups[1].Value + ".0";
                return true;
            }

            // Nov. 15 Nov. 123, Nov. 82
            if (Regex.Match(reflink, @"^Nov\. ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^Nov\. ([0-9]+).?$");
                // A bare novel number gives the same target and label: "Nov.Iust.15".
                targetLink = "Nov.Iust." + x.Groups[1].Value;
                labelLink = "Nov.Iust." + x.Groups[1].Value;
                return true;
            }

            // Nov.
            if (Regex.Match(reflink, @"^Nov\.$").Success) {
                // A bare "Nov." gives a fixed reference, spelled with spaces in the target ("Nov.
                // Iust. gr.").
                targetLink = "Nov. Iust. gr.";
                labelLink = "Nov.Iust.gr.";
                return true;
            }

            // Vat. fr. 1 § 2 = Vat. fr. 1, 2
            if (Regex.Match(reflink, @"^Vat(,|\.)? fr(,|\.)? ([0-9]+) § ([0-9]+).?$").Success) {
                // Either a comma or a period may follow "Vat" and "fr", so groups 1 and 2 are
                // those separators and the numbers are groups 3 and 4.
                Match x = Regex.Match(reflink, @"^Vat(,|\.)? fr(,|\.)? ([0-9]+) § ([0-9]+).?$");
                targetLink = "Vat. fr. " + x.Groups[3].Value + ", " + x.Groups[4].Value;
                labelLink = "Vat.fr." + x.Groups[3].Value + "." + x.Groups[4].Value;
                return true;
            }

            // Vat, fr. 1, 3
            if (Regex.Match(reflink, @"^Vat(,|\.)? fr(,|\.)? ([0-9]+), ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^Vat(,|\.)? fr(,|\.)? ([0-9]+), ([0-9]+).?$");
                // The comma form gives the same output as the § form above: "Vat. fr. 1, 3".
                targetLink = "Vat. fr. " + x.Groups[3].Value + ", " + x.Groups[4].Value;
                labelLink = "Vat.fr." + x.Groups[3].Value + "." + x.Groups[4].Value;
                return true;
            }

            // Vat. fr. 51
            if (Regex.Match(reflink, @"^Vat(,|\.)? fr(,|\.)? ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^Vat(,|\.)? fr(,|\.)? ([0-9]+).?$");
                // A single fragment number gives the label "Vat.fr.51".
                targetLink = "Vat. fr. " + x.Groups[3].Value;
                labelLink = "Vat.fr." + x.Groups[3].Value;
                return true;
            }

            // prooem. I. § 1
            if (Regex.Match(reflink, @"^prooem\. (I|Inst)\. § ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^prooem\. (I|Inst)\. § ([0-9]+).?$");
                // The Institutes prooemium is mapped to "Const. Imperatoriam" with the paragraph
                // number, and "I." and "Inst." are treated alike.
                targetLink = "Const. Imperatoriam " + x.Groups[2].Value;
                labelLink = "Const.Imperatoriam." + x.Groups[2].Value;
                return true;
            }

            // § 1 prooem. I.
            if (Regex.Match(reflink, @"^§ ([0-9]+) prooem\. (I|Inst)\.$").Success) {
                Match x = Regex.Match(reflink, @"^§ ([0-9]+) prooem\. (I|Inst)\.$");
                // The paragraph may also come first; the output is the same as in the check above.
                targetLink = "Const. Imperatoriam " + x.Groups[1].Value;
                labelLink = "Const.Imperatoriam." + x.Groups[1].Value;
                return true;
            }

            // C. Imperatoriam
            if (Regex.Match(reflink, @"^C\. Imperatoriam$").Success) {
                // With no paragraph, the target and label name only the constitution.
                targetLink = "Const. Imperatoriam";
                labelLink = "Const.Imperatoriam";
                return true;
            }

            // prooem. I.
            if (Regex.Match(reflink, @"^prooem\. (I|Inst)\.$").Success) {
                // A bare prooemium reference gives the same output as "C. Imperatoriam".
                targetLink = "Const. Imperatoriam";
                labelLink = "Const.Imperatoriam";
                return true;
            }

            // l. 7 § 7 a D. 3, 4 = D. 3, 4, 7, 7a
            if (Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+) ?([a-z]) (C|D)\. ([0-9]+), ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+) ?([a-z]) (C|D)\. ([0-9]+), ([0-9]+).?$");
                // The letter is joined to the paragraph, not the law: "l. 7 § 7 a D. 3, 4" gives
                // the label "D.3.4.7.7a".
                targetLink = $"{x.Groups[4].Value}. {x.Groups[5].Value}, {x.Groups[6].Value}, {x.Groups[1].Value}, {x.Groups[2].Value}{x.Groups[3].Value}";
                labelLink = $"{x.Groups[4].Value}.{x.Groups[5].Value}.{x.Groups[6].Value}.{x.Groups[1].Value}.{x.Groups[2].Value}{x.Groups[3].Value}";
                return true;
            }

            // l. 6 § 13 D. 2, 13 cit. = D. 2, 13, 6, 13
            if (Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+)\.? (C|D|I)\. ([0-9]+), ([0-9]+) cit.?$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+)\.? (C|D|I)\. ([0-9]+), ([0-9]+) cit.?$");
                // The word "cit" after a full reference is dropped, and the rest is mapped as in
                // the first check: "D.2.13.6.13". Forms without "cit" are taken by that first
                // check.
                targetLink = $"{x.Groups[3].Value}. {x.Groups[4].Value}, {x.Groups[5].Value}, {x.Groups[1].Value}, {x.Groups[2].Value}";
                labelLink = $"{x.Groups[3].Value}.{x.Groups[4].Value}.{x.Groups[5].Value}.{x.Groups[1].Value}.{x.Groups[2].Value}";
                return true;
            }

            // l. 29. D. 19, 2 = D. 19, 2, 29, 0
            if (Regex.Match(reflink, @"^l\. ([0-9]+)\.? (C|D|I)\. ([0-9]+), ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+)\.? (C|D|I)\. ([0-9]+), ([0-9]+).?$");
                // The pattern allows a period after the law number. "l. 29. D. 19, 2" gives the
                // label "D.19.2.29.0" (paragraph 0). Forms without that period are already taken
                // by the second check.
                targetLink = $"{x.Groups[2].Value}. {x.Groups[3].Value}, {x.Groups[4].Value}, {x.Groups[1].Value}, 0";
                labelLink = $"{x.Groups[2].Value}.{x.Groups[3].Value}.{x.Groups[4].Value}.{x.Groups[1].Value}.0";
                return true;
            }

            // § 5 D. 5, 1 = D. 5, 1, 5, 0
            if (Regex.Match(reflink, @"^§ ([0-9]+)\.? (C|D|I)\. ([0-9]+), ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^§ ([0-9]+)\.? (C|D|I)\. ([0-9]+), ([0-9]+).?$");
                // A paragraph with no law is placed in the law position, followed by 0: "§ 5 D. 5,
                // 1" gives the label "D.5.1.5.0". I. forms without a period after the number were
                // already taken by the Institutes check and get only three numbers.
                targetLink = $"{x.Groups[2].Value}. {x.Groups[3].Value}, {x.Groups[4].Value}, {x.Groups[1].Value}, 0";
                labelLink = $"{x.Groups[2].Value}.{x.Groups[3].Value}.{x.Groups[4].Value}.{x.Groups[1].Value}.0";
                return true;
            }

            // l. 33 § C. 3, 13 
            if (Regex.Match(reflink, @"^l\. ([0-9]+) § (C|D|I)\. ([0-9]+), ([0-9]+).?$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) § (C|D|I)\. ([0-9]+), ([0-9]+).?$");
                // A § sign with no number is ignored, so "l. 33 § C. 3, 13" gives "C. 3, 13, 33,
                // 0".
                targetLink = $"{x.Groups[2].Value}. {x.Groups[3].Value}, {x.Groups[4].Value}, {x.Groups[1].Value}, 0";
                labelLink = $"{x.Groups[2].Value}.{x.Groups[3].Value}.{x.Groups[4].Value}.{x.Groups[1].Value}.0";
                return true;
            }

            // l. 29. 27. 26 § 10
            if (Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+)\. ([0-9]+) § ([0-9]+)\.?$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+)\. ([0-9]+) § ([0-9]+)\.?$");
                // Three locations are written as three law and paragraph pairs after
                // "triplenext:": "l. 29. 27. 26 § 10" gives "triplenext: 29 0 27 0 26 10".
                targetLink = $"triplenext: {x.Groups[1].Value} 0 {x.Groups[2].Value} 0 {x.Groups[3].Value} {x.Groups[4].Value}";
                labelLink = string.Empty;
                return true;
            }

            // l. 7. 8 § 9. 10
            if (Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+) § ([0-9]+)\. ([0-9]+)\.?$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+) § ([0-9]+)\. ([0-9]+)\.?$");
                // The numbers are placed in the order of the input, so "l. 7. 8 § 9. 10" gives
                // "triplenext: 7 0 8 9 10 0".
                targetLink = $"triplenext: {x.Groups[1].Value} 0 {x.Groups[2].Value} {x.Groups[3].Value} {x.Groups[4].Value} 0";
                labelLink = string.Empty;
                return true;
            }

            // l. 5 § 2. 6. 7
            if (Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+)\. ([0-9]+)\. ([0-9]+)\.?$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+)\. ([0-9]+)\. ([0-9]+)\.?$");
                // "l. 5 § 2. 6. 7" gives "triplenext: 5 2 6 0 7 0".
                targetLink = $"triplenext: {x.Groups[1].Value} {x.Groups[2].Value} {x.Groups[3].Value} 0 {x.Groups[4].Value} 0";
                labelLink = string.Empty;
                return true;
            }

            // l. 4. 3 pr. § 1 
            if (Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+) pr\. § ([0-9]+)\.?$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+) pr\. § ([0-9]+)\.?$");
                // Group 2 is written twice: "l. 4. 3 pr. § 1" gives "triplenext: 4 0 3 0 3 1".
                targetLink = $"triplenext: {x.Groups[1].Value} 0 {x.Groups[2].Value} 0 {x.Groups[2].Value} {x.Groups[3].Value}";
                labelLink = string.Empty;
                return true;
            }

            // l. 4. 3 pr. 5 § 1
            if (Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+) pr\. ([0-9]+) § ([0-9]+)\.?$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+) pr\. ([0-9]+) § ([0-9]+)\.?$");
                // "l. 4. 3 pr. 5 § 1" gives "triplenext: 4 0 3 0 5 1".
                targetLink = $"triplenext: {x.Groups[1].Value} 0 {x.Groups[2].Value} 0 {x.Groups[3].Value} {x.Groups[4].Value}";
                labelLink = string.Empty;
                return true;
            }

            // l. 4. pr. § 1. 2
            if (Regex.Match(reflink, @"^l\. ([0-9]+)\. pr\. § ([0-9]+)\. ([0-9]+)\.?$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+)\. pr\. § ([0-9]+)\. ([0-9]+)\.?$");
                // One law fills all three pairs: "l. 4. pr. § 1. 2" gives "triplenext: 4 0 4 1 4
                // 2".
                targetLink = $"triplenext: {x.Groups[1].Value} 0 {x.Groups[1].Value} {x.Groups[2].Value} {x.Groups[1].Value} {x.Groups[3].Value}";
                labelLink = string.Empty;
                return true;
            }

            // l. 5 pr. 1 § 2. 3
            if (Regex.Match(reflink, @"^l\. ([0-9]+) pr\. ([0-9]+) § ([0-9]+)\. ([0-9]+)\.?$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. ([0-9]+) § ([0-9]+)\. ([0-9]+)\.?$");
                // The second law is repeated for its two paragraphs: "l. 5 pr. 1 § 2. 3" gives
                // "triplenext: 5 0 1 2 1 3".
                targetLink = $"triplenext: {x.Groups[1].Value} 0 {x.Groups[2].Value} {x.Groups[3].Value} {x.Groups[2].Value} {x.Groups[4].Value}";
                labelLink = string.Empty;
                return true;
            }

            // l. 3 pr. 4 pr. § 1
            if (Regex.Match(reflink, @"^l\. ([0-9]+) pr\. ([0-9]+) pr\. § ([0-9]+)\.?$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. ([0-9]+) pr\. § ([0-9]+)\.?$");
                // "l. 3 pr. 4 pr. § 1" gives "triplenext: 3 0 4 0 4 1".
                targetLink = $"triplenext: {x.Groups[1].Value} 0 {x.Groups[2].Value} 0 {x.Groups[2].Value} {x.Groups[3].Value}";
                labelLink = string.Empty;
                return true;
            }

            // l. 1. 5. 7 cit.
            if (Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+)\. ([0-9]+) (eod|cit)\.?$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+)\. ([0-9]+) (eod|cit)\.?$");
                // Three laws with no paragraphs after "cit." or "eod." give "tripleprevious: 1 0 5
                // 0 7 0"; the final period is optional.
                targetLink = $"tripleprevious: {x.Groups[1].Value} 0 {x.Groups[2].Value} 0 {x.Groups[3].Value} 0";
                labelLink = string.Empty;
                return true;
            }

            // l. 5 § 6 a C. 5, 16 = C. 5, 16, 5, 6a
            if (Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+) ?([a-z])\.? (C|D|I)\. ([0-9]+), ([0-9]+)\.?$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+) ?([a-z])\.? (C|D|I)\. ([0-9]+), ([0-9]+)\.?$");
                // This allows a period after the letter and also the I. work. Forms without that
                // period and with C. or D. are already taken by the lettered check above, which
                // gives the same shape of output.
                targetLink = $"{x.Groups[4].Value}. {x.Groups[5].Value}, {x.Groups[6].Value}, {x.Groups[1].Value}, {x.Groups[2].Value}{x.Groups[3].Value}";
                labelLink = $"{x.Groups[4].Value}.{x.Groups[5].Value}.{x.Groups[6].Value}.{x.Groups[1].Value}.{x.Groups[2].Value}{x.Groups[3].Value}";
                return true;
            }

            // l. 31 § 13 a D. 32 = D. 32, 31, 13a
            if (Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+) ?([a-z])\.? D\. (3[0-2])\.?$").Success) {
                Match x = Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+) ?([a-z])\.? D\. (3[0-2])\.?$");
                // Lettered paragraph in D. 30 to 32, which have no title number: "l. 31 § 13 a D.
                // 32" gives the label "D.32.31.13a".
                targetLink = $"D. {x.Groups[4].Value}, {x.Groups[1].Value}, {x.Groups[2].Value}{x.Groups[3].Value}";
                labelLink = $"D.{x.Groups[4].Value}.{x.Groups[1].Value}.{x.Groups[2].Value}{x.Groups[3].Value}";
                return true;
            }

            // Ulp. princ. § 1.
            if (Regex.Match(reflink, @"^(Ulp)\.? princ\. § ([0-9]+)\.?$").Success) {
                Match x = Regex.Match(reflink, @"^(Ulp)\.? princ\. § ([0-9]+)\.?$");
                // "princ." is placed in book 1: "Ulp. princ. § 1." gives "Epit. Ulp. 1, 1".
                targetLink = "Epit. " + x.Groups[1].Value + ". 1, " + x.Groups[2].Value;
                labelLink = "Epit." + x.Groups[1].Value + ".1." + x.Groups[2].Value;
                return true;
            }

            // Ulp. 1 § 6.
            if (Regex.Match(reflink, @"^(Ulp)\.? ([0-9]+) § ([0-9]+)\.?$").Success) {
                Match x = Regex.Match(reflink, @"^(Ulp)\.? ([0-9]+) § ([0-9]+)\.?$");
                // The book here must be digits and is not passed through ParseRoman: "Ulp. 1 § 6."
                // gives "Epit. Ulp. 1, 6".
                targetLink = $"Epit. {x.Groups[1].Value}. {x.Groups[2].Value}, {x.Groups[3].Value}";
                labelLink = $"Epit.{x.Groups[1].Value}.{x.Groups[2].Value}.{x.Groups[3].Value}";
                return true;
            }

            // Reached only when no pattern matched; any substitutions already applied and
            // substList additions remain.
            targetLink = null;
            labelLink = null;
            return false;
        }
    }
}
