using System.Reflection;
using AmanuensisCore;
using AmanuensisWinPC;
using FastColoredTextBoxNS;

namespace Amanuensis.Tests
{
    /// <summary>
    /// The main form started as Program.Main starts it, shown on the test's display, with its
    /// controls found by name and events raised as the user's mouse and keys raise them.
    /// </summary>
    internal sealed class RunningForm : IDisposable
    {
        public readonly AmanuensisWinPC.Amanuensis Form;

        public RunningForm()
        {
            // As Application.Run would, so that downloads and awaits come back on this thread.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Form = new AmanuensisWinPC.Amanuensis { Visible = false };
            // The test host does not run from the program's folder, so the logic reads the
            // program's files from the test's output folder, where the build copies them.
            AmanuensisLogic started = Form.logic;
            Form.logic = new AmanuensisLogic(MyProperties.Instance, Path.Combine(Path.GetTempPath(), "amanuensis-test-trace"), AppDomain.CurrentDomain.BaseDirectory, "romtext.txt", "", AmanuensisType.RomanLaw)
            {
                myFonts = started.myFonts,
                myOwnFontFamily = started.myOwnFontFamily
            };
            Assert.True(Form.logic.VerifyDatabase());
            Form.SetLemmatizer();
            Assert.True(Form.logic.LoadLatinTextTxtFile());
            Assert.True(Form.logic.LoadHSTextTxtFile());
            Form.ShowBook();
            Form.ShowHSBook();
            Form.Show();
            Application.DoEvents();
        }

        public T Find<T>(string name) where T : Control
        {
            return (T)Form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Types the text into the search box and clicks "Start Searching".
        /// </summary>
        public MyFCTB Search(string text)
        {
            Find<TextBox>("textBoxStandardFind").Text = text;
            Find<Button>("buttonStartSearch").PerformClick();
            return Find<MyFCTB>("newSearchOut");
        }

        /// <summary>
        /// Raises the event through the control's own On... method, as Windows Forms does.
        /// </summary>
        public static void Raise(Control control, string onEvent, EventArgs e)
        {
            typeof(Control).GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
            Application.DoEvents();
        }

        public static void Raise(object component, Type owner, string onEvent, EventArgs e)
        {
            owner.GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(component, new object[] { e });
            Application.DoEvents();
        }

        /// <summary>
        /// A right click on the text box, which opens its menu with the box as its source, and a
        /// click on the item.
        /// </summary>
        public static void ClickMenuItem(MyFCTB box, string item)
        {
            Point screen = box.PointToScreen(new Point(20, 20));
            Message contextMenu = Message.Create(box.Handle, 0x007B, box.Handle, (IntPtr)((screen.Y << 16) | screen.X));
            typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { contextMenu });
            box.ContextMenuStrip.Items.Find(item, false).Single().PerformClick();
            box.ContextMenuStrip.Close();
            Application.DoEvents();
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
            System.Diagnostics.Trace.Listeners.Clear();
        }
    }
}
