/*
 * Starts a private MariaDB server for one test and creates a user on it for the test to connect
 * as. The constructor takes a free port and initialises a data directory in a temporary folder. It
 * then starts mariadbd with that port and a socket in the same folder, waits for the pid and
 * socket files, and creates the user over the socket as root. Execute runs each helper program
 * with the client's environment variables pointing at this server, and throws with the program's
 * output on a non-zero exit. Dispose kills the server and deletes the folder, and the constructor
 * calls it when start-up fails.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Almevan.Tests
{
    /// <summary>
    /// A MariaDB server of its own for a test (Debian's mariadb-server package), its data in a temporary folder, on a
    /// free local port, with the user almevan (password almevan) who may do everything; stopped and removed when disposed.
    /// </summary>
    public sealed class MariaDbServer : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "mariadb-" + Guid.NewGuid().ToString("N"));
        private readonly int _port;
        private readonly Process _server;

        public MariaDbServer()
        {
            // Binding to port 0 lets the system pick a free port; the listener is stopped at once
            // so that mariadbd can bind the same port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            _port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Directory.CreateDirectory(_folder);
            // Normal authentication for root allows the socket login below with an empty password.
            Execute("mariadb-install-db", "--no-defaults --datadir=" + _folder + "/data --user=root --skip-test-db --auth-root-authentication-method=normal");
            _server = Process.Start(new ProcessStartInfo("mariadbd", "--no-defaults --datadir=" + _folder + "/data --user=root --port=" + _port
                + " --bind-address=127.0.0.1 --socket=" + _folder + "/sock --pid-file=" + _folder + "/pid --log-error=" + _folder + "/log") { UseShellExecute = false });
            try
            {
                var watch = Stopwatch.StartNew();
                // Both files are waited for before connecting, with a check every 100 ms; if the
                // process exits or 60 seconds pass, the loop throws with the error log included
                // when there is one.
                while (!File.Exists(_folder + "/pid") || !File.Exists(_folder + "/sock"))
                {
                    if (_server.HasExited || watch.Elapsed > TimeSpan.FromSeconds(60))
                    {
                        throw new InvalidOperationException("mariadbd did not start: " + (File.Exists(_folder + "/log") ? File.ReadAllText(_folder + "/log") : string.Empty));
                    }
                    Thread.Sleep(100);
                }
                Execute("mariadb", "--no-defaults --protocol=socket --socket=" + _folder + "/sock -u root --password= -e \"CREATE USER 'almevan'@'localhost' IDENTIFIED BY 'almevan'; CREATE USER 'almevan'@'127.0.0.1' IDENTIFIED BY 'almevan'; "
                    + "GRANT ALL ON *.* TO 'almevan'@'localhost'; GRANT ALL ON *.* TO 'almevan'@'127.0.0.1'\"");
            }
            catch
            {
                // Dispose kills the server if it is still running and removes the folder; the
                // original exception is then rethrown.
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// Gets the port the server listens on (on localhost).
        /// </summary>
        public int Port
        {
            get { return _port; }
        }

        /// <summary>
        /// Runs an SQL script as the user almevan.
        /// </summary>
        public void RunFile(string path)
        {
            // The file is fed to mariadb through a shell redirect, and the host, port and password
            // come from the environment that Execute sets.
            Execute("sh", "-c \"mariadb --user=almevan < '" + path + "'\"");
        }

        /// <summary>
        /// Runs a shell script with the mariadb client's settings (MYSQL_HOST, MYSQL_TCP_PORT, MYSQL_PWD, MYSQL_USER) naming this server.
        /// </summary>
        public void RunScript(string path, params string[] arguments)
        {
            // Each argument is wrapped in double quotes before the arguments are joined with
            // spaces after the quoted script path.
            Execute("sh", "\"" + path + "\" " + string.Join(" ", Array.ConvertAll(arguments, argument => "\"" + argument + "\"")));
        }

        public void Dispose()
        {
            // The server may already have exited, for example when start-up failed in the
            // constructor.
            if (!_server.HasExited)
            {
                _server.Kill();
                _server.WaitForExit();
            }
            _server.Dispose();
            Directory.Delete(_folder, true);
        }

        private void Execute(string program, string arguments)
        {
            var start = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            // The mariadb client reads these variables, so the scripts and the client itself reach
            // this server as almevan without passing options.
            start.EnvironmentVariables["MYSQL_HOST"] = "127.0.0.1";
            start.EnvironmentVariables["MYSQL_TCP_PORT"] = _port.ToString();
            start.EnvironmentVariables["MYSQL_PWD"] = "almevan";
            start.EnvironmentVariables["MYSQL_USER"] = "almevan";
            using (Process process = Process.Start(start))
            {
                // Both streams are read to the end before waiting for the exit, so the exception
                // message can include all of the output.
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException(program + " " + arguments + ": " + output);
                }
            }
        }
    }
}
