/*
 * Exercises the start menu's panels against saved settings: the skin shop, the records panel, the
 * mode choice with its items and timers, and the stars shop. Each test sets GameSettings values,
 * launches the start scene and calls panel handlers directly. It then checks UI children by index,
 * the saved data read back with Saved(), and the calls logged in AndroidJavaObject.Calls. Scene
 * loads are registered with Engine.RegisterScene, so a test can see which scenes loaded and in
 * what order. Engine.Frame and Engine.Run let pending loads and countdowns proceed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The panels the start menu opens, and the stars shop.</summary>
public class StartPanelsTests : Game
{
    /// <summary>
    /// Sets the star balance directly, without going through a shop, so each test starts from a
    /// known amount.
    /// </summary>
    private static void Stars(int amount)
    {
        GameSettings.Instance.Data.StarAmount = amount;
    }

    /// <summary>
    /// Reads the first Text under the object named "StarPanel", which shows the current balance.
    /// GameObject.Find only finds active objects.
    /// </summary>
    private static string StarCount()
    {
        return GameObject.Find("StarPanel").GetComponentInChildren<Text>().text;
    }

    [Fact]
    public void SkinsAreShownUnlockedWithStarsSelectedAndSaved()
    {
        StartPanel start = Launch();
        Stars(400);
        start.onClickSkin();
        Engine.Frame();
        SkinPanel skin = Singleton<UIManager>.Instance.GetUI<SkinPanel>();
        Assert.True(skin.IsAppear);
        // Image 1 under Cats shows the selected cat, and the Status images mark which cat is
        // selected; cat 0 is selected at launch.
        Assert.Same(skin.CatSprites[0], skin.Cats.GetComponentsInChildren<Image>()[1].sprite);
        Assert.True(skin.Status.GetComponentsInChildren<Image>()[0].enabled);
        Assert.False(skin.Status.GetComponentsInChildren<Image>()[1].enabled);
        Transform choose = skin.Choose.transform;

        // Cat 2 costs 500: the notice, nothing spent.
        skin.onSkinClick(2);
        Assert.True(skin.Choose.activeSelf);
        Assert.Equal("500 X", choose.GetChild(2).GetComponentInChildren<Text>().text);
        // Child 3 is the buy button. With 400 stars against a price of 500, it shows the notice at
        // child 9 and spends nothing.
        choose.GetChild(3).GetComponent<Button>().onClick.Invoke();
        Assert.True(choose.GetChild(9).gameObject.activeSelf);
        Assert.Equal(400, GameSettings.Instance.Data.StarAmount);
        skin.onMaskClick();

        // Cat 1 costs 300: unlocked and selected.
        skin.onSkinClick(1);
        // Buying cat 1 takes 400 − 300, leaving 100, and the panel's balance text is refreshed to
        // match.
        choose.GetChild(3).GetComponent<Button>().onClick.Invoke();
        Assert.Equal(100, GameSettings.Instance.Data.StarAmount);
        Assert.Equal("100", StarCount());
        // Saved() reads the stored data back, so this checks that selection and unlocking are
        // kept, not only shown.
        Assert.Equal(1, Saved().SelectedId);
        Assert.False(Saved().CatInfoList[1].Locked);
        Assert.Same(skin.CatSprites[1], skin.Cats.GetComponentsInChildren<Image>()[1].sprite);
        Assert.True(skin.Status.GetComponentsInChildren<Image>()[1].enabled);
        Assert.False(skin.Status.GetComponentsInChildren<Image>()[0].enabled);
        skin.onMaskClick();

        // Back to cat 0, which is unlocked: choosing it selects it.
        skin.onSkinClick(0);
        Assert.Equal("Momo", skin.Choose.GetComponentInChildren<Text>().text);
        // For an unlocked cat, child 4 selects it, and only one cat stays selected.
        choose.GetChild(4).GetComponent<Button>().onClick.Invoke();
        Assert.Equal(0, Saved().SelectedId);
        Assert.True(Saved().CatInfoList[0].selected && !Saved().CatInfoList[1].selected);
        skin.onMaskClick();

        // A boss cat cannot be bought.
        skin.onSkinClick(7);
        // Child 10 marks a boss cat, and the buy button cannot be pressed.
        Assert.True(choose.GetChild(10).GetComponent<Image>().enabled);
        Assert.False(choose.GetChild(3).GetComponent<Button>().interactable);
        skin.onMaskClick();

        // Dark mode is saved, and the panel's background image switches to LightBt[1].
        skin.onDarkToggle();
        Assert.True(Saved().isDark);
        Assert.Same(skin.LightBt[1], skin.transform.GetChild(1).GetComponent<Image>().sprite);
        skin.onBack();
        Assert.False(skin.IsAppear);
    }

    [Fact]
    public void RecordsCheckAndSaveAchievementsAndShowTheFigures()
    {
        GameSettings.DataInfo data = GameSettings.Instance.Data;
        // 25 hours plus 61 seconds is 90061 seconds, shown as "25h1m1s". The 303 and 7 seconds set
        // later give "5m3s" and "7s", with leading zero units left out.
        data.ClassicGameTime = 25 * 3600 + 61;
        data.HightScore = 1499;
        data.Stars4Amount = 4;
        data.Stars5Amount = 5;
        data.ChallengeAmount = 6;
        data.BossStars = 700;
        data.ClassicStars = 800;
        GameSettings.Instance.CatInfoList.ForEach(c => c.Locked = false);
        StartPanel start = Launch();

        start.onClickData();
        DataPanel panel = Singleton<UIManager>.Instance.GetUI<DataPanel>();
        Transform marks = panel.transform.GetChild(1).GetChild(3);
        // The values sit at every second Text from index 2. They appear in the order time, high
        // score, four-star count, challenges, five-star count, boss stars and classic stars.
        Text[] text = panel.transform.GetChild(1).GetComponentsInChildren<Text>();
        Assert.Equal(new[] { "25h1m1s", "1499", "4", "6", "5", "700", "800" },
            new[] { text[2].text, text[4].text, text[6].text, text[8].text, text[10].text, text[12].text, text[14].text });
        // Opening the panel checks and saves achievements. Marks child 1 shows instead of child 0
        // for an earned one, and child 3 instead of child 4.
        Assert.True(Saved().Achivedata.one && Saved().Achivedata.four);
        Assert.False(Saved().Achivedata.two || Saved().Achivedata.three);
        Assert.True(marks.GetChild(1).gameObject.activeSelf && !marks.GetChild(0).gameObject.activeSelf);
        Assert.True(marks.GetChild(3).gameObject.activeSelf && !marks.GetChild(4).gameObject.activeSelf);
        // Clicking achievement 1 shows its detail at child 2 until the panel is left.
        panel.onAchive01Cick();
        Assert.True(marks.GetChild(2).gameObject.activeSelf);
        panel.onBack();
        Assert.False(marks.GetChild(2).gameObject.activeSelf || panel.IsAppear);

        // The sign-in stand-in is never signed in, so the leaderboard does not open.
        panel.onScoreRanking();

        data.ClassicGameTime = 5 * 60 + 3;
        // Appear and onShow refresh the same Text objects in place, so the array taken earlier
        // still reads the new values.
        panel.Appear();
        Assert.Equal("5m3s", text[2].text);
        data.ClassicGameTime = 7;
        panel.onShow();
        Assert.Equal("7s", text[2].text);
    }

    [Fact]
    public void ModeChoiceSellsItemsAndStartsClassicOrBossGames()
    {
        // Each registered scene records its name when it is loaded, so the test can see which
        // loads happened.
        List<string> loaded = new List<string>();
        foreach (string scene in new[] { "help", "Main", "BossMode" })
        {
            Engine.RegisterScene(scene, () => loaded.Add(scene));
        }
        GameSettings.Instance.Data.HightScore = 1234;
        GameSettings.Instance.BossUnLocked = 2;
        // A FreeTime 125 seconds ahead reads "02:05", and one second later "02:04". The free
        // button stays disabled while the countdown runs.
        GameSettings.Instance.FreeTime = ChoosePanel.GetStamp() + 125;
        StartPanel start = Launch();
        Stars(130);

        start.onClickStart();
        ChoosePanel panel = Singleton<UIManager>.Instance.GetUI<ChoosePanel>();
        Transform items = panel.transform.GetChild(0);
        Transform free = panel.transform.GetChild(1).GetChild(0);
        Assert.Contains("ShowScene reevoo_2", AndroidJavaObject.Calls);
        Assert.Equal("1234", items.GetChild(4).GetComponentInChildren<Text>().text);
        Assert.True(panel.transform.GetChild(2).GetChild(2).gameObject.activeSelf);
        Assert.False(panel.transform.GetChild(2).GetChild(3).gameObject.activeSelf);
        Assert.Equal("02:05", free.GetChild(1).GetComponent<Text>().text);
        Assert.False(free.GetComponent<Button>().interactable);
        Engine.Run(1f);
        Assert.Equal("02:04", free.GetChild(1).GetComponent<Text>().text);

        // The ad stand-in grants nothing.
        panel.onFreeButtonClick();
        Assert.Contains("ShowAd reevoo_2", AndroidJavaObject.Calls);
        Assert.Equal(130, GameSettings.Instance.Data.StarAmount);

        // Item 0 costs 20 stars, so 130 − 20 = 110. The new balance is saved and shown on the star
        // panel, and the bought mark at child 2 appears.
        panel.onItem0Click();
        Assert.True(Saved().Data.Item0);
        Assert.Equal(110, Saved().Data.StarAmount);
        Assert.True(items.GetChild(0).GetChild(2).gameObject.activeSelf);
        Assert.Equal("110", StarCount());

        // Boss start costs 100 stars; with fewer, the notice.
        Stars(99);
        // With 99 stars the boss start shows the notice at child 4 and loads nothing.
        panel.onBossStart();
        Assert.True(panel.transform.GetChild(4).gameObject.activeSelf);
        Stars(100);
        // A classic game that reached level 3 leaves it behind; a boss run starts at 0 again.
        for (int i = 0; i < 3; i++) Singleton<LevelManager>.Instance.LevelUp();
        // At 100 stars the boss start spends all 100 and resets the level. After a frame it loads
        // only "BossMode".
        panel.onBossStart();
        Assert.Equal(0, Singleton<LevelManager>.Instance.Level);
        Engine.Frame();
        Assert.Equal(new[] { "BossMode" }, loaded);
        Assert.Equal(0, Saved().Data.StarAmount);
    }

    [Fact]
    public void ClassicStartGoesToTheGuideOnlyOnTheFirstGameEver()
    {
        List<string> loaded = new List<string>();
        // The list records every load across both launches below.
        Engine.RegisterScene("help", () => loaded.Add("help"));
        StartPanel start = Launch();
        Engine.RegisterScene("Main", () => loaded.Add("Main"));
        Stars(10);
        start.onClickStart();
        ChoosePanel panel = Singleton<UIManager>.Instance.GetUI<ChoosePanel>();
        // With 10 stars item 1 is not bought: the notice at child 3 shows and Item1 stays false.
        panel.onItem1Click();
        Assert.True(panel.transform.GetChild(3).gameObject.activeSelf);
        Assert.False(GameSettings.Instance.Data.Item1);

        // The first classic start ever loads "help" and sets GameGuide.
        panel.onClassicStart();
        Engine.Frame();
        Assert.Equal(GameManager.GameState.GameGuide, GameManager.Instance().GameStatu);

        // After Restart, the second classic start loads "Main", and the game is running with its
        // timer started.
        Restart();
        Launch();
        Engine.RegisterScene("Main", () => loaded.Add("Main"));
        Singleton<UIManager>.Instance.GetUI<StartPanel>().onClickStart();
        Singleton<UIManager>.Instance.GetUI<ChoosePanel>().onClassicStart();
        Engine.Frame();
        Assert.Equal(new[] { "help", "Main" }, loaded);
        Assert.Equal(GameManager.GameState.GameRunning, GameManager.Instance().GameStatu);
        Assert.True(GameManager.Instance().timer.IsStart);
    }

    [Fact]
    public void StarsShopShowsTheAdCountdownAndAddsOnlyWhatTheStoreConfirms()
    {
        Stars(5);
        Launch();
        StarPanel shop = GameObject.Find("StarPanel").GetComponent<StarPanel>();
        Transform box = shop.transform.GetChild(0).GetChild(0);
        Assert.Equal("5", StarCount());

        // Set just before the click, so the wall clock has no time to pass a second.
        GameSettings.Instance.AdTime = StarPanel.GetStamp() + 61;
        // With 61 seconds left the countdown reads "01:01" and the ad button is disabled; a
        // ShowScene call is logged.
        shop.onAddStarClick();
        Assert.True(shop.Pay.activeSelf);
        Assert.Equal("01:01", box.GetChild(2).GetComponent<Text>().text);
        Assert.False(box.GetChild(1).GetComponent<Button>().interactable);
        Assert.Contains("ShowScene jalbevik_1", AndroidJavaObject.Calls);

        // The billing stand-in answers unpaid: nothing is added.
        shop.onBuy06Click();
        // Only the last pay call is checked: onBuy60Click sends its product id and 6000, and the
        // balance stays at 5.
        shop.onBuy60Click();
        Assert.Contains("onPay JalbeVik2018.04 6000", AndroidJavaObject.Calls);
        Assert.Equal(5, GameSettings.Instance.Data.StarAmount);

        // The store's success call.
        shop.BuyProcuctSucessCallBack("JalbeVik2018.02");
        Assert.Equal(1805, Saved().Data.StarAmount);
        Assert.Equal("1800", shop.transform.GetChild(0).GetChild(5).GetChild(3).GetComponent<Text>().text);
        Assert.Equal("1805", shop.transform.GetChild(1).GetComponentInChildren<Text>().text);

        shop.onMaskClick();
        Assert.False(shop.Pay.activeSelf);
        // An AdTime of 0 lies in the past, so onPayShow re-enables the ad button and clears the
        // countdown text.
        GameSettings.Instance.AdTime = 0;
        shop.onPayShow();
        Assert.True(box.GetChild(1).GetComponent<Button>().interactable);
        Assert.Equal("", box.GetChild(2).GetComponent<Text>().text);
    }
}
