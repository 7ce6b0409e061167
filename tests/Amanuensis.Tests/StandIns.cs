/*
 * Makes sure two local HTTP services answer before the tests use them: a Python lemmatizer script
 * on port 8766 and Python's http.server on 8765, which serves the update-server folder on
 * loopback. A port that already answers is left alone, and Dispose kills only the processes
 * started here.
 */
using System.Diagnostics;
using System.Net.Sockets;

namespace Amanuensis.Tests
{
    /// <summary>
    /// Starts the lemmatizer stand-in and the update server of stubs/ on the localhost ports
    /// that the program's settings name, unless they run already.
    /// </summary>
    public sealed class StandIns : IDisposable
    {
        /// <summary>
        /// Climbs five folders up from the test output folder to reach stubs.
        /// </summary>
        public static readonly string Stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "stubs"));
        private readonly List<Process> started = new List<Process>();

        public StandIns()
        {
            Start(8766, Path.Combine(Stubs, "lemmatizer", "lemmatizer.py"));
            Start(8765, "-m http.server 8765 --bind 127.0.0.1 --directory " + Path.Combine(Stubs, "update-server"));
        }

        private static bool Listening(int port)
        {
            try
            {
                using (TcpClient client = new TcpClient("127.0.0.1", port))
                {
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private void Start(int port, string arguments)
        {
            if (Listening(port))
            {
                return;
            }
            started.Add(Process.Start(new ProcessStartInfo("python3", arguments) { UseShellExecute = false }));
            // Polls up to 50 times at 100 ms, about five seconds, and then goes on whether or not
            // the port answers.
            for (int i = 0; i < 50 && !Listening(port); i++)
            {
                Thread.Sleep(100);
            }
        }

        public void Dispose()
        {
            foreach (Process process in started)
            {
                process.Kill();
            }
        }
    }
}
