/*
 * Entry point that reads the first command-line argument as an operation name and passes the whole
 * argument array to the matching handler: the InfoTrack form, the Windows Search indexer or the
 * PDF merger. Argument counts are checked first, and each failed check ends the run with an error
 * box before any UI setup. Exceptions thrown by a handler are caught and their message is shown.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace SearchApp
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Count() == 0)
            {
                MessageBox.Show("No parameters passed in.", "Search App Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The counts include the operation name itself: InfoTrack needs exactly 11 arguments,
            // WindowsSearch exactly 10 and MergePdf at least 2.
            if (args[0] == "InfoTrack" && args.Count() != 11)
            {
                MessageBox.Show("Incorrect number of parameters passed in for InfoTrack.", "Search App Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Checks that the correct number of parameters were passed in for Windows Search.
            if (args[0] == "WindowsSearch" && args.Count() != 10)
            {
                MessageBox.Show("Incorrect number of parameters passed in for Full Text Search.", "Search App Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (args[0] == "MergePdf" && args.Count() < 2)
            {
                MessageBox.Show("Incorrect number of parameters passed in for Merging PDF's.", "Search App Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                // Both calls must come before any window is created, as Application.Run does below
                // for InfoTrack; SetCompatibleTextRenderingDefault throws once a window exists.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                if (args[0] == "InfoTrack")
                {
                    // Calls InfoTrack to do the search.
                    Application.Run(new frmInfotrack(args));
                }
                else if (args[0] == "WindowsSearch")
                {
                    // Calls Windows Search to do the search.
                    WindowsSearch.PerformSearch(args);
                }
                else if (args[0] == "MergePdf")
                {
                    // Calls the method to do the merge.
                    MergePdf.PerformPdfMerge(args);
                }
                else
                {
                    // A first argument that matches none of the names passes every count check and
                    // ends up here.
                    MessageBox.Show("Valid search provider is not called.", "Search App Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
