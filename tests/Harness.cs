using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text.Json.Nodes;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One game as a player runs it: a fresh data folder, the server stand-in on a loopback port, the
/// game's statics as a fresh start gives them, and host/'s scenes and typed commands.
/// </summary>
public sealed class Game : IDisposable
{
    /// <summary>Drags the five figures of a match onto lanes 0, -20, 40, -40 and 20.</summary>
    public static readonly string[] Lineup = { "drag Main.players[0] 0", "drag Main.players[1] -20", "drag Main.players[2] 40", "drag Main.players[3] -40", "drag Main.players[4] 20" };

    public readonly GameServer Server;
    public readonly string Url;
    public readonly string Data = Directory.CreateTempSubdirectory("game").FullName;
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    public Game(bool server = true, string facebook = null)
    {
        var socket = new TcpListener(IPAddress.Loopback, 0);
        socket.Start();
        int port = ((IPEndPoint)socket.LocalEndpoint).Port;
        socket.Stop();
        if (server)
        {
            Server = GameServer.Start(port, Path.Combine(Data, "server.json"));
        }
        Url = "http://127.0.0.1:" + port + "/";
        Environment.SetEnvironmentVariable("WWW_SERVER", Url);
        Environment.SetEnvironmentVariable("GAME_DATA", Path.Combine(Data, "player"));
        Environment.SetEnvironmentVariable("FB_PROFILE", facebook);
        Console.SetOut(output);
        Restart();
    }

    // The statics of the game and its SDK stand-ins as a fresh start gives them, taken once.
    static Dictionary<FieldInfo, object> fresh;

    static object Copy(object value) => value is Array array ? array.Clone() : value;

    /// <summary>The program ends (saving its PlayerPrefs) and starts again.</summary>
    public void Restart()
    {
        PlayerPrefs.Save();
        fresh ??= typeof(Menu).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes())
            .Where(t => t != typeof(Engine) && !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
            .ToDictionary(f => f, f =>
            {
                RuntimeHelpers.RunClassConstructor(f.DeclaringType.TypeHandle);
                return Copy(f.GetValue(null));
            });
        foreach (var (field, value) in fresh)
        {
            field.SetValue(null, Copy(value));
        }
        Host.Start();
    }

    /// <summary>Runs typed commands and gives what they printed.</summary>
    public string Run(params string[] lines)
    {
        int from = output.GetStringBuilder().Length;
        foreach (var line in lines)
        {
            Host.Run(line);
        }
        return output.ToString().Substring(from);
    }

    public string Log => output.ToString();
    public GameObject this[string name] => Host.Find(name);
    public string Text(string name) => this[name].GetComponent<Text>().text;
    public bool Active(string name) => this[name].activeInHierarchy;
    public float X(string name) => this[name].transform.position.x;

    public string Saved(string key)
    {
        string name = Shifr.Encrypt(key, "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
        return PlayerPrefs.HasKey(name) ? Shifr.Decrypt(PlayerPrefs.GetString(name), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256) : null;
    }

    public void Save(string key, string value)
    {
        PlayerPrefs.SetString(Shifr.Encrypt(key, "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256), Shifr.Encrypt(value, "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256));
    }

    /// <summary>A player of the server stand-in with a recorded lineup.</summary>
    public JsonNode Opponent(string name, string country, int score, string fbId = "", params string[] positions)
    {
        var player = JsonNode.Parse("{\"device_id\":\"" + name + "\",\"token\":\"" + name + "\",\"star\":2,\"boots\":3,\"hair\":2,\"skin\":5,\"form\":4,\"fans\":[1,3]}");
        player["name"] = name;
        player["country"] = country;
        player["score"] = score;
        player["fb_id"] = fbId;
        player["positions"] = positions.Length == 0 ? null : new JsonArray(positions.Select(p => (JsonNode)p).ToArray());
        Server.Data["players"].AsArray().Add(player);
        return player;
    }

    public JsonNode Me => Server.Data["players"].AsArray().First(p => (string)p["device_id"] == SystemInfo.deviceUniqueIdentifier);

    /// <summary>Registers through the registration canvas, then starts again in the menu.</summary>
    public void Register(string name = "Ann", int rights = 1)
    {
        Run("wait 0.2");
        for (int i = 0; i < rights; i++)
        {
            Run("press Registration.PressRight");
        }
        Run("type Registration.txtname " + name, "press Registration.EndEnter", "press Registration.PressRegistr", "wait 0.2");
        Restart();
        Run("wait 0.5");
    }

    public void Dispose()
    {
        PlayerPrefs.Save();
        Server?.Stop();
        Console.SetOut(console);
        Environment.SetEnvironmentVariable("FB_PROFILE", null);
    }
}
