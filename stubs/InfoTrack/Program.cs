// Stand-in for the InfoTrack web service that frmInfotrack signs in to, on 127.0.0.1.
// Usage: dotnet InfoTrack.dll --port N --user NAME --password PASS
// POST / (form-urlencoded: UserName, Password, ClientReference, UserCode, Service and the address fields)
//   answers a new mapping as key=value lines (Token, MappingId, Url), 401 for wrong credentials.
// GET /map/ID?token=TOKEN serves the mapping's page: a list of every field the request carried.
using System;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

class Program
{
    class Mapping
    {
        public string Token;
        public NameValueCollection Fields;
    }

    static readonly ConcurrentDictionary<string, Mapping> mappings = new ConcurrentDictionary<string, Mapping>();
    static int lastId;

    static void Main(string[] args)
    {
        string port = "0", user = "", password = "";
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--port": port = args[i + 1]; break;
                case "--user": user = args[i + 1]; break;
                case "--password": password = args[i + 1]; break;
                default: Console.Error.WriteLine("unknown option " + args[i]); return;
            }
        }

        string prefix = "http://127.0.0.1:" + port + "/";
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        Console.WriteLine("listening on " + prefix);

        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            ThreadPool.QueueUserWorkItem(_ => Answer(context, prefix, user, password));
        }
    }

    static void Answer(HttpListenerContext context, string prefix, string user, string password)
    {
        HttpListenerRequest request = context.Request;
        int status = 200;
        string type = "text/plain; charset=utf-8";
        string body;

        if (request.HttpMethod == "POST" && !request.Url.AbsolutePath.StartsWith("/map/"))
        {
            string text;
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                text = reader.ReadToEnd();
            }
            NameValueCollection fields = HttpUtility.ParseQueryString(text);
            if (fields["UserName"] != user || fields["Password"] != password)
            {
                status = 401;
                body = "The user name or password is wrong.";
            }
            else
            {
                Mapping mapping = new Mapping { Token = Guid.NewGuid().ToString("N"), Fields = fields };
                string id = Interlocked.Increment(ref lastId).ToString();
                mappings[id] = mapping;
                body = "Token=" + mapping.Token + "\nMappingId=" + id + "\nUrl=" + prefix + "map/" + id + "?token=" + mapping.Token + "\n";
            }
        }
        else if (request.HttpMethod == "GET" && request.Url.AbsolutePath.StartsWith("/map/"))
        {
            string id = request.Url.AbsolutePath.Substring("/map/".Length);
            if (mappings.TryGetValue(id, out Mapping mapping) && request.QueryString["token"] == mapping.Token)
            {
                type = "text/html; charset=utf-8";
                StringBuilder page = new StringBuilder("<html><head><title>Mapping " + id + "</title></head><body><h1>Mapping " + id + "</h1><dl>\n");
                foreach (string key in mapping.Fields.AllKeys)
                {
                    if (key != "Password")
                    {
                        page.Append("<dt>" + WebUtility.HtmlEncode(key) + "</dt><dd>" + WebUtility.HtmlEncode(mapping.Fields[key]) + "</dd>\n");
                    }
                }
                body = page.Append("</dl></body></html>\n").ToString();
            }
            else
            {
                status = 404;
                body = "No mapping " + id + " with that token.";
            }
        }
        else
        {
            status = 404;
            body = "Not found.";
        }

        byte[] bytes = Encoding.UTF8.GetBytes(body);
        context.Response.StatusCode = status;
        context.Response.ContentType = type;
        context.Response.ContentLength64 = bytes.Length;
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }
}
