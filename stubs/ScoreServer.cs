// Stand-in for the game's score server: a small HTTP server on loopback that keeps the posted game
// scores (per level) and user totals in memory and answers them as the pipe-separated tables the
// game's screens read. Contract (Url is "http://127.0.0.1:PORT/"):
//   POST Url+"scores"  form username, kills, headshots, points, level -> keeps the game row; "OK"
//   POST Url+"users"   form username, kills, headshots, points -> keeps/replaces the user's totals; "OK"
//   GET  Url+"scores?level=N" -> that level's table
//   GET  Url+"users"          -> the users' table
// A table has five columns (rank, username, kills, headshots, points) separated by '|', each column
// holding its rows separated by '\n', best points first (ties: earlier post first), at most 20 rows;
// an empty table is "||||". Bad input answers 400, an unknown path 404, another method 405.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class ScoreServer : IDisposable
{
    /// <summary>Rows a table answers at most.</summary>
    public const int MaxTableRows = 20;

    // Rows kept at most per level and for the users; the worst are dropped beyond.
    private const int MaxStoredRows = 1000;
    // Longest request body read, in bytes.
    private const int MaxBodyBytes = 16 * 1024;
    // Longest user name kept, in characters.
    private const int MaxUsernameLength = 64;

    private class Row
    {
        public string username;
        public long kills;
        public long headshots;
        public long points;
        public long sequence;
    }

    private readonly object gate = new object();
    private readonly Dictionary<string, List<Row>> scoresByLevel = new Dictionary<string, List<Row>>();
    private readonly List<Row> users = new List<Row>();
    private long nextSequence;

    private readonly HttpListener listener;
    private readonly Thread loop;
    private volatile bool stopping;
    private bool disposed;

    /// <summary>The server's base address, ending with '/'.</summary>
    public string Url { get; private set; }

    private ScoreServer(HttpListener listener, string url)
    {
        this.listener = listener;
        Url = url;
        loop = new Thread(Serve);
        loop.IsBackground = true;
        loop.Name = "ScoreServer";
        loop.Start();
    }

    /// <summary>Starts a server on a free loopback port.</summary>
    public static ScoreServer Start()
    {
        HttpListenerException last = null;
        for (int attempt = 0; attempt < 5; attempt++)
        {
            int port = FreePort();
            string url = "http://127.0.0.1:" + port.ToString(CultureInfo.InvariantCulture) + "/";
            HttpListener candidate = new HttpListener();
            candidate.Prefixes.Add(url);
            try
            {
                candidate.Start();
            }
            catch (HttpListenerException e)
            {
                // Another process took the port between the probe and the start: try another.
                last = e;
                candidate.Close();
                continue;
            }
            return new ScoreServer(candidate, url);
        }
        throw new InvalidOperationException("The score server could not find a free port.", last);
    }

    private static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        try
        {
            return ((IPEndPoint)probe.LocalEndpoint).Port;
        }
        finally
        {
            probe.Stop();
        }
    }

    /// <summary>Stops listening and waits for the request loop to end.</summary>
    public void Dispose()
    {
        lock (gate)
        {
            if (disposed)
            {
                return;
            }
            disposed = true;
        }
        stopping = true;
        try
        {
            listener.Stop();
        }
        catch (ObjectDisposedException)
        {
        }
        listener.Close();
        if (Thread.CurrentThread != loop)
        {
            loop.Join(TimeSpan.FromSeconds(5));
        }
    }

    // One request at a time, until the listener is stopped.
    private void Serve()
    {
        while (!stopping)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (HttpListenerException)
            {
                break;
            }
            catch (ObjectDisposedException)
            {
                break;
            }
            catch (InvalidOperationException)
            {
                break;
            }
            try
            {
                Handle(context);
            }
            catch (Exception e)
            {
                // A client that went away mid-answer must not end the loop.
                Console.Error.WriteLine("ScoreServer: " + e.Message);
                try
                {
                    context.Response.Abort();
                }
                catch (Exception)
                {
                }
            }
        }
    }

    private void Handle(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        string path = request.Url.AbsolutePath.Trim('/');
        string method = request.HttpMethod.ToUpperInvariant();

        if (path != "scores" && path != "users")
        {
            Answer(context, 404, "Not found");
            return;
        }
        if (method == "GET")
        {
            Dictionary<string, string> query = ParseForm(request.Url.Query.TrimStart('?'));
            if (path == "users")
            {
                Answer(context, 200, UsersTable());
                return;
            }
            string level;
            if (!query.TryGetValue("level", out level) || level.Trim().Length == 0)
            {
                Answer(context, 400, "level missing");
                return;
            }
            Answer(context, 200, ScoresTable(level.Trim()));
            return;
        }
        if (method == "POST")
        {
            string body;
            if (!ReadBody(request, out body))
            {
                Answer(context, 413, "Too large");
                return;
            }
            Dictionary<string, string> form = ParseForm(body);
            Row row;
            string error;
            if (!ReadRow(form, out row, out error))
            {
                Answer(context, 400, error);
                return;
            }
            if (path == "users")
            {
                KeepUser(row);
                Answer(context, 200, "OK");
                return;
            }
            string level;
            if (!form.TryGetValue("level", out level) || level.Trim().Length == 0)
            {
                Answer(context, 400, "level missing");
                return;
            }
            KeepScore(level.Trim(), row);
            Answer(context, 200, "OK");
            return;
        }
        context.Response.AddHeader("Allow", "GET, POST");
        Answer(context, 405, "Method not allowed");
    }

    private void KeepScore(string level, Row row)
    {
        lock (gate)
        {
            row.sequence = nextSequence++;
            List<Row> rows;
            if (!scoresByLevel.TryGetValue(level, out rows))
            {
                rows = new List<Row>();
                scoresByLevel[level] = rows;
            }
            rows.Add(row);
            SortAndTrim(rows);
        }
    }

    private void KeepUser(Row row)
    {
        lock (gate)
        {
            row.sequence = nextSequence++;
            users.RemoveAll(existing => existing.username == row.username);
            users.Add(row);
            SortAndTrim(users);
        }
    }

    private string ScoresTable(string level)
    {
        lock (gate)
        {
            List<Row> rows;
            return Table(scoresByLevel.TryGetValue(level, out rows) ? rows : new List<Row>());
        }
    }

    private string UsersTable()
    {
        lock (gate)
        {
            return Table(users);
        }
    }

    // Best points first, ties by earlier post; the worst rows beyond the store limit are dropped.
    private static void SortAndTrim(List<Row> rows)
    {
        rows.Sort((a, b) => a.points != b.points ? b.points.CompareTo(a.points) : a.sequence.CompareTo(b.sequence));
        if (rows.Count > MaxStoredRows)
        {
            rows.RemoveRange(MaxStoredRows, rows.Count - MaxStoredRows);
        }
    }

    // The five columns of the best rows (the list is kept sorted).
    private static string Table(List<Row> rows)
    {
        int count = Math.Min(rows.Count, MaxTableRows);
        string[] ranks = new string[count];
        string[] names = new string[count];
        string[] kills = new string[count];
        string[] headshots = new string[count];
        string[] points = new string[count];
        for (int i = 0; i < count; i++)
        {
            Row row = rows[i];
            ranks[i] = (i + 1).ToString(CultureInfo.InvariantCulture);
            names[i] = row.username;
            kills[i] = row.kills.ToString(CultureInfo.InvariantCulture);
            headshots[i] = row.headshots.ToString(CultureInfo.InvariantCulture);
            points[i] = row.points.ToString(CultureInfo.InvariantCulture);
        }
        return string.Join("\n", ranks) + "|" + string.Join("\n", names) + "|" + string.Join("\n", kills)
            + "|" + string.Join("\n", headshots) + "|" + string.Join("\n", points);
    }

    private static bool ReadRow(Dictionary<string, string> form, out Row row, out string error)
    {
        row = null;
        string username;
        if (!form.TryGetValue("username", out username))
        {
            error = "username missing";
            return false;
        }
        // The table's separators cannot be part of a name.
        username = username.Replace('|', ' ').Replace('\r', ' ').Replace('\n', ' ').Trim();
        if (username.Length == 0)
        {
            error = "username missing";
            return false;
        }
        if (username.Length > MaxUsernameLength)
        {
            username = username.Substring(0, MaxUsernameLength);
        }
        long kills, headshots, points;
        if (!ReadNumber(form, "kills", out kills, out error)
            || !ReadNumber(form, "headshots", out headshots, out error)
            || !ReadNumber(form, "points", out points, out error))
        {
            return false;
        }
        row = new Row { username = username, kills = kills, headshots = headshots, points = points };
        error = null;
        return true;
    }

    private static bool ReadNumber(Dictionary<string, string> form, string name, out long value, out string error)
    {
        string text;
        if (!form.TryGetValue(name, out text))
        {
            value = 0;
            error = name + " missing";
            return false;
        }
        // A whole number; a decimal one (e.g. "12.0") is taken by its whole part.
        double number;
        if (long.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
        {
            error = null;
            return true;
        }
        if (double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out number)
            && !double.IsNaN(number) && Math.Abs(number) < 9e15)
        {
            value = (long)Math.Truncate(number);
            error = null;
            return true;
        }
        error = name + " is not a number";
        return false;
    }

    // Reads at most MaxBodyBytes; false when the body is longer.
    private static bool ReadBody(HttpListenerRequest request, out string body)
    {
        body = string.Empty;
        if (!request.HasEntityBody)
        {
            return true;
        }
        if (request.ContentLength64 > MaxBodyBytes)
        {
            return false;
        }
        using (Stream input = request.InputStream)
        using (MemoryStream buffer = new MemoryStream())
        {
            byte[] chunk = new byte[4096];
            int read;
            while ((read = input.Read(chunk, 0, chunk.Length)) > 0)
            {
                buffer.Write(chunk, 0, read);
                if (buffer.Length > MaxBodyBytes)
                {
                    return false;
                }
            }
            body = Encoding.UTF8.GetString(buffer.ToArray());
        }
        return true;
    }

    // "a=1&b=two+words" -> {a: "1", b: "two words"}; the first value of a repeated name wins.
    private static Dictionary<string, string> ParseForm(string text)
    {
        Dictionary<string, string> fields = new Dictionary<string, string>(StringComparer.Ordinal);
        if (string.IsNullOrEmpty(text))
        {
            return fields;
        }
        foreach (string pair in text.Split('&'))
        {
            if (pair.Length == 0)
            {
                continue;
            }
            int equals = pair.IndexOf('=');
            string name = Decode(equals < 0 ? pair : pair.Substring(0, equals));
            string value = equals < 0 ? string.Empty : Decode(pair.Substring(equals + 1));
            if (!fields.ContainsKey(name))
            {
                fields[name] = value;
            }
        }
        return fields;
    }

    private static string Decode(string text)
    {
        return Uri.UnescapeDataString(text.Replace('+', ' '));
    }

    private static void Answer(HttpListenerContext context, int status, string text)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        HttpListenerResponse response = context.Response;
        response.StatusCode = status;
        response.ContentType = "text/plain; charset=utf-8";
        response.ContentLength64 = bytes.Length;
        response.OutputStream.Write(bytes, 0, bytes.Length);
        response.OutputStream.Close();
        response.Close();
    }
}
