/*
 * Each helper resolves a column name with GetOrdinal and calls the reader's typed getter, so rows
 * can be read by name. Overloads taking a default first check the column through the name-based
 * IsDBNull, so NULL yields the default instead of an exception; overloads without a default throw
 * on NULL. The last two helpers work on plain string values.
 */
using System;
using System.Data.SqlClient;

namespace WorkflowManager
{
    /// <summary>
    /// Reads SqlDataReader columns by name (a default is returned for a NULL column), and small string helpers.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// GetOrdinal throws when no column has the given name, so a misspelt name fails here
        /// rather than reading another column.
        /// </summary>
        public static bool IsDBNull(this SqlDataReader reader, string column)
        {
            return reader.IsDBNull(reader.GetOrdinal(column));
        }

        public static string GetString(this SqlDataReader reader, string column)
        {
            return reader.GetString(reader.GetOrdinal(column));
        }

        public static string GetString(this SqlDataReader reader, string column, string defaultValue)
        {
            // With a string argument, reader.GetString(column) binds to the name-based extension
            // above, since the reader's own method takes an ordinal.
            return reader.IsDBNull(column) ? defaultValue : reader.GetString(column);
        }

        public static short GetInt16(this SqlDataReader reader, string column, short defaultValue)
        {
            return reader.IsDBNull(column) ? defaultValue : reader.GetInt16(reader.GetOrdinal(column));
        }

        public static int GetInt32(this SqlDataReader reader, string column)
        {
            return reader.GetInt32(reader.GetOrdinal(column));
        }

        public static int GetInt32(this SqlDataReader reader, string column, int defaultValue)
        {
            return reader.IsDBNull(column) ? defaultValue : reader.GetInt32(column);
        }

        public static byte GetByte(this SqlDataReader reader, string column)
        {
            return reader.GetByte(reader.GetOrdinal(column));
        }

        public static byte GetByte(this SqlDataReader reader, string column, byte defaultValue)
        {
            return reader.IsDBNull(column) ? defaultValue : reader.GetByte(column);
        }

        /// <summary>
        /// Takes bit and integer columns alike; NULL reads as false.
        /// </summary>
        public static bool GetBoolean(this SqlDataReader reader, string column)
        {
            // Convert.ToBoolean maps a bit directly and any non-zero integer to true, e.g. 2 reads
            // as true and 0 as false.
            return !reader.IsDBNull(column) && Convert.ToBoolean(reader.GetValue(reader.GetOrdinal(column)));
        }

        public static double GetDouble(this SqlDataReader reader, string column)
        {
            return reader.GetDouble(reader.GetOrdinal(column));
        }

        public static DateTime GetDateTime(this SqlDataReader reader, string column)
        {
            return reader.GetDateTime(reader.GetOrdinal(column));
        }

        /// <summary>
        /// Like T-SQL ISNULL: the replacement when the value is null.
        /// </summary>
        public static string IsNull(this string value, string replacement)
        {
            // Only null is replaced; an empty string comes back unchanged.
            return value ?? replacement;
        }

        public static string ToWindowsLineEndings(string value)
        {
            // Collapsing CRLF to LF first keeps existing pairs from doubling: "a\r\nb\nc" becomes
            // "a\nb\nc", then "a\r\nb\r\nc". Null passes through as null.
            return value == null ? null : value.Replace("\r\n", "\n").Replace("\n", "\r\n");
        }
    }
}
