/*
 * Builds a form that, on loading, reads a file's property address from a SQL Server database and
 * posts it, with sign-in and file details, to a web service, then shows the URL the service
 * answers with in an embedded browser. Every setting comes from positional command-line arguments
 * given to the constructor and kept until the Load handler runs. The handler runs one linear
 * sequence: build the connection and query, build a form-encoded request, post it, copy the
 * reply's key=value lines into a mapping object by reflection, then navigate. A database or web
 * failure shows a message and closes the form before any later step runs.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace SearchApp
{
    public partial class frmInfotrack : Form
    {
        /// <summary>
        /// Raw arguments kept from construction until Load reads them by fixed position.
        /// </summary>
        private string[] strArgs;

        public frmInfotrack(string[] args)
        {
            InitializeComponent();
            strArgs = args;
        }

        private void frmInfotrack_Load(object sender, EventArgs e)
        {
            // Each setting has a fixed slot: 1 to 4 are database sign-in and location, 5 and 6 the
            // file and user codes, and 7 to 10 the service address, its sign-in and the service
            // name.
            string strUserName = strArgs[1];
            string strPassword = strArgs[2];
            string strDataSource = strArgs[3];
            string strInitialCatalog = strArgs[4];
            string strFileCode = strArgs[5];
            string strUserCode = strArgs[6];
            string strServiceAddress = strArgs[7];
            string strInfotrackUser = strArgs[8];
            string strInfotrackPassword = strArgs[9];
            string strService = strArgs[10];

            // Sets up the connection string for the database.
            string strConnection = "Data Source=" + strDataSource + ";Initial Catalog=" + strInitialCatalog + ";User ID=" + strUserName;
            // The password clause is added only when non-empty, e.g. source srv, catalog db, user
            // u and no password give "Data Source=srv;Initial Catalog=db;User ID=u".
            if (strPassword != "")
            {
                strConnection += ";Password=" + strPassword;
            }

            // Reads the property address of the file.
            DataTable dtbFile;
            try
            {
                dtbFile = TypeLibrary.SQLSelect(strConnection, @"
                    SELECT STREET, SUBURB, STATE, POSTCODE, FILE_NAME, MATTER
                    FROM Files
                    WHERE FILE_CODE = @FileCode", "", new SqlParameter[] { new SqlParameter("@FileCode", strFileCode) });
            }
            catch (SqlException ex)
            {
                MessageBox.Show("Unable to read file " + strFileCode + " from " + strDataSource + "." + Environment.NewLine + Environment.NewLine + ex.Message, "InfoTrack", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                // Close does not end the handler, so this return is what keeps the later steps
                // from reading a table that was never filled.
                return;
            }
            if (dtbFile.Rows.Count == 0)
            {
                MessageBox.Show("File " + strFileCode + " was not found.", "InfoTrack", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }
            // If several rows share the code, only the first is used.
            DataRow drwFile = dtbFile.Rows[0];
            // The first three parts of the split street become the number, name and type fields of
            // the request.
            string[] strStreet = TypeLibrary.SplitStreet(drwFile["STREET"].ToString());

            // Sends the mapping request.
            NameValueCollection nvcRequest = new NameValueCollection();
            nvcRequest.Add("UserName", strInfotrackUser);
            nvcRequest.Add("Password", strInfotrackPassword);
            nvcRequest.Add("ClientReference", strFileCode);
            nvcRequest.Add("UserCode", strUserCode);
            nvcRequest.Add("Service", strService);
            nvcRequest.Add("FileName", drwFile["FILE_NAME"].ToString());
            nvcRequest.Add("Matter", drwFile["MATTER"].ToString());
            nvcRequest.Add("StreetNumber", strStreet[0]);
            nvcRequest.Add("StreetName", strStreet[1]);
            nvcRequest.Add("StreetType", strStreet[2]);
            nvcRequest.Add("Suburb", drwFile["SUBURB"].ToString());
            nvcRequest.Add("State", drwFile["STATE"].ToString());
            nvcRequest.Add("Postcode", drwFile["POSTCODE"].ToString());

            string strAnswer;
            try
            {
                using (WebClient wclInfotrack = new WebClient())
                {
                    // UploadValues sends the collection form-encoded in the POST body, and the
                    // reply bytes are decoded as UTF-8.
                    strAnswer = Encoding.UTF8.GetString(wclInfotrack.UploadValues(strServiceAddress, "POST", nvcRequest));
                }
            }
            catch (WebException ex)
            {
                // A 401 reply means the service rejected the credentials; every other failure,
                // including no reply at all, gets the general message.
                if (ex.Response is HttpWebResponse hwrResponse && hwrResponse.StatusCode == HttpStatusCode.Unauthorized)
                {
                    MessageBox.Show("InfoTrack refused the sign-in of " + strInfotrackUser + ".", "InfoTrack", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("Unable to reach the InfoTrack service at " + strServiceAddress + "." + Environment.NewLine + Environment.NewLine + ex.Message, "InfoTrack", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                Close();
                return;
            }

            // Reads the answer (Token=..., MappingId=..., Url=... lines) into the mapping.
            InfotrackMapping itmMapping = new InfotrackMapping();
            foreach (string strLine in strAnswer.Split('\n'))
            {
                int intEquals = strLine.IndexOf('=');
                // A value above 0 skips lines with no '=' and lines starting with one. Only the
                // first '=' splits, so "Token=a=b\r" sets Token to "a=b", and Trim drops the \r
                // left by CRLF endings.
                if (intEquals > 0)
                {
                    // GetProperty matches names case-sensitively and returns null for an unknown
                    // key, which the ?. skips, so extra reply lines are ignored.
                    typeof(InfotrackMapping).GetProperty(strLine.Substring(0, intEquals))?.SetValue(itmMapping, strLine.Substring(intEquals + 1).Trim());
                }
            }

            // Shows the mapping.
            txtUrl.Text = itmMapping.Url;
            wbrInfotrack.Navigate(itmMapping.Url);
        }
    }
}
