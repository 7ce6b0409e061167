namespace AmanuensisWinPC
{
    /// <summary>
    /// Covers the main window while it is rebuilt in another language.
    /// </summary>
    public class WaitScreen : Form
    {
        public WaitScreen()
        {
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 80);
            Text = "Amanuensis";
            Controls.Add(new Label { Text = "Please wait...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Font = new Font(FontFamily.GenericSansSerif, 14f) });
            Shown += (sender, e) => Refresh();
        }
    }
}
