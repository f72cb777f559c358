// Stand-in for the game's rank server (reached by GameHttps.Https): on 127.0.0.1 only, state in memory.
// Routes are the request type names: LoginData, ListFrameData, UpRankData, NickNameData.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

public class RankServerStandIn
{
    // Ranks past this are not on the board (myRank -1, shown as "100+").
    private const int Top = 100;

    private class Player
    {
        public string nickName;
        public int id;
    }

    private class Entry
    {
        public Player player;
        public double time;
        public long order;
    }

    private HttpListener listener;
    private readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
    private readonly Dictionary<string, Player> sessions = new Dictionary<string, Player>();
    private readonly Dictionary<int, List<Entry>> boards = new Dictionary<int, List<Entry>>();
    private long uploads;

    // Starts listening on a free port and returns the base URL.
    public string Start()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        var url = "http://127.0.0.1:" + port;
        listener = new HttpListener();
        listener.Prefixes.Add(url + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
        return url;
    }

    public void Stop()
    {
        listener.Close();
    }

    private void Serve()
    {
        while (true)
        {
            HttpListenerContext ctx;
            try
            {
                ctx = listener.GetContext();
            }
            catch (Exception)
            {
                return; // stopped
            }

            JsonObject reply;
            try
            {
                var body = JsonNode.Parse(new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd()).AsObject();
                reply = Answer(ctx.Request.Url.AbsolutePath.Trim('/'), body);
            }
            catch (Exception e)
            {
                reply = Error(e.Message);
            }

            var bytes = Encoding.UTF8.GetBytes(reply.ToJsonString());
            try
            {
                ctx.Response.ContentType = "application/json; charset=utf-8";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
            catch (Exception)
            {
                return; // stopped while answering
            }
        }
    }

    private JsonObject Answer(string route, JsonObject body)
    {
        var msg = body["message"].AsObject();
        if (route == "LoginData")
        {
            var uid = (string)msg["uid"];
            if (!players.TryGetValue(uid, out var p))
            {
                p = new Player { id = players.Count + 1 };
                players[uid] = p;
            }

            var token = Guid.NewGuid().ToString("N");
            sessions[token] = p;
            return Ok(new JsonObject { ["token"] = token, ["nickName"] = p.nickName });
        }

        var session = (string)body["token"];
        if (session == null || !sessions.TryGetValue(session, out var me))
        {
            return Error("userSession 空");
        }

        switch (route)
        {
            case "NickNameData":
                me.nickName = (string)msg["nickName"];
                return Ok(new JsonObject { ["nickName"] = me.nickName });
            case "UpRankData":
            {
                var board = Board((int)msg["levelId"]);
                var time = (double)msg["time"];
                var mine = board.Find(e => e.player == me);
                if (mine == null)
                {
                    board.Add(new Entry { player = me, time = time, order = ++uploads });
                }
                else if (time < mine.time)
                {
                    mine.time = time;
                    mine.order = ++uploads;
                }

                board.Sort((x, y) => x.time != y.time ? x.time.CompareTo(y.time) : x.order.CompareTo(y.order));
                return Ok(new JsonObject { ["myRank"] = RankOf(board, me) });
            }
            case "ListFrameData":
            {
                var board = Board((int)msg["levelId"]);
                var myRank = RankOf(board, me);
                var onBoard = Math.Min(board.Count, Top);
                int first = 0, count = onBoard;
                if (msg["near"] != null && (int)msg["near"] == 1)
                {
                    // The player with a row above and below; unranked: the top two (the client adds the player).
                    count = myRank > 0 ? Math.Min(3, onBoard) : Math.Min(2, onBoard);
                    first = myRank > 0 ? Math.Clamp(myRank - 2, 0, onBoard - count) : 0;
                }

                var ranks = new JsonArray();
                for (var i = first; i < first + count; i++)
                    ranks.Add(Row(i + 1, board[i].time, board[i].player));
                var mine = board.Find(e => e.player == me);
                return Ok(new JsonObject
                {
                    ["myRank"] = myRank,
                    ["ranks"] = ranks,
                    ["my"] = Row(myRank, mine == null ? 0 : mine.time, me)
                });
            }
        }

        return Error("unknown request " + route);
    }

    private List<Entry> Board(int levelId)
    {
        if (!boards.TryGetValue(levelId, out var board))
        {
            board = new List<Entry>();
            boards[levelId] = board;
        }

        return board;
    }

    private static int RankOf(List<Entry> board, Player p)
    {
        var i = board.FindIndex(e => e.player == p);
        return i >= 0 && i < Top ? i + 1 : -1;
    }

    private static JsonObject Row(int rank, double time, Player p)
    {
        return new JsonObject { ["rank"] = rank, ["time"] = time, ["nickName"] = p.nickName ?? "player_" + p.id };
    }

    private static JsonObject Ok(JsonObject message)
    {
        return new JsonObject { ["errCode"] = 0, ["err"] = "", ["message"] = message };
    }

    private static JsonObject Error(string err)
    {
        return new JsonObject { ["errCode"] = -1, ["err"] = err, ["message"] = new JsonObject() };
    }
}
