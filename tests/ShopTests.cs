/*
 * Covers the shop, coin bonuses, in-app purchases, rewarded video and sound settings. Registered
 * saves a balance and restarts, so each test starts in the menu with that balance. Buying spends
 * addcoins.coins directly, while rewards go to the pending addcoins.coin until PressCoin collects
 * them. Restart then shows which values were saved and which were sent to the server.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// The 0.2 s wait lets the menu finish loading before the test goes on.
    /// </summary>
    static Game Registered(string coins)
    {
        var game = new Game();
        game.Register();
        game.Save("coins", coins);
        game.Restart();
        game.Run("wait 0.2");
        return game;
    }

    [Fact]
    public void ShopSwitchesTabsSellsAtItsPricesKeepsPurchasesAndDressesThePlayer()
    {
        using var game = Registered("7000");
        game.Run("press Menu.PressShop");
        Assert.True(game.Active("Shop.LockerPanel"));
        Assert.True(game.Active("Shop.panelHair"));
        game.Run("press Shop.PressSkin", "press Shop.PressFansmall");
        Assert.True(game.Active("Shop.panelSkin"));
        Assert.False(game.Active("Shop.panelHair"));
        Assert.True(game.Active("Shop.FanPanel"));
        Assert.False(game.Active("Shop.LockerPanel"));
        game.Run("press Shop.PressLockersmall", "press Shop.PressBoots 2", "press Shop.PressHair 1", "press Shop.PressSkin 10", "press Shop.PressSkin 11", "press Shop.PressSkin 17");
        // The six presses cost 100 + 150 + 1000 + 3000 = 4250, leaving 2750.
        Assert.Equal(7000 - 100 - 150 - 1000 - 3000, addcoins.coins);
        game.Run("press Shop.PressForm 25");
        // Form 25 leaves the balance at 2750 and opens the jar panel.
        Assert.Equal(2750, addcoins.coins);
        Assert.True(game.Active("Shop.JarPanel"));
        game.Run("press Shop.PressLockersmall", "press Shop.PressForm 4", "press Shop.PressFan 0", "press Shop.PressBoots 0");
        // Form 4 costs 1000 and fan 0 costs 100. Boots 0 costs nothing, leaving 1650.
        Assert.Equal(2750 - 1000 - 100, addcoins.coins);
        Assert.Equal(new[] { "1650", "0", "1", "17", "4" }, new[] { "coins", "boots", "hair", "skin", "form" }.Select(game.Saved));
        var me = game.Me;
        // The server keeps boots 2 while the saved selection is boots 0.
        Assert.Equal(new[] { 2, 1, 17, 4 }, new[] { "boots", "hair", "skin", "form" }.Select(k => (int)me[k]));
        Assert.Equal(0, (int)me["fans"][0]);
        game.Run("press Shop.PressBoots 2");
        game.Restart();
        game.Run("press Menu.PressShop");
        // After a restart the owned boots 2 show no price, while boots 3 still do.
        Assert.False(game.Active("Shop.coinsboots[2]"));
        Assert.True(game.Active("Shop.coinsboots[3]"));
        Assert.True(game["Shop.objfan[0]"].GetComponent<Animator>().enabled);
        Assert.Equal(Skins.clSkinsStatic[17].ToString(), game["Shop.imgHead"].GetComponent<Image>().color.ToString());
        game.Run("press Shop.CloseShop", "press Menu.PressStart", "wait 4");
        // Pressing boots 2 again chose them for free, and the match shows them on the player.
        Assert.Equal(Skins.clBootsStatic[2].ToString(), game["Player.imgBoots"].GetComponent<Image>().color.ToString());
        Assert.Equal("Player.horvat", game["Player.imgBody"].GetComponent<Image>().sprite.name);
        game.Run(Game.Lineup);
        game.Run("press Main.PressStart", "wait 2.6");
        Assert.True(game.Active("Main.fan[0]"));
        Assert.False(game.Active("Main.fan[1]"));
    }

    [Fact]
    public void EarnPaysAHundredOnceForEachWay()
    {
        using var game = Registered("0");
        game.Run("press Menu.PressShop", "press Shop.PressEarnsmall");
        foreach (var way in new[] { "PressRate", "PressFB", "PressShare", "PressYouTube", "PressTwitter" })
        {
            game.Run("press Shop." + way);
            // Each way first pays 100 into the pending coin. After PressCoin collects it, the same
            // way pays nothing again.
            Assert.Equal(100, addcoins.coin);
            game.Run("press addcoins.PressCoin", "press Shop." + way);
            Assert.Equal(0, addcoins.coin);
        }
        // Five ways at 100 each give 500.
        Assert.Equal(500, addcoins.coins);
        string copy = Path.Combine(Application.persistentDataPath, "share.jpg");
        // Sharing copies share.jpg from the streaming assets into the data folder and attaches the
        // copy.
        Assert.Equal(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "share.jpg")), File.ReadAllBytes(copy));
        Assert.Equal("file://" + copy, AndroidJavaObject.Started.Last().extras["android.intent.extra.STREAM"].ToString());
        game.Restart();
        game.Run("press Menu.PressShop");
        // After a restart the used ways' elements are hidden.
        Assert.All(new[] { 1, 2, 3, 4, 6 }, i => Assert.False(game.Active("Shop.earnelement[" + i + "]")));
    }

    [Fact]
    public void APendingBonusShowsAndIsAddedToTheKeptBalance()
    {
        using var game = Registered("30");
        addcoins.coin = 70;
        game.Run("wait 0.1");
        // A pending coin shows the bonus panel with its amount.
        Assert.True(game.Active("addcoins.bonus"));
        Assert.Equal("70", game.Text("addcoins.txtCoin"));
        game.Run("press addcoins.PressCoin");
        Assert.False(game.Active("addcoins.bonus"));
        game.Restart();
        // Collecting adds it to the balance: 30 + 70 = 100, which a restart still shows.
        Assert.Equal("100", game.Text("Menu.txtCoin"));
    }

    [Fact]
    public void PurchasesGrantNothingUnpaidAndThePacksOrNoAdsWhenPaid()
    {
        using var game = Registered("0");
        game.Run("press Purchaser.PressBuy 1pack", "press Purchaser.PressBuy ads");
        Assert.Equal(0, addcoins.coin);
        // Presses in the shop are not paid for, so they fail and grant nothing.
        Assert.Contains("OnPurchaseFailed", game.Log);
        Assert.True(game.Active("banerline"));
        foreach (var (pack, bonus) in new[] { ("1pack", 1000), ("2pack", 3000), ("3pack", 10000) })
        {
            Store.Current.Pay(pack);
            // Each payment sets the pending coin to that pack's value, not adding to it: 1000,
            // 3000, then 10000.
            Assert.Equal(bonus, addcoins.coin);
        }
        Store.Current.Pay("ads");
        game.Run("wait 0.1");
        // Paying for "ads" destroys the banner view and hides the banner line.
        Assert.True(forAbout.bannerView.Destroyed);
        Assert.False(game.Active("banerline"));
        game.Restart();
        game.Run("wait 1");
        // After a restart no banner view is made.
        Assert.Null(forAbout.bannerView);
        Assert.False(game.Active("banerline"));
    }

    [Fact]
    public void RewardedVideoPlaysTheFirstReadyNetworkAndPaysTen()
    {
        using var game = Registered("0");
        game.Run("press forVideo.PressVideo");
        Assert.Contains("Chartboost rewarded video played", game.Log);
        Assert.Equal(10, addcoins.coin);
        addcoins.coin = 0;
        game.Run("press forVideo.PressVideo");
        // The second press plays Unity Ads, because Chartboost is no longer the first ready
        // network. It pays 10 again.
        Assert.Contains("Unity Ads video played", game.Log);
        Assert.Equal(10, addcoins.coin);
    }

    [Fact]
    public void MusicAndSoundSwitchesAreKept()
    {
        using var game = Registered("0");
        Assert.True(game["Music"].GetComponent<AudioSource>().isPlaying);
        game.Run("press Menu.PressMusic", "press Menu.PressSound");
        Assert.False(game["Music"].GetComponent<AudioSource>().isPlaying);
        Assert.Equal("Menu.spMusicoff", game["Menu.imgMusic"].GetComponent<Image>().sprite.name);
        Assert.Equal("Menu.spVoiceoff", game["Menu.imgVoice"].GetComponent<Image>().sprite.name);
        game.Restart();
        game.Run("wait 0.1");
        // After a restart the music stays off and the sound icon stays off.
        Assert.False(game["Music"].GetComponent<AudioSource>().isPlaying);
        Assert.Equal("Menu.spVoiceoff", game["Menu.imgVoice"].GetComponent<Image>().sprite.name);
        game.Run("press Menu.PressMusic");
        Assert.True(game["Music"].GetComponent<AudioSource>().isPlaying);
        Assert.Equal("Menu.spMusic", game["Menu.imgMusic"].GetComponent<Image>().sprite.name);
    }
}
