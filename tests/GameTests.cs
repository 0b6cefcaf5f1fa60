/*
 * Drives the registration and tutorial scenes through a Game, whose Run commands press buttons,
 * type text, drag objects and let time pass, then checks the saved values, the active scene and
 * what the test server stored. Each test makes its own Game and disposes it at the end.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    [Fact]
    public void RegisterSavesNameAndCountryTellsTheServerAndOpensTheTutorial()
    {
        using var game = new Game();
        game.Run("wait 0.5", "type Registration.txtname Ann", "press Registration.EndEnter", "press Registration.PressRegistr");
        // With a name typed but no arrow pressed yet, registering saves nothing.
        Assert.Null(game.Saved("name"));
        game.Run("press Registration.PressLeft", "press Registration.PressRight", "press Registration.PressRight", "press Registration.PressRight", "press Registration.PressLeft", "type Registration.txtname ", "press Registration.EndEnter", "press Registration.PressRegistr");
        // After the arrow presses, an empty name is still refused.
        Assert.Null(game.Saved("name"));
        game.Run("type Registration.txtname Ann", "press Registration.EndEnter", "press Registration.PressRegistr", "wait 0.1");
        Assert.Equal("Ann", game.Saved("name"));
        // The saved country is an index, while the server gets a code for it, here "RO".
        Assert.Equal("1", game.Saved("country"));
        Assert.Equal("Tutorial", Engine.SceneName);
        var player = game.Server.Data["players"].AsArray().Single();
        Assert.Equal("Ann", (string)player["name"]);
        Assert.Equal("RO", (string)player["country"]);
    }

    [Fact]
    public void TutorialAcceptsOnlyThePointedSlotsPlaysThreeLessonsAndOpensTheMenu()
    {
        using var game = new Game();
        game.Run("wait 0.2", "press Registration.PressRight", "type Registration.txtname Ann", "press Registration.EndEnter", "press Registration.PressRegistr", "wait 1.5");
        game.Run("drag Tutorial.txtResult 5", "drag Tutorial.players[4] 20", "press Tutorial.PressStart");
        // In the first lesson a drop at 20 is sent back to -70.5 and Start does not launch the
        // ball; the drop at 3 is accepted.
        Assert.Equal(-70.5f, game.X("Tutorial.players[4]"));
        Assert.False(game.Active("Tutorial.ball"));
        game.Run("drag Tutorial.players[4] 3", "press Tutorial.PressStart", "wait 18");
        Assert.Equal("1:0", game.Text("Tutorial.txtResult"));
        Assert.Equal(new Color(0, 1, 0).ToString(), game["Tutorial.Light[0]"].GetComponent<Image>().color.ToString());
        // The second lesson points to another slot: a drop at 0 is sent back and 20 is accepted.
        game.Run("drag Tutorial.txtResult 5", "drag Tutorial.players[4] 0");
        Assert.Equal(-70.5f, game.X("Tutorial.players[4]"));
        game.Run("drag Tutorial.players[4] 20", "press Tutorial.PressStart", "wait 18");
        Assert.Equal("2:0", game.Text("Tutorial.txtResult"));
        // After each lesson, all five players return to -70.5.
        Assert.All(Enumerable.Range(0, 5), i => Assert.Equal(-70.5f, game.X("Tutorial.players[" + i + "]")));
        game.Run("drag Tutorial.txtResult 5", "drag Tutorial.players[0] 0", "drag Tutorial.players[1] -20", "drag Tutorial.players[2] 40", "drag Tutorial.players[3] -40", "drag Tutorial.players[4] 0", "press Tutorial.PressStart", "wait 13.5");
        // The third lesson places all five players. The opponent also scores once, so the result
        // is 3:1.
        Assert.Equal("3:1", game.Text("Tutorial.txtResult"));
        game.Run("wait 1");
        Assert.Equal("Menu", Engine.SceneName);
        Assert.DoesNotContain("NullReferenceException", game.Log);
    }
}
