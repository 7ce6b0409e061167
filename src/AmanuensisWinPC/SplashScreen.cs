namespace AmanuensisWinPC
{
    /// <summary>
    /// Shown while the databases load on the UI thread; it lists the status lines set so far and
    /// lets them paint at once, since the message loop does not run meanwhile.
    /// </summary>
    public class SplashScreen : Form
    {
        public static RightToLeft rtl = RightToLeft.No;

        private static SplashScreen splash;
        private static readonly List<string> statusLines = new List<string>();
        private readonly Label status = new Label { Dock = DockStyle.Fill, Padding = new Padding(20), Font = new Font(FontFamily.GenericSansSerif, 11f) };

        private SplashScreen()
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(460, 200);
            Text = "Amanuensis";
            RightToLeft = rtl;
            Controls.Add(status);
        }

        public static void ShowSplashScreen()
        {
            if (splash == null)
            {
                splash = new SplashScreen();
                splash.Show();
                SetStatus(null);
            }
        }

        /// <summary>
        /// Adds a status line; null only shows the lines there are.
        /// </summary>
        public static void SetStatus(string newStatus)
        {
            if (newStatus != null)
            {
                statusLines.Add(newStatus);
            }
            if (splash != null)
            {
                splash.status.Text = string.Join(Environment.NewLine, statusLines);
                Application.DoEvents();
            }
        }

        public static void CloseForm()
        {
            splash?.Close();
            splash = null;
        }

        /// <summary>
        /// Forgets the status lines, so that the next loading starts a new list.
        /// </summary>
        public static void ResetDefaults()
        {
            statusLines.Clear();
        }
    }
}
