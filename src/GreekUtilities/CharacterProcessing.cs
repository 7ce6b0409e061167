using System;
using System.Text;

namespace GreekUtilities
{
    /// <summary>
    /// Greek text handling for searching: detection of Greek letters, the one-letter simple
    /// betacode, word-final sigma and Unicode normalization.
    /// </summary>
    public class CharacterProcessing
    {
        /// <summary>
        /// Simple betacode letter of each lower-case Greek letter from alpha (U+03B1) to omega
        /// (U+03C9); final sigma and sigma both give "s".
        /// </summary>
        private const string betacodeLetters = "abgdezhqiklmncoprsstufxyw";

        private readonly bool lowerCase;
        private readonly bool decompose;

        /// <summary>
        /// lowerCase makes ConvertToSimpleBetacode write lower-case letters only; decompose makes
        /// NormalizeUnicode use the decomposed form D instead of the composed form C.
        /// </summary>
        public CharacterProcessing(bool lowerCase, bool decompose)
        {
            this.lowerCase = lowerCase;
            this.decompose = decompose;
        }

        /// <summary>
        /// True for a letter of the Greek and Coptic or the Greek Extended block, so accented
        /// letters count as well; marks and Greek punctuation do not.
        /// </summary>
        private static bool IsGreekLetter(char c)
        {
            return char.IsLetter(c) && ((c >= '\u0370' && c <= '\u03FF') || (c >= '\u1F00' && c <= '\u1FFF'));
        }

        public bool ContainsGreekChar(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            foreach (char c in text)
            {
                if (IsGreekLetter(c))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes each Greek letter as one Latin letter without accents and breathings, for
        /// example "λόγος" gives "logos". Every other char is kept, so the result has the length
        /// of the input and an index into one is an index into the other.
        /// </summary>
        public string ConvertToSimpleBetacode(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            StringBuilder sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                if (!IsGreekLetter(c))
                {
                    sb.Append(c);
                    continue;
                }
                char baseLetter = c.RemoveDiacritics();
                char lower = char.ToLowerInvariant(baseLetter);
                if (lower < '\u03B1' || lower > '\u03C9')
                {
                    // Archaic letters and symbols have no simple betacode and stay as they are.
                    sb.Append(c);
                    continue;
                }
                char latin = betacodeLetters[lower - '\u03B1'];
                sb.Append(char.IsUpper(baseLetter) && !lowerCase ? char.ToUpperInvariant(latin) : latin);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Turns σ at the end of a word into ς. A σ followed by a char that is no letter ends a
        /// word; a σ at the end of the text ends a word only when ignoreFollowing is set, since
        /// otherwise more letters may still follow it.
        /// </summary>
        public string ProcessEndingSigma(string text, bool ignoreFollowing)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (chars[i] != 'σ')
                {
                    continue;
                }
                bool atEnd = i == chars.Length - 1;
                if ((atEnd && ignoreFollowing) || (!atEnd && !char.IsLetter(chars[i + 1])))
                {
                    chars[i] = 'ς';
                }
            }
            return new string(chars);
        }

        public string NormalizeUnicode(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            return text.Normalize(decompose ? NormalizationForm.FormD : NormalizationForm.FormC);
        }
    }
}
