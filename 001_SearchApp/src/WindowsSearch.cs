/*
 * Runs a full-text search through the Windows Search OLE DB provider and stores the hits in SQL
 * Server for a session. It writes a progress row for the session and builds and runs the search
 * query. It then clears the session's earlier results for the same screen type, inserts one row
 * per hit and removes the progress row. Each failure shows a message and exits; failures after the
 * progress row is written first try to remove it.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;

namespace SearchApp
{
    class WindowsSearch
    {
        public static void PerformSearch(string[] args)
        {
            string strUserName = args[1];
            string strPassword = args[2];
            string strDataSource = args[3];
            string strInitialCatalog = args[4];
            string strSearchDir = args[5];
            string strSessionID = args[6];
            string strPgInx = args[7];
            // The ninth argument plus a dot becomes a prefix on SystemIndex in the FROM clause,
            // used only in the case below.
            string strDir = args[8] + ".";
            string strSearchInput = args[9];

            // Sets up the search provider.
            OleDbConnection odbConnection = new OleDbConnection("Provider=Search.CollatorDSO;Extended Properties=\"Application=Windows\"");

            // Sets up the search directory.
            string strDirectory = strSearchDir + "\\" + strInitialCatalog;
            strDirectory = strDirectory.Replace("\\", "/");
            int intSearchDir = strSearchDir.Length;
            // Backslashes are now slashes, so a path such as \\host\share (now //host/share) keeps
            // the prefix, while a drive path like C:/docs uses the plain SystemIndex.
            if (strDirectory.Substring(0, 1) != "/")
            {
                strDir = "";
            }

            // Sets up the connection string for the database.
            string strConnection = "Data Source=" + strDataSource + ";Initial Catalog=" + strInitialCatalog + ";User ID=" + strUserName;
            // An empty password adds no Password key, leaving only the user ID.
            if (strPassword != "")
            {
                strConnection += ";Password=" + strPassword;
            }

            try
            {
                // Record that a search is in progress.
                TypeLibrary.SQLNonQuery(strConnection, @"
                    INSERT INTO dcItemsSearchProgress (SESSION, TIME_STAMP)
                    VALUES('" + TypeLibrary.ProcessString(strSessionID) + @"', GetDate())");
            }
            catch
            {
                MessageBox.Show("Unable to insert record into the dcItemsSearchProgress table." + Environment.NewLine + Environment.NewLine + "If problem persists, please contact the manufacturer.");
                Application.Exit();
                return;
            }

            // Creates the SQL command string with search terms. Double quotes would end the
            // CONTAINS phrase early, so they separate words like spaces do.
            string[] strTokens = strSearchInput.Replace("\"", " ").Split();
            string strWhere = "";
            // Split with no arguments splits on whitespace, so repeated spaces leave empty tokens,
            // which are skipped. 'tax return' gives AND CONTAINS('"tax*"') AND
            // CONTAINS('"return*"'), a prefix match that both words must satisfy.
            for (int i = 0; i < strTokens.Length; i++)
            {
                if (strTokens[i].Trim() != "")
                {
                    strWhere += " AND CONTAINS('\"" + TypeLibrary.ProcessString(strTokens[i]) + "*\"') ";
                }
            }

            // Sets up the search command.
            string strProcedure = @"
                SELECT System.ItemName, System.ItemPathDisplay, System.ItemFolderPathDisplay, System.Search.Rank
                FROM " + TypeLibrary.ProcessString(strDir) + @"SystemIndex
                WHERE SCOPE='file:" + TypeLibrary.ProcessString(strDirectory) + @"'
                AND System.ItemType <> 'Directory'" + strWhere;

            // Connects to the search provider.
            OleDbDataAdapter odaData = new OleDbDataAdapter(strProcedure, odbConnection);
            try
            {
                // Opening is tried on its own so a missing or unavailable provider gets its own
                // message.
                odbConnection.Open();
            }
            catch
            {
                MessageBox.Show("Please make sure Windows Search is installed." + Environment.NewLine + Environment.NewLine + "If problem persists, please contact the manufacturer.");
                Application.Exit();
                return;
            }

            // Queries the search provider.
            try
            {
                // Searches Windows Search.
                DataTable dtbResults = new DataTable();
                odaData.Fill(dtbResults);
                odbConnection.Close();
                odaData.Dispose();
                odbConnection.Dispose();

                // Deletes the old search from the current search index.
                TypeLibrary.SQLNonQuery(strConnection, "DELETE dcItemsSearch WHERE SESSION = '" + TypeLibrary.ProcessString(strSessionID) + "' AND SCREEN_TYPE = " + int.Parse(strPgInx));

                // Inserts the new search into the current search index.
                string strPath, strRank;
                // The session's old rows for this screen type were deleted just above, so only the
                // latest results remain; a non-numeric page index makes int.Parse throw into the
                // catch below.
                for (int i = 0; i < dtbResults.Rows.Count; i++)
                {
                    try
                    {
                        // Field<int> throws when the rank is missing or not an int, and the rank
                        // then falls back to 0.
                        strRank = dtbResults.Rows[i].Field<int>("System.Search.Rank").ToString();
                    }
                    catch
                    {
                        strRank = "0";
                    }

                    // Removes the search directory's length from the front: with 'C:\docs' (7
                    // characters), 'C:\docs\Db1\a.pdf' is stored as '\Db1\a.pdf'.
                    strPath = dtbResults.Rows[i].Field<string>("System.ItemPathDisplay").Substring(intSearchDir, dtbResults.Rows[i].Field<string>("System.ItemPathDisplay").Length - intSearchDir);

                    // Each hit is inserted on its own connection, so a failure partway keeps the
                    // rows already inserted.
                    TypeLibrary.SQLNonQuery(strConnection, @"
                        INSERT INTO dcItemsSearch (PATH, RANK, SCREEN_TYPE, SESSION)
                        SELECT '" + TypeLibrary.ProcessString(strPath) + @"', " + strRank + @", " + int.Parse(strPgInx) + @", '" + TypeLibrary.ProcessString(strSessionID) + @"'");
                }

                // Removes the search-in-progress record.
                TypeLibrary.SQLNonQuery(strConnection, @"
                    DELETE dcItemsSearchProgress
                    WHERE SESSION = '" + TypeLibrary.ProcessString(strSessionID) + @"'");
            }
            catch (Exception ex)
            {
                // Removes the search-in-progress record.
                try
                {
                    // Cleanup errors are swallowed so the original exception's message is the one
                    // shown.
                    TypeLibrary.SQLNonQuery(strConnection, @"
                    DELETE dcItemsSearchProgress
                    WHERE SESSION = '" + TypeLibrary.ProcessString(strSessionID) + @"'");
                }
                catch
                {
                }

                odaData.Dispose();
                odbConnection.Dispose();

                MessageBox.Show("Unable to complete the Full Text Search." + Environment.NewLine + Environment.NewLine + "If problem persists, please contact the manufacturer with the following details:" + Environment.NewLine + Environment.NewLine + ex.Message);
                Application.Exit();
            }
        }
    }
}
