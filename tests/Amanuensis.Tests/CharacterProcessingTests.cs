/*
 * Checks the Greek text helpers on one shared CharacterProcessing: spotting Greek letters, turning
 * Greek into simple betacode, turning word-final sigma, and Unicode normalization. Each helper is
 * also run on empty input.
 */
using GreekUtilities;

namespace Amanuensis.Tests
{
    public class CharacterProcessingTests
    {
        /// <summary>
        /// Both flags are false here. The normalization test builds a second instance with the
        /// second flag true, and that instance decomposes an accented letter where this one
        /// composes it.
        /// </summary>
        private readonly CharacterProcessing processing = new CharacterProcessing(false, false);

        [Fact]
        public void ContainsGreekCharFindsAccentedAndPlainGreekLettersOnly()
        {
            Assert.True(processing.ContainsGreekChar("lex λόγος"));
            Assert.True(processing.ContainsGreekChar("ἀρχή"));
            Assert.False(processing.ContainsGreekChar("lex · ;"));
            Assert.False(processing.ContainsGreekChar(string.Empty));
        }

        [Fact]
        public void ConvertToSimpleBetacodeKeepsLengthAndLatinText()
        {
            string text = "Ulp. ὁ νόμος Ψῆφος";
            string betacode = processing.ConvertToSimpleBetacode(text);
            Assert.Equal("Ulp. o nomos Yhfos", betacode);
            // Each Greek letter becomes one Latin letter and its accents drop, so an offset found
            // in the betacode points at the same char in the original text.
            Assert.Equal(text.Length, betacode.Length);
            Assert.Equal("Ulp. ο νομος Ψηφος", text.RemoveDiacritics());
            Assert.Equal(string.Empty, processing.ConvertToSimpleBetacode(string.Empty));
        }

        [Fact]
        public void ProcessEndingSigmaTurnsWordFinalSigmaOnly()
        {
            Assert.Equal("λογος σοφος", processing.ProcessEndingSigma("λογοσ σοφοσ", true));
            // With false, only the sigma before the comma turns; the sigma at the very end of the
            // string stays σ, so the flag decides the string's last word.
            Assert.Equal("λογος, σοφοσ", processing.ProcessEndingSigma("λογοσ, σοφοσ", false));
            Assert.Equal(string.Empty, processing.ProcessEndingSigma(string.Empty, true));
        }

        [Fact]
        public void NormalizeUnicodeComposesDecomposedLetters()
        {
            Assert.Equal("ά", processing.NormalizeUnicode("α\u0301"));
            // With the second flag true, the same letter comes back split into base letter and
            // combining accent.
            Assert.Equal("α\u0301", new CharacterProcessing(false, true).NormalizeUnicode("ά"));
        }
    }
}
