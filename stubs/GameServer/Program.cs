// Stand-in for the game's servers, in one small HTTP program on 127.0.0.1: the game server (api3),
// the other game API (api2), the ad server and the links server. It keeps its players in a JSON file.
// Settings: SERVER_PORT (default 5000) and SERVER_DATA (default server-data.json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

public class GameServer
{
    readonly HttpListener listener = new HttpListener();
    readonly string file;
    readonly System.Random random = new System.Random();
    // The tokens that the other game API and the ad server have handed out; their other routes want one.
    readonly HashSet<string> issued = new HashSet<string>();
    public readonly JsonObject Data;

    public static void Main()
    {
        int port = int.Parse(Environment.GetEnvironmentVariable("SERVER_PORT") ?? "5000");
        var server = Start(port, Environment.GetEnvironmentVariable("SERVER_DATA") ?? "server-data.json");
        Console.WriteLine("GameServer listening on http://127.0.0.1:" + port + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    public static GameServer Start(int port, string file)
    {
        var server = new GameServer(port, file);
        new Thread(server.Serve) { IsBackground = true }.Start();
        return server;
    }

    GameServer(int port, string file)
    {
        this.file = file;
        Data = File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file)).AsObject() : new JsonObject { ["players"] = new JsonArray(), ["scores"] = new JsonArray() };
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
    }

    public void Stop()
    {
        listener.Close();
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            var request = context.Request;
            string body = new StreamReader(request.InputStream).ReadToEnd();
            object answer;
            lock (Data)
            {
                answer = Answer(request.Url.AbsolutePath, HttpUtility.ParseQueryString(request.Url.Query), HttpUtility.ParseQueryString(body), body, (request.Headers["Authorization"] ?? "").Replace("Token ", ""));
                if (request.HttpMethod == "POST")
                {
                    File.WriteAllText(file, Data.ToJsonString());
                }
            }
            byte[] bytes = answer as byte[] ?? Encoding.UTF8.GetBytes(answer == null ? "{\"detail\":\"Not found.\"}" : JsonSerializer.Serialize(answer));
            context.Response.StatusCode = answer == null ? 404 : 200;
            context.Response.ContentType = answer is byte[] ? "image/png" : "application/json";
            context.Response.OutputStream.Write(bytes);
            context.Response.Close();
        }
    }

    JsonArray Players => Data["players"].AsArray();

    JsonNode Player(string token) => Players.FirstOrDefault(p => (string)p["token"] == token);

    object Answer(string path, System.Collections.Specialized.NameValueCollection query, System.Collections.Specialized.NameValueCollection form, string body, string token)
    {
        var me = Player(token);
        switch (path)
        {
            case "/api/v1/login/":
                me = Players.FirstOrDefault(p => (string)p["device_id"] == form["device_id"]);
                if (me == null)
                {
                    me = new JsonObject { ["device_id"] = form["device_id"], ["token"] = Guid.NewGuid().ToString("N"), ["score"] = 0, ["star"] = 0, ["boots"] = 0, ["hair"] = 0, ["skin"] = 0, ["form"] = 0, ["fans"] = new JsonArray() };
                    Players.Add(me);
                }
                return new { token = (string)me["token"] };
            case "/api/v1/auth/":
            case "/api/v1/register/":
                string fresh = Guid.NewGuid().ToString("N");
                issued.Add(fresh);
                return new { token = fresh };
            case "/api/v1/add-user/" when me != null:
                me["name"] = form["name"];
                me["country"] = form["country"];
                me["fb_id"] = form["fb_id"];
                return new { result = "ok" };
            case "/api/v1/update-data/" when me != null:
                foreach (string key in new[] { "boots", "hair", "skin", "form", "star" })
                {
                    me[key] = int.TryParse(form[key], out int value) ? value : 0;
                }
                me["fans"] = new JsonArray((form["fans"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(f => (JsonNode)int.Parse(f)).ToArray());
                return new { result = "ok" };
            case "/api/v1/add-position/" when me != null:
                me["positions"] = new JsonArray(Enumerable.Range(0, 5).Select(i => (JsonNode)(form["position" + i] ?? "")).ToArray());
                me["score"] = (int)me["score"] + int.Parse(form["score"] ?? "0");
                me["star"] = int.Parse(form["star"] ?? "0");
                return new { result = "ok" };
            case "/api/v1/find/" when me != null:
                return Find(me);
            case "/api/v1/leader-board-data/" when query["level"] != null:
                return new { results = Data["scores"].AsArray().Where(s => s["data_scores"].AsArray().Any(d => d["level"].ToString() == query["level"])).Select(s => new { name = (string)s["name"], fb_id = (string)s["fb_id"], score = s["data_scores"].AsArray().Where(d => d["level"].ToString() == query["level"]).Max(d => (int)d["score"]) }) };
            case "/api/v1/leader-board-data/" when me != null:
                return Leaderboard(me, (query["fb_friends"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries));
            case "/api/v1/update-scores/" when issued.Contains(token):
                Data["scores"].AsArray().Add(JsonNode.Parse(body));
                return new { result = "ok" };
            case "/api/v1/ads/projects/" when issued.Contains(token):
                return Projects(query["oc"]);
            case "/links":
                return new[] { "alpha", "beta" }.Select(slug => new { name = "Studio " + slug, slug, icon = "http://apps.example/files/" + slug + "-1.png", image = "http://apps.example/files/" + slug + "-2.png", image_v = "http://apps.example/files/" + slug + "-3.png", link = "http://store.example/apps/" + slug });
        }
        if ((path.StartsWith("/api/v1/ads/project-file/") && issued.Contains(token)) || path.StartsWith("/files/"))
        {
            var png = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(new byte[64 * 32 * 3], 64, 32, StbImageWriteSharp.ColorComponents.RedGreenBlue, png);
            return png.ToArray();
        }
        return null;
    }

    /// <summary>Another player's recorded lineup and look; while nobody else has one, a bot with a random lineup.</summary>
    object Find(JsonNode me)
    {
        var others = Players.Where(p => p != me && p["positions"] != null && p["name"] != null).ToList();
        if (others.Count == 0)
        {
            var lineup = Enumerable.Range(0, 5).Select(i => string.Concat(Enumerable.Range(0, 5).Select(j => random.Next(0, 7)))).ToArray();
            return new { name = "Bot", star = 0, country = (string)me["country"], boots = 0, hair = 0, skin = 0, form = 0, fans = new int[0], positions = lineup };
        }
        var o = others[random.Next(others.Count)];
        return new { name = (string)o["name"], star = (int)o["star"], country = (string)o["country"], boots = (int)o["boots"], hair = (int)o["hair"], skin = (int)o["skin"], form = (int)o["form"], fans = o["fans"], positions = o["positions"] };
    }

    object Leaderboard(JsonNode me, string[] friends)
    {
        var ranked = Players.Where(p => p["name"] != null).OrderByDescending(p => (int)p["score"]).ToList();
        var local = ranked.Where(p => (string)p["country"] == (string)me["country"]).ToList();
        var mates = ranked.Where(p => friends.Contains((string)p["fb_id"])).ToList();
        // A player without Facebook is listed without an fb_id.
        object Rows(List<JsonNode> list) => list.Take(50).Select(p =>
        {
            var row = new JsonObject { ["name"] = (string)p["name"], ["score"] = (int)p["score"] };
            if (!string.IsNullOrEmpty((string)p["fb_id"]))
            {
                row["fb_id"] = (string)p["fb_id"];
            }
            return row;
        });
        return new
        {
            my_pos_world = ranked.IndexOf(me) + 1,
            my_pos_local = local.IndexOf(me) + 1,
            my_pos_friends = mates.IndexOf(me) + 1,
            score = (int)me["score"],
            world = Rows(ranked),
            local = Rows(local),
            friends = Rows(mates),
            country = ranked.GroupBy(p => (string)p["country"]).Select(g => new { country = g.Key, score = g.Sum(p => (int)p["score"]) }).OrderByDescending(c => c.score),
        };
    }

    /// <summary>The studio's projects, each with the file that the asking list shows.</summary>
    static object Projects(string list)
    {
        var types = list switch
        {
            "banners_android" or "custom_banners_android" => new[] { "vertical_strip" },
            "ads_android" => new[] { "full_screen_vertical" },
            _ => new[] { "icon", "vertical_banner" },
        };
        return new
        {
            results = new[] { "alpha", "beta" }.Select((slug, i) => new
            {
                link = "http://store.example/apps/" + slug,
                project_files = types.Select((type, j) => new { id = (i * 10 + j + 1).ToString(), file_type = type }),
            }),
        };
    }
}
