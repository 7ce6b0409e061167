/*
 * Extension methods that classify a single char by Unicode category and strip combining diacritics
 * from text. The two description methods test the char against regex category classes and format
 * the results as flag strings. The diacritic methods decompose to FormD and drop nonspacing marks.
 * The char overload first asks IsAllowedUnicodeChar whether to touch the char at all.
 */
using System;
using System.Collections.Concurrent;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;


namespace GreekUtilities
{
    public static class CharacterProcessingExtensions
    {
        public static string GetUnicodeCategoryDescription(this Char c)
        {
            return (CharUnicodeInfo.GetUnicodeCategory(c)).ToString();
        }
        /// <summary>
        /// Each regex runs on the one-character string, and \p{X} matches the whole
        /// general-category group, so 'a' gives L=True and \w=True. The {w,5} alignment right-pads
        /// to width 5, so " True" lines up with "False".
        /// </summary>
        public static string GetCategoryDescription(this Char c)
        {
            string pattern = @"\p{L}";
            bool l = Regex.IsMatch(c.ToString(), pattern);
            pattern = @"\p{M}";
            bool m = Regex.IsMatch(c.ToString(), pattern);
            pattern = @"\p{N}";
            bool n = Regex.IsMatch(c.ToString(), pattern);
            pattern = @"\p{P}";
            bool p = Regex.IsMatch(c.ToString(), pattern);
            pattern = @"\p{S}";
            bool s = Regex.IsMatch(c.ToString(), pattern);
            pattern = @"\p{Z}";
            bool z = Regex.IsMatch(c.ToString(), pattern);
            pattern = @"\p{C}";
            bool cc = Regex.IsMatch(c.ToString(), pattern);
            pattern = @"\w";
            bool w = Regex.IsMatch(c.ToString(), pattern);
            pattern = @"\s";
            bool r = Regex.IsMatch(c.ToString(), pattern);

            return
                $"[L={l} M={m} N={n} P={p} S={s} Z={z} C={cc}] \\w={w,5} \\s={r,5}"
                ;
        }
        /// <summary>
        /// Fills three fixed slots with a letter or a blank, so '.' gives " [ ] [ ] [P] " and 'a'
        /// gives " [W] [L] [ ] ".
        /// </summary>
        public static string GetMainCategoryDescription(this Char c)
        {
            string pattern = @"\p{L}";
            bool l = Regex.IsMatch(c.ToString(), pattern);
            pattern = @"\p{P}";
            bool p = Regex.IsMatch(c.ToString(), pattern);
            pattern = @"\w";
            bool w = Regex.IsMatch(c.ToString(), pattern);

            string lm = " ";
            string pm = " ";
            string wm = " ";
            if (l)
            {
                lm = "L";
            }
            if (p)
            {
                pm = "P";
            }
            if (w)
            {
                wm = "W";
            }

            return $" [{wm}] [{lm}] [{pm}] ";
        } 

        /// <summary>
        /// FormD splits a precomposed letter into a base char plus combining marks, and the marks
        /// are dropped here. For example, "ά" becomes "α" followed by U+0301, which leaves "α".
        /// Each kept char is still passed through the char overload.
        /// </summary>
        public static string RemoveDiacritics(this string text)
        {
            String normalized = text.Normalize(NormalizationForm.FormD);
            StringBuilder sb = new StringBuilder();

            foreach (char c in normalized)
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                    sb.Append(RemoveDiacritics(c));

            return sb.ToString();
        }

        /// <summary>
        /// Returns the stripped char only when exactly one non-mark char remains after
        /// decomposition. If the decomposition leaves several base chars or none, the original char
        /// comes back unchanged.
        /// </summary>
        public static Char RemoveDiacritics(this Char c)
        {
            // Surrogates, private-use and unassigned chars are returned as they are, without
            // normalization.
            if (!IsAllowedUnicodeChar(c))
                return c;

            String normalizedString = c.ToString().Normalize(NormalizationForm.FormD);
            StringBuilder stringBuilder = new StringBuilder();

            foreach (Char cc in normalizedString)
            {
                UnicodeCategory ucat = CharUnicodeInfo.GetUnicodeCategory(cc);

                if (ucat != UnicodeCategory.NonSpacingMark)
                    stringBuilder.Append(cc);
            }
            string s = stringBuilder.ToString();
            if ((s.Length > 1) || (s.Length == 0))
            {
                return c;
            }
            else
            {
                return s[0];
            }
        }
        public static bool IsSurrogate(this Char c)
        {
            // The single range covers both high and low surrogate halves.
            return (0xD800 <= c) && (c <= 0xDFFF);
        }
        /// <summary>
        /// Only Surrogate, PrivateUse and OtherNotAssigned set false. Every other category,
        /// including punctuation and symbols that have no case label, keeps the initial true.
        /// </summary>
        public static bool IsAllowedUnicodeChar(this Char c)
        {
            bool valid = true;

            var ucat = CharUnicodeInfo.GetUnicodeCategory(c);

            switch (ucat)
            {
                case UnicodeCategory.UppercaseLetter:
                case UnicodeCategory.LowercaseLetter:
                case UnicodeCategory.TitlecaseLetter:
                case UnicodeCategory.ModifierLetter:
                case UnicodeCategory.OtherLetter:
                case UnicodeCategory.NonSpacingMark:
                case UnicodeCategory.SpacingCombiningMark:
                case UnicodeCategory.EnclosingMark:
                case UnicodeCategory.DecimalDigitNumber:
                case UnicodeCategory.LetterNumber:
                case UnicodeCategory.OtherNumber:
                case UnicodeCategory.SpaceSeparator:
                case UnicodeCategory.LineSeparator:
                case UnicodeCategory.ParagraphSeparator:
                case UnicodeCategory.Control:
                case UnicodeCategory.Format:
                    break;
                case UnicodeCategory.Surrogate:
                    valid = false;
                    break;
                case UnicodeCategory.PrivateUse:
                    valid = false;
                    break;
                case UnicodeCategory.OtherNotAssigned:
                    valid = false;
                    break;
            }

            return valid;
        }
    }
    /// <summary>
    /// None is listed first, so it has the value 0 and is the default for an uninitialized
    /// LanguageType.
    /// </summary>
    public enum LanguageType
    {
        None,
        Greek,
        Latin,
        Other,
        Betacode
    }
}
