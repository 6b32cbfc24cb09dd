using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Almevan.Tests
{
    /// <summary>
    /// A PostgreSQL server of its own for a test (Debian's postgresql package, run as the postgres user), on a free
    /// local port, with the database hl7log; stopped and removed when disposed. It answers a wrong password after 0.3 s
    /// (auth_delay), as a server guarding against guessed passwords does.
    /// </summary>
    public sealed class PostgreSqlServer : IDisposable
    {
        private const string BIN = "/usr/lib/postgresql/15/bin/";
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "pg-" + Guid.NewGuid().ToString("N"));
        private readonly int _port;

        public PostgreSqlServer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            _port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Directory.CreateDirectory(_folder);
            File.WriteAllText(Path.Combine(_folder, "pw"), "almevan");
            Execute("chown", "-R postgres " + _folder);
            AsPostgres(BIN + "initdb -D " + _folder + "/data -A md5 -U almevan --pwfile=" + _folder + "/pw");
            AsPostgres(BIN + "pg_ctl -D " + _folder + "/data -w -l " + _folder + "/log -o \\\"-p " + _port + " -k " + _folder + " -c listen_addresses=localhost -c shared_preload_libraries=auth_delay -c auth_delay.milliseconds=300\\\" start");
            Execute(BIN + "psql", "-h localhost -p " + _port + " -U almevan -d postgres -c \"CREATE DATABASE hl7log\"");
        }

        /// <summary>
        /// Gets the connection string of the database hl7log, in the keys DbConnector reads.
        /// </summary>
        public string ConnectionString
        {
            get { return "Data Source=localhost;Port=" + _port + ";Database=hl7log;User Id=almevan;Password=almevan"; }
        }

        /// <summary>
        /// Runs SQL in the database hl7log.
        /// </summary>
        public void Run(string sql)
        {
            File.WriteAllText(Path.Combine(_folder, "run.sql"), sql);
            Execute(BIN + "psql", "-h localhost -p " + _port + " -U almevan -d hl7log -v ON_ERROR_STOP=1 -f " + Path.Combine(_folder, "run.sql"));
        }

        /// <summary>
        /// Runs a shell script with psql's settings (PGHOST, PGPORT, PGDATABASE, PGUSER, PGPASSWORD) naming the database hl7log.
        /// </summary>
        public void RunScript(string path, params string[] arguments)
        {
            Execute("sh", "\"" + path + "\" " + string.Join(" ", Array.ConvertAll(arguments, argument => "\"" + argument + "\"")));
        }

        public void Dispose()
        {
            AsPostgres(BIN + "pg_ctl -D " + _folder + "/data -m immediate stop");
            Directory.Delete(_folder, true);
        }

        private void AsPostgres(string command)
        {
            Execute("runuser", "-u postgres -- sh -c \"" + command + "\"");
        }

        private void Execute(string program, string arguments)
        {
            var start = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            start.EnvironmentVariables["PGPASSWORD"] = "almevan";
            start.EnvironmentVariables["PGHOST"] = "localhost";
            start.EnvironmentVariables["PGPORT"] = _port.ToString();
            start.EnvironmentVariables["PGDATABASE"] = "hl7log";
            start.EnvironmentVariables["PGUSER"] = "almevan";
            using (Process process = Process.Start(start))
            {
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
