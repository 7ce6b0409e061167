/*
 * Drives the main form's searches end to end on the sample database. The tests cover what the
 * views show at start, a wildcard search with a jump to a hit, an empty search, the search
 * history, Greek input and a regular-expression search. Every results view begins with a "Hits: n"
 * line and the tests read lines by index from it, so they rest on that layout and on the shipped
 * data.
 */
using AmanuensisCore;
using FastColoredTextBoxNS;

namespace Amanuensis.Tests
{
    public class FormSearchTests
    {
        [Fact]
        public void StartShowsTheRomtextAndTheDictionary()
        {
            using (RunningForm running = new RunningForm())
            {
                MyFCTB context = running.Find<MyFCTB>("fctbBook");
                MyFCTB dictionary = running.Find<MyFCTB>("HSFctbBook");
                // A header keeps its trailing space in the view; the loader tests compare headers
                // only after Trim.
                Assert.Equal("D. 1, 1, 1, 0 Ulp. 1 inst. ", context.Lines[0]);
                Assert.Equal("Heres, qui hereditatem adiit, creditoribus defuncti tenetur. hereditatis autem aditio fieri non potest sine voluntate heredis.", context.Lines[7]);
                Assert.Equal("Abdicare ablehnen, niederlegen: tutelam abdicare D.1.1.11.", dictionary.Lines[0]);
                // The lemma list holds one item per lemma of the sample dictionary, 14 in all.
                Assert.Equal(14, running.Find<ComboBox>("ComboLemmas").Items.Count);
            }
        }

        [Fact]
        public void SearchButtonListsHitsAndDoubleClickJumpsToTheParagraph()
        {
            using (RunningForm running = new RunningForm())
            {
                // The trailing asterisk acts as a wildcard, and foundWords lists each matched form
                // with its count.
                MyFCTB results = running.Search("tutor*");
                Assert.Equal("Hits: 1", results.Lines[0]);
                Assert.Equal("D. 1, 1, 11 Paul. 14 ad Sab. ", results.Lines[2]);
                Assert.Equal("tutor (1)", running.Find<MyFCTB>("foundWords").Lines[0]);
                // Searching leaves tabControlRomtext on its first tab; only the double-click below
                // switches it.
                Assert.Equal(0, running.Find<TabControl>("tabControlRomtext").SelectedIndex);

                Point point = results.PlaceToPoint(new Place(3, 3));
                // A double-click on a hit line switches to index 1 and sets bookLocation to the
                // paragraph's first line, its header.
                RunningForm.Raise(results, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, point.X + 1, point.Y + 2, 0));

                MyFCTB context = running.Find<MyFCTB>("fctbBook");
                int line = running.Form.logic.romtextBook.Book[9].BookPosition;
                Assert.Equal(1, running.Find<TabControl>("tabControlRomtext").SelectedIndex);
                Assert.Equal(line, context.bookLocation.LineIndex);
                Assert.StartsWith("D. 1, 1, 11 Paul.", context.Lines[context.bookLocation.LineIndex]);
            }
        }

        [Fact]
        public void EmptySearchFillsTheDigestTab()
        {
            using (RunningForm running = new RunningForm())
            {
                // Whitespace alone counts as an empty search, which fills the digest tab with all
                // its 16 entries.
                running.Search("  ");
                MyFCTB digest = running.Find<MyFCTB>("newSearchDigestOut");
                Assert.Equal("Hits: 16", digest.Lines[0]);
                Assert.StartsWith("D. 2, 14, 7 Cels.", digest.Lines[2]);
            }
        }

        [Fact]
        public void HistoryGoesBackAndForwardThroughTheSearches()
        {
            using (RunningForm running = new RunningForm())
            {
                TextBox find = running.Find<TextBox>("textBoxStandardFind");
                running.Search("tutor");
                MyFCTB results = running.Search("leges");
                Assert.Equal("Hits: 3", results.Lines[0]);

                running.Find<Button>("buttonHistoryBack").PerformClick();
                Assert.Equal("tutor", find.Text);
                Assert.Equal("Hits: 1", results.Lines[0]);
                // At the oldest search the back button is disabled.
                Assert.False(running.Find<Button>("buttonHistoryBack").Enabled);

                // Alt+Right on the form does what the forward button does.
                RunningForm.Raise(running.Form, "OnKeyUp", new KeyEventArgs(Keys.Alt | Keys.Right));
                Assert.Equal("leges", find.Text);
                Assert.Equal("Hits: 3", results.Lines[0]);
            }
        }

        [Fact]
        public void GreekInputTurnsTypedLettersIntoGreekAndFindsGreekText()
        {
            using (RunningForm running = new RunningForm())
            {
                TextBox find = running.Find<TextBox>("textBoxStandardFind");
                // Ctrl+G in the search box ticks checkBoxGreek; from then on each typed Latin
                // letter is replaced by a Greek one.
                RunningForm.Raise(find, "OnKeyUp", new KeyEventArgs(Keys.Control | Keys.G));
                Assert.True(running.Find<CheckBox>("checkBoxGreek").Checked);
                foreach (char typed in "nomos")
                {
                    // Letters are inserted one at a time at the end, as typing would, so each
                    // insertion is converted; while typing, the final s becomes σ and not ς.
                    find.SelectionStart = find.TextLength;
                    find.SelectedText = typed.ToString();
                }
                Assert.Equal("νομοσ", find.Text);

                MyFCTB results = running.Search(find.Text);
                // Starting the search turns the word-final σ in the box into ς.
                Assert.Equal("νομος", find.Text);
                // The sample text has no match for νομος but one for νομον, so the form searched
                // must match exactly.
                Assert.Equal("Hits: 0", results.Lines[0]);
                running.Search("νομον");
                Assert.Equal("Hits: 1", results.Lines[0]);
                Assert.StartsWith("D. 1, 3, 2 Marcian.", results.Lines[2]);
            }
        }

        [Fact]
        public void RegularExpressionSearchShowsItsHits()
        {
            using (RunningForm running = new RunningForm())
            {
                // Index 1 of tabControlMain holds the regular-expression search.
                running.Find<TabControl>("tabControlMain").SelectedIndex = 1;
                running.Find<TextBox>("textBoxRegulEx").Text = @"\bleg(em|es|is)\b";
                running.Find<Button>("buttonSearchRegularEx").PerformClick();
                MyFCTB results = running.Find<MyFCTB>("newSearchOut");
                // The main results and the digest tab each carry their own count for the same
                // expression: 6 and 4.
                Assert.Equal("Hits: 6", results.Lines[0]);
                Assert.Equal("Hits: 4", running.Find<MyFCTB>("newSearchDigestOut").Lines[0]);
            }
        }
    }
}
