using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Almevan.Tests
{
    /// <summary>
    /// The library server, utility and licence stand-in (stubs/Almevan.Server) of a test, over a temporary data folder:
    /// on http://localhost/ (port 80, where the programs call the utility and licence services) and on a free port for the
    /// library server (<see cref="Url"/>); stopped and removed when disposed.
    /// </summary>
    public sealed class LibraryServer : IDisposable
    {
        private readonly Process _process;
        private readonly StringBuilder _output = new StringBuilder();

        public LibraryServer()
        {
            DataFolder = Path.Combine(Path.GetTempPath(), "server-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataFolder);
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = "http://localhost:" + port;

            string program = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Almevan.Server.exe");
            var start = new ProcessStartInfo("mono", "\"" + program + "\" \"" + DataFolder + "\" " + Url + "/") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            _process = Process.Start(start);
            using (var ready = new ManualResetEvent(false))
            {
                // All it writes is kept (a full pipe would stop it); "Ready" once it listens.
                _process.OutputDataReceived += (sender, e) => { lock (_output) { _output.AppendLine(e.Data); } if (e.Data == "Ready") { ready.Set(); } };
                _process.ErrorDataReceived += (sender, e) => { lock (_output) { _output.AppendLine(e.Data); } };
                _process.BeginOutputReadLine();
                _process.BeginErrorReadLine();
                if (!ready.WaitOne(30000))
                {
                    if (!_process.HasExited)
                    {
                        _process.Kill();
                    }
                    throw new InvalidOperationException("The library server did not start: " + _output);
                }
            }
        }

        /// <summary>
        /// Gets the data folder of the stand-in (users, libraries, releases, tips, outbox).
        /// </summary>
        public string DataFolder { get; }

        /// <summary>
        /// Gets the address of the library server, as a user types it in the login dialog.
        /// </summary>
        public string Url { get; }

        /// <summary>
        /// Gets the texts the stand-in wrote to its outbox (mailed passwords, feedback), oldest first.
        /// </summary>
        public string[] Outbox
        {
            get { return Directory.GetFiles(Path.Combine(DataFolder, "outbox")).OrderBy(p => p).Select(File.ReadAllText).ToArray(); }
        }

        public void Dispose()
        {
            _process.Kill();
            _process.WaitForExit();
            _process.Dispose();
            Directory.Delete(DataFolder, true);
        }
    }
}
