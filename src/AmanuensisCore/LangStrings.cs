/*
 * Static translation front end. Each constructor initializes the single shared
 * LanguageResourceManager from one source: a file path built from a directory, the culture name
 * and a file name; an embedded resource name; or an already open stream. Translate looks up a key
 * and returns the key itself when there is no translation, and the params overload then formats
 * the result. Because resManager is static, a constructor must run before Translate or
 * GetLanguageKeys is called. Each new LangStrings reloads the shared table, so the most recent one
 * decides every translation.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace AmanuensisCore
{
    //----------------------------------------------------------------------------
    public class LangStrings
    {
        //------------------------------------------------------------------------
        public LangStrings(CultureInfo cultureInfo, string resourceDir, string resourceFile)
        {
            this.cultureInfo = cultureInfo;
            this.resourceDir = resourceDir;
            this.resourceFile = resourceFile;
            resManager = LanguageResourceManager.Instance;
            // Init clears the manager's existing strings first, so any earlier LangStrings loses
            // its table as well.
            resManager.Init(cultureInfo, resourceDir, resourceFile);
        }

        //------------------------------------------------------------------------
        public LangStrings(CultureInfo cultureInfo, string resourcePath)
        {
            this.cultureInfo = cultureInfo;
            this.resourceDir = resourcePath;
            this.resourceFile = resourcePath;
            resManager = LanguageResourceManager.Instance;
            resManager.Init(cultureInfo, resourcePath);
        }

        //------------------------------------------------------------------------
        public LangStrings(CultureInfo cultureInfo, Stream resourceStream)
        {
            this.cultureInfo = cultureInfo;
            this.resourceDir = "";
            this.resourceFile = "";
            resManager = LanguageResourceManager.Instance;
            resManager.Init(cultureInfo, resourceStream);
        }

        //------------------------------------------------------------------------
        public static string Translate(string t)
        {
            // Null and empty keys are returned unchanged without a lookup.
            if (String.IsNullOrEmpty(t))
            {
                return t;
            }

            // GetString returns "" both while the manager is inactive and for unknown keys. Either
            // way the code falls through and returns the untranslated key.
            string retStr = resManager.GetString(t);
            if (!String.IsNullOrEmpty(retStr))
            {
                // Stored translations keep the two-character sequence backslash-n, and this turns
                // it into a real line break. For example, "a\nb" as stored becomes "a", a newline,
                // then "b".
                return retStr.Replace("\\n", Environment.NewLine); ;
            }

            return t;
        }

        //------------------------------------------------------------------------
        public static IEnumerable<string> GetLanguageKeys()
        {
            return resManager.GetLanguageKeys();
        }

        //------------------------------------------------------------------------
        public static string Translate(string t, params object[] parameters)
        {
            if (String.IsNullOrEmpty(t))
            {
                return t;
            }

            // The text is translated before it is formatted, so placeholders such as {0} must
            // appear in the translated text. Unbalanced braces in the text make String.Format
            // throw FormatException.
            return String.Format(Translate(t), parameters);
        }

        /// <summary>
        /// This returns the text unchanged and does no lookup.
        /// </summary>
        public static string MarkForTranslation(string t) => t;

        //------------------------------------------------------------------------
        public override string ToString()
        {
            // The output shows the manager's culture, its resource path and every loaded pair.
            return resManager.ToString();
        }

        //------------------------------------------------------------------------
        private CultureInfo cultureInfo;
        private string resourceDir;
        private string resourceFile;
        private static LanguageResourceManager resManager;
        //------------------------------------------------------------------------
    }
}
