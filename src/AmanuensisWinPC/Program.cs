/*
 * Starts the desktop application. When any command-line argument contains "Uninstall", it deletes
 * the user's application-data folder and the folder named by AmanuensisPath, then exits without
 * showing a window. Otherwise it builds the main form hidden and checks the database. While a
 * splash screen reports progress, it loads the Romtext text and then the Heumann-Seckel
 * dictionary, fills both book views and enters the message loop. A failed check or load shows an
 * error box and exits before the message loop starts.
 */
using AmanuensisCore;
using System.Diagnostics;
using static AmanuensisCore.AmanuensisLogic;

namespace AmanuensisWinPC
{
    static class Program
    {
        /// <summary>
        ///  The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            /* Process Args */
            foreach (var arg in Environment.GetCommandLineArgs())
            {
                // GetCommandLineArgs returns the executable path as its first element. Every
                // element, that one included, goes through this case-sensitive substring test, and
                // the first hit ends Main through the return below.
                if (arg.Contains("Uninstall"))
                {
                    // Each folder is deleted with all its contents only if it exists. Any
                    // exception from either deletion is caught and dropped, so the second folder
                    // is skipped if the first delete throws, and the program exits without a
                    // window either way.
                    try
                    {
                        string localAppdata = Application.UserAppDataPath;
                        if (Directory.Exists(localAppdata))
                        {
                            Directory.Delete(localAppdata, true);
                        }

                        string amanuensisPath = AmanuensisPath;
                        if (Directory.Exists(amanuensisPath))
                        {
                            Directory.Delete(amanuensisPath, true);
                        }

                    }
                    catch (Exception)
                    { 
                    }

                    return;
                }
            }
            Application.EnableVisualStyles();
            // net48 has no SetHighDpiMode: without a manifest it starts DPI-unaware already.
            Application.SetCompatibleTextRenderingDefault(false);
            // The form is built hidden so its logic can check and load data while the splash
            // screen shows. Application.Run at the end displays it.
            Amanuensis app = new Amanuensis { Visible = false };

            // This check and the two loads below share one failure path: an error box, closing the
            // hidden form, Application.Exit and a return before Application.Run, so no message
            // loop starts.
            if (!app.logic.VerifyDatabase())
            {
                MessageBox.Show(LangStrings.Translate("Can't load the database Romtext.txt"), LangStrings.Translate("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                app.Close();
                Application.Exit();
                return;
            }

            // DoEvents processes pending window messages, which lets the splash screen appear and
            // update while the long loads below run on this same thread.
            Application.DoEvents();

            SplashScreen.ShowSplashScreen();

            Application.DoEvents();

            // before loading
            app.SetLemmatizer();

            SplashScreen.SetStatus(LangStrings.Translate("Loading Romtext database..."));
            /*******************************  Load romtext ******************************/
            Trace.WriteLine(DateTime.Now.ToString() + " : Start loading Romtext database...");
            // Romtext is loaded before the dictionary, and a false result from either load stops
            // startup.
            if (!app.logic.LoadLatinTextTxtFile())
            {
                SplashScreen.CloseForm();
                MessageBox.Show(LangStrings.Translate("Can't load the database Romtext.dbf"), LangStrings.Translate("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                app.Close();
                Application.Exit();
                return;
            }
            SplashScreen.SetStatus(LangStrings.Translate("Loading Heumann-Seckel dictionary..."));

            /*******************************  Load dictionary ******************************/
            Trace.WriteLine(DateTime.Now.ToString() + " : Start loading Heumann-Seckel ...");
            if (!app.logic.LoadHSTextTxtFile())
            {
                SplashScreen.CloseForm();
                MessageBox.Show(LangStrings.Translate("Can't load the database HS.txt"), LangStrings.Translate("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                app.Close();
                Application.Exit();
                return;
            }

            SplashScreen.SetStatus(LangStrings.Translate("Loading Book Browser"));
            // The two book views are filled only after both loads have succeeded.
            app.ShowBook();
            app.ShowHSBook();

            // Forces a collection of the garbage left by loading before the message loop begins.
            GC.Collect();
            SplashScreen.SetStatus(LangStrings.Translate("Start GUI"));
            Application.Run(app);
        }
    }
}
