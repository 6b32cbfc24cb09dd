/*
 * Starts the Cloak and HL7 validation services program under mono as a child process, gives it two
 * URLs on loopback ports picked just before, and blocks until a standard output line starts with
 * "Ready". Output lines arrive on another thread, so they are kept in a list under a lock. If no
 * ready line appears within 30 seconds, the constructor disposes the process and throws with the
 * output so far. Dispose kills a process that is still running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Almevan.Tests
{
    /// <summary>
    /// The Cloak and HL7 validation web services' stand-in (stubs/Almevan.WebServices) run for a test on free local
    /// ports; keeps the lines it writes for each call; stopped when disposed.
    /// </summary>
    public sealed class WebServicesStandIn : IDisposable
    {
        private readonly Process _process;
        private readonly List<string> _lines = new List<string>();
        private readonly ManualResetEventSlim _ready = new ManualResetEventSlim();
        /// <summary>
        /// Set on the first Dispose, so a later call returns at once; the constructor itself calls
        /// Dispose when start-up fails.
        /// </summary>
        private bool _stopped;

        public WebServicesStandIn()
        {
            CloakServiceUrl = "http://localhost:" + FreePort() + "/CloakService.svc";
            HL7ServiceUrl = "http://localhost:" + FreePort() + "/HL7Service.svc";
            string program = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Almevan.WebServices.exe");
            _process = new Process
            {
                StartInfo = new ProcessStartInfo("mono", "\"" + program + "\" " + CloakServiceUrl + " " + HL7ServiceUrl)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                }
            };
            // e.Data is null at the end of the stream, and that null is added to the list too.
            // This is why the Ready check tests for null first.
            _process.OutputDataReceived += (sender, e) =>
            {
                lock (_lines)
                {
                    _lines.Add(e.Data);
                }
                if (e.Data != null && e.Data.StartsWith("Ready"))
                {
                    _ready.Set();
                }
            };
            _process.Start();
            _process.BeginOutputReadLine();
            // Standard error is read but has no handler, so its lines are dropped.
            _process.BeginErrorReadLine();
            if (!_ready.Wait(TimeSpan.FromSeconds(30)))
            {
                Dispose();
                throw new InvalidOperationException("The web services' stand-in did not start: " + string.Join(Environment.NewLine, Lines));
            }
        }

        public string CloakServiceUrl { get; }

        public string HL7ServiceUrl { get; }

        /// <summary>
        /// Gets the lines written so far: one for each call answered, with what the service then holds.
        /// </summary>
        public List<string> Lines
        {
            get
            {
                lock (_lines)
                {
                    // Returns a copy, so a caller can enumerate it while the handler keeps adding
                    // lines.
                    return new List<string>(_lines);
                }
            }
        }

        /// <summary>
        /// Stops the stand-in (once).
        /// </summary>
        public void Dispose()
        {
            if (_stopped)
            {
                return;
            }
            _stopped = true;
            if (!_process.HasExited)
            {
                _process.Kill();
                // Waits after Kill so the process has ended before it is disposed.
                _process.WaitForExit();
            }
            _process.Dispose();
        }

        private static int FreePort()
        {
            // Port 0 makes the system assign a free loopback port. The listener is stopped at
            // once, so the service can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
