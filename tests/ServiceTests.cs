/*
 * Checks the leaderboards, ad rotation, the About scene, Facebook and Play Games sign-in, push
 * setup and the script_for_leaderboard requests. Each test builds a Game, optionally with a
 * Facebook profile for the login to return, adds opponents to the test server, registers, and then
 * runs presses and waits. It then reads either the cloned row objects through Rows, static fields
 * of the game's scripts, or the server's stored data.
 */
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ServiceTests
{
    /// <summary>
    /// A Facebook profile with user id 7 and a single friend, Bob, with id 8.
    /// </summary>
    const string profile = "{\"id\":\"7\",\"first_name\":\"Ann\",\"last_name\":\"Lee\",\"email\":\"ann@example.com\",\"friends\":[{\"name\":\"Bob\",\"id\":\"8\"}]}";

    /// <summary>
    /// Gives one string per cloned row, in the order of Engine.Objects: the texts of the row's
    /// children joined with spaces, for example "1 Bob 50".
    /// </summary>
    static string[] Rows(Game game, string row) => Engine.Objects.Where(o => o.name == row + "(Clone)").Select(o => string.Join(" ", o.transform.GetComponentsInChildren<Text>().Select(t => t.text))).ToArray();

    [Fact]
    public void LeaderboardListsWorldLocalAndFriendsAndMarksThePlayer()
    {
        using var game = new Game(facebook: profile);
        game.Opponent("Bob", "DE", 50, "8");
        game.Opponent("Cid", "FR", 20);
        game.Register();
        game.Run("press Menu.PressLeaderBoardPersonal", "wait 0.1");
        Assert.Equal(3, Rows(game, "Leaderboard.elementworld").Length);
        // Before the Facebook login no world row is marked in the player's color.
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Leaderboard.elementworld(Clone)" && o.GetComponent<Image>().color.b < 0.1f);
        game.Restart();
        game.Run("press scriptFB.Login", "wait 0.2");
        game.Me["score"] = 10;
        game.Run("press Menu.PressLeaderBoardPersonal", "wait 0.1");
        // After the Facebook login the player is listed as "Lee Ann", last name first.
        Assert.Equal(new[] { "1 Bob 50", "2 Cid 20", "3 Lee Ann 10" }, Rows(game, "Leaderboard.elementworld"));
        // The local list holds only players from the player's own country, here Cid.
        Assert.Equal(new[] { "1 Cid 20", "2 Lee Ann 10" }, Rows(game, "Leaderboard.elementlocal"));
        // The friends list holds Bob, whose id 8 is in the profile's friends, plus the player.
        Assert.Equal(new[] { "1 Bob 50", "2 Lee Ann 10" }, Rows(game, "Leaderboard.elementfriends"));
        var marked = Engine.Objects.Where(o => o.name == "Leaderboard.elementworld(Clone)").Select(o => o.GetComponent<Image>().color.b < 0.1f);
        // Only the player's own row has a blue part below 0.1.
        Assert.Equal(new[] { false, false, true }, marked);
        Assert.True(game.Active("Leaderboard.contentWorld"));
        game.Run("press Leaderboard.PressFriends");
        Assert.True(game.Active("Leaderboard.contentFriends"));
        Assert.False(game.Active("Leaderboard.contentWorld"));
        Assert.Equal(new Color(0, 1, 0).ToString(), game["Leaderboard.btnfriends"].GetComponent<Image>().color.ToString());
    }

    [Fact]
    public void CountryLeaderboardNamesAndFlagsCountriesBestFirst()
    {
        using var game = new Game();
        game.Opponent("Bob", "DE", 50);
        game.Opponent("Cid", "IT", 60);
        game.Opponent("Eve", "US", 70);
        game.Register();
        game.Run("press Menu.PressLeaderBoardCountry", "wait 0.1");
        // Countries are ranked by score, best first. US gets no name in its row, so its text has
        // two spaces.
        Assert.Equal(new[] { "1  70", "2 Italy 60", "3 Germany 50", "4 France 0" }, Rows(game, "LeaderboardCountry.element"));
        Assert.Equal("flag Germany", Engine.Objects.Where(o => o.name == "LeaderboardCountry.element.1").ElementAt(3).GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void AfterALostMatchTheMenuCyclesItsAdsAndBannersOpenTheirLinks()
    {
        using var game = new Game();
        game.Register();
        game.Run("wait 0.5");
        // In the menu the AdMob banner stays hidden and the custom banner shows in its place.
        Assert.False(forAbout.bannerView.Shown);
        Assert.True(game["Menu.custombaner"].activeInHierarchy);
        game.Run("press Menu.PressBanerCustom");
        Assert.Contains("OpenURL http://store.example/apps/", game.Log);
        Assert.Equal(2, Engine.Objects.Count(o => o.name == "banerline.element(Clone)" && o.GetComponent<RawImage>().texture != null));
        // The banner line starts near y 15. After 5.5 s it has moved near y 47, and a press there
        // opens the second link.
        Assert.InRange(game["banerline.Panelbaner"].transform.position.y, 15, 16);
        game.Run("wait 5.5", "press banerline.PressBaner");
        Assert.InRange(game["banerline.Panelbaner"].transform.position.y, 47, 48);
        Assert.EndsWith("OpenURL http://store.example/apps/beta", game.Log.TrimEnd());
        // Each visit sets Main.islose and reloads the menu. The visits rotate through the custom
        // banner, a Chartboost interstitial and an AdMob interstitial.
        for (int visit = 1; visit <= 3; visit++)
        {
            Main.islose = true;
            SceneManager.LoadScene("Menu");
            string shown = game.Run("wait 0.5");
            Assert.Equal(visit == 1, game.Active("Menu.baner") && game["Menu.baner"].GetComponent<RawImage>().texture != null);
            Assert.Equal(visit == 2, shown.Contains("Chartboost interstitial shown"));
            Assert.Equal(visit == 3, shown.Contains("AdMob interstitial shown"));
        }
        game.Run("press Menu.PressStart", "wait 3");
        // Starting a match shows the AdMob banner.
        Assert.True(forAbout.bannerView.Shown);
    }

    [Fact]
    public void AboutShowsTheStudiosProjectsOpensTheirLinksAndGoesBack()
    {
        using var game = new Game();
        game.Register();
        string shown = game.Run("press Menu.PressSAB", "wait 0.2", "show");
        Assert.Equal("About", Engine.SceneName);
        // Project files 1, 2, 11 and 12 fill the two element images in turn, as i % 2 shows.
        Assert.Contains(string.Join("\n", new[] { 1, 2, 11, 12 }.Select((id, i) => "About.element." + i % 2 + ": https://ads.adserver.example/api/v1/ads/project-file/" + id + "/")), shown);
        Assert.EndsWith("OpenURL http://store.example/apps/beta", game.Run("press About.PressProject 1").TrimEnd());
        game.Run("press About.PressBack", "wait 0.1");
        Assert.Equal("Menu", Engine.SceneName);
    }

    [Fact]
    public void FacebookLoginBringsTheProfileAndPaysOnceAndIsCancelledWithoutOne()
    {
        using (var nobody = new Game())
        {
            nobody.Run("wait 0.2", "press scriptFB.Login");
            // Without a profile the login is cancelled, and it sets no user and no coins.
            Assert.Contains("User cancelled login", nobody.Log);
            Assert.Equal("", scriptFB.MyUser);
            Assert.Equal(0, addcoins.coin);
        }
        using (var noEmail = new Game(facebook: profile.Replace(",\"email\":\"ann@example.com\"", "")))
        {
            noEmail.Run("wait 0.2", "press scriptFB.Login", "wait 0.1");
            // The email stays empty when the profile has none. The friend ids are the player's own
            // id and then each friend's, each followed by a comma.
            Assert.Equal(("", "Lee Ann", "7,8,"), (scriptFB.fbemail, noEmail.Saved("name"), Leaderboard.friendIdstr));
        }
        using var game = new Game(facebook: profile);
        game.Run("wait 0.2", "press scriptFB.Login", "wait 0.1");
        // Signing in with Facebook does not set a country on the server.
        Assert.Null(game.Me["country"]);
        Assert.Equal(("7", "Ann", "Lee", "ann@example.com"), (scriptFB.MyUser, scriptFB.fbfirstname, scriptFB.fbname, scriptFB.fbemail));
        Assert.Equal("7,8,", Leaderboard.friendIdstr);
        Assert.Equal(100, addcoins.coin);
        // The registration field shows first name then last name, but the saved name is last name
        // first.
        Assert.Equal("Ann Lee", game["Registration"].GetComponent<Registration>().ip.text);
        Assert.Equal("Lee Ann", game.Saved("name"));
        game.Run("press addcoins.PressCoin", "press scriptFB.PressRequest");
        // The first PressCoin collects the login bonus, and the friend request then pays a new
        // 100.
        Assert.Equal(100, addcoins.coin);
        game.Run("press addcoins.PressCoin", "press scriptFB.PressRequest");
        // A second request pays nothing, so the request bonus is paid only once.
        Assert.Equal(0, addcoins.coin);
        game.Restart();
        game.Run("press scriptFB.Login");
        // After a restart, logging in again pays nothing.
        Assert.Equal(0, addcoins.coin);
    }

    [Fact]
    public void PlayGamesGetsTheLifetimeScoreAtSignInAndFromShowLeaderboard()
    {
        using var game = new Game();
        game.Save("score", "70");
        game.Restart();
        // The saved lifetime score is reported at sign-in, and again when the leaderboard is
        // shown.
        Assert.Contains("PlayGames: score 70 reported to LEADERBOARD_ID", game.Log);
        string shown = game.Run("press scriptFB.ShowLeaderboard");
        Assert.Contains("score 70 reported", shown);
        Assert.Contains("leaderboard LEADERBOARD_ID shown", shown);
    }

    [Fact]
    public void PushRegistersItsHandler()
    {
        using var game = new Game();
        Assert.NotNull(OneSignal.Handler);
    }

    [Fact]
    public void ScriptForLeaderboardLoadsLinksLogsInAndPostsScores()
    {
        using var game = new Game(facebook: profile);
        // Setting isloadbaner makes the script fetch the studios' names, links and images on the
        // next frames.
        script_for_leaderboard.isloadbaner = true;
        game.Run("wait 0.2");
        Assert.Equal(new[] { "Studio alpha", "Studio beta" }, script_for_leaderboard.appname.Take(2));
        Assert.Equal("http://store.example/apps/beta", script_for_leaderboard.applink[1]);
        Assert.True(script_for_leaderboard.tex[1] != null && script_for_leaderboard.texImage[1] != null);
        game.Run("press script_for_leaderboard.Login_without_fb");
        // Setting isinsert posts a score on the next frame. Without Facebook this gives the first
        // stored score.
        script_for_leaderboard.isinsert = true;
        game.Run("wait 0.1");
        Assert.Single(game.Server.Data["scores"].AsArray());
        game.Run("press scriptFB.Login", "press script_for_leaderboard.Login_with_fb fb-token-7", "wait 0.1");
        var posted = game.Server.Data["scores"].AsArray().Last();
        // With Facebook the score carries game name "70sec", the Facebook id and the saved name.
        Assert.Equal(("70sec", "7", "Lee Ann"), ((string)posted["game_name"], (string)posted["fb_id"], (string)posted["name"]));
        // The raw response body is kept, quotes included.
        Assert.Equal("\"ok\"", script_for_leaderboard.resultinsert);
    }
}
