/*
 * Drives the running main form through its dictionary pane on the shipped sample data. The tests
 * search it, step back and forward through its history, jump to lemmas from the lemma list, follow
 * links in entries to Romtext paragraphs and to other lemmas, and pick a word with the middle
 * button. The asserted line indexes and hit counts come from that sample data.
 */
using AmanuensisCore;
using FastColoredTextBoxNS;

namespace Amanuensis.Tests
{
    public class FormDictionaryTests
    {
        /// <summary>
        /// Ticking checkBoxHS opens the dictionary pane; DoEvents lets the form handle the change
        /// before a test reads the pane.
        /// </summary>
        private static RunningForm WithDictionary()
        {
            RunningForm running = new RunningForm();
            running.Find<CheckBox>("checkBoxHS").Checked = true;
            Application.DoEvents();
            return running;
        }

        /// <summary>
        /// Turns a text place into a mouse event two pixels inside that char's cell, so the hit
        /// test lands on the char and not on its edge. onEvent names the protected handler to
        /// raise.
        /// </summary>
        private static void Click(MyFCTB box, Place place, MouseButtons button, string onEvent = "OnMouseUp")
        {
            Point point = box.PlaceToPoint(place);
            RunningForm.Raise(box, onEvent, new MouseEventArgs(button, 1, point.X + 2, point.Y + 2, 0));
        }

        [Fact]
        public void DictionarySearchShowsHitsUnderTheirLemmaAndKeepsAHistory()
        {
            using (RunningForm running = WithDictionary())
            {
                TextBox find = running.Find<TextBox>("textBoxSearchHS");
                MyFCTB results = running.Find<MyFCTB>("HSSearchOut");
                find.Text = "klage";
                RunningForm.Raise(find, "OnKeyUp", new KeyEventArgs(Keys.Enter));
                // The results open with the hit count; hits follow, grouped under their lemma, so
                // Lines[5] is a lemma heading and Lines[6] one of its numbered senses.
                Assert.Equal("Hits: 4", results.Lines[0]);
                Assert.Equal("Actio", results.Lines[5]);
                Assert.StartsWith("    2) Klage:", results.Lines[6]);
                find.Text = "erbe";
                running.Find<Button>("buttonStartHSSearch").PerformClick();
                Assert.Equal("Hits: 1", results.Lines[0]);

                // Back restores the earlier search word and its results together; forward brings
                // the later search back.
                running.Find<Button>("buttonHSHistoryBack").PerformClick();
                Assert.Equal("klage", find.Text);
                Assert.Equal("Hits: 4", results.Lines[0]);
                running.Find<Button>("buttonHSHistoryForward").PerformClick();
                Assert.Equal("erbe", find.Text);

                // A double-click on a hit shows it in the dictionary.
                Point point = results.PlaceToPoint(new Place(3, 3));
                RunningForm.Raise(results, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, point.X + 2, point.Y + 2, 0));
                Assert.Equal(1, running.Find<TabControl>("tabControlHS").SelectedIndex);
                // The dictionary opens on index 1 of tabControlHS with the hit's line selected.
                Assert.Equal(13, running.Find<MyFCTB>("HSFctbBook").Selection.Start.iLine);
            }
        }

        [Fact]
        public void LemmaListGoesToTheLemma()
        {
            using (RunningForm running = WithDictionary())
            {
                // Choosing an item is enough: the book selects the lemma's heading word itself.
                running.Find<ComboBox>("ComboLemmas").SelectedItem = "Lex";
                MyFCTB book = running.Find<MyFCTB>("HSFctbBook");
                Assert.Equal("Lex", book.Selection.Text);
                Assert.Equal(14, book.Selection.Start.iLine);
            }
        }

        [Fact]
        public void LinksLeadToLemmaLevelAndRomtextAndBack()
        {
            using (RunningForm running = WithDictionary())
            {
                MyFCTB book = running.Find<MyFCTB>("HSFctbBook");
                MyFCTB context = running.Find<MyFCTB>("fctbBook");
                // Moving over a reference only turns the cursor into a hand; the left click below
                // follows it.
                Click(book, new Place(book.Lines[8].IndexOf("D.1.1.10.1") + 2, 8), MouseButtons.None, "OnMouseMove");
                Assert.Equal(Cursors.Hand, book.Cursor);

                // A reference shows its Romtext paragraph with the lemma's forms marked.
                Click(book, new Place(book.Lines[8].IndexOf("D.1.1.10.1") + 2, 8), MouseButtons.Left);
                // Romtext entry 8 is the paragraph the reference names, so its BookPosition is
                // where the context view must place the selection.
                int paragraph = running.Form.logic.romtextBook.Book[8].BookPosition;
                Assert.Equal(1, running.Find<TabControl>("tabControlRomtext").SelectedIndex);
                Assert.Equal(paragraph, context.Selection.Start.iLine);

                // A forwarder with a level goes to that level of its lemma, marked by an arrow.
                Click(book, new Place(book.Lines[5].IndexOf("actio") + 1, 5), MouseButtons.Left);
                // The arrow takes the place of one leading space before the sense number, so the
                // marked line keeps its width.
                Assert.StartsWith("   →2) Klage", book.Lines[3]);
                // An sdw forwarder goes to the lemma it names.
                Click(book, new Place(book.Lines[6].IndexOf("hereditatis") + 1, 6), MouseButtons.Left);
                Assert.StartsWith("   →1) Nachlass", book.Lines[11]);
                // Following the next link moves the arrow: the sense marked before loses it again.
                Assert.StartsWith("    2) Klage", book.Lines[3]);

                running.Find<Button>("buttonNavigationBackward").PerformClick();
                Assert.Equal(6, book.Selection.Start.iLine);
            }
        }

        [Fact]
        public void MiddleClickSelectsTheWordUnderTheMouse()
        {
            using (RunningForm running = new RunningForm())
            {
                MyFCTB context = running.Find<MyFCTB>("fctbBook");
                Click(context, new Place(7, 4), MouseButtons.Middle, "OnMouseDown");
                Assert.Equal("servus", context.Selection.Text);
            }
        }
    }
}
