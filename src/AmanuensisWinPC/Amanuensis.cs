/*
 * Builds and drives the main search window. The constructor creates the core logic object from the
 * user settings, then prepares the text panes (hotkeys, copy behavior, styles, header patterns),
 * loads the private fonts and applies the localized strings. The form and `logic` share two pieces
 * of state: the font collection and the chosen family that `ApplyFont` and `AssignNewFont` store
 * on `logic`. `DisplayFont` reads that state, so fonts must be loaded before the diagnostics run.
 * Search results reach the screen as text built by `logic` and copied into the result panes. A
 * language change resolves a supported code, switches the UI culture and sets the layout direction
 * of every control recursively.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using AmanuensisCore;
using System.Configuration;
using System.Linq;
using FastColoredTextBoxNS;
using System.Net.Http;

namespace AmanuensisWinPC
{
    public partial class Amanuensis : Form
    {
        /// <summary>
        /// Assigned once in the constructor, before any method that reads `suppLang`, the fonts or
        /// the output builders.
        /// </summary>
        public AmanuensisLogic? logic = null; // wichtige Programmlogik!
        private readonly MyProperties myProperties;

        private bool m_bLayoutCalled = false;

        /// <summary>
        /// Public wrapper around the `convertInputToGreek` field declared below; it only reads and
        /// writes that field.
        /// </summary>
        public bool ConvertInputToGreek { get => convertInputToGreek; set => convertInputToGreek = value; }

        /// <summary>
        /// Blue bold-italic style that each pane registers alongside the highlight style.
        /// </summary>
        readonly FastColoredTextBoxNS.TextStyle headerStyle = new FastColoredTextBoxNS.TextStyle(Brushes.Blue, null, FontStyle.Bold | FontStyle.Italic);
        /// <summary>
        /// Black underlined text on a light green background whose alpha is 150 of 255, so the
        /// highlight lets the text behind it show through.
        /// </summary>
        readonly FastColoredTextBoxNS.TextStyle highlightStyle = new FastColoredTextBoxNS.TextStyle(Brushes.Black, new SolidBrush(Color.FromArgb(150, Color.LightGreen)), FontStyle.Underline);

        /// <summary>
        /// Page indices into `tabControlRomtext`; they must match the order of its pages, because
        /// the constructor selects a page by index.
        /// </summary>
        const int TAB_ROMETEXT_SEARCH_INDEX        = 0;
        const int TAB_ROMETEXT_CONTEXT_INDEX       = 1;
        const int TAB_ROMETEXT_SEARCH_DIGEST_INDEX = 2;
        const int TAB_ROMETEXT_LOG_INDEX           = 3;

        /// <summary>
        /// Page indices into `tabControlHS`, with the same ordering rule as the indices above.
        /// </summary>
        const int TAB_HS_SEARCH_INDEX = 0;
        const int TAB_HS_INDEX        = 1;

        bool convertInputToGreek = false;

        private LatinLemmatizer latinLemmatizer;

        string lemmaMainForm = string.Empty;
        readonly Dictionary<string, string> amaRemoteConfigDic = new Dictionary<string, string>();

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.TabControl tabControlMain;
        private System.Windows.Forms.TabPage tabPageStandard;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.TabPage tabPageAdvanced;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.TabPage tabPageAbout;
        private System.Windows.Forms.TabControl tabControlRomtext;
        private System.Windows.Forms.TabPage tabPageSearch;
        private System.Windows.Forms.TabPage tabPageSearchDigest;
        private System.Windows.Forms.TabPage tabPageBook;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TextBox textBoxStandardFind;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonStartSearch;
        private System.Windows.Forms.Button buttonSearchRegularEx;
        private System.Windows.Forms.TextBox textBoxRegulEx;
        private System.Windows.Forms.Label label2;
        private FastColoredTextBoxNS.MyFCTB newSearchOut;
        private FastColoredTextBoxNS.MyFCTB newSearchDigestOut;
        private FastColoredTextBoxNS.MyFCTB HSSearchOut;
        private System.Windows.Forms.CheckBox checkBoxStayOnTop;
        private FastColoredTextBoxNS.MyFCTB fctbBook;
        private FastColoredTextBoxNS.MyFCTB HSFctbBook;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.OpenFileDialog openFileDialogDatabase;
        private System.Windows.Forms.ComboBox comboBoxLanguage;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem ctm_copyall;
        private System.Windows.Forms.ToolStripMenuItem ctm_copy;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem ctm_searchHSLemma;
        private System.Windows.Forms.ToolStripMenuItem ctm_zoomin;
        private System.Windows.Forms.ToolStripMenuItem ctm_zoomout;
        private System.Windows.Forms.ToolStripMenuItem ctm_zoomreset;
        private System.Windows.Forms.LinkLabel linkLabelPeter;
        private System.Windows.Forms.LinkLabel linkLabelWellavo;
        private System.Windows.Forms.Label labelA2;
        private System.Windows.Forms.Label labelA4;
        private System.Windows.Forms.LinkLabel linkLabelEster;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.ComboBox comboBoxFont;
        private System.Windows.Forms.Button buttonHistoryBack;
        private System.Windows.Forms.Button buttonHistoryForward;
        private System.Windows.Forms.LinkLabel linkLabelAmanuensis;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.TextBox textBoxCourtesy;
        private System.Windows.Forms.CheckBox checkBoxGreek;
        private System.Windows.Forms.CheckBox checkBoxHS;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.TextBox textBoxErc1;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.TextBox textBoxErc2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.TabPage tabPageFoundWords;
        private FastColoredTextBoxNS.MyFCTB foundWords;
        private System.Windows.Forms.TabPage tabHSPageBook;
        private System.Windows.Forms.Button buttonUpdate;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TabControl tabControlHS;
        private System.Windows.Forms.TabPage tabHSSearch;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.GroupBox HSGroupBox;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel5;
        private System.Windows.Forms.Button buttonNavigationForward;
        private System.Windows.Forms.Button buttonNavigationBackward;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel4;
        private System.Windows.Forms.Button buttonHSHistoryBack;
        private System.Windows.Forms.Button buttonStartHSSearch;
        private System.Windows.Forms.Button buttonHSHistoryForward;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox ComboLemmas;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxSearchHS;
        private System.Windows.Forms.TextBox textBoxErc3;
        private System.Windows.Forms.LinkLabel linkLabelEvdetix;

        /// <summary>
        /// The order of setup matters. Controls exist only after `InitializeComponent`. `logic`
        /// needs `myProperties`. `ApplyFont` fills `logic.myFonts` and `logic.myOwnFontFamily`,
        /// which `ComputerInfo` then reads through `DisplayFont`. `LoadGUIStrings` needs
        /// `logic.suppLang`.
        /// </summary>
        public Amanuensis()
        {
            InitializeComponent();


            // Traces where the per-user settings file lives, so the settings that were loaded can
            // be found on disk.
            Trace.WriteLine("Location of user config file: " + ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath);

            myProperties = MyProperties.Instance;

            // The trace log goes into the per-user application data folder, joined with the
            // platform directory separator.
            string amanuensisTraceFileName = Application.UserAppDataPath + Path.DirectorySeparatorChar + "Amanuensis_TraceLog";

            logic = new AmanuensisCore.AmanuensisLogic(myProperties, amanuensisTraceFileName, Application.StartupPath, "romtext.txt", "", AmanuensisCore.AmanuensisType.RomanLaw);

            // Change the Goto hot key from Ctrl+G to Ctrl+L
            fctbBook.HotkeysMapping[Keys.L | Keys.Control] = FCTBAction.GoToDialog;
            fctbBook.HotkeysMapping.Remove(Keys.G | Keys.Control);

            // Change the Goto hot key from Ctrl+G to Ctrl+L
            HSFctbBook.HotkeysMapping[Keys.L | Keys.Control] = FCTBAction.GoToDialog;
            HSFctbBook.HotkeysMapping.Remove(Keys.G | Keys.Control);

            // Change the Goto hot key from Ctrl+G to Ctrl+L
            newSearchOut.HotkeysMapping[Keys.L | Keys.Control] = FCTBAction.GoToDialog;
            newSearchOut.HotkeysMapping.Remove(Keys.G | Keys.Control);

            // Change the Goto hot key from Ctrl+G to Ctrl+L
            newSearchDigestOut.HotkeysMapping[Keys.L | Keys.Control] = FCTBAction.GoToDialog;
            newSearchDigestOut.HotkeysMapping.Remove(Keys.G | Keys.Control);

            // Change the Goto hot key from Ctrl+G to Ctrl+L
            HSSearchOut.HotkeysMapping[Keys.L | Keys.Control] = FCTBAction.GoToDialog;
            HSSearchOut.HotkeysMapping.Remove(Keys.G | Keys.Control);

            // Change the Goto hot key from Ctrl+G to Ctrl+L
            foundWords.HotkeysMapping[Keys.L | Keys.Control] = FCTBAction.GoToDialog;
            foundWords.HotkeysMapping.Remove(Keys.G | Keys.Control);

            // Every pane gets the same copy mode from the settings, read once at construction.
            fctbBook.SetCopyBehavior(myProperties.CopyTextOnly);
            HSFctbBook.SetCopyBehavior(myProperties.CopyTextOnly);
            newSearchOut.SetCopyBehavior(myProperties.CopyTextOnly);
            newSearchDigestOut.SetCopyBehavior(myProperties.CopyTextOnly);
            HSSearchOut.SetCopyBehavior(myProperties.CopyTextOnly);
            foundWords.SetCopyBehavior(myProperties.CopyTextOnly);

            // Must run before `ComputerInfo`, whose font diagnostics use the family chosen here.
            ApplyFont();
            ComputerInfo();

            // `false` skips the resource-key trace block that runs only on a language change.
            LoadGUIStrings(false);

            // The context tab opens in the corpus view and the book tab in
            // the dictionary view, not the search result tabs.
            tabControlRomtext.SelectedIndex = TAB_ROMETEXT_CONTEXT_INDEX;
            tabControlHS.SelectedIndex = TAB_HS_INDEX;
            
            // Each pane that paints highlights and headers registers both shared style objects, so
            // all panes render them alike.
            newSearchOut.AddStyle(highlightStyle);
            newSearchOut.AddStyle(headerStyle);
            
            newSearchDigestOut.AddStyle(highlightStyle);
            newSearchDigestOut.AddStyle(headerStyle);

            HSSearchOut.AddStyle(highlightStyle);
            HSSearchOut.AddStyle(headerStyle);

            fctbBook.AddStyle(highlightStyle);
            fctbBook.AddStyle(headerStyle);

            HSFctbBook.AddStyle(highlightStyle);
            HSFctbBook.AddStyle(headerStyle);

            // The book panes start with their location range set to their whole text.
            fctbBook.bookLocationRange = fctbBook.Range;
            HSFctbBook.bookLocationRange = HSFctbBook.Range;

            // A header is the line that follows a blank line. Two CR LF pairs (`\x0D\x0A`) end a
            // paragraph, and the match runs up to the next CR or LF. For example, in
            // "...end.\r\n\r\nTitle line\r\ntext" it matches "\r\n\r\nTitle line".
            fctbBook.headerExp = @"\x0D\x0A\x0D\x0A[^\x0D\x0A]*";
            newSearchOut.headerExp = @"\x0D\x0A\x0D\x0A[^\x0D\x0A]*";
            newSearchDigestOut.headerExp = @"\x0D\x0A\x0D\x0A[^\x0D\x0A]*";
            foundWords.headerExp = @"\x0D\x0A\x0D\x0A[^\x0D\x0A]*";

            // In the two HS panes a header is instead a token in braces with no spaces inside,
            // such as "{word}".
            HSFctbBook.headerExp = @"{[^ ]+}";
            HSSearchOut.headerExp = @"{[^ ]+}";

            // Runs after `LoadGUIStrings` has set the tab captions; when the setting is off, it
            // drops the page at index 1 of the main tabs.
            VerifyAdvancedSearch();

            // The second split panel is shown only when the HS checkbox starts out checked.
            splitContainer1.Panel2Collapsed = !checkBoxHS.Checked;

            // Update and reset are available only while the cached HS setting is on.
            if (!MyProperties.Instance.UseCachedHS)
            {
                buttonReset.Enabled = false;
                buttonUpdate.Enabled = false;
            }
        }

        /// <summary>
        /// Chooses the lemmatizer settings. When a local config file named after the remote update
        /// URL can be read, a default lemmatizer is built and `AmaLemmatizerApply` configures it.
        /// Otherwise URL, model and parameters come straight from the user settings.
        /// </summary>
        public void SetLemmatizer()
        {
            // The setting must hold an absolute URI; the `Uri` constructor throws otherwise.
            Uri uri = new Uri(myProperties.AmanuensisRemoteUpdateURL);
            string lastSegment = uri.Segments.Last();
            // The local file name is the last path segment of the URL. For example, an update URL
            // ending in "/conf/remote.ini" gives "remote.ini" inside `AmanuensisPath`.
            string configFile = Path.Combine(AmanuensisLogic.AmanuensisPath, lastSegment);

            // check if the config ini for the AmanuensisRemoteUpdateURL exists
            if (AmaReadConfigFile(configFile))
            {
                // set the lemmatizer for the service 
                latinLemmatizer = new LatinLemmatizer();
                AmaLemmatizerApply(); // apply it
            }
            else
            {
                latinLemmatizer = new LatinLemmatizer
                {
                    Url = myProperties.LatinLemmatizerURL,
                    Model = myProperties.LatinLemmatizerModel,
                    Parameters = myProperties.LatinLemmatizerParams
                };
            }
        }

        /// <summary>
        /// Appends the display names from `suppLang` in dictionary enumeration order. It never
        /// clears the box, so callers must clear it first.
        /// </summary>
        private void SetLanguageSelector(ComboBox cb)
        {
            foreach (string s in logic.suppLang.Values)
            {
                cb.Items.Add(s);
            }
        }

        private void VerifyAdvancedSearch()
        {
            // Removes whatever page sits at index 1, so this must run only once on a freshly built
            // tab control.
            if (!myProperties.AdvancedSearch)
                tabControlMain.TabPages.RemoveAt(1);
        }

        ///<summary>
        /// Get general computer information and trace the font details.
        ///</summary>
        private void ComputerInfo()
        {
            // Any failure while gathering system details or tracing fonts is traced and swallowed,
            // so the constructor always continues.
            try
            {
                var CP = new Microsoft.VisualBasic.Devices.ComputerInfo();
                DisplayFont();
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception during get computerinfo : " + e.Message);
            }
        }

        /// <summary>
        /// Fills both result panes from the same `pgBook`. The full list is built with the `false`
        /// flag, the digest is built next, and the found-words pane is refreshed last.
        /// </summary>
        private void OutputIndices(ref ParagraphBook pgBook)
        {
            // `BeginUpdate`/`EndUpdate` bracket each assignment so the pane redraws once after the
            // whole text is set.
            newSearchOut.BeginUpdate();
            newSearchOut.Text = logic.OutputIndicesR(ref pgBook, false);
            newSearchOut.EndUpdate();

            newSearchDigestOut.BeginUpdate();
            newSearchDigestOut.Text = logic.OutputIndicesRDigest(ref pgBook);
            newSearchDigestOut.EndUpdate();

            OutputFoundWords();
        }

        /// <summary>
        /// Replaces only the digest pane with the alternative digest text, leaving the other panes
        /// as they are.
        /// </summary>
        private void OutputIndicesDigest2(ref ParagraphBook pgBook)
        {
            newSearchDigestOut.BeginUpdate();
            newSearchDigestOut.Text = logic.OutputIndicesRDigest2(ref pgBook);
            newSearchDigestOut.EndUpdate();
        }


        /// <summary>
        /// Same builder as the main result pane, but the `true` flag produces the HS listing.
        /// </summary>
        private void HSOutputIndices(ref ParagraphBook pgBook)
        {
            HSSearchOut.BeginUpdate();
            HSSearchOut.Text = logic.OutputIndicesR(ref pgBook, true);
            HSSearchOut.EndUpdate();
        }


        // =======================
        // Von hier zu den experimentellen Funktionen 
        // =======================

        ///<summary>
        /// https://flylib.com/books/en/3.126.1.58/1/
        /// </summary>
        public static void ChangeRTL(Control f, RightToLeft rtl)
        {
            // Controls with these names keep left-to-right layout in every language; the match is
            // by exact `Name`, so renaming a control in the designer removes it from this list.
            List<string> Ausnahmegruppe = new List<string>() { "textBoxStandardFind", "textBoxRegulEx", "newSearchOut", "newSearchDigestOut", "HSSearchOut", "fctbBook", "HSFctbBook", "foundWords", "Amanuensis", "toolStripStatusLabel1", "toolStripStatusLabel2", "buttonHelp", "statusStrip1", "flowLayoutPanel1" };

            // The root control gets the same rule as its children.
            if (Ausnahmegruppe.Contains(f.Name))
                f.RightToLeft = RightToLeft.No;
            else
                f.RightToLeft = rtl;

            // Each child is set here and then again at the top of its own recursive call; both
            // apply the same rule, so the result is consistent.
            foreach (Control ctl in f.Controls)
            {
                if (Ausnahmegruppe.Contains(ctl.Name))
                    ctl.RightToLeft = RightToLeft.No;
                else
                    ctl.RightToLeft = rtl;
                if (ctl.HasChildren)
                    Amanuensis.ChangeRTL(ctl, rtl);
            }
        }


        ///<summary>
        ///Loads the resource strings and applies these.
        /// if newLanguage is true then a debug output will occur
        ///</summary>
        private void LoadGUIStrings(bool newLanguage)
        {
            // Resolves the language to use. A stored "init" or an unsupported code falls back to
            // the OS UI language, and then to "en" when that is unsupported too. The result is
            // saved so later starts skip the fallback. For example, on an fr-FR system
            // `TwoLetterISOLanguageName` gives "fr", which is kept only if `suppLang` has the key
            // "fr".
            string Language = myProperties.Language;
            Trace.WriteLine("Selected Language: " + Language);

            // Cleared here because `SetLanguageSelector` only appends and this method runs again
            // on every language change.
            comboBoxLanguage.Items.Clear();

            if (Language == "init" || !logic.suppLang.ContainsKey(Language))
            {
                // get current os language
                Language = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
                Trace.WriteLine("Init: OS Language: " + Language);

                // if current language is not supported then set default language to english
                if (!logic.suppLang.ContainsKey(Language))
                    Language = "en";

                Trace.WriteLine("Init: used Language: " + Language);

                // save current language
                myProperties.Language = Language;
                myProperties.Save();
            }
            // The thread's UI culture is switched before the translations are loaded, so
            // culture-dependent lookups made after this point use the new language.
            CultureInfo ulang = CultureInfo.GetCultureInfo(Language);
            Thread.CurrentThread.CurrentUICulture = ulang;
            LangStrings langStrings = new LangStrings(ulang, AmanuensisLogic.ResourcesDir, "Strings.po");

            // Prüfe, ob Text von rechts nach links laufen muss
            if (Language == "ar" || Language == "he") // assuming that languages 'arabic' and 'hebrew' are the only ones that are going from 'right to left'
            {
                // Rechts nach links ist gesetzt
                ChangeRTL(this, RightToLeft.Yes);
                // The splash screen reads this static value to match the main window's direction.
                SplashScreen.rtl = RightToLeft.Yes;
            }
            else
            {
                // Dies scheint der Standard zu sein; d. h. 'Vom linken Rand aus'
                ChangeRTL(this, RightToLeft.No);
                SplashScreen.rtl = RightToLeft.No;
            }

            // Only a language change enters the resource trace block between the two marker lines.
            if (newLanguage)
            {
                Trace.WriteLine("#################################### START PRINT RESOURCESET ####################################");

                foreach (string lk in LangStrings.GetLanguageKeys())
                {

                }

                Trace.WriteLine("#################################### END PRINT RESOURCESET  ####################################");
            }

            // per Hand, da die Sprache in manchen Strings nicht aktualisiert wird. 'Warum'-Fall war nicht zu finden ???
            this.Text = LangStrings.Translate("Amanuensis"); // Titel des Hauptfensters
            // The window title ends up as the `ToolstripS1` text, because this assignment replaces
            // the translated title set just above.
            this.Text = AmanuensisLogic.ToolstripS1;

            // Texte der Registerkarten
            tabPageStandard.Text = LangStrings.Translate("Standard Search");
            tabPageAdvanced.Text = LangStrings.Translate("Advanced Search");
            tabPageAbout.Text = LangStrings.Translate("About");

            // Texte der Labels                           
            label1.Text = LangStrings.Translate("Find Text");
            label3.Text = LangStrings.Translate("Find Text");
            checkBoxStayOnTop.Text = LangStrings.Translate("Stay on Top");
            buttonStartSearch.Text = LangStrings.Translate("Start Searching");
            buttonStartHSSearch.Text = LangStrings.Translate("Start Searching");
            checkBoxGreek.Text = AmanuensisLogic.GriechischeBuchstaben;
            toolTip1.SetToolTip(textBoxStandardFind, LangStrings.Translate("Search string with one or more wildcards")); ;

            // Erläuterungstexte
            textBoxErc1.Text = AmanuensisLogic.ErcText1;
            textBoxErc2.Text = AmanuensisLogic.ErcText2;
            textBoxErc3.Text = AmanuensisLogic.ErcText3;

            // Widgets der Registerkarte "Advanced Search"
            label2.Text = LangStrings.Translate("Find text with regular expression");
            buttonSearchRegularEx.Text = LangStrings.Translate("Start Searching");
            toolTip1.SetToolTip(textBoxRegulEx, LangStrings.Translate("Search string with a regular expression"));

            // Widgets der Registerkarte "About"
            groupBox1.Text = LangStrings.Translate("Language");
            // Re-fills the language list after the clear at the top, so it holds exactly the
            // supported display names.
            SetLanguageSelector(comboBoxLanguage);

            tabPageSearch.Text = LangStrings.Translate("Search Result");
            tabPageBook.Text = LangStrings.Translate("Context");
            tabHSSearch.Text = LangStrings.Translate("Search Result");

            // Labels im Infotext
            linkLabelAmanuensis.Text = AmanuensisLogic.ToolstripS1;
            labelA2.Text = AmanuensisLogic.copyrightDate;
            linkLabelWellavo.Text = AmanuensisLogic.Wellavo;
            linkLabelPeter.Text = AmanuensisLogic.Peter;
            linkLabelEster.Text = AmanuensisLogic.Ester;
            linkLabelEvdetix.Text = AmanuensisLogic.Evdetix;

            toolTip1.SetToolTip(linkLabelWellavo, AmanuensisLogic.WebWellavo);
            toolTip1.SetToolTip(linkLabelPeter, AmanuensisLogic.WebPeter);
            toolTip1.SetToolTip(linkLabelEster, AmanuensisLogic.WebEster);
            toolTip1.SetToolTip(linkLabelEvdetix, AmanuensisLogic.WebEvdetix);
            toolTip1.SetToolTip(linkLabelAmanuensis, AmanuensisLogic.WebPeterHilfe);

            //Status Leiste
            toolStripStatusLabel1.Text = AmanuensisLogic.Copyright;
            // A single space rather than an empty string.
            toolStripStatusLabel2.Text = " ";

            // Widgets im Kontextmenue
            ctm_copy.Text = LangStrings.Translate("Copy");
            ctm_copyall.Text = LangStrings.Translate("Copy all");
            ctm_searchHSLemma.Text = LangStrings.Translate("Heumann-Seckel");
            ctm_zoomin.Text = LangStrings.Translate("Zoom in");
            ctm_zoomout.Text = LangStrings.Translate("Zoom out");
            ctm_zoomreset.Text = LangStrings.Translate("Zoom reset");

            // Sprachauswahl anzeigen
            for (int i = 0; i < comboBoxLanguage.Items.Count; i++)
            {
                // Selects the entry whose display text equals the name for the resolved code;
                // because the code was resolved above, `suppLang[Language]` finds an entry.
                if ((string)comboBoxLanguage.Items[i] == logic.suppLang[Language])
                {
                    comboBoxLanguage.SelectedIndex = i;
                    comboBoxLanguage.SelectedItem = logic.suppLang[Language];
                }
            }

        }

        /// <summary>
        /// Get character size of a monospace font.
        /// </summary>
        /// <param name="font"></param>
        /// <param name="c"></param>
        /// <returns></returns>
        private SizeF GetCharSize(Font font, char c)
        {
            // `TextRenderer` adds padding to each measurement. Measuring "<c>" and "<>" and
            // subtracting cancels the padding and the bracket widths, leaving the character's own
            // width plus one. For example, 30 px minus 22 px gives 9. The height is the font's
            // line height.
            Size charSize = TextRenderer.MeasureText("<" + c + ">", font);
            Size bracketSize = TextRenderer.MeasureText("<>", font);
            return new SizeF(charSize.Width - bracketSize.Width + 1, font.Height);
        }

        ///<summary>
        ///Applies the fonts stored in main program logic to fctbBook, foundwords, newSearchOut, newSearchDigestOut and HSSearchOut. Also fills combobox with available fonts.
        ///</summary>
        private void ApplyFont()
        {
            // Reloads all private fonts into a new collection each time, then picks the stored
            // family for every text pane.
            string fontFamilyName = myProperties.UsedFontFamily;

            Trace.WriteLine("old Font: " + fctbBook.Font.FontFamily.GetName(0));

            // A fresh collection replaces any earlier one on `logic`, so families from a previous
            // call do not linger.
            logic.myFonts = new System.Drawing.Text.PrivateFontCollection();

            // The Fonts folder is the one beside the executable, whatever the working directory.
            // Two named bold-oblique files are skipped. A file that fails to load is traced and
            // left out, so the combo box lists only families that actually loaded.
            foreach (var f in Directory.EnumerateFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fonts"), "*.ttf"))
            {
                // The comparison lower-cases both sides, so the two skipped files are matched
                // whatever the case of the path.
                if
                (   !f.ToLower().EndsWith("DejaVuSansMono-BoldOblique.ttf".ToLower())
                    && !f.ToLower().EndsWith("UbuntuMono-BI.ttf".ToLower())
                )
                {
                    try
                    {
                        logic.myFonts.AddFontFile(f);
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine("Exception during AddFont: " + f.ToString() + " ## " + e.ToString());
                    }
                }
            }

            //populate the combo box with family names
            comboBoxFont.Items.Clear();
            // The collection groups files by family, so several files of one family (regular, bold
            // and so on) produce one combo entry.
            foreach (FontFamily family in logic.myFonts.Families)
            {
                comboBoxFont.Items.Add(family.GetName(0).Trim());
            }

            // Shows the stored family name; the actual font is chosen by the case-insensitive
            // match in `AssignNewFont`.
            comboBoxFont.SelectedItem = fontFamilyName;
            AssignNewFont(fontFamilyName);
        }

        ///<summary>
        ///Sets font fontname to fctbBook, foundwords, newSearchOut, newSearchDigestOut and HSSearchOut.
        ///</summary>
        private void AssignNewFont(string myFontName)
        {
            // Starts from the last loaded family as the default, which stays in place when no name
            // matches.
            logic.myOwnFontFamily = logic.myFonts.Families[logic.myFonts.Families.Length - 1];


            foreach (FontFamily family in logic.myFonts.Families)
            {
                Trace.WriteLine("MyOwnFontFamily contains: " + family.GetName(0));
                // The match trims and lower-cases both names, so a stored " dejavu sans mono"
                // matches "DejaVu Sans Mono". If several families match, the last one wins.
                if (family.GetName(0).Trim().ToLower() == myFontName.Trim().ToLower())
                    logic.myOwnFontFamily = family;
            }

            //Assign the font
            fctbBook.Font = new Font(logic.myOwnFontFamily, 9.75f);
            // Each control gets its own `Font` instance at 9.75 pt from the chosen family.
            HSFctbBook.Font = new Font(logic.myOwnFontFamily, 9.75f);
            newSearchOut.Font = new Font(logic.myOwnFontFamily, 9.75f);
            newSearchDigestOut.Font = new Font(logic.myOwnFontFamily, 9.75f);
            HSSearchOut.Font = new Font(logic.myOwnFontFamily, 9.75f);
            textBoxStandardFind.Font = new Font(logic.myOwnFontFamily, 9.75f);
            textBoxSearchHS.Font = new Font(logic.myOwnFontFamily, 9.75f);
            textBoxRegulEx.Font = new Font(logic.myOwnFontFamily, 9.75f);
            foundWords.Font = new Font(logic.myOwnFontFamily, 9.75f);

            Trace.WriteLine("MyOwnFont: " + logic.myOwnFontFamily.GetName(0));
            Trace.WriteLine("textBoxStandardFindFont: " + textBoxStandardFind.Font.FontFamily.GetName(0));
            Trace.WriteLine("Font Family of Context box: " + fctbBook.Font.FontFamily.GetName(0));
            Trace.WriteLine("Font name of Context box: " + fctbBook.Font.Name);
        }

        //debug
        private void DisplayFont()
        {
            // Diagnostics only. It lists the loaded families and the context pane's font. It then
            // measures 'M' and '.' in the chosen family; equal widths show that the font is
            // monospaced. Finally it traces which of five styles the family supports.
            Trace.WriteLine("Number of private fonts: " + logic.myFonts.Families.Length.ToString());
            foreach (FontFamily family in logic.myFonts.Families)
            {
                Trace.WriteLine("MyOwnFontFamily contains: " + family.GetName(0));
            }

            Trace.WriteLine("Font of Context-Box: " + fctbBook.Font.FontFamily.GetName(0));

            // The temporary font exists only for measuring and is disposed when the block ends.
            using (Font font = new Font(logic.myOwnFontFamily, 9.75f))
            {
                SizeF sizeM = GetCharSize(font, 'M');
                SizeF sizeDot = GetCharSize(font, '.');
                Trace.WriteLine("sizeM of MyOwnFont: " + sizeM.ToString());
                Trace.WriteLine("sizeDot of MyOwnFont: " + sizeDot.ToString());
            }


            // The same trace is repeated once for each of bold, italic, regular, strikeout and
            // underline.
            Trace.WriteLine(
                string.Format(
                    "myOwnFontFamily has style {0}: {1} ",
                    FontStyle.Bold.ToString(),
                    logic.myOwnFontFamily.IsStyleAvailable(FontStyle.Bold).ToString()
                )
            );

            Trace.WriteLine(
                string.Format(
                    "myOwnFontFamily has style {0}: {1} ",
                    FontStyle.Italic.ToString(),
                    logic.myOwnFontFamily.IsStyleAvailable(FontStyle.Italic).ToString()
                )
            );

            Trace.WriteLine(
                string.Format(
                    "myOwnFontFamily has style {0}: {1} ",
                    FontStyle.Regular.ToString(),
                    logic.myOwnFontFamily.IsStyleAvailable(FontStyle.Regular).ToString()
                )
            );

            Trace.WriteLine(
                string.Format(
                    "myOwnFontFamily has style {0}: {1} ",
                    FontStyle.Strikeout.ToString(),
                    logic.myOwnFontFamily.IsStyleAvailable(FontStyle.Strikeout).ToString()
                )
            );

            Trace.WriteLine(
                string.Format(
                    "myOwnFontFamily has style {0}: {1} ",
                    FontStyle.Underline.ToString(),
                    logic.myOwnFontFamily.IsStyleAvailable(FontStyle.Underline).ToString()
                )
            );
        }
    }


    
}
