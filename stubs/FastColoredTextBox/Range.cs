// Stand-in for the FastColoredTextBox library (not served by any registry here): a span of the
// text between two places, through which the program reads text and sets styles.
using System.Text.RegularExpressions;

namespace FastColoredTextBoxNS
{
    public class Range
    {
        private readonly FastColoredTextBox tb;
        private Place start;
        private Place end;

        public Range(FastColoredTextBox tb, Place start, Place end)
        {
            this.tb = tb;
            this.start = start;
            this.end = end;
        }

        public Range(FastColoredTextBox tb, int iStartChar, int iStartLine, int iEndChar, int iEndLine)
            : this(tb, new Place(iStartChar, iStartLine), new Place(iEndChar, iEndLine))
        {
        }

        public Place Start
        {
            get => start;
            set { start = value; tb.Invalidate(); }
        }

        public Place End
        {
            get => end;
            set { end = value; tb.Invalidate(); }
        }

        /// <summary>
        /// Start and End in text order, whichever way the range was made.
        /// </summary>
        internal Place From => Place.Compare(start, end) <= 0 ? start : end;
        internal Place To => Place.Compare(start, end) <= 0 ? end : start;

        public bool IsEmpty => Place.Compare(start, end) == 0;

        /// <summary>
        /// The text between the places, lines joined by "\r\n".
        /// </summary>
        public string Text => tb.GetText(From, To);

        public int TextLength => Text.Length;

        public bool Contains(Place place)
        {
            return Place.Compare(From, place) <= 0 && Place.Compare(place, To) <= 0;
        }

        /// <summary>
        /// The view repaints after every change anyway, so there is nothing to defer here.
        /// </summary>
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }

        public void SetStyle(Style style)
        {
            tb.ChangeStyle(From, To, style, true);
        }

        /// <summary>
        /// Sets the style on every match of the expression in the text of this range.
        /// </summary>
        public void SetStyle(Style style, string regexPattern, RegexOptions options)
        {
            string text = Text;
            foreach (Match match in Regex.Matches(text, regexPattern, options))
            {
                tb.ChangeStyle(PlaceAt(text, match.Index), PlaceAt(text, match.Index + match.Length), style, true);
            }
        }

        public void ClearStyle(params Style[] styles)
        {
            foreach (Style style in styles)
            {
                tb.ChangeStyle(From, To, style, false);
            }
        }

        /// <summary>
        /// The place of an offset into this range's text.
        /// </summary>
        private Place PlaceAt(string text, int offset)
        {
            Place place = From;
            for (int i = 0; i < offset; i++)
            {
                if (text[i] == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                {
                    continue;
                }
                place = text[i] == '\n' ? new Place(0, place.iLine + 1) : new Place(place.iChar + 1, place.iLine);
            }
            return place;
        }
    }
}
