using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    [Fact]
    public void RegisterSavesNameAndCountryTellsTheServerAndOpensTheTutorial()
    {
        using var game = new Game();
        game.Run("wait 0.5", "type Registration.txtname Ann", "press Registration.EndEnter", "press Registration.PressRegistr");
        Assert.Null(game.Saved("name"));
        game.Run("press Registration.PressRight", "press Registration.PressRight", "press Registration.PressLeft", "type Registration.txtname ", "press Registration.EndEnter", "press Registration.PressRegistr");
        Assert.Null(game.Saved("name"));
        game.Run("type Registration.txtname Ann", "press Registration.EndEnter", "press Registration.PressRegistr", "wait 0.1");
        Assert.Equal("Ann", game.Saved("name"));
        Assert.Equal("0", game.Saved("country"));
        Assert.Equal("Tutorial", Engine.SceneName);
        var player = game.Server.Data["players"].AsArray().Single();
        Assert.Equal("Ann", (string)player["name"]);
        Assert.Equal("FR", (string)player["country"]);
    }
}
