// Stand-in for the game's leaderboard server (the real one can't be had here): a small HTTP
// program on loopback that remembers each player's best score, name and hero in memory and answers
// the four GET requests the game's MyHttp makes (/upload, /name, /top, /self). Every rank it returns
// is computed from the scores it has been sent. Ranks are 0-based, best score first; equal scores
// are ordered by who reached that score first (a counter advances whenever a player's best changes).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace LeaderboardServer;

public sealed class Server : IDisposable
{
    private sealed class Player
    {
        public string Uid, Name;
        public int Hero, Best;
        public long Seq; // when Best was reached; lower = earlier
    }

    private readonly HttpListener listener = new HttpListener();
    private readonly Dictionary<string, Player> players = new Dictionary<string, Player>(StringComparer.Ordinal);
    private readonly object gate = new object();
    private long nextSeq;

    public int Port { get; }
    public string Url => "http://127.0.0.1:" + Port + "/";

    private Server(int port)
    {
        Port = port;
        listener.Prefixes.Add(Url);
        listener.Start();
        Task.Run(Loop);
    }

    public static Server Start(int port)
    {
        if (port == 0)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        return new Server(port);
    }

    public void Dispose()
    {
        try { listener.Close(); } catch (ObjectDisposedException) { }
    }

    private async Task Loop()
    {
        while (listener.IsListening)
        {
            HttpListenerContext ctx;
            try { ctx = await listener.GetContextAsync(); }
            catch (Exception) { return; } // listener closed
            try { Handle(ctx); }
            catch (Exception) { try { ctx.Response.Abort(); } catch (Exception) { } }
        }
    }

    private void Handle(HttpListenerContext ctx)
    {
        string raw = ctx.Request.RawUrl ?? "/";
        int q = raw.IndexOf('?');
        string path = q < 0 ? raw : raw.Substring(0, q);
        NameValueCollection args = HttpUtility.ParseQueryString(q < 0 ? "" : raw.Substring(q + 1), Encoding.UTF8);

        int status = 200;
        string body;
        if (ctx.Request.HttpMethod != "GET") { status = 405; body = "method not allowed"; }
        else if (path == "/upload") body = Upload(args, ref status);
        else if (path == "/name") body = Rename(args, ref status);
        else if (path == "/top") { lock (gate) body = Rows(Ranked(), 0, 19); }
        else if (path == "/self") body = Self(args, ref status);
        else { status = 404; body = "not found"; }

        byte[] bytes = Encoding.UTF8.GetBytes(body);
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = "text/plain; charset=utf-8";
        ctx.Response.ContentLength64 = bytes.Length;
        ctx.Response.KeepAlive = false;
        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
        ctx.Response.Close();
    }

    private static string Clean(string name) =>
        name.Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');

    private string Upload(NameValueCollection a, ref int status)
    {
        string uid = a["uid"], name = a["name"];
        if (string.IsNullOrEmpty(uid) || name == null
            || !int.TryParse(a["score"], out int score) || !int.TryParse(a["hero"], out int hero))
        { status = 400; return "bad request"; }
        lock (gate)
        {
            if (!players.TryGetValue(uid, out Player p))
            {
                p = new Player { Uid = uid, Best = score, Hero = hero, Seq = nextSeq++ };
                players[uid] = p;
            }
            else if (score > p.Best)
            {
                p.Best = score; p.Hero = hero; p.Seq = nextSeq++;
            }
            p.Name = Clean(name);
            return p.Best + "\t" + Ranked().IndexOf(p);
        }
    }

    private string Rename(NameValueCollection a, ref int status)
    {
        string uid = a["uid"], name = a["name"];
        if (string.IsNullOrEmpty(uid) || name == null) { status = 400; return "bad request"; }
        lock (gate)
        {
            if (!players.TryGetValue(uid, out Player p)) { status = 404; return "unknown"; }
            p.Name = Clean(name);
            return "ok";
        }
    }

    private string Self(NameValueCollection a, ref int status)
    {
        string uid = a["uid"];
        if (string.IsNullOrEmpty(uid)) { status = 400; return "bad request"; }
        lock (gate)
        {
            if (!players.TryGetValue(uid, out Player p)) return "";
            List<Player> ranked = Ranked();
            int r = ranked.IndexOf(p);
            return Rows(ranked, Math.Max(0, r - 5), r + 5);
        }
    }

    // Caller holds the lock.
    private List<Player> Ranked() =>
        players.Values.OrderByDescending(p => p.Best).ThenBy(p => p.Seq).ToList();

    private static string Rows(List<Player> ranked, int from, int to)
    {
        var sb = new StringBuilder();
        for (int i = from; i <= to && i < ranked.Count; i++)
        {
            Player p = ranked[i];
            sb.Append(i).Append('\t').Append(p.Uid).Append('\t').Append(p.Name).Append('\t')
              .Append(p.Hero).Append('\t').Append(p.Best).Append('\n');
        }
        return sb.ToString();
    }

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 0;
        using Server server = Start(port);
        Console.WriteLine(server.Url);
        var done = new ManualResetEventSlim();
        Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
        new Thread(() => { while (Console.In.ReadLine() != null) { } done.Set(); }) { IsBackground = true }.Start();
        done.Wait();
    }
}
