namespace Amanuensis.Tests
{
    /// <summary>
    /// Answers every message box the program opens with Yes, or with OK where it has no Yes, and
    /// keeps the captions in the order they came.
    /// </summary>
    internal sealed class DialogAnswerer : IDisposable
    {
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
        public readonly List<string> Captions = new List<string>();

        public DialogAnswerer(Form mainForm)
        {
            timer.Tick += (sender, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != mainForm && f.Visible).ToList())
                {
                    List<Button> buttons = dialog.Controls.OfType<Button>().ToList();
                    Button answer = buttons.FirstOrDefault(b => b.Text.Contains("Yes")) ?? buttons.FirstOrDefault(b => b.Text.Contains("OK"));
                    if (answer != null)
                    {
                        Captions.Add(dialog.Text);
                        answer.PerformClick();
                    }
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Lets the program run until the condition holds, at most the given time.
        /// </summary>
        public static void RunUntil(Func<bool> condition, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
