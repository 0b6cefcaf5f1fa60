/*
 * Covers the menu, matchmaking and full matches against opponents that the tests add to the test
 * server. A test usually registers, writes values with Save, calls Restart so the game reads them
 * back, and then runs scripted presses, drags and waits. Static game state such as Main.ishome and
 * Menu.starcount is read directly after a run. PlayBob plays the five rounds of a match that the
 * other tests share.
 */
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests
{
    /// <summary>
    /// Saves the star count before Restart, so the menu starts with that count.
    /// </summary>
    static Game Registered(int stars = 0)
    {
        var game = new Game();
        game.Register();
        game.Save("star", stars.ToString());
        game.Restart();
        return game;
    }

    [Fact]
    public void MenuShowsARegisteredPlayersNameCoinsStarsAndTopCountriesAndANewPlayerTheRegistration()
    {
        using (var fresh = new Game())
        {
            // A player who has not registered sees the registration canvas instead of the start
            // canvas.
            Assert.True(fresh.Active("Menu.canvasRegistration"));
            Assert.False(fresh.Active("Menu.canvasStart"));
        }
        using var game = new Game();
        game.Opponent("Bob", "DE", 50);
        game.Opponent("Cid", "IT", 20);
        game.Opponent("Dan", "IT", 5);
        game.Register();
        game.Save("coins", "250");
        game.Save("star", "2");
        game.Restart();
        game.Run("wait 0.5");
        Assert.Equal("Ann", game.Text("Menu.txtName"));
        Assert.Equal("250", game.Text("Menu.txtCoin"));
        // Two saved stars light the first two of the three star icons.
        Assert.Equal(new[] { true, true, false }, Enumerable.Range(0, 3).Select(i => game.Active("Menu.star[" + i + "]")));
        // Country scores add up the players' scores: Germany 50, then Italy 20 + 5 = 25, then the
        // player's own country with 0.
        Assert.Equal("1.  Germany:  50", game.Text("Menu.txtCountrytext[0]"));
        Assert.Equal("2.  Italy:  25", game.Text("Menu.txtCountrytext[1]"));
        Assert.Equal("3.  France:  0", game.Text("Menu.txtCountrytext[2]"));
        Assert.Equal("flag Italy", game["Menu.imgCountryflag[1]"].GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void MatchmakingOpensMainWithTheServersOpponentOrWarnsWithoutAServer()
    {
        using (var offline = new Game(server: false))
        {
            offline.Save("name", "Ann");
            offline.Save("country", "1");
            offline.Restart();
            // With no server, the warning stays blank at 9.8 s and appears by 10.1 s, and the
            // scene stays on Menu.
            offline.Run("press Menu.PressStart", "wait 9.8");
            Assert.Equal("", offline.Text("Menu.txtLoading"));
            offline.Run("wait 0.3");
            Assert.Equal("Check your Internet connection", offline.Text("Menu.txtLoading"));
            Assert.Equal("Menu", Engine.SceneName);
        }
        using var game = new Game();
        // The five strings are Bob's lineups for the five rounds, the same ones PlayBob uses.
        game.Opponent("Bob", "DE", 50, "", "00005", "00006", "00003", "40001", "00002");
        game.Register();
        game.Run("press Menu.PressStart", "wait 4");
        Assert.Equal("Main", Engine.SceneName);
        // The opponent's name, flag and stars go on the side the player does not hold, which
        // depends on Main.ishome.
        string side = Main.ishome ? "2" : "1";
        Assert.Equal("Bob", game.Text("Main.txtUser" + side));
        Assert.Equal("flag Germany", game["Main.flag" + side].GetComponent<Image>().sprite.name);
        Assert.Equal(new[] { true, true, false }, Enumerable.Range(0, 3).Select(i => game.Active("Main.star" + side + "[" + i + "]")));
        game.Run("drag Main.txtUser1 5");
        game.Run(Game.Lineup);
        game.Run("press Main.PressStart", "wait 2.6");
        Assert.DoesNotContain("NullReferenceException", game.Log);
        Assert.Equal(Skins.clBootsStatic[3].ToString(), game["Opponent.imgBoots"].GetComponent<Image>().color.ToString());
        Assert.Equal("Opponent.horvat", game["Opponent.imgBody"].GetComponent<Image>().sprite.name);
        // The opponent's fans show in the second and fourth places only.
        Assert.Equal(new[] { false, true, false, true }, Enumerable.Range(0, 4).Select(i => game.Active("Main.fanopponent[" + i + "]")));
    }

    /// <summary>
    /// Plays a whole match against Bob, whose lineups make every round's outcome known: 1 both passes intercepted, 2 his shot from
    /// an outer lane misses and Ann scores, 3 Ann's keeper on his lane saves and Ann scores, 4 his
    /// keeper saves and he scores, 5 Ann shoots from an outer lane and his shot is saved: Ann wins 2:1.
    /// </summary>
    static void PlayBob(Game game)
    {
        game.Opponent("Bob", "DE", 50, "", "00005", "00006", "00003", "40001", "00002");
        game.Run("press Menu.PressStart", "wait 4");
        for (int round = 1; round <= 5; round++)
        {
            // Each drop should settle on a slot: -9 on 0, -21 on -20, 49.5 on 40, -50 on -40, 10
            // on 20, and in round five 69 on 60.
            game.Run("drag Main.players[0] -9", "drag Main.players[1] -21", "drag Main.players[2] 49.5", "drag Main.players[3] -50", "drag Main.players[4] " + (round == 5 ? "69" : "10"));
            Assert.Equal(new[] { 0, -20, 40, -40, round == 5 ? 60 : 20f }, Enumerable.Range(0, 5).Select(i => game.X("Main.players[" + i + "]")));
            game.Run("press Main.PressStart", "wait 20");
        }
        // The extra wait lets the result screen appear after the last round.
        game.Run("wait 5");
    }

    [Fact]
    public void AMatchOfFiveRoundsScoresPaysAndRecordsTheLineup()
    {
        using var game = Registered(stars: 2);
        game.Save("coins", "40");
        game.Restart();
        // This seed's coin flip makes Ann the away side, whose lifetime score is saved too.
        UnityEngine.Random.InitState(3);
        PlayBob(game);
        Assert.False(Main.ishome);
        Assert.True(game.Active("Main.canvasResult"));
        // The result reads home first: Ann is away, so her 2:1 win reads 1:2.
        Assert.Equal("1:2", game.Text("Main.txtResultResult"));
        // Row 1 is the home side, Bob, with two stars. Row 2 is Ann, whose two stars rose to
        // three.
        Assert.Equal(new[] { true, true, false, true, true, true }, Enumerable.Range(0, 6).Select(i => game.Active("Main.star" + (1 + i / 3) + "Result[" + i % 3 + "]")));
        Assert.Equal(3, Menu.starcount);
        Assert.Equal("3", game.Saved("star"));
        // A win adds 20 coins: 40 becomes 60.
        Assert.Equal("60", game.Saved("coins"));
        Assert.Equal("20", game.Saved("score"));
        // Each digit is a player's slot, x / 20 + 3: 0 gives 3, -20 gives 2, 40 gives 5, -40 gives
        // 1, 20 gives 4. In round five the last player is at 60, which gives 6.
        Assert.Equal(new[] { "32514", "32514", "32514", "32514", "32516" }, game.Me["positions"].AsArray().Select(p => (string)p));
        Assert.Equal(20, (int)game.Me["score"]);
        // Losing focus after the match has ended keeps the player on Main and costs no star.
        game.Run("focus");
        Assert.Equal("Main", Engine.SceneName);
        Assert.Equal("3", game.Saved("star"));
        game.Run("press Main.PressGameover", "wait 0.2");
        Assert.Equal("Menu", Engine.SceneName);
        // Ann's 20 points now put her country second.
        Assert.Equal("2.  France:  20", game.Text("Menu.txtCountrytext[1]"));
        // With Bob removed, a lookup from another device can only draw Ann, along with her last
        // lineup.
        game.Server.Data["players"].AsArray().Remove(game.Server.Data["players"].AsArray().First(p => (string)p["name"] == "Bob"));
        var http = new HttpClient();
        string token = (string)JsonNode.Parse(http.PostAsync(game.Url + "api/v1/login/", new StringContent("device_id=other", System.Text.Encoding.UTF8, "application/x-www-form-urlencoded")).Result.Content.ReadAsStringAsync().Result)["token"];
        http.DefaultRequestHeaders.Add("Authorization", "Token " + token);
        var drawn = JsonNode.Parse(http.GetStringAsync(game.Url + "api/v1/find/").Result);
        Assert.Equal("Ann", (string)drawn["name"]);
        Assert.Equal("32516", (string)drawn["positions"][4]);
    }

    [Fact]
    public void AWinKeepsThreeStars()
    {
        using var game = Registered(stars: 3);
        PlayBob(game);
        // A win at three stars does not go above three.
        Assert.Equal("3", game.Saved("star"));
    }

    [Fact]
    public void TimeoutAndLeavingCostAStarAndReturnToTheMenu()
    {
        using var game = Registered(stars: 2);
        // With no lineup started, the match stays on Main at 20 s and returns to Menu within six
        // more seconds, costing a star.
        game.Run("press Menu.PressStart", "wait 3", "wait 17");
        Assert.Equal("Main", Engine.SceneName);
        game.Run("wait 6");
        Assert.Equal("Menu", Engine.SceneName);
        Assert.Equal("1", game.Saved("star"));
        game.Run("press Menu.PressStart", "wait 4");
        game.Run(Game.Lineup);
        // Losing focus during a match leaves it and costs a star.
        game.Run("press Main.PressStart", "wait 4", "focus", "wait 0.1");
        Assert.Equal("Menu", Engine.SceneName);
        Assert.Equal("0", game.Saved("star"));
        game.Run("press Menu.PressStart", "wait 3", "focus", "wait 0.1");
        // At zero stars, leaving does not go lower.
        Assert.Equal("0", game.Saved("star"));
    }

    [Fact]
    public void ShareWritesAPictureAndSendsItAndGameoverOpensTheMenu()
    {
        using var game = Registered();
        game.Run("press Menu.PressStart", "wait 3", "press Main.PressShare", "wait 0.1");
        string picture = Path.Combine(Application.persistentDataPath, "MyShareImage.png");
        // The file starts with the PNG signature, so a picture was encoded.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(picture).Take(4));
        Assert.DoesNotContain("out of bounds", game.Log);
        var intent = AndroidJavaObject.Started.Last();
        Assert.Equal("image/*", intent.type);
        // The share intent attaches the picture as a file URI.
        Assert.Equal("file://" + picture, intent.extras["android.intent.extra.STREAM"].ToString());
        game.Run("press Main.PressGameover", "wait 0.1");
        Assert.Equal("Menu", Engine.SceneName);
    }
}
