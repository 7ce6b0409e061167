/*
 * Declares each user-scoped setting with its default text, which ApplicationSettingsBase converts
 * to the property's type, so "1000" becomes an int and "True" a bool. Every property goes through
 * the indexer under its own name via nameof, so renaming a property changes the stored key and a
 * value saved under the old name is no longer found. The read-only ones have no setter here, and
 * the window entries are not exposed through MyProperties.
 */
using System.Configuration;

namespace AmanuensisWinPC.Properties
{
    /// <summary>
    /// The user settings with their defaults; the lemmatizer and the update server default to the
    /// stand-ins on this machine.
    /// </summary>
    [SettingsProvider(typeof(UserFileSettingsProvider))]
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized returns a thread-safe wrapper around the single instance; the cast is
        /// needed because it is typed as SettingsBase.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Default cap of 1000 matching paragraphs per search result.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("1000")]
        public int maxSearchResults => (int)this[nameof(maxSearchResults)];

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool CopyTextOnly => (bool)this[nameof(CopyTextOnly)];

        /// <summary>
        /// On by default, so the logic's constructor opens a trace log and LoadHSTextTxtFile runs
        /// its formatting checks unless the user turns this off.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool TraceOn => (bool)this[nameof(TraceOn)];

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool AdvancedSearch => (bool)this[nameof(AdvancedSearch)];

        /// <summary>
        /// True makes LoadLatinTextTxtFile build the Romtext paragraphs with Parallel.For over the
        /// header indices instead of a plain loop.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool SupportMultiCore => (bool)this[nameof(SupportMultiCore)];

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool AllLowerCase => (bool)this[nameof(AllLowerCase)];

        [UserScopedSetting, DefaultSettingValue("")]
        public string HelpStartString => (string)this[nameof(HelpStartString)];

        [UserScopedSetting, DefaultSettingValue("init")]
        public string Language
        {
            get => (string)this[nameof(Language)];
            set => this[nameof(Language)] = value;
        }

        [UserScopedSetting, DefaultSettingValue("DejaVu Sans Mono")]
        public string UsedFontFamily
        {
            get => (string)this[nameof(UsedFontFamily)];
            set => this[nameof(UsedFontFamily)] = value;
        }

        [UserScopedSetting, DefaultSettingValue("la")]
        public string TextLanguage
        {
            get => (string)this[nameof(TextLanguage)];
            set => this[nameof(TextLanguage)] = value;
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool GenerateWordlist => (bool)this[nameof(GenerateWordlist)];

        [UserScopedSetting, DefaultSettingValue("http://localhost:8765/amanuensis.config")]
        public string AmanuensisRemoteUpdateURL => (string)this[nameof(AmanuensisRemoteUpdateURL)];

        [UserScopedSetting, DefaultSettingValue("http://localhost:8766/process")]
        public string LatinLemmatizerURL => (string)this[nameof(LatinLemmatizerURL)];

        [UserScopedSetting, DefaultSettingValue("latin")]
        public string LatinLemmatizerModel => (string)this[nameof(LatinLemmatizerModel)];

        [UserScopedSetting, DefaultSettingValue("model={0}&tokenizer&tagger&data={1}")]
        public string LatinLemmatizerParams => (string)this[nameof(LatinLemmatizerParams)];

        /// <summary>
        /// An empty mask skips the reference dumps in LoadHSTextTxtFile; any other text runs both
        /// BadReferences and References.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string DumpRefLinksMask => (string)this[nameof(DumpRefLinksMask)];

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool DumpLevelHierarchy => (bool)this[nameof(DumpLevelHierarchy)];

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool DumpForwarderLinks => (bool)this[nameof(DumpForwarderLinks)];

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool DumpSdwForwarderLinks => (bool)this[nameof(DumpSdwForwarderLinks)];

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool DumpSublemmas => (bool)this[nameof(DumpSublemmas)];

        /// <summary>
        /// On by default: an HS load with no cache file parses the lines and writes the cache, and
        /// later loads read it back while that file exists.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool UseCachedHS => (bool)this[nameof(UseCachedHS)];

        /// <summary>
        /// Window placement and splitter position are stored as plain strings and default to empty.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string WindowLocation
        {
            get => (string)this[nameof(WindowLocation)];
            set => this[nameof(WindowLocation)] = value;
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string WindowSize
        {
            get => (string)this[nameof(WindowSize)];
            set => this[nameof(WindowSize)] = value;
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string SplitterPosition
        {
            get => (string)this[nameof(SplitterPosition)];
            set => this[nameof(SplitterPosition)] = value;
        }
    }
}
