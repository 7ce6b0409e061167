/*
 * Supplies fixed settings so that AmanuensisLogic runs without the program's saved configuration,
 * and builds a logic with both text databases loaded. The assembly attribute runs the test classes
 * one after another, which keeps them from overlapping on static state such as
 * AmanuensisLogic.LatinTextFile and the parser's lists.
 */
using AmanuensisCore;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Amanuensis.Tests
{
    /// <summary>
    /// Settings for driving the logic directly, each one settable by the test.
    /// </summary>
    public class TestProperties : TheProperties
    {
        public bool CachedHS;
        public string RefLinksMask = string.Empty;

        public override int maxSearchResults => 1000;
        public override bool CopyTextOnly => true;
        public override bool TraceOn => false;
        public override bool AdvancedSearch => true;
        public override bool SupportMultiCore => true;
        public override bool AllLowerCase => false;
        public override string HelpStartString => string.Empty;
        public override string Language { get; set; } = "en";
        public override string UsedFontFamily { get; set; } = string.Empty;
        public override string TextLanguage { get; set; } = string.Empty;
        public override bool GenerateWordlist => false;
        /// <summary>
        /// These addresses point at the ports that StandIns opens.
        /// </summary>
        public override string AmanuensisRemoteUpdateURL => "http://localhost:8765/amanuensis.config";
        public override string LatinLemmatizerURL => "http://localhost:8766/process";
        public override string LatinLemmatizerModel => "latin";
        public override string LatinLemmatizerParams => "model={0}&data={1}";
        public override string DumpRefLinksMask => RefLinksMask;
        public override bool DumpLevelHierarchy => false;
        public override bool DumpForwarderLinks => false;
        public override bool DumpSdwForwarderLinks => false;
        public override bool DumpSublemmas => false;
        /// <summary>
        /// UseCachedHS and DumpRefLinksMask read these public fields, so a test can change them on
        /// an instance before it passes that instance to LoadedLogic.
        /// </summary>
        public override bool UseCachedHS => CachedHS;

        /// <summary>
        /// Saving does nothing, so settings are never written to disk.
        /// </summary>
        public override void Save()
        {
        }

        /// <summary>
        /// A logic over the databases shipped in the test's output folder, both loaded.
        /// </summary>
        public static AmanuensisLogic LoadedLogic(TestProperties properties = null)
        {
            // The databases are read from the test output folder. A given properties object
            // replaces the defaults.
            AmanuensisLogic logic = new AmanuensisLogic(properties ?? new TestProperties(), "trace", AppDomain.CurrentDomain.BaseDirectory, "romtext.txt", "", AmanuensisType.RomanLaw);
            // Constructed only for what its constructor does, which is to load the English
            // Strings.po, so output such as "Hits: 8" is in English.
            new LangStrings(System.Globalization.CultureInfo.GetCultureInfo("en"), AmanuensisLogic.ResourcesDir, "Strings.po");
            Assert.True(logic.LoadLatinTextTxtFile());
            Assert.True(logic.LoadHSTextTxtFile());
            return logic;
        }
    }
}
