// Stand-in for SQL Server: a loopback TDS server keeping its data in a SQLite file.
// Usage: SqlServer --port N --db FILE [--script F.sql ...]   (scripts run only when FILE is new)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port = 0;
            string file = null;
            var scripts = new List<string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--db": file = args[i + 1]; break;
                    case "--script": scripts.Add(args[i + 1]); break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            if (file == null) { Console.Error.WriteLine("usage: SqlServer --port N --db FILE [--script F.sql ...]"); return 2; }

            bool fresh = !File.Exists(file);
            var engine = new Engine(file);
            if (fresh)
            {
                foreach (var script in scripts)
                {
                    string sql = File.ReadAllText(script);
                    engine.ExecuteBatch(sql, null, out var error);
                    if (error != null)
                    {
                        Console.Error.WriteLine(script + ": " + error.Message);
                        foreach (var f in new[] { file, file + "-wal", file + "-shm" }) File.Delete(f);
                        return 1;
                    }
                }
            }

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start(512);
            Console.WriteLine("listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            Console.Out.Flush();
            while (true)
            {
                var client = listener.AcceptTcpClient();
                var connection = new TdsConnection(client, engine);
                new Thread(connection.Run) { IsBackground = true }.Start();
            }
        }
    }
}
