/*
 * Singleton that loads gettext-style text (msgid/msgstr lines) into a dictionary and answers
 * lookups from it. Each of the three Init overloads stores its source, clears the table, reads all
 * lines from a file, an embedded resource or a stream, and hands them to ReadLangLines.
 * ReadLangLines is a small state machine that joins quoted continuation lines into one id and one
 * string, and it sets Active to true when it finishes. Any exception during loading is caught and
 * sets Active to false. GetString returns "" while the manager is inactive.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace AmanuensisCore
{
    //-------------------------------------------------------------------------
    public class LanguageResourceManager
    {
        //------------------------------------------------------------------------
        private enum State { Idle, ScanId, ScanStr }
        //------------------------------------------------------------------------
        private Dictionary<string, string> languageStrings = new Dictionary<string, string>();
        private CultureInfo cultureInfo;
        private string resourceDir;
        private string resourceFile;
        private string resourcePath;
        /// <summary>
        /// These prefixes are matched with StartsWith on the trimmed line, and only their lengths
        /// are removed before the quoted content is read.
        /// </summary>
        private const string id = "msgid";
        private const string str = "msgstr";
        //------------------------------------------------------------------------s
        public bool Active { get; private set; }

        //------------------------------------------------------------------------
        private static readonly LanguageResourceManager instance = new LanguageResourceManager();
        //------------------------------------------------------------------------
        private LanguageResourceManager()
        {
            // Active stays false until a load has finished, so lookups made before any Init return
            // "".
            Active = false;
        }

        //------------------------------------------------------------------------
        public static LanguageResourceManager Instance
        {
            get
            {
                return (instance);
            }
        }

        //------------------------------------------------------------------------
        public string GetString(string t)
        {
            // The empty string is the "not found" signal that LangStrings.Translate checks for.
            if (!Active)
            {
                return "";
            }

            // Lookups use the dictionary's default comparer and are case-sensitive. A null key
            // would throw, which LangStrings avoids by returning null keys before calling this.
            if (languageStrings.ContainsKey(t))
            {
                return languageStrings[t];
            }
            else
            {
                return "";
            }
        }

        // ------------------------------------------------------------------------
        public void Init(CultureInfo cultureInfo, string resourceDir, string resourceFile)
        {
            this.cultureInfo = cultureInfo;
            this.resourceDir = resourceDir;
            this.resourceFile = resourceFile;

            // For example, directory "lang", culture "de-DE" and file "app.po" give
            // "lang\de-DE\app.po" on Windows.
            resourcePath = resourceDir + Path.DirectorySeparatorChar + cultureInfo.Name + Path.DirectorySeparatorChar +
                resourceFile;

            // The table is cleared before reading, so a failed load leaves it empty or partly
            // filled. Active is then false, and lookups return "".
            languageStrings.Clear();

            try
            {
                string[] myLines = System.IO.File.ReadAllLines(resourcePath);
                ReadLangLines(myLines);
            }
            catch (Exception)
            {
                // A missing file or a read error is swallowed here. The manager reports itself
                // inactive instead of throwing.
                Active = false;
            }
        }

        // ------------------------------------------------------------------------
        public void Init(CultureInfo cultureInfo, string myresourcePath)
        {
            this.cultureInfo = cultureInfo;
            this.resourceDir = myresourcePath;
            this.resourceFile = myresourcePath;

            resourcePath = myresourcePath;

            languageStrings.Clear();

            try
            {
                // The path is used as a manifest resource name. If no resource has that name, the
                // call returns null, the StreamReader constructor throws ArgumentNullException,
                // and the catch below handles it.
                Stream myresourceStream = typeof(LanguageResourceManager).Assembly.GetManifestResourceStream(resourcePath);
                List<string> lines = new List<string>();
                using (StreamReader reader = new StreamReader(myresourceStream))
                {
                    while (!reader.EndOfStream)
                    {
                        lines.Add(reader.ReadLine());
                    }
                }
                ReadLangLines(lines.ToArray());
            }
            catch (Exception)
            {
                Active = false;
            }
        }

        // ------------------------------------------------------------------------
        public void Init(CultureInfo cultureInfo, Stream myresourceStream)
        {
            this.cultureInfo = cultureInfo;
            this.resourceDir = "";
            this.resourceFile = "";

            resourcePath = "";

            languageStrings.Clear();

            try
            {
                List<string> lines = new List<string>();
                // Disposing the StreamReader also closes the stream the caller passed in, so that
                // stream cannot be read again afterwards.
                using (StreamReader reader = new StreamReader(myresourceStream))
                {
                    while (!reader.EndOfStream)
                    {
                        lines.Add(reader.ReadLine());
                    }
                }
                ReadLangLines(lines.ToArray());
            }
            catch (Exception)
            {
                Active = false;
            }
        }

        // ------------------------------------------------------------------------
        private void ReadLangLines(string[] lines)
        {
            // There are three states: Idle between entries, ScanId while a msgid is being
            // collected, and ScanStr while a msgstr is being collected. A pair is stored only when
            // a ScanStr state is closed.
            State state = State.Idle;

            string actId = "";
            string actStr = "";

            foreach (string actLine in lines)               // gesamte einzulesende Zeile
            {
                // Lines are trimmed, so indentation before msgid, msgstr or "#" does not matter.
                string strLine = actLine.Trim();
                // this is a comment
                if (strLine.StartsWith("#") || String.IsNullOrWhiteSpace(strLine))
                {
                    // A comment or blank line ends a pair that is still open. A msgid that was
                    // never followed by a msgstr is dropped, because nothing is stored from
                    // ScanId.
                    if (state == State.ScanStr)
                    {
                        InsertLangString(actId, actStr);
                    }
                    state = State.Idle;
                    continue;
                }
                if (strLine.StartsWith(id))
                {
                    // An msgid straight after a msgstr line ends the pair before it.
                    if (state == State.ScanStr)
                    {
                        InsertLangString(actId, actStr);
                    }
                    state = State.ScanId;
                    actId = "";
                    // After the keyword is removed, the rest of the line falls through to the
                    // quote stripping below, just like a continuation line.
                    strLine = strLine.Remove(0, id.Length);
                }

                // actId keeps the value collected from the preceding msgid lines, so the id and
                // the string pair up.
                if (strLine.StartsWith(str))
                {
                    state = State.ScanStr;
                    actStr = "";
                    strLine = strLine.Remove(0, str.Length);
                }

                // Every content line is treated as one quoted string, and its first and last
                // characters are dropped. For example, msgid "Hello" followed by the line "World"
                // gives the id "HelloWorld", with no separator. A line of fewer than two
                // characters makes Remove throw, and the calling Init catches it and sets Active
                // to false.
                strLine = strLine.Trim().Remove(0, 1);       // remove first char of string content
                strLine = strLine.Remove(strLine.Length - 1, 1);         // remove last char of string content

                // In the Idle state a quoted line is read but its content is discarded.
                if (state == State.ScanId)
                {
                    actId += strLine;
                }
                else
                    if (state == State.ScanStr)
                    {
                        actStr += strLine;
                    }
            }

            // The last pair is stored even when the input does not end with a blank line.
            if (state == State.ScanStr)
            {
                InsertLangString(actId, actStr);
            }
            // Active becomes true even when no pair was found. In that case every lookup falls
            // back to returning the key.
            Active = true;
        }

        // ------------------------------------------------------------------------
        private void InsertLangString(string actId, string actStr)
        {
            // The first occurrence of an id wins, and later duplicates are ignored. A header entry
            // with an empty msgid is stored under the key "".
            if (languageStrings.ContainsKey(actId))
            {
                return;
            }

            languageStrings.Add(actId, actStr);
        }

        public IEnumerable<string> GetLanguageKeys()
        {
            // Keys is a live view, so an enumeration started before a later Init reflects that
            // Init's Clear.
            return languageStrings.Keys;
        }

        //------------------------------------------------------------------------
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            // cultureInfo is first assigned by Init, so this method must be called only after some
            // Init has run.
            sb.Append("Culture: " + cultureInfo.ToString() + Environment.NewLine);
            sb.Append("Resource path: " + resourcePath + Environment.NewLine);

            foreach (KeyValuePair<string, string> pair in languageStrings)
            {
                sb.Append(pair.Key + " ##### " + pair.Value + Environment.NewLine);
            }

            return sb.ToString();
        }

        //------------------------------------------------------------------------
    }
}
