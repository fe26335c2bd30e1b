// Stand-in for the Windows Search OLE DB provider (Search.CollatorDSO) reached through System.Data.OleDb.
// Compiled into SearchApp off Windows only, where it takes the place of the framework's OleDb classes.
// It holds only the members WindowsSearch.cs calls. Fill answers the SystemIndex query that WindowsSearch.cs
// builds by walking the SCOPE folder and matching each CONTAINS('"word*"') as a word prefix in the file's text.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        public OleDbConnection(string connectionString)
        {
        }

        public void Open()
        {
        }

        public void Close()
        {
        }

        public void Dispose()
        {
        }
    }

    public class OleDbDataAdapter : IDisposable
    {
        private readonly string query;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            query = selectCommandText;
        }

        public int Fill(DataTable dataTable)
        {
            Match select = Regex.Match(query, @"^\s*SELECT\s+(.+?)\s+FROM\s+(\S*\.)?SystemIndex\s+WHERE\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!select.Success)
            {
                throw new InvalidOperationException("The query is not a SystemIndex query: " + query);
            }
            string[] columns = select.Groups[1].Value.Split(',').Select(c => c.Trim()).ToArray();
            string where = select.Groups[3].Value;

            Match scope = Regex.Match(where, @"SCOPE\s*=\s*'file:((?:[^']|'')*)'", RegexOptions.IgnoreCase);
            if (!scope.Success)
            {
                throw new InvalidOperationException("The query has no SCOPE='file:...': " + query);
            }
            string folder = scope.Groups[1].Value.Replace("''", "'");

            // Each CONTAINS('"word*"') is a word that must start a word of the text.
            List<Regex> words = new List<Regex>();
            foreach (Match contains in Regex.Matches(where, @"CONTAINS\s*\(\s*'""((?:[^""']|'')*)\*""'\s*\)", RegexOptions.IgnoreCase))
            {
                string word = contains.Groups[1].Value.Replace("''", "'");
                words.Add(new Regex(@"\b" + Regex.Escape(word), RegexOptions.IgnoreCase));
            }
            // Any other CONTAINS, such as one a stray double quote ends early, is a syntax error.
            if (Regex.Matches(where, @"CONTAINS\s*\(", RegexOptions.IgnoreCase).Count != words.Count)
            {
                throw new InvalidOperationException("Syntax error in the CONTAINS clauses: " + query);
            }

            foreach (string column in columns)
            {
                dataTable.Columns.Add(column, column == "System.Search.Rank" ? typeof(int) : typeof(string));
            }

            if (!Directory.Exists(folder))
            {
                return 0;
            }

            int count = 0;
            foreach (string path in Directory.EnumerateFiles(folder, "*", SearchOption.AllDirectories))
            {
                string text = File.ReadAllText(path);

                // The rank is the number of hits of all words, at most 1000 as in the index.
                int hits = 0;
                bool all = true;
                foreach (Regex word in words)
                {
                    int n = word.Matches(text).Count;
                    all &= n > 0;
                    hits += n;
                }
                if (!all)
                {
                    continue;
                }

                DataRow row = dataTable.NewRow();
                foreach (string column in columns)
                {
                    switch (column)
                    {
                        case "System.ItemName": row[column] = Path.GetFileName(path); break;
                        case "System.ItemPathDisplay": row[column] = path; break;
                        case "System.ItemFolderPathDisplay": row[column] = Path.GetDirectoryName(path); break;
                        case "System.Search.Rank": row[column] = Math.Min(hits, 1000); break;
                        default: throw new InvalidOperationException("Unknown column " + column);
                    }
                }
                dataTable.Rows.Add(row);
                count++;
            }
            return count;
        }

        public void Dispose()
        {
        }
    }
}
