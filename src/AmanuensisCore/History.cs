/*
 * A back/forward navigation history of fixed capacity. Entries is filled with Size nulls, and Top
 * is the index of the current element, or -1 while the history is empty. Push stores a new element
 * above Top and clears every slot above it. When the history is full, Push first shifts everything
 * down one slot and drops the oldest entry. Back and Forward move Top by one and return the
 * element now current, and Refresh writes the view state back into that element.
 */
using System.Collections.Generic;
using System.Text;

namespace AmanuensisCore
{
    public class History
    {
        public List<HistoryElement> Entries { get; set; }
        public int Size { get; private set; }

        /// <summary>
        /// Top ranges from -1 (empty) to Size - 1. Slots above Top hold forward entries only after
        /// Back has been called.
        /// </summary>
        int Top { get; set; }

        public bool ForwardPossible
        {
            get
            {
                // Push nulls every slot above the new Top, so right after a Push this is false
                // until Back has moved Top down.
                return (Top < Size - 1) && Entries[Top + 1] != null;
            }
        }

        public bool BackwardPossible
        {
            get
            {
                // Back moves to Top - 1 and returns that element, so with only one entry there is
                // nowhere to go back to.
                return Top > 0;
            }
        }

        public HistoryElement TopElement
        {
            get
            {
                // Entries always holds Size slots, so Count is 0 only when the history was built
                // with size 0.
                if (Entries.Count == 0 || Top < 0)
                    return null;
                else
                    return Entries[Top];
            }
        }

        public History(int size)
        {
            Size = size;
            Entries = new List<HistoryElement>(size);
            // The list constructor only reserves capacity. The explicit null entries are what make
            // Entries[0] through Entries[Size - 1] valid to index.
            for (int i = 0; i < Size; i++)
            {
                Entries.Add(null);
            }
            Top = -1;
        }

        public void Push(HistoryElement newElement)
        {
            int i;

            // For example, with Size 3, entries A,B,C and Top 2, pushing D shifts the list to
            // B,C,null and sets Top to 1. The next step then puts D at index 2, giving B,C,D.
            if (Top == Size - 1)          // If Stack full
            {
                for (i = 0; i < Size - 1; i++)
                {
                    Entries[i] = Entries[i + 1];
                }
                Entries[Size - 1] = null;
                Top--;
            }

            Top++;
            Entries[Top] = newElement;
            // Clearing above Top throws away the forward branch. For example, with A,B,C after
            // Back twice (Top 0), pushing D leaves A,D,null.
            for (i = Top + 1; i < Size; i++)
            {
                Entries[i] = null;
            }
        }

        public HistoryElement Back()
        {
            HistoryElement element = null;

            if (BackwardPossible)
            {
                Top--;
                // Top is lowered before the read, so the element returned is the previous one, not
                // the one being left.
                element = Entries[Top];
            }

            return element;
        }

        public HistoryElement Forward()
        {
            HistoryElement element = null;

            if (ForwardPossible)
            {
                Top++;
                element = Entries[Top];
            }

            return element;
        }

        /// <summary>
        /// Refresh das Topelement mit den letzten Einstellungen versehen
        /// </summary>
        public void Refresh(int bookmarkLocation, int tabIndex, int searchMiddleLine,
            int contextMiddleLine, int searchMiddleColumn, int contextMiddleColumn, int searchScroller, int contextScroller)
        {
            // An empty history (Top -1) has no current element to update, so nothing is written.
            if (Top < 0 || Top >= Size)
                return;

            // The digest-window fields of the element are not updated here.
            Entries[Top].HistorySelectedTabIndex = tabIndex;
            Entries[Top].HistorySearchWindowMiddleLine = searchMiddleLine;
            Entries[Top].HistoryContextWindowMiddleLine = contextMiddleLine;
            Entries[Top].HistorySearchWindowMiddleChar = searchMiddleColumn;
            Entries[Top].HistoryContextWindowMiddleChar = contextMiddleColumn;
            Entries[Top].HistoryBookmarkLocation = bookmarkLocation;
            Entries[Top].HistorySearchScroller = searchScroller;
            Entries[Top].HistoryContextScroller = contextScroller;
        }

        public void Clear()
        {
            int i;

            for (i = 0; i < Size; i++)
            {
                Entries[i] = null;
            }
            // Once Top is back at -1, TopElement returns null and both ForwardPossible and
            // BackwardPossible are false.
            Top = -1;
        }

        public override string ToString()
        {
            StringBuilder ret = new StringBuilder();
            ret.AppendLine("Top = " + Top.ToString());
            // The loop lists every slot, including the nulls above Top, so the output also shows
            // any forward entries.
            for (int i = 0; i < Entries.Count; i++)
            {
                ret.AppendLine(i.ToString() + ": " + (Entries[i] != null ? Entries[i].ToString() : "Null"));
            }
            return ret.ToString();
        }
    }
}
