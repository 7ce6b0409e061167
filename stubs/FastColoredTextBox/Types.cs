// Stand-in for the FastColoredTextBox library (not served by any registry here): the small
// types the program's text views use, written from their callers.
using System.Drawing;

namespace FastColoredTextBoxNS
{
    /// <summary>
    /// A position in the text: the char index in its line and the line index.
    /// </summary>
    public struct Place
    {
        public int iChar;
        public int iLine;

        public Place(int iChar, int iLine)
        {
            this.iChar = iChar;
            this.iLine = iLine;
        }

        /// <summary>
        /// Orders places by line, then by char.
        /// </summary>
        public static int Compare(Place a, Place b)
        {
            return a.iLine != b.iLine ? a.iLine.CompareTo(b.iLine) : a.iChar.CompareTo(b.iChar);
        }
    }

    public class Style
    {
    }

    /// <summary>
    /// Fore brush, back brush (either may be null) and font style of the chars it is set on.
    /// </summary>
    public class TextStyle : Style
    {
        public Brush ForeBrush { get; }
        public Brush BackgroundBrush { get; }
        public FontStyle FontStyle { get; }

        public TextStyle(Brush foreBrush, Brush backgroundBrush, FontStyle fontStyle)
        {
            ForeBrush = foreBrush;
            BackgroundBrush = backgroundBrush;
            FontStyle = fontStyle;
        }
    }

    /// <summary>
    /// A marked line, drawn in the left padding in the box's BookmarkColor.
    /// </summary>
    public class Bookmark
    {
        private readonly FastColoredTextBox tb;
        public int LineIndex { get; }

        public Bookmark(FastColoredTextBox tb, string name, int lineIndex)
        {
            this.tb = tb;
            LineIndex = lineIndex;
        }

        public void DoVisible()
        {
            tb.DoRangeVisible(new Range(tb, 0, LineIndex, 0, LineIndex), true);
        }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public Range ChangedRange { get; }

        public TextChangedEventArgs(Range changedRange)
        {
            ChangedRange = changedRange;
        }
    }

    /// <summary>
    /// Kept for the designer, which sets it from the form's resources.
    /// </summary>
    public class ServiceColors
    {
    }

    public enum FCTBAction
    {
        GoToDialog
    }

    /// <summary>
    /// The vertical scroll offset in pixels and its largest value.
    /// </summary>
    public class ScrollInfo
    {
        public int Value { get; set; }
        public int Maximum { get; internal set; }
    }
}
