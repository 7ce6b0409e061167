/*
 * Adapts the generated user settings to the TheProperties contract that AmanuensisLogic reads.
 * Every member forwards to Settings.Default at the moment it is read, so a value changed in memory
 * shows up at once. Only Language, UsedFontFamily and TextLanguage can be written, and nothing is
 * persisted until Save runs.
 */
using AmanuensisCore;
using AmanuensisWinPC.Properties;

namespace AmanuensisWinPC
{
    /// <summary>
    /// The program's settings as the logic reads them, kept in the user settings.
    /// </summary>
    public class MyProperties : TheProperties
    {
        /// <summary>
        /// One shared instance, built when the class is first used; it holds no state of its own.
        /// </summary>
        public static MyProperties Instance { get; } = new MyProperties();

        private static Settings Settings => Settings.Default;

        /// <summary>
        /// SearchRegularExpression stops adding hits once this many paragraphs match, so later
        /// paragraphs are never searched.
        /// </summary>
        public override int maxSearchResults => Settings.maxSearchResults;
        public override bool CopyTextOnly => Settings.CopyTextOnly;
        public override bool TraceOn => Settings.TraceOn;
        public override bool AdvancedSearch => Settings.AdvancedSearch;
        public override bool SupportMultiCore => Settings.SupportMultiCore;
        public override bool AllLowerCase => Settings.AllLowerCase;
        public override string HelpStartString => Settings.HelpStartString;
        public override string Language { get => Settings.Language; set => Settings.Language = value; }
        public override string UsedFontFamily { get => Settings.UsedFontFamily; set => Settings.UsedFontFamily = value; }
        public override string TextLanguage { get => Settings.TextLanguage; set => Settings.TextLanguage = value; }
        public override bool GenerateWordlist => Settings.GenerateWordlist;
        public override string AmanuensisRemoteUpdateURL => Settings.AmanuensisRemoteUpdateURL;
        public override string LatinLemmatizerURL => Settings.LatinLemmatizerURL;
        public override string LatinLemmatizerModel => Settings.LatinLemmatizerModel;
        public override string LatinLemmatizerParams => Settings.LatinLemmatizerParams;
        public override string DumpRefLinksMask => Settings.DumpRefLinksMask;
        public override bool DumpLevelHierarchy => Settings.DumpLevelHierarchy;
        public override bool DumpForwarderLinks => Settings.DumpForwarderLinks;
        public override bool DumpSdwForwarderLinks => Settings.DumpSdwForwarderLinks;
        public override bool DumpSublemmas => Settings.DumpSublemmas;
        public override bool UseCachedHS => Settings.UseCachedHS;

        /// <summary>
        /// Writes the current values, including anything set through the three setters, to the user
        /// settings store.
        /// </summary>
        public override void Save()
        {
            Settings.Save();
        }
    }
}
