/*
 * Plays the main menu scene. It covers kept objects across scene loads, the choice of menu or
 * continue menu from saved prefs, and a new game that clears progress and sails to level 4. It
 * also covers the social, share and fan buttons, the requesters, the popup and the game's date
 * timers. Each prefs line is a key, a type and a value split by tabs.
 */
using System;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void GameStartMakesEachKeptObjectOnceAndShowsAnAdOnReturn()
    {
        Game.New();
        // The social panel starts at x 0 and sits at -220 once a new game is under way.
        Assert.Equal(0, Game.At("Panel-Social").x);
        Application.LoadLevel(0);
        Host.Run(1);
        // Coming back to level 0 must not make a second copy of any kept object, and it shows the
        // MainMenu ad.
        Assert.All(new[] { "AdC", "tsFacebook", "GameFunctions" }, name => Assert.Equal(1, Game.Objects(name)));
        Assert.True(Game.Logged("AdController: showAd MainMenu"));
    }

    [Fact]
    public void MainMenuOpensTheContinueMenuOnceTheTutorialIsPast()
    {
        Game.New();
        Assert.NotNull(Game.Find("Menu"));
        Assert.Null(Game.Find("ContinueMenu"));
        // Tutorial -1 marks the tutorial as passed, so the continue menu replaces the menu.
        Game.New("Tutorial\tint\t-1");
        Assert.Null(Game.Find("Menu"));
        Assert.NotNull(Game.Find("ContinueMenu"));
    }

    [Fact]
    public void NewGameResetsPrefsSailsAndLoadsLevelFour()
    {
        // A new game removes item progress such as Item_KeyUsed but keeps the language, the boot
        // count and the obscured hint count.
        Game.New("Item_KeyUsed\tint\t1", "Lang\tstring\tDeutsch", "boot\tint\t2");
        ObscuredPrefs.SetInt("h", 3);
        Game.Click("MainMenu startNewGame");
        Assert.False(PlayerPrefs.HasKey("Item_KeyUsed"));
        Assert.Equal("Deutsch", PlayerPrefs.GetString("Lang"));
        Assert.Equal(2, PlayerPrefs.GetInt("boot"));
        Assert.Equal(3, ObscuredPrefs.GetInt("h"));
        Assert.Null(Game.Find("Menu"));
        // The ship smokes at once, is moving toward negative z after 5 s, and after 11.5 s in all
        // has sounded its horn and loaded level 4.
        Assert.True(Game.Find("Ship/Smoke1").GetComponent<ParticleEmitter>().emit);
        Host.Run(5);
        Assert.True(Game.Find("Ship").transform.position.z < 0);
        Assert.Equal(-220, Game.At("Panel-Social").x);
        Host.Run(6.5f);
        Assert.True(Game.Logged("AudioSource Horn plays"));
        Assert.Equal(4, Application.loadedLevel);
    }

    [Fact]
    public void NewGameFromTheContinueMenuAsksFirst()
    {
        Game.New("Tutorial\tint\t-1", "Scene\tint\t2");
        // From the continue menu, a new game first asks through the yes/no requester. No hides it
        // and leaves the continue menu, while yes sails on to level 4.
        Game.Click("MainMenu newGameButton");
        Assert.Equal(0, Game.At("Panel-RequesterYesNo").y);
        Assert.Equal("Warning", Game.Text("Panel-RequesterYesNo/Header"));
        Game.Click("Panel-RequesterYesNo noButton");
        Assert.Equal(-5000, Game.At("Panel-RequesterYesNo").y);
        Assert.NotNull(Game.Find("ContinueMenu"));
        Game.Click("MainMenu newGameButton");
        Game.Click("Panel-RequesterYesNo yesButton");
        Host.Run(12);
        Assert.Equal(4, Application.loadedLevel);
    }

    [Fact]
    public void ContinueLoadsTheSavedScene()
    {
        // The saved Scene value of 2 is the level that continue loads.
        Game.New("Tutorial\tint\t-1", "Scene\tint\t2");
        Game.Click("MainMenu continueButton");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void MoreGamesFanPageAndRateOpenTheirAddresses()
    {
        Game.New();
        // The fan requester is opened without a target, so its yes opens the requester's fanPage.
        Game.Click("MainMenu moreGames");
        Assert.True(Game.Logged("OpenURL: http://play.google.com/store/apps/dev?id="));
        Game.Click("MainMenu fanButtonPressed");
        Assert.Equal(0, Game.At("Panel-RequesterFan").y);
        Game.Click("Panel-RequesterFan yesButton");
        Assert.True(Game.Logged("OpenURL: https://www.facebook.com/EscapeFromCruiseShip"));
        Game.Click("Panel-Social rateButton");
        Assert.True(Game.Logged("OpenURL: market://details?id=com.dormeza.escapecruise"));
    }

    [Fact]
    public void ShareWritesThePictureAndSendsTheIntent()
    {
        // The picture is written to persistentDataPath, and its first four bytes are the PNG
        // signature. The intent is checked through the Android stub's log of the chosen action and
        // extras.
        Game.New();
        Game.Click("Panel-Social share");
        byte[] png = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "Escape From Cruise Ship.png"));
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
        Assert.True(Game.Logged("startActivity(android.content.Intent.createChooser(android.content.Intent {setAction=ACTION_SEND"));
        Assert.True(Game.Logged("EXTRA_TEXT=Check out this game: 'Escape From Cruise Ship'\n\nAndroid: https://play.google.com/store/apps/details?id=com.dormeza.escapecruise"));
        // Rerunning tsFacebook's Start after isAmasonStore is set rebuilds the share text with the
        // Amazon address.
        Game.Find("GameFunctions").GetComponent<GameFunctions>().isAmasonStore = true;
        Game.Click("tsFacebook Start");
        Game.Click("Panel-Social share");
        Assert.True(Game.Logged("Amazon Store: https://www.amazon.com/gp/mas/dl/android?p=com.dormeza.escapecruise"));
    }

    [Fact]
    public void FacebookTwitterAndSmsOpenTheirShareAddresses()
    {
        Game.New();
        Game.Click("Panel-Social fbButton");
        Game.Click("Panel-Social twButton");
        Game.Click("Panel-Social smsButton");
        // Facebook, Twitter and SMS each get the same message, escaped as URI data.
        string message = Uri.EscapeDataString("Check out this game: 'Escape From Cruise Ship'");
        Assert.True(Game.Logged("OpenURL: https://www.facebook.com/sharer/sharer.php?quote=" + message));
        Assert.True(Game.Logged("OpenURL: https://twitter.com/intent/tweet?text=" + message));
        Assert.True(Game.Logged("OpenURL: sms:?body=" + message));
        Application.LoadLevel(4);
        Host.Run(2);
        Game.Click("HintsPurchase showHidePurchase true");
        // The Twitter button on the purchase panel shares too and hides that panel.
        Game.Click("HintsPurchase twButton");
        Assert.Equal(2, Game.Count("OpenURL: https://twitter.com/intent/tweet?text=" + message));
        Assert.Equal(-5000, Game.At("Panel-Purchase").y);
    }

    [Fact]
    public void SocialPanelShowsRateOnlyAfterTheCardAndABoot()
    {
        // The rate button shows only when the access card is used and boot is 1. Boot 0, or no
        // card, leaves it out. showHideSocial false slides the panel to -220 within a second.
        Game.New("Item_FSAccessCardUsed\tint\t1", "boot\tint\t1");
        Assert.NotNull(Game.Find("Panel-Social/RateButton"));
        Game.Click("Panel-Social showHideSocial false");
        Host.Run(1);
        Assert.Equal(-220, Game.At("Panel-Social").x);
        Game.New("Item_FSAccessCardUsed\tint\t1", "boot\tint\t0");
        Assert.Null(Game.Find("Panel-Social/RateButton"));
        Game.New("boot\tint\t1");
        Assert.Null(Game.Find("Panel-Social/RateButton"));
    }

    [Fact]
    public void PopupMessageShowsAndHidesItself()
    {
        Game.New();
        // The popup shows its text at y 0 and returns to -5000 within 3.5 s.
        Game.Click("PopupMessage showMessage Saved");
        Assert.Equal("Saved", Game.Text("PopupMessage/Label"));
        Assert.Equal(0, Game.At("PopupMessage").y);
        Host.Run(3.5f);
        Assert.Equal(-5000, Game.At("PopupMessage").y);
    }

    [Fact]
    public void ComingSoonOpensTheInfoRequester()
    {
        Game.New();
        // ComingSoon opens the info requester through open(Hashtable), whose Width and Height set
        // the 700 by 400 panel. okButton only hides it.
        Game.Click("ComingSoon Cliked");
        Assert.Equal("Coming Soon", Game.Text("Panel-RequesterInfoOK/Header"));
        Assert.EndsWith("'More Games'", Game.Text("Panel-RequesterInfoOK/Info"));
        UISprite panel = Game.Find("Panel-RequesterInfoOK").GetComponent<UISprite>();
        Assert.Equal((700, 400), (panel.width, panel.height));
        Game.Click("Panel-RequesterInfoOK okButton");
        Assert.Equal(-5000, Game.At("Panel-RequesterInfoOK").y);
    }

    [Fact]
    public void KeptObjectsOutliveScenesOnceAndKeepMeNeedsAName()
    {
        Game.New();
        Application.LoadLevel(3);
        Host.Run(1);
        Assert.All(new[] { "AdC", "tsFacebook", "GameFunctions" }, name => Assert.Equal(1, Game.Objects(name)));
        Application.LoadLevel(0);
        Host.Run(1);
        // A second AdC made from the prefab in the menu leaves one AdC and no clone, and a KeepMe
        // with no RenameTo logs an error naming its object.
        UnityEngine.Object.Instantiate(Game.Find("gameController").GetComponent<gameController>().prefab_AdC, Vector3.zero, Quaternion.identity);
        Assert.Equal(1, Game.Objects("AdC"));
        Assert.Equal(0, Game.Objects("AdC(Clone)"));
        new GameObject("Music").AddComponent<KeepMe>();
        Assert.True(Game.Logged("ERROR: RenameTo is NOT set in gameObject: Music"));
    }

    [Fact]
    public void TimeToAndFromADateCountsSeconds()
    {
        Game.New();
        GameFunctions game = Game.Find("GameFunctions").GetComponent<GameFunctions>();
        DateTime hourAgo = DateTime.Now.AddHours(-1), inADay = DateTime.Now.AddDays(1);
        // The dates are passed to the minute, so seconds are dropped. An hour back at 10:30:45 is
        // passed as 10:30 and gives 3600 + 45, at most 3659. A day ahead gives 86400 - 45, at
        // least 86341.
        Assert.InRange(game.timeFromStartDate(hourAgo.Year, hourAgo.Month, hourAgo.Day, hourAgo.Hour, hourAgo.Minute), 3600, 3660);
        Assert.InRange(game.timeToExpiredDate(inADay.Year, inADay.Month, inADay.Day, inADay.Hour, inADay.Minute), 86340, 86400);
    }
}
