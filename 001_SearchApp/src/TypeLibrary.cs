/*
 * Static helpers for the search code. ProcessString escapes text for single-quoted SQL literals.
 * SQLNonQuery and SQLSelect run SQL Server commands on a connection opened and closed within each
 * call. SplitStreet breaks an address line into number, name and type. No method keeps state
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Linq;

namespace SearchApp
{
    class TypeLibrary
    {
        #region Process String

        /// <summary>
        /// Doubles each single quote so the text can sit inside a quoted SQL literal, e.g. O'Brien
        /// becomes O''Brien; other characters are copied unchanged, and a null input throws on
        /// Length.
        /// </summary>
        public static string ProcessString(string strInput)
        {
            string strOutput = "";
            for (int i = 0; i < strInput.Length; i++)
            {
                if (strInput[i].ToString() == "'")
                {
                    strOutput += "''";
                }
                else
                {
                    strOutput += strInput[i];
                }
            }
            return strOutput;
        }
        #endregion

        #region SQLNonQuery
        /// <summary>
        /// Runs the text as a plain command on a fresh connection; SQL or connection errors
        /// propagate to the caller, and the using blocks release the connection either way.
        /// </summary>
        public static void SQLNonQuery(string strConnectionString, string strQuery)
        {
            // Executes a non query.
            using (SqlConnection sqlConnection = new SqlConnection(strConnectionString))
            {
                using (SqlCommand sqlCommand = new SqlCommand(strQuery, sqlConnection))
                {
                    sqlCommand.CommandType = CommandType.Text;
                    sqlConnection.Open();
                    sqlCommand.ExecuteNonQuery();
                    sqlConnection.Close();
                    sqlCommand.Dispose();
                    sqlConnection.Dispose();
                }
            }
        }

        #endregion

        #region SQLSelect
        /// <summary>
        /// Fills a DataTable from the query, optionally binding parameters before Fill runs the
        /// select command, and optionally marking one column as the primary key so Rows.Find can be
        /// used.
        /// </summary>
        public static DataTable SQLSelect(string strConnectionString, string strQuery, string strKeyColumn = "", SqlParameter[] parameters = null)
        {
            // Executes a query.
            DataTable dtbQuery = new DataTable();
            using (SqlConnection sqlConnection = new SqlConnection(strConnectionString))
            {
                using (SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(strQuery, sqlConnection))
                {
                    sqlConnection.Open();
                    if (parameters != null)
                    {
                        sqlDataAdapter.SelectCommand.Parameters.AddRange(parameters);
                    }
                    sqlDataAdapter.Fill(dtbQuery);
                    // Null and empty both mean no key; the chosen column's values must be unique
                    // or setting the key throws.
                    if (strKeyColumn != null && strKeyColumn != "")
                    {
                        dtbQuery.PrimaryKey = new DataColumn[] { dtbQuery.Columns[strKeyColumn] };
                    }
                    sqlConnection.Close();
                    sqlDataAdapter.Dispose();
                    sqlConnection.Dispose();
                }
            }
            return dtbQuery;
        }
        #endregion

        #region Split Street
        /// <summary>
        /// Returns {number, street, type}, each trimmed and empty when not found. A number is taken
        /// only when the first character is a digit, and a type only when the last word matches a
        /// list entry after upper-casing.
        /// </summary>
        public static string[] SplitStreet(string strInput)
        {
            string strNumber = "";
            string strStreet = "";
            string strType = "";
            string strLast = "";

            int intStart = 0;
            int intEnd = 0;

            int intTemp;
            bool blnSpace = false;

            // Street types.
            string[] strTypes = { "ALLEY", "ALLY", "APPROACH", "APP",
                                    "ARCADE", "ARC", "AVENUE", "AVE",
                                    "BOULEVARD", "BLVD", "BROW", "BYPASS",
                                    "BYPA", "CAUSEWAY", "CWAY", "CIRCUIT",
                                    "CCT", "CIRCUS", "CIRC", "CLOSE",
                                    "CL", "COPSE", "CPSE", "CORNER",
                                    "CNR", "COVE", "COURT", "CT",
                                    "CRESCENT", "CRES", "DRIVE", "DR",
                                    "END", "ESPLANADE", "ESP", "FLAT",
                                    "FREEWAY", "FWAY", "FRONTAGE", "FRNT",
                                    "GARDENS", "GDNS", "GLADE", "GLD",
                                    "GLEN", "GREEN", "GRN", "GROVE",
                                    "GR", "HEIGHTS", "HTS", "HIGHWAY",
                                    "HWY", "LANE", "LINK", "LOOP",
                                    "MALL", "MEWS", "PACKET", "PCKT",
                                    "PARADE", "PDE", "PARK", "PARKWAY",
                                    "PKWY", "PLACE", "PL", "PROMENADE",
                                    "PROM", "RESERVE", "RES", "RIDGE",
                                    "RDGE", "RISE", "ROAD", "RD",
                                    "ROW", "SQUARE", "SQ", "STREET",
                                    "ST", "STRIP", "STRP", "TARN",
                                    "TERRACE", "TCE", "THOROUGHFARE", "TFRE",
                                    "TRACK", "TRAC", "TRUNKWAY", "TWAY",
                                    "VIEW", "VISTA", "VSTA", "WALK",
                                    "WAY", "WALKWAY", "WWAY", "YARD"};

            try
            {
                if(strInput != null)
                {
                    strInput = strInput.Trim();
                    if (strInput.Length > 0)
                    {
                        // Determines the street number.
                        if (int.TryParse(strInput[0].ToString(), out intTemp))
                        {
                            // Everything up to the first space is the number, so '12A Smith St'
                            // gives '12A', and intStart lands just after that space; later
                            // characters are ignored once blnSpace is set.
                            for (int i = 0; i < strInput.Length; i++)
                            {
                                if (!blnSpace)
                                {
                                    if (strInput[i].ToString() != " ")
                                    {
                                        strNumber += strInput[i];
                                    }
                                    else
                                    {
                                        intStart = i + 1;
                                        blnSpace = true;
                                    }
                                }
                            }
                            // No space means the input is only a number, such as '12'; pointing
                            // intStart at the last character makes the street test below fail,
                            // giving {'12', '', ''}.
                            if (intStart == 0)
                            {
                                intStart = strInput.Length - 1;
                            }
                        }

                        // Determines the street type.
                        if(intStart < strInput.Length - 1)
                        {
                            strStreet = strInput.Substring(intStart, strInput.Length - intStart);
                            intEnd = intStart;
                            // Finds the last space, whose following word is the candidate type;
                            // with no space intEnd stays at intStart and the whole remainder is
                            // the candidate.
                            for(int i = intStart; i < strInput.Length; i++)
                            {
                                if (strInput[i].ToString() == " ")
                                {
                                    intEnd = i;
                                }
                            }
                            strLast = strInput.Substring(intEnd, strInput.Length - intEnd).Trim();
                            if (strTypes.Any(strLast.ToUpper().Equals))
                            {
                                // For '12 Smith St': intStart is 3, the last space is at 8,
                                // strLast is 'St', which matches 'ST', so the result is {'12',
                                // 'Smith', 'St'}. A lone word like 'Park' becomes the type with an
                                // empty street.
                                strStreet = strInput.Substring(intStart, strInput.Length - intStart - strLast.Length).Trim();
                                strType = strLast;
                            }
                        }
                    }
                }
            }
            catch
            {
                // On any exception the trimmed input becomes the street, while number and type
                // keep whatever was set before the failure.
                strStreet = strInput;
            }
            
            string[] strReturn = {strNumber.Trim(), strStreet.Trim(), strType.Trim()};
            return strReturn;
        }
        #endregion
    }


}
