/*
 * Checks AmanuensisLogic and the parser helpers on the shipped sample databases, without any form.
 * It covers the loaded Romtext and dictionary books and their lookup tables, references resolving
 * to paragraphs, the dictionary cache and missing database files. It also covers the reference log
 * dump, tag parsing, citation conversion and loading a translation catalogue. Many asserts read
 * static tables on AmanuensisParser, which hold the results of the latest load, so each test reads
 * them after its own load.
 */
using System.Globalization;
using System.Text;
using AmanuensisCore;

namespace Amanuensis.Tests
{
    public class LogicLoadTests
    {
        [Fact]
        public void LoadersReadTheShippedDatabases()
        {
            // LoadedLogic gives a logic that has already read the shipped databases.
            AmanuensisLogic logic = TestProperties.LoadedLogic();

            List<Paragraph> romtext = logic.romtextBook.Book;
            // The sample has 23 paragraphs; the last ones are sources other than the Digest.
            Assert.Equal(23, romtext.Count);
            Assert.Equal("D. 1, 1, 1, 0 Ulp. 1 inst.", romtext[0].Header.Trim());
            Assert.Equal(30, romtext[0].AuthorIndex);
            // Each paragraph is its lines and one empty line in the Context tab.
            for (int i = 1; i < romtext.Count; i++)
            {
                // Worked: a paragraph at position 0 with 3 lines puts the next one at 0 + 3 + 1 =
                // 4, the extra line being the blank separator.
                Assert.Equal(romtext[i - 1].BookPosition + romtext[i - 1].LineCount + 1, romtext[i].BookPosition);
            }
            Paragraph commentary = romtext[22];
            Assert.Equal("Comm. De actionibus", commentary.Header.Trim());
            Assert.Equal(4, commentary.LineCount);
            Assert.Equal("ACO 1.1, 2, lines 12-14", romtext[21].Header.Trim());
            Paragraph novel = romtext[20];
            Assert.True(novel.IsGreek);
            Assert.Equal(3, novel.LineCount);
            // The title table maps a header without its trailing space to its paragraph's first
            // line in the Context tab.
            Assert.Equal(romtext[13].BookPosition, AmanuensisParser.RomtextLineTitleDic["D. 1, 3, 32 Iul. 84 dig."]);
            // The key list must already be in the order OrderBy gives it.
            Assert.Equal(AmanuensisParser.RomtextTitleKeysList.OrderBy(t => t).ToList(), AmanuensisParser.RomtextTitleKeysList);

            Assert.Equal(20, logic.HSBook.Book.Count);
            Assert.Equal(1, AmanuensisParser.HSLineLemmaDic["Actio"]);
            Assert.StartsWith("        a) Klage aus Stipulation D.2.14.7", logic.HSBook.Book[4].Body);
            Assert.DoesNotContain("Pactio", AmanuensisParser.HSLemmasKeysList);
        }

        [Fact]
        public void HSReferenceLeadsToItsRomtextParagraph()
        {
            AmanuensisLogic logic = TestProperties.LoadedLogic();

            // A label is the compact form of a reference; the table maps it to the spaced form the
            // Romtext headers use.
            string target = AmanuensisParser.HSLabelToRefDic["D.1.1.10.1"];
            Assert.Equal("D. 1, 1, 10, 1", target);
            Paragraph paragraph = logic.romtextBook.Book.Single(p => p.Header.StartsWith("D. 1, 1, 10, 1 "));
            // A reference with a paragraph of its own resolves to that paragraph's first line.
            Assert.Equal(paragraph.BookPosition, AmanuensisParser.GetNearestLineInRomtext(target));
            // D.1.1.2 resolves to the position of Romtext entry 2, the paragraph the lookup takes
            // as the nearest one.
            Assert.Equal(logic.romtextBook.Book[2].BookPosition, AmanuensisParser.GetNearestLineInRomtext(AmanuensisParser.HSLabelToRefDic["D.1.1.2"]));
            Assert.Contains("xyz 12", logic.HSBook.Book[14].Body);
            // Entry 14 holds one reference that cannot be resolved, and BadReferencesRangesList
            // records exactly one range for it.
            Assert.Single(AmanuensisParser.BadReferencesRangesList[14]);
        }

        [Fact]
        public void CachedHSGivesTheParsedDictionaryBack()
        {
            // Clearing the cache first makes the first load parse the text and write the cache;
            // the second load then reads it back.
            AmanuensisParser.DeleteCacheDirectory();
            TestProperties properties = new TestProperties { CachedHS = true };
            AmanuensisLogic parsed = TestProperties.LoadedLogic(properties);
            List<string> parsedBodies = parsed.HSBook.Book.Select(p => p.Body).ToList();
            // Copies are taken so that the comparison is not made against tables the second load
            // has filled.
            var parsedLemmas = new Dictionary<string, int>(AmanuensisParser.HSLineLemmaDic);
            var parsedReferences = AmanuensisParser.ReferencesRangesList[3].ToList();

            AmanuensisLogic cached = TestProperties.LoadedLogic(properties);
            // Cleared again so no later test starts from this cache.
            AmanuensisParser.DeleteCacheDirectory();

            Assert.Equal(parsedBodies, cached.HSBook.Book.Select(p => p.Body).ToList());
            Assert.Equal(parsedLemmas, AmanuensisParser.HSLineLemmaDic);
            Assert.Equal(parsedReferences, AmanuensisParser.ReferencesRangesList[3]);
            Assert.EndsWith("HS.txt", AmanuensisLogic.HSTextFile);
        }

        [Fact]
        public void MissingDatabasesAreReported()
        {
            string empty = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "amanuensis-empty")).FullName;
            // An empty folder stands for missing database files: each check and loader returns
            // false.
            AmanuensisLogic logic = new AmanuensisLogic(new TestProperties(), "trace", empty, "romtext.txt", "", AmanuensisType.RomanLaw);

            Assert.False(logic.VerifyDatabase());
            Assert.False(logic.LoadLatinTextTxtFile());
            Assert.False(logic.LoadHSTextTxtFile());
        }

        [Fact]
        public void ReferenceDumpListsTheFormsOfTheLemmaInTheReferencedParagraph()
        {
            // RefLinksMask limits the dump to labels matching the pattern, here those starting
            // with D.1.1.10.
            TestProperties properties = new TestProperties { RefLinksMask = @"^D\.1\.1\.10" };
            AmanuensisLogic logic = TestProperties.LoadedLogic(properties);
            StringBuilder context = new StringBuilder();
            foreach (Paragraph paragraph in logic.romtextBook.Book)
            {
                // The Context tab's lines are rebuilt here, the same lines the dump searches for a
                // lemma's forms.
                ParagraphBook.OutputParagraph(context, paragraph);
            }

            string[] lines = context.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            // The last form runs to the end of its line.
            int formsLine = Array.IndexOf(lines, "Depositarius rem depositam reddere tenetur, cum primum deponens eam repetierit.");
            lines[formsLine] = "Depositarius rem depositam";

            AmanuensisDump.References(properties, logic.HSBook.Book, lines);
            // The dump writes its report to log/Amanuensis_reflinks.log under the working folder,
            // read back after each run.
            string log = File.ReadAllText(Path.Combine(Directory.GetCurrentDirectory(), "log", "Amanuensis_reflinks.log"));
            Assert.Contains("  D.1.1.10.1 => D. 1, 1, 10, 1 => D. 1, 1, 10, 1 Ulp. 1 reg.", log);
            // A form is reported with the first line of the referenced paragraph.
            Assert.Contains("     forms: Depositarius, depositam (line " + logic.romtextBook.Book[8].BookPosition + ")", log);
            Assert.Contains("Total refs count     : 2", log);

            // Without its entry the label stays unresolved: it is starred, shown as <null>, and
            // counted as unresolved.
            AmanuensisParser.HSLabelToRefDic.Remove("D.1.1.10.1");
            AmanuensisDump.References(properties, logic.HSBook.Book, lines);
            log = File.ReadAllText(Path.Combine(Directory.GetCurrentDirectory(), "log", "Amanuensis_reflinks.log"));
            Assert.Contains(" *D.1.1.10.1 => <null>", log);
            Assert.Contains("Refs count unresolved: 1", log);
        }

        [Fact]
        public void AGreaterThanSignBeforeATagLeavesTheTagFormatted()
        {
            TestProperties.LoadedLogic();
            // A bare > between tags is kept as text and does not upset the parsing of the tag
            // after it.
            Assert.Equal("Klage > Handlung", AmanuensisParser.Parse("<trans>Klage</trans> > <trans>Handlung</trans>", 1000));
        }

        [Fact]
        public void CitationsKeepTheLetterOnTheirLastNumber()
        {
            List<string> notes = new List<string>();
            // A letter after the last number stays on it, in the target and in the compact label
            // alike.
            Assert.True(AmanuensisReflinks.TransformRefLinkWithLabel("Ulp. 11, 25a", out string target, out string label, ref notes));
            Assert.Equal("Epit. Ulp. 11, 25a", target);
            Assert.Equal("Epit.Ulp.11.25a", label);
            Assert.True(AmanuensisReflinks.TransformRefLinkWithLabel("Gai. 3, 15a", out target, out label, ref notes));
            Assert.Equal("Gai.3.15a", label);
            Assert.True(AmanuensisReflinks.TransformRefLinkWithLabel("Paul. 2, 31, 4a", out target, out label, ref notes));
            Assert.Equal("Paul.2.31.4a", label);
            // A section number written before the title moves to the end: § 16 a D. 2, 13 becomes
            // D. 2, 13, 16a, with the letter joined on.
            Assert.True(AmanuensisReflinks.TransformRefLinkWithLabel("§ 16 a D. 2, 13", out target, out label, ref notes));
            Assert.Equal("D. 2, 13, 16a", target);
            Assert.Equal("D.2.13.16a", label);
        }

        [Fact]
        public void PartialCitationsAreCompletedFromTheirNeighbour()
        {
            // eod. takes its title from the neighbouring citation l. 5 D. 12, 1, which gives D.
            // 12, 1, 5.
            Tuple<string, string, string> completed = AmanuensisReflinks.TransformFromAnotherRefLink("eod.", "<ref>l. 5 D. 12, 1</ref>; <ref>eod.</ref>", string.Empty);
            Assert.Equal("D. 12, 1, 5", completed.Item1);

            // Neither the repeated citation nor the one between converts.
            Task<Tuple<string, string, string>> walk = Task.Run(() => AmanuensisReflinks.TransformFromAnotherRefLink("§ 2", "<ref>§ 2</ref> <ref>cit.</ref> <ref>§ 2</ref>", string.Empty));
            Assert.True(walk.Wait(10000));
            Assert.True(string.IsNullOrEmpty(walk.Result.Item1));
            // The overload with the extra arguments must give no conversion either.
            walk = Task.Run(() => AmanuensisReflinks.TransformFromAnotherRefLink("§ 2", "<ref>§ 2</ref> <ref>cit.</ref> <ref>§ 2</ref>", string.Empty, "3", null));
            Assert.True(walk.Wait(10000));
            Assert.True(string.IsNullOrEmpty(walk.Result.Item1));
        }

        [Fact]
        public void CatalogueLineBreakEscapesBecomeLineBreaks()
        {
            // A one-entry catalogue read from memory: the \n escape in msgstr becomes
            // Environment.NewLine.
            new LangStrings(CultureInfo.GetCultureInfo("de"), new MemoryStream(Encoding.UTF8.GetBytes("msgid \"A\"\nmsgstr \"Eins\\nZwei\"\n")));
            Assert.Equal("Eins" + Environment.NewLine + "Zwei", LangStrings.Translate("A"));
            // Translate is static, so the shipped English catalogue is loaded again for the tests
            // that follow.
            new LangStrings(CultureInfo.GetCultureInfo("en"), AmanuensisLogic.ResourcesDir, "Strings.po");
        }
    }
}
