/*
 * Snapshot of one navigation step, for storage in History. It holds the search string, the lists
 * of search, digest and context indices, the last multi-term search, and nine highlighting range
 * dictionaries copied from AmanuensisParser. It also holds view positions (middle line and
 * character, scroll values, tab, bookmark) and an optional clicked Place. Every constructor chains
 * to the (string, bool) constructor, which sets the defaults. The Set methods store new lists, so
 * later changes to the caller's lists do not alter the snapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using FastColoredTextBoxNS;

namespace AmanuensisCore
{
    public class HistoryElement
    {
        public string SearchString { get; set; }
        public List<int> HistorySearchIndicesGlobal { get; set; }
        public List<int> HistorySearchDigestIndicesGlobal { get; set; }
        public List<int> HistoryContext { get; set; }
        public List<SearchElement> HistoryLastSearchPlus { get; set; }

        /// <summary>
        /// Each range dictionary maps an int key to a list of (int, int) pairs and mirrors the
        /// field of the same name on AmanuensisParser. Unlike the other eight,
        /// _SearchTitlesRangesList is not created by the constructor, so it stays null until
        /// SetHightlightingData runs.
        /// </summary>
        public Dictionary<int, List<Tuple<int, int>>> _SearchTitlesRangesList;
        public Dictionary<int, List<Tuple<int, int>>> _LemmasRangesList;
        public Dictionary<int, List<Tuple<int, int>>> _ForwardersRangesList;
        public Dictionary<int, List<Tuple<int, int>>> _SdwForwardersRangesList;
        public Dictionary<int, List<Tuple<int, int>>> _LevelsRangesList;
        public Dictionary<int, List<Tuple<int, int>>> _ReferencesRangesList;
        public Dictionary<int, List<Tuple<int, int>>> _BadReferencesRangesList;
        public Dictionary<int, List<Tuple<int, int>>> _LatinRangesList;
        public Dictionary<int, List<Tuple<int, int>>> _TranslationRangesList;

        public int HistorySearchWindowMiddleLine { get; set; }
        public int HistorySearchDigestWindowMiddleLine { get; set; }
        public int HistoryContextWindowMiddleLine { get; set; }
        public int HistorySearchWindowMiddleChar { get; set; }
        public int HistorySearchDigestWindowMiddleChar { get; set; }
        public int HistoryContextWindowMiddleChar { get; set; }
        public int HistorySelectedTabIndex { get; set; }
        public int HistoryBookmarkLocation { get; set; }
        public int HistorySearchScroller { get; set; }
        public int HistorySearchDigestScroller { get; set; }
        public int HistoryContextScroller { get; set; }
        public bool ConvertToGreekLanguage { get; set; }
        /// <summary>
        /// Only the two Place constructors assign this field.
        /// </summary>
        public Place clickPlace { get; set; }

        /// <summary>
        /// This passes an empty search string and no Greek conversion to the main constructor.
        /// </summary>
        public HistoryElement() : this(String.Empty, false)
        {
        }

        public HistoryElement(Place place) : this(String.Empty, false)
        {
            clickPlace = place;
        }

        /// <summary>
        /// The main constructor runs first with an empty string, and SearchString is overwritten
        /// afterwards. ConvertToGreekLanguage therefore stays false.
        /// </summary>
        public HistoryElement(Place place, string searchString) : this(String.Empty, false)
        {
            clickPlace = place;
            SearchString = searchString;
        }

        public HistoryElement(string searchString, bool convertToGreek = false)
        {
            ConvertToGreekLanguage = convertToGreek;
            SearchString = searchString;
            HistorySearchWindowMiddleLine = 0;
            HistorySearchDigestWindowMiddleLine = 0;
            HistoryContextWindowMiddleLine = 0;
            HistorySearchWindowMiddleChar = 0;
            HistorySearchDigestWindowMiddleChar = 0;
            HistoryContextWindowMiddleChar = 0;
            HistorySelectedTabIndex = 0;
            HistorySearchScroller = 0;
            HistoryContextScroller = 0;
            // The bookmark location starts at -1, while every other position starts at 0.
            // HistorySearchDigestScroller is not assigned here and keeps the default int value, 0.
            HistoryBookmarkLocation = -1;
            HistorySearchIndicesGlobal = new List<int>();
            HistorySearchDigestIndicesGlobal = new List<int>();
            HistoryContext = new List<int>();
            HistoryLastSearchPlus = new List<SearchElement>();
            _LemmasRangesList = new Dictionary<int, List<Tuple<int, int>>>();
            _ForwardersRangesList = new Dictionary<int, List<Tuple<int, int>>>();
            _SdwForwardersRangesList = new Dictionary<int, List<Tuple<int, int>>>();
            _LevelsRangesList = new Dictionary<int, List<Tuple<int, int>>>();
            _ReferencesRangesList = new Dictionary<int, List<Tuple<int, int>>>();
            _BadReferencesRangesList = new Dictionary<int, List<Tuple<int, int>>>();
            _LatinRangesList = new Dictionary<int, List<Tuple<int, int>>>();
            _TranslationRangesList = new Dictionary<int, List<Tuple<int, int>>>();
        }

        public void SetSearchResult(List<int> indices)
        {
            // Copying into a new list keeps the snapshot fixed when the caller later changes its
            // list. Passing null makes the List constructor throw ArgumentNullException.
            HistorySearchIndicesGlobal = new List<int>(indices);
        }

        public void SetSearchDigestResult(List<int> indices)
        {
            HistorySearchDigestIndicesGlobal = new List<int>(indices);
        }

        public void SetActContext(List<int> indices)
        {
            HistoryContext = new List<int>(indices);
        }

        public void SetHightlightingData()
        {
            // ToDictionary builds a new dictionary for each category, so adding or removing keys
            // in the parser later leaves this snapshot alone. The values are still the same List
            // instances, though, so changes made to those lists are seen here too.
            _SearchTitlesRangesList = AmanuensisParser._SearchTitlesRangesList.ToDictionary(entry => entry.Key, entry => entry.Value);
            _LemmasRangesList = AmanuensisParser._LemmasRangesList.ToDictionary(entry => entry.Key, entry => entry.Value);
            _ForwardersRangesList = AmanuensisParser._ForwardersRangesList.ToDictionary(entry => entry.Key, entry => entry.Value);
            _SdwForwardersRangesList = AmanuensisParser._SdwForwardersRangesList.ToDictionary(entry => entry.Key, entry => entry.Value);
            _LevelsRangesList = AmanuensisParser._LevelsRangesList.ToDictionary(entry => entry.Key, entry => entry.Value);
            _ReferencesRangesList = AmanuensisParser._ReferencesRangesList.ToDictionary(entry => entry.Key, entry => entry.Value);
            _BadReferencesRangesList = AmanuensisParser._BadReferencesRangesList.ToDictionary(entry => entry.Key, entry => entry.Value);
            _LatinRangesList = AmanuensisParser._LatinRangesList.ToDictionary(entry => entry.Key, entry => entry.Value);
            _TranslationRangesList = AmanuensisParser._TranslationRangesList.ToDictionary(entry => entry.Key, entry => entry.Value);
        }

        public void SetLastSearchPlus(List<SearchElement> searchTerms)
        {
            // Only the list is new. The elements in it are the same ones the caller passed.
            HistoryLastSearchPlus = new List<SearchElement>(searchTerms);
        }

        public override string ToString()
        {
            // The result looks like "logos ## Count: 12". The "?" appears only if
            // HistorySearchIndicesGlobal was set to null through its public setter.
            return SearchString + " ## Count: " + (HistorySearchIndicesGlobal == null ? "?" : HistorySearchIndicesGlobal.Count.ToString());
        }
    }
}
