/*
 * Plays the level scenes through Game: the hint requester and hint map, the in-game menu, buying
 * hints, the instructions, the loading panel and the free first hint. Hint counts live in
 * ObscuredPrefs under h, and item progress lives in plain PlayerPrefs. Panels count as shown at
 * local y 0 and hidden at y -5000. Game.Find goes through GameObject.Find, which skips inactive
 * objects, so Assert.Null also covers a hidden object.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class LevelTests
{
    [Fact]
    public void HintButtonAsksForTheFirstUnusedItemWithTheCount()
    {
        // The flashlight is marked used, so the hint is for a later item, and a single hint gives
        // the "Use it" wording.
        Game.Level(4, "Item_FlashlightUsed\tint\t1");
        Game.Click("!_GUI NGUI_HintButtonPressed");
        Assert.Equal(0, Game.At("Panel-HintsRequester").y);
        Assert.Equal("You have 1 hint. Use it to see where the item is?", Game.Text("Panel-HintsRequester/Label-HintsRequester"));
        Assert.Null(Game.Find("!_FingerGestureObj"));
        // Three hints switch the text to the plural form with "Use one".
        ObscuredPrefs.SetInt("h", 3);
        Game.Click("Panel-Map hintButtonPressed");
        Assert.Equal("You have 3 hints. Use one to see where the item is?", Game.Text("Panel-HintsRequester/Label-HintsRequester"));
        // With no hints, the same button opens the purchase panel instead of the requester.
        ObscuredPrefs.SetInt("h", 0);
        Game.Click("!_GUI NGUI_HintButtonPressed");
        Assert.Equal(0, Game.At("Panel-Purchase").y);
        // testPays makes the stub store grant, so hints2 takes the count from 0 to 2 and reopens
        // the requester.
        Game.Find("HintsPurchase").GetComponent<InAppStore>().testPays = true;
        Game.Click("HintsPurchase hints2");
        Assert.Equal("You have 2 hints. Use one to see where the item is?", Game.Text("Panel-HintsRequester/Label-HintsRequester"));
        Game.Click("HintsPurchase hintsRequesterYes");
        Assert.Equal("Floor 1 - Room 1", Game.Text("Panel-Map/HintMap/Label-MapInfo"));
    }

    [Fact]
    public void YesShowsTheRoomAndTakesAHintNoTakesNone()
    {
        // A first start gives one free hint. No hides the requester and leaves the count at 1.
        Game.Level(4);
        Game.Click("!_GUI NGUI_HintButtonPressed");
        Game.Click("HintsPurchase hintsRequesterNo");
        Assert.Equal(-5000, Game.At("Panel-HintsRequester").y);
        Assert.Equal(1, ObscuredPrefs.GetInt("h"));
        Game.Click("!_GUI NGUI_HintButtonPressed");
        // Yes shows the room holding the flashlight, hides the in-game buttons and takes the count
        // from 1 to 0.
        Game.Click("HintsPurchase hintsRequesterYes");
        Assert.Equal("Floor 2 - Room 3", Game.Text("Panel-Map/HintMap/Label-MapInfo"));
        Assert.NotNull(Game.Find("HintMap/Floor2/Room3/Item_Flashlight"));
        Assert.Null(Game.Find("!_GUI/InGameButtons"));
        Assert.Equal(0, ObscuredPrefs.GetInt("h"));
        Assert.Equal(-5000, Game.At("Panel-HintsRequester").y);
    }

    [Fact]
    public void HintMapNamesOtherPlacesAndExitsBackToTheGame()
    {
        Game.Level(3);
        // showHintOnMap takes an item name directly. The map of another item must not keep a place
        // of the one before, so the Bridge of Code is gone when Crowbar's Room 5 shows.
        Game.Click("Panel-Map showHintOnMap Code");
        Assert.Equal("Floor 3 - Bridge", Game.Text("Panel-Map/HintMap/Label-MapInfo"));
        Game.Click("Panel-Map exitButton");
        Assert.Null(Game.Find("Panel-Map/HintMap"));
        Game.Click("Panel-Map showHintOnMap Crowbar");
        Assert.Null(Game.Find("HintMap/Floor3/Bridge"));
        Assert.NotNull(Game.Find("HintMap/Floor3/Room5/Item_Crowbar"));
        Game.Click("Panel-Map exitButton");
        // exitButton brings the in-game buttons back.
        Assert.NotNull(Game.Find("!_GUI/InGameButtons"));
    }

    [Fact]
    public void MapButtonShowsTheLastHintAgainForFree()
    {
        Game.Level(4);
        // Yes spends one of the two hints. Pressing the map button again shows the same room even
        // after the item is used, and the count stays at 1.
        ObscuredPrefs.SetInt("h", 2);
        Game.Click("Panel-Map mapButtonPressed");
        Assert.Equal(0, Game.At("Panel-HintsRequester").y);
        Game.Click("HintsPurchase hintsRequesterYes");
        Game.Click("Panel-Map exitButton");
        PlayerPrefs.SetInt("Item_FlashlightUsed", 1);
        Game.Click("Panel-Map mapButtonPressed");
        Assert.NotNull(Game.Find("HintMap/Floor2/Room3/Item_Flashlight"));
        Assert.Equal(1, ObscuredPrefs.GetInt("h"));
    }

    [Fact]
    public void InGameMenuListsItsItemsAndEachDoesItsPart()
    {
        Game.Level(2);
        Game.Click("Panel-Map menuButtonPressed");
        Assert.Equal(0, Game.At("Panel-RequesterMenu").y);
        Assert.Equal("Map", Game.Text("Panel-RequesterMenu/Item2"));
        // The menu items count from 1: item 3 opens the instructions after a short slide, item 2
        // the hint requester, and item 1 loads level 0.
        Game.Click("Panel-RequesterMenu itemButton 3");
        Host.Run(0.3f);
        Assert.NotNull(Game.Find("Panel-Instructions/Instructions/Page1"));
        Game.Click("Panel-Map menuButtonPressed");
        Game.Click("Panel-RequesterMenu itemButton 2");
        Assert.Equal(0, Game.At("Panel-HintsRequester").y);
        Game.Click("Panel-Map menuButtonPressed");
        Game.Click("Panel-RequesterMenu itemButton 1");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void BuyingHintsGrantsOnlyWhenPaidAndTurnsAdsOff()
    {
        Game.Level(4);
        // Without testPays, the store logs "not paid", the panel hides and the free hint stays at
        // 1. A paid hints5 gives 1 + 5 = 6, shows the popup, sets mEnable_AdC to 0 and stops
        // showAd Level from logging.
        Game.Click("HintsPurchase showHidePurchase true");
        Game.Click("HintsPurchase hints2");
        Assert.True(Game.Logged("Store: com.dormeza.escapecruise.2hints not paid"));
        Assert.Equal(-5000, Game.At("Panel-Purchase").y);
        Assert.Equal(1, ObscuredPrefs.GetInt("h"));
        Game.Find("HintsPurchase").GetComponent<InAppStore>().testPays = true;
        Game.Click("HintsPurchase hints5");
        Assert.Equal(6, ObscuredPrefs.GetInt("h"));
        Assert.Equal("You now have 6 hints.", Game.Text("PopupMessage/Label"));
        Assert.Equal(0, PlayerPrefs.GetInt("mEnable_AdC"));
        Game.Click("AdController showAd Level");
        Assert.False(Game.Logged("showAd Level"));
    }

    [Fact]
    public void StorePricesReachThePurchaseLabels()
    {
        // The stub store's Start sends setProductLabels keyed by the last part of each product ID,
        // and the prices end up on these labels.
        Game.Level(1);
        Assert.Equal("$0.99", Game.Text("Panel-Purchase/Button-2Hints/Price/Label-Price"));
        Assert.Equal("$1.99", Game.Text("Panel-Purchase/Button-5Hints/Price/Label-Price"));
    }

    [Fact]
    public void InstructionsPageThroughAndOpenOnceOnTheFirstVisit()
    {
        // The first visit of level 1 opens the instructions at page 3. Page 4 is the last page and
        // has no NextButton, and page 1 has no PrevButton. After a close, reloading level 1 does
        // not open them again.
        Game.Level(1);
        Assert.NotNull(Game.Find("Instructions/Page3"));
        Game.Click("Panel-Instructions nextPage");
        Assert.NotNull(Game.Find("Instructions/Page4"));
        Assert.Null(Game.Find("Instructions/NextButton"));
        Game.Click("Panel-Instructions showInstructions Page1");
        Assert.Null(Game.Find("Instructions/Page4"));
        Assert.Null(Game.Find("Instructions/PrevButton"));
        Assert.NotNull(Game.Find("Instructions/NextButton"));
        Game.Click("Panel-Instructions CloseButton");
        Assert.Null(Game.Find("Panel-Instructions/Instructions"));
        Application.LoadLevel(1);
        Host.Run(1);
        Assert.Null(Game.Find("Panel-Instructions/Instructions"));
    }

    [Fact]
    public void LoadingScreenStaysAtMostThreeSecondsThenSlidesAway()
    {
        Game.Level(4);
        // loading 4 should hold the panel at 0 until about 3 s, then slide it: by 4.4 s it is
        // partway down, and by 6.9 s it is at -5000.
        Game.Click("HintsPurchase loading 4");
        Assert.Equal(0, Game.At("Panel-loading").y);
        Host.Run(2.9f);
        Assert.Equal(0, Game.At("Panel-loading").y);
        Host.Run(1.5f);
        Assert.InRange(Game.At("Panel-loading").y, -1000, -1);
        Host.Run(2.5f);
        Assert.Equal(-5000, Game.At("Panel-loading").y);
    }

    [Fact]
    public void OneFreeHintOnFirstStartSurvivesANewGame()
    {
        // A new game started from the main menu, which runs through the sail to level 4, keeps the
        // free hint at 1.
        Game.Level(4);
        Assert.Equal(1, ObscuredPrefs.GetInt("h"));
        Application.LoadLevel(0);
        Host.Run(1);
        Game.Click("MainMenu startNewGame");
        Host.Run(12);
        Assert.Equal(1, ObscuredPrefs.GetInt("h"));
    }
}
