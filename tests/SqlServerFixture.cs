/*
 * Runs a SQL Server–compatible server process from the repository for the "sql" test collection.
 * It first builds the server when its DLL is missing or older than its sources, then starts it on
 * a port of the server's choosing with a new database file and setup scripts. The constructor
 * blocks until the server prints the port it listens on, and that port is then used for the
 * connection strings. Sql and Count run parameterized queries for tests. Dispose kills the process
 * and deletes the database file with its companion files.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

namespace Tests
{
    /// <summary>
    /// xUnit creates one SqlServerFixture for every class marked Collection("sql") and disposes it
    /// after the last of them finishes.
    /// </summary>
    [CollectionDefinition("sql")]
    public class SqlCollection : ICollectionFixture<SqlServerFixture> { }

    /// <summary>
    /// Starts the SQL Server stand-in (stubs/SqlServer) on a free loopback port with a fresh database file made
    /// from schema.sql, host.sql and demo.sql, and stops it when the tests are done.
    /// </summary>
    public class SqlServerFixture : IDisposable
    {
        public int Port { get; }
        public string DataSource => "127.0.0.1," + Port;
        public const string Database = "DEMO";
        public string ConnectionString => "Data Source=" + DataSource + ";Initial Catalog=DEMO;User Id=sa;Password=";
        public static string RepoRoot { get; } = FindRepoRoot();

        readonly Process server;
        readonly string dbFile;
        readonly StringBuilder errors = new StringBuilder();

        /// <summary>
        /// Walks up from the test assembly's folder until one holds Program.sln, and throws once it
        /// has passed the filesystem root.
        /// </summary>
        static string FindRepoRoot()
        {
            var dir = new DirectoryInfo(Path.GetDirectoryName(typeof(SqlServerFixture).Assembly.Location));
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Program.sln")))
                dir = dir.Parent;
            if (dir == null) throw new InvalidOperationException("Program.sln not found above the test assembly");
            return dir.FullName;
        }

        public SqlServerFixture()
        {
            string project = Path.Combine(RepoRoot, "stubs", "SqlServer");
            string dll = Path.Combine(project, "bin", "Debug", "net10.0", "SqlServer.dll");
            // GetFiles is not recursive, so only .cs files directly in the project folder are
            // compared against the DLL's write time.
            if (!File.Exists(dll) || Directory.GetFiles(project, "*.cs").Any(f => File.GetLastWriteTimeUtc(f) > File.GetLastWriteTimeUtc(dll)))
                Run("dotnet", "build \"" + Path.Combine(project, "SqlServer.csproj") + "\"");

            // Each fixture gets its own database file, so runs never reuse data left by an earlier
            // run.
            dbFile = Path.Combine(Path.GetTempPath(), "sqlstandin-" + Guid.NewGuid().ToString("N") + ".db");
            // With port 0 the server picks its own port, which is then read from its output.
            var args = new StringBuilder("\"" + dll + "\" --port 0 --db \"" + dbFile + "\"");
            // Scripts are passed in this order, and any that does not exist is silently skipped.
            foreach (var script in new[] { "002_WorkflowManager/sql/schema.sql", "stubs/SqlServer/host.sql", "stubs/SqlServer/demo.sql" })
            {
                string path = Path.Combine(RepoRoot, script);
                if (File.Exists(path)) args.Append(" --script \"" + path + "\"");
            }

            // ready is set either by the listening line or by the process exiting; in the exit
            // case port stays 0, which the check below treats as failure.
            var ready = new ManualResetEventSlim();
            int port = 0;
            server = new Process
            {
                StartInfo = new ProcessStartInfo("dotnet", args.ToString())
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true,
                },
            };
            server.OutputDataReceived += (s, e) =>
            {
                if (e.Data != null && e.Data.StartsWith("listening on 127.0.0.1:"))
                {
                    port = int.Parse(e.Data.Substring(e.Data.LastIndexOf(':') + 1));
                    ready.Set();
                }
            };
            // Output handlers run on other threads, so stderr lines are gathered under a lock and
            // reported if start-up fails.
            server.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (errors) errors.AppendLine(e.Data); };
            server.Exited += (s, e) => ready.Set();
            // Without EnableRaisingEvents the Exited handler never runs, and a crashed server
            // would only be noticed after the full 60 seconds.
            server.EnableRaisingEvents = true;
            server.Start();
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            // Dispose is called here because, once a constructor throws, no object exists on which
            // xUnit could call it.
            if (!ready.Wait(TimeSpan.FromSeconds(60)) || port == 0)
            {
                Dispose();
                lock (errors) throw new InvalidOperationException("SQL Server stand-in did not start: " + errors);
            }
            Port = port;
        }

        /// <summary>
        /// Reads all of stdout before WaitForExit, so a full output pipe cannot stall the child. A
        /// nonzero exit code throws with the captured output.
        /// </summary>
        static void Run(string file, string arguments)
        {
            using (var p = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0) throw new InvalidOperationException(file + " " + arguments + " failed:\n" + output);
            }
        }

        /// <summary>Runs SQL on the test database with @p0, @p1 ... bound to the values; the first column of the first row, null for NULL.</summary>
        public object Sql(string sql, params object[] values)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
                connection.Open();
                object result = command.ExecuteScalar();
                // DBNull becomes null. ExecuteScalar also gives null when there is no row, so both
                // cases look the same to the caller.
                return result == DBNull.Value ? null : result;
            }
        }

        public int Count(string sql, params object[] values)
        {
            return Convert.ToInt32(Sql("SELECT COUNT(*) " + sql, values));
        }

        public void Dispose()
        {
            // HasExited throws InvalidOperationException when no process was started, which the
            // catch absorbs.
            try
            {
                if (!server.HasExited) server.Kill();
                server.WaitForExit(10000);
            }
            catch (InvalidOperationException) { }
            // Also removes the write-ahead log and shared-memory files that sit beside the
            // database file. Deleting a missing file does not throw, and an IOException from a
            // file still in use is ignored.
            foreach (var f in new[] { dbFile, dbFile + "-wal", dbFile + "-shm" })
                try { File.Delete(f); } catch (IOException) { }
        }
    }
}
