/*
 * Tests for three SearchApp entry points, each driven by an argument array whose first element is
 * the program name. MergePdf is checked for appending PDFs onto a target and deleting the sources.
 * WindowsSearch is checked for writing one row per matching file into dcItemsSearch under a
 * session key. frmInfotrack is checked for building a map address for a file and for closing when
 * it cannot connect. The SQL tests share one database fixture through the "sql" collection, and
 * the Rows helper reads query results back by session. Dialogs that the code under test raises are
 * answered through UiDriver.Answer, which each test registers before the call that shows them.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using SearchApp;
using Xunit;

namespace Tests
{
    public class MergePdfTests
    {
        /// <summary>
        /// Writes a PDF with one page per given width, in the given order, so that page widths can
        /// later identify which file each page came from; for example MakePdf(a, 200, 300) gives
        /// two pages, 200 and 300 points wide.
        /// </summary>
        static void MakePdf(string path, params int[] widths)
        {
            PdfDocument document = new PdfDocument();
            foreach (int width in widths)
            {
                document.AddPage().Width = PdfSharp.Drawing.XUnit.FromPoint(width);
            }
            document.Save(path);
        }

        [Fact]
        public void MergePdf_appends_the_files_in_turn_and_deletes_them()
        {
            // A fresh directory named from a GUID keeps repeated or parallel runs from seeing each
            // other's files.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "merge-" + Guid.NewGuid().ToString("N"))).FullName;
            string target = Path.Combine(dir, "target.pdf"), a = Path.Combine(dir, "a.pdf"), b = Path.Combine(dir, "b.pdf");
            MakePdf(target, 100);
            MakePdf(a, 200, 300);
            MakePdf(b, 400);

            // The target comes first and the sources follow; the sources are expected to be
            // appended in order and then deleted.
            MergePdf.PerformPdfMerge(new[] { "MergePdf", target, a, b });

            PdfDocument merged = PdfReader.Open(target, PdfDocumentOpenMode.Import);
            // Widths 100, 200, 300, 400 show the target's own page first, then a's two pages, then
            // b's page.
            Assert.Equal(new[] { 100, 200, 300, 400 }, merged.Pages.Cast<PdfPage>().Select(p => (int)p.Width.Point).ToArray());
            Assert.False(File.Exists(a));
            Assert.False(File.Exists(b));
        }
    }

    /// <summary>
    /// Classes in the same xUnit collection share the one SqlServerFixture instance and do not run
    /// in parallel with each other.
    /// </summary>
    [Collection("sql")]
    public class SearchAppSqlTests
    {
        readonly SqlServerFixture db;

        public SearchAppSqlTests(SqlServerFixture db)
        {
            this.db = db;
        }

        object[][] Rows(string query, string session)
        {
            using (SqlConnection connection = new SqlConnection(db.ConnectionString))
            using (SqlCommand command = new SqlCommand(query, connection))
            {
                command.Parameters.AddWithValue("@Session", session);
                connection.Open();
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    var rows = new System.Collections.Generic.List<object[]>();
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                    return rows.ToArray();
                }
            }
        }

        [Fact]
        public void WindowsSearch_writes_one_row_per_file_holding_every_word()
        {
            // The catalog folder is named after the database, and the search is expected to cover
            // only that folder under root, so d.txt in "other" must not appear.
            string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "search-" + Guid.NewGuid().ToString("N"))).FullName;
            string catalog = SqlServerFixture.Database;
            Directory.CreateDirectory(Path.Combine(root, catalog, "sub"));
            Directory.CreateDirectory(Path.Combine(root, "other"));
            // a.txt matches despite "LAND" being in capitals. b.txt matches through "Landlord" and
            // "contracts". c.txt holds "land" only in the middle of "island" and is expected to be
            // left out, so matching is expected on word starts, case-insensitively.
            File.WriteAllText(Path.Combine(root, catalog, "a.txt"), "Contract for the sale of LAND.");
            File.WriteAllText(Path.Combine(root, catalog, "sub", "b.txt"), "Landlord contracts, contract signed.");
            File.WriteAllText(Path.Combine(root, catalog, "c.txt"), "A contract only; no island here.");
            File.WriteAllText(Path.Combine(root, "other", "d.txt"), "contract land");
            string session = Guid.NewGuid().ToString("N");
            // An earlier row for the same session is not among the expected hits, so the search is
            // expected to replace the session's previous results.
            Rows("INSERT INTO dcItemsSearch (PATH, RANK, SCREEN_TYPE, SESSION) VALUES ('old', 1, 1, @Session)", session);

            WindowsSearch.PerformSearch(new[] { "WindowsSearch", "sa", "", db.DataSource, catalog, root, session, "1", "", "contr land" });

            object[][] hits = Rows("SELECT PATH, RANK, SCREEN_TYPE FROM dcItemsSearch WHERE SESSION = @Session ORDER BY PATH", session);
            // Hit paths are relative to root, with a leading slash and forward slashes, e.g.
            // "/DEMO/sub/b.txt".
            Assert.Equal(new[] { "/" + catalog + "/a.txt", "/" + catalog + "/sub/b.txt" }, hits.Select(h => (string)h[0]).ToArray());
            Assert.All(hits, h => Assert.True((int)h[1] > 0));
            Assert.All(hits, h => Assert.Equal(1, (int)h[2]));
            // No progress row may remain for the session once PerformSearch has returned.
            Assert.Empty(Rows("SELECT SESSION FROM dcItemsSearchProgress WHERE SESSION = @Session", session));

            // A quoted phrase searches its words.
            string quoted = Guid.NewGuid().ToString("N");
            // The handler records the text of any box that mentions "Full Text Search" and closes
            // it with OK so the test cannot hang; failed stays null if no such box appears.
            string failed = null;
            UiDriver.Answer(box =>
            {
                if (UiDriver.Texts(box).Contains("Full Text Search"))
                {
                    failed = UiDriver.Texts(box);
                    box.DialogResult = DialogResult.OK;
                }
            });
            // Runs under a new session key so that its rows can be compared with the unquoted
            // run's rows.
            WindowsSearch.PerformSearch(new[] { "WindowsSearch", "sa", "", db.DataSource, catalog, root, quoted, "1", "", "\"contr land\"" });
            Assert.Null(failed);
            Assert.Equal(hits.Select(h => h[0]), Rows("SELECT PATH FROM dcItemsSearch WHERE SESSION = @Session ORDER BY PATH", quoted).Select(h => h[0]));
        }

        /// <summary>
        /// Binding to port 0 lets the OS choose an unused loopback port, which is released again at
        /// once. Another process could take it before it is used.
        /// </summary>
        static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        [Fact]
        public void frmInfotrack_opens_the_mapping_made_from_the_files_address()
        {
            int port = FreePort();
            string dll = Path.Combine(SqlServerFixture.RepoRoot, "stubs/InfoTrack/bin/Debug/net10.0/InfoTrack.dll");
            // Only checks that the DLL exists; an existing but outdated build is used as it is.
            if (!File.Exists(dll))
            {
                Process.Start("dotnet", "build \"" + Path.Combine(SqlServerFixture.RepoRoot, "stubs/InfoTrack/InfoTrack.csproj") + "\"").WaitForExit();
            }
            ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + dll + "\" --port " + port + " --user user --password pass")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (Process service = Process.Start(start))
            {
                try
                {
                    // ReadLine blocks until the service prints its first line, so the form is not
                    // created before the service is listening.
                    Assert.StartsWith("listening on", service.StandardOutput.ReadLine());

                    // The arguments are: user "sa", an empty password, the data source, the
                    // database, file code F0001, user ADMIN, the service's base address, the
                    // service credentials and a title. By the time Show returns, txtUrl is
                    // expected to hold a "/map/" address on that service.
                    using (frmInfotrack form = new frmInfotrack(new[] { "InfoTrack", "sa", "", db.DataSource, SqlServerFixture.Database, "F0001", "ADMIN", "http://127.0.0.1:" + port, "user", "pass", "Title" }))
                    {
                        form.Show();
                        string url = form.Controls.Find("txtUrl", true)[0].Text;
                        Assert.StartsWith("http://127.0.0.1:" + port + "/map/", url);
                        string page = new WebClient().DownloadString(url);
                        // Besides the passed-in F0001, ADMIN and Title, the page must show the
                        // file's address parts, each as a "<dd>" value.
                        foreach (string field in new[] { "F0001", "ADMIN", "Title", "12", "Smith", "Street", "Newtown", "NSW", "2042" })
                        {
                            Assert.Contains("<dd>" + field + "</dd>", page);
                        }
                    }
                }
                finally
                {
                    // Killing the service in finally stops it from outliving a failed assertion.
                    service.Kill();
                }
            }
        }

        [Fact]
        public void frmInfotrack_shows_its_message_and_closes_when_the_database_cannot_be_reached()
        {
            string caption = null;
            UiDriver.Answer(box => { caption = box.Text; box.DialogResult = DialogResult.OK; });
            // The data source points at a port that was just freed and has nothing listening, so
            // the form's connection attempt fails. The service address is a separate unused port.
            using (frmInfotrack form = new frmInfotrack(new[] { "InfoTrack", "sa", "", "127.0.0.1," + FreePort(), SqlServerFixture.Database, "F0001", "ADMIN", "http://127.0.0.1:" + FreePort(), "user", "pass", "Title" }))
            {
                form.Show();
                // The box is expected to carry "InfoTrack", the first argument, as its caption,
                // and the form to have hidden itself afterwards.
                Assert.Equal("InfoTrack", caption);
                Assert.False(form.Visible);
            }
        }
    }
}
