/*
 * Checks the search logic of a loaded AmanuensisLogic against the test databases. A search fills a
 * ParagraphBook's hit lists, the output methods turn those hits into text, and the line-to-chapter
 * lookups map lines of that text back to paragraphs. Each test runs a search before it reads book
 * fields or calls OutputIndicesR, PrepareSearchResultList or GetLocalHighlightRange, because those
 * read what the last search left. Highlight ranges are checked by cutting the span they name out
 * of the output lines.
 */
using AmanuensisCore;
using FastColoredTextBoxNS;
using GreekUtilities;
using System.Text.RegularExpressions;

namespace Amanuensis.Tests
{
    public class LogicSearchTests
    {
        /// <summary>
        /// xUnit builds a new instance for each fact, so every test gets its own logic and no
        /// search lists carry over between tests.
        /// </summary>
        private readonly AmanuensisLogic logic = TestProperties.LoadedLogic();

        /// <summary>
        /// Splits on CRLF as well as LF and keeps empty entries, so blank separator lines stay in
        /// place and the indices match the output's line numbers.
        /// </summary>
        private static string[] Lines(string text)
        {
            return text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
        }

        private static string TextOf(string[] lines, Tuple<Place, Place> range)
        {
            Assert.Equal(range.Item1.iLine, range.Item2.iLine);
            return lines[range.Item1.iLine].Substring(range.Item1.iChar, range.Item2.iChar - range.Item1.iChar);
        }

        [Fact]
        public void WildcardSearchListsHitsWhoseLinesLeadBackToTheirParagraphs()
        {
            // The trailing asterisk makes this a prefix search, which finds actio, actionem,
            // actione and actionibus, and also the capitalised Actio.
            logic.SearchStandard(ref logic.romtextBook, "actio*", LanguageType.Latin);
            ParagraphBook book = logic.romtextBook;
            // With false the output is a "Hits: n" line and then, for each hit, an empty line
            // followed by that paragraph's lines.
            string[] lines = Lines(logic.OutputIndicesR(ref logic.romtextBook, false));

            Assert.Equal(new List<int> { 0, 1, 3, 9, 14, 15, 18, 22 }, book.searchIndices);
            Assert.Equal("Hits: 8", lines[0]);
            Assert.Equal(string.Empty, lines[1]);
            int line = 2;
            foreach (int index in book.searchIndices)
            {
                // A header is the line after an empty line, and every line of the hit maps back.
                Assert.Equal(string.Empty, lines[line - 1]);
                Assert.Equal(book.Book[index].Header, lines[line]);
                Assert.Equal(index, logic.GetChapterFromLine(line));
                // Both the header and the hit's last line must map to the same index, so the
                // mapping covers the whole block and not just its first line.
                Assert.Equal(index, logic.GetChapterFromLine(line + book.Book[index].LineCount - 1));
                Assert.Equal(book.Book[index].BookPosition, logic.GetLineFromChapter(index));
                line += book.Book[index].LineCount + 1;
            }
            // Eleven ranges for eight paragraphs, because one paragraph can hold several matches;
            // each range keeps the case the word has in the text.
            Assert.Equal(new[] { "actio", "actionem", "actio", "actione", "actione", "Actio", "actionibus", "actionibus", "actionibus", "actionibus", "actionibus" },
                book.GlobalHighlightRanges.Select(r => TextOf(lines, r)));
            // Groups the matched words without regard to case, so Actio counts under actio and
            // gives actio 3. It returns the number of distinct forms and lists them alphabetically
            // with their counts.
            Assert.Equal(4, logic.PrepareSearchResultList());
            Assert.Equal(new List<string> { "actio (3)", "actione (2)", "actionem (1)", "actionibus (5)" }, book.searchResultsFormatted);
        }

        [Fact]
        public void GreekInputFindsTheGreekParagraphsOnly()
        {
            // Capitals become Greek letters only when Greek is the chosen language. The final
            // letter here is not a sigma, so ProcessEndingSigma leaves the word unchanged.
            string typed = logic.charProcessing.ProcessEndingSigma(logic.FilterInputText("NOMON", LanguageType.Greek), true);
            Assert.Equal("νομον", typed);
            Assert.Equal("NOMON", logic.FilterInputText("NOMON", LanguageType.Latin));

            // The accentless query still matches the accented νόμον, even though the search is run
            // with Latin as its language.
            logic.SearchStandard(ref logic.romtextBook, typed, LanguageType.Latin);
            Assert.Equal(new List<int> { 12 }, logic.romtextBook.searchIndices);
            Assert.Equal(new List<string> { "νόμον", "νόμον" }, logic.romtextBook.searchResults);

            List<Tuple<Place, Place>> ranges = new List<Tuple<Place, Place>>();
            // The ranges are relative to the paragraph's own Body and not to the search output,
            // which is why they are cut from Body lines below.
            logic.GetLocalHighlightRange(ref logic.romtextBook, 12, ranges, null);
            string[] context = Lines(logic.romtextBook.Book[12].Body);
            Assert.Equal(new[] { "νόμον", "νόμον" }, ranges.Select(r => TextOf(context, r)));
            // Both matches lie on the body's second line.
            Assert.All(ranges, r => Assert.Equal(1, r.Item1.iLine));
        }

        [Fact]
        public void SearchWithoutHitsClearsThePreviousOne()
        {
            logic.SearchStandard(ref logic.romtextBook, "leges", LanguageType.Latin);
            Assert.NotEmpty(logic.romtextBook.searchIndices);

            // A search without hits must empty every list the previous search filled, including
            // the digest indices and the highlight ranges.
            logic.SearchStandard(ref logic.romtextBook, "xyzzy", LanguageType.Latin);
            Assert.Empty(logic.romtextBook.searchIndices);
            Assert.Empty(logic.romtextBook.searchIndicesDigest);
            Assert.Empty(logic.romtextBook.searchResults);
            Assert.Equal("Hits: 0", Lines(logic.OutputIndicesR(ref logic.romtextBook, false))[0]);
            Assert.Empty(logic.romtextBook.GlobalHighlightRanges);
        }

        [Fact]
        public void DigestTabFollowsTheChronologyOfTheAuthors()
        {
            logic.FillDigestTab(ref logic.romtextBook, "D. ");
            ParagraphBook book = logic.romtextBook;
            string[] lines = Lines(logic.OutputIndicesRDigest2(ref logic.romtextBook));

            // Takes the word after "D. " and the run of digits, commas and spaces, e.g. "D. 1, 1,
            // 1 Ulp. 1 inst." yields "Ulp.".
            List<string> authors = book.searchIndicesDigest.Select(i => Regex.Match(book.Book[i].Header, @"^D\. [0-9, ]+ ([A-Za-z.]+)").Groups[1].Value).ToList();
            Assert.Equal(new List<string> { "Cels.", "Iul.", "Pomp.", "Gai.", "Flor.", "Pap.", "Ulp.", "Ulp.", "Ulp.", "Ulp.", "Ulp.", "Ulp.", "Paul.", "Marcian.", "Hermog.", "Anonymus" }, authors);
            // The order must equal a stable sort by AuthorIndex with ties broken by paragraph
            // index, so the six Ulp. paragraphs stay in book order.
            Assert.Equal(book.searchIndicesDigest.OrderBy(i => book.Book[i].AuthorIndex).ThenBy(i => i), book.searchIndicesDigest);
            int line = 2;
            foreach (int index in book.searchIndicesDigest)
            {
                Assert.Equal(book.Book[index].Header, lines[line]);
                // The line right after each header must map back to that paragraph in the digest
                // layout.
                Assert.Equal(index, logic.GetChapterFromLineDigest(line + 1));
                line += book.Book[index].LineCount + 1;
            }

            // After a standard search, searchIndicesDigest holds only the digest paragraphs among
            // the hits. For heredes it holds none. For rem it holds four in author order, which
            // puts 8 before 5.
            logic.SearchStandard(ref logic.romtextBook, "heredes", LanguageType.Latin);
            Assert.Equal(new List<int> { 20 }, book.searchIndices);
            Assert.Empty(book.searchIndicesDigest);
            logic.SearchStandard(ref logic.romtextBook, "rem", LanguageType.Latin);
            Assert.Equal(new List<int> { 0, 1, 8, 5 }, book.searchIndicesDigest);
        }

        [Fact]
        public void DictionaryResultsTakeThreeLinesAHit()
        {
            logic.SearchStandard(ref logic.HSBook, "klage", LanguageType.Latin);
            ParagraphBook book = logic.HSBook;
            string[] lines = Lines(logic.OutputIndicesR(ref logic.HSBook, true));
            AmanuensisParser.ApplyIndicesForFormatting(book.searchIndices);

            Assert.Equal(new List<int> { 1, 3, 4, 5 }, book.searchIndices);
            Assert.Equal("Hits: 4", lines[0]);
            for (int k = 0; k < book.searchIndices.Count; k++)
            {
                int index = book.searchIndices[k];
                Assert.Equal(string.Empty, lines[3 * k + 1]);
                Assert.Equal(book.Book[index].Body, lines[3 * k + 3]);
                Assert.True(book.TranslatePlace(new Place(4, 3 * k + 3), out Place place));
                Assert.Equal(index, place.iLine);
                // A paragraph without references must have no entry for its output line, so an
                // empty list stands in on the missing side.
                Assert.Equal(AmanuensisParser.ReferencesRangesList[index], AmanuensisParser._ReferencesRangesList.TryGetValue(3 * k + 3, out var refs) ? refs : new List<Tuple<int, int>>());
            }
            // A hit on a lemma line needs no lemma header; the others name their lemma.
            Assert.Equal(new[] { string.Empty, "Actio", "Actio", string.Empty }, Enumerable.Range(0, 4).Select(k => lines[3 * k + 2]));
            Assert.Equal(new[] { 5, 8 }, AmanuensisParser._SearchTitlesRangesList.Keys);
            Assert.Equal(new[] { "Klage", "Klage", "Klage", "Klage" }, book.GlobalHighlightRanges.Select(r => TextOf(lines, r)));
        }

        [Fact]
        public void RegularExpressionSearchFillsTheSameLists()
        {
            // The pattern takes leg followed by em, es or is as a whole word. Because Legem and
            // Leges are found too, the expression is matched without regard to case.
            logic.SearchRegularExpression(ref logic.romtextBook, @"\bleg(em|es|is)\b", LanguageType.Latin);
            Assert.Equal(new List<int> { 0, 3, 11, 13, 16, 17 }, logic.romtextBook.searchIndices);
            // The digest list is ordered by author just as in a standard search, so it is not
            // ascending.
            Assert.Equal(new List<int> { 13, 3, 11, 0 }, logic.romtextBook.searchIndicesDigest);
            Assert.Equal(new List<string> { "legis", "leges", "Legem", "legis", "Leges", "legis", "leges", "leges" }, logic.romtextBook.searchResults);
        }
    }
}
