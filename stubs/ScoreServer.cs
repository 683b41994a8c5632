// Stand-in for the game's score server: a small HTTP server on a free loopback port that keeps the
// posted game scores (per level) and users' totals in memory and answers them as the tables the
// game's screens split. Contract (Url is "http://127.0.0.1:PORT/"):
//   POST Url+"scores"  form username, kills, headshots, points, level -> keeps the game row; "OK"
//   POST Url+"users"   form username, kills, headshots, points -> keeps or replaces the user's totals; "OK"
//   GET  Url+"scores?level=N" -> that level's table;  GET Url+"users" -> the users' table
// A table has five columns (rank, username, kills, headshots, points) separated by '|', each
// column holding its rows separated by '\n', best points first, at most 20 rows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

public class ScoreServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly List<string[]> scores = new List<string[]>();
    readonly Dictionary<string, string[]> users = new Dictionary<string, string[]>();

    public string Url { get; private set; }

    public static ScoreServer Start()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        ScoreServer server = new ScoreServer { Url = "http://127.0.0.1:" + port + "/" };
        server.listener.Prefixes.Add(server.Url);
        server.listener.Start();
        new Thread(server.Serve) { IsBackground = true }.Start();
        return server;
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); } catch (Exception) { return; }
            string answer;
            lock (this) answer = Answer(context.Request);
            byte[] body = Encoding.UTF8.GetBytes(answer);
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    string Answer(HttpListenerRequest request)
    {
        string path = request.Url.AbsolutePath.Trim('/');
        if (request.HttpMethod == "POST")
        {
            var form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
            string[] row = { form["username"], form["kills"], form["headshots"], form["points"] };
            if (path == "scores") scores.Add(row.Append(form["level"]).ToArray());
            else users[row[0]] = row;
            return "OK";
        }
        if (path == "scores") return Table(scores.Where(s => s[4] == request.QueryString["level"]));
        return Table(users.Values);
    }

    static string Table(IEnumerable<string[]> rows)
    {
        var best = rows.OrderByDescending(r => int.Parse(r[3])).Take(20).ToList();
        var columns = new List<string> { string.Join("\n", best.Select((r, i) => (i + 1).ToString())) };
        for (int c = 0; c < 4; c++) columns.Add(string.Join("\n", best.Select(r => r[c])));
        return string.Join("|", columns);
    }

    public void Dispose() { listener.Close(); }
}
