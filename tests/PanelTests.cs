/*
 * Clicks the menu buttons and toggles and checks the panels' positions and scales, the toggle
 * visuals, the shop's selection and coins, and the console lines that stand for the speaker and
 * the vibrator. Panels open and close by moving by 1080 on x or by changing scale between zero and
 * one.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanelTests
{
    [Fact]
    public void StartSlidesOffAndStopSlidesBack()
    {
        Play.Start();
        Play.Type("click StartBtn");
        // The start panel slides one screen width, 1080, to the right and comes back to 0.
        Assert.Equal(1080, Play.Find("StartPanel").localPosition.x);
        Play.Type("click StopBtn");
        Assert.Equal(0, Play.Find("StartPanel").localPosition.x);
    }

    [Fact]
    public void SettingOpensAndCloses()
    {
        Play.Start();
        Play.Type("click SettingBtn");
        Assert.Equal(Vector3.one, Play.Find("SettingPanel").localScale);
        Play.Type("click CloseBtn");
        Assert.Equal(Vector3.zero, Play.Find("SettingPanel").localScale);
    }

    [Fact]
    public void SoundToggleMutesAndUnmutesRingMoves()
    {
        Play.Start(1);
        var toggle = Play.Find("AudioToggle");
        Play.Type("click SettingBtn", "click AudioToggle");
        // Muting moves the checkmark to 43 and shows sprite 1. While muted, a ring move prints no
        // speaker line.
        Assert.Equal(43, toggle.Find("Checkmark").localPosition.x);
        Assert.Same(toggle.GetComponent<ToogleChange>().sprites[1], toggle.Find("Background").GetComponent<Image>().sprite);
        Assert.DoesNotContain("[speaker]", Play.Printed("tap 1", "tap 2"));

        Play.Type("click AudioToggle");
        // Unmuting puts the checkmark back at -56 with sprite 0. The victory sound is heard after
        // the wait.
        Assert.Equal(-56, toggle.Find("Checkmark").localPosition.x);
        Assert.Same(toggle.GetComponent<ToogleChange>().sprites[0], toggle.Find("Background").GetComponent<Image>().sprite);
        Assert.Contains("[speaker]", Play.Printed("wait 5"));
    }

    [Fact]
    public void ShakeToggleStopsAndRestartsVibration()
    {
        Play.Start(1);
        Assert.Contains("[vibrator]", Play.Printed("tap 1"));
        Play.Type("click ShakeToggle");
        // With shaking off, neither the lift nor the drop of a tap prints a vibrator line.
        Assert.DoesNotContain("[vibrator]", Play.Printed("tap 1", "tap 1"));
        Play.Type("click ShakeToggle");
        Assert.Contains("[vibrator]", Play.Printed("tap 1"));
    }

    [Fact]
    public void ShopSelectsBuysAndGoesBack()
    {
        Play.Start(1, 350);
        Play.Type("click ShopBtn");
        Assert.Equal(0, Play.Find("ShopPanel").localPosition.x);
        Assert.Equal("350", Play.Text("CoinText"));

        // Buying with nothing selected leaves the coins unchanged.
        Play.Type("click BuyBtn");
        Assert.Equal("350", Play.Text("CoinText"));
        Play.Type("click Item_1");
        Assert.NotNull(GameObject.Find("UnlockSelected"));
        // Clicking the selected item again clears the selection. Clicking another item moves the
        // selection to it.
        Play.Type("click Item_1");
        Assert.Null(GameObject.Find("UnlockSelected"));
        Play.Type("click Item_1", "click Item_2");
        Assert.Equal("Item_2", ShopItemController.instance.GetSelectedItem().name);
        Assert.NotNull(GameObject.Find("UnlockSelected"));

        // Item 2 is unlocked for 300 of the 350 coins. The saved gold and the coin text both
        // become 50.
        Play.Type("click BuyBtn");
        Assert.Equal("Unlock", ShopItemController.instance.GetSelectedItem().state);
        Assert.Equal(50, PlayerPrefs.GetInt("Gold"));
        Assert.Equal("50", Play.Text("CoinText"));
        // Item 1 cannot be bought with 50 coins and stays locked.
        Play.Type("click Item_1", "click BuyBtn");
        Assert.Equal("50", Play.Text("CoinText"));
        Assert.Equal("Lock", ShopItemController.instance.GetSelectedItem().state);

        // Going back also returns the pages to the first one.
        Play.Type("swipe left", "click BackBtn");
        Assert.Equal(1080, Play.Find("ShopPanel").localPosition.x);
        Assert.Equal(0, Play.Find("ThreePages").localPosition.x);
    }

    [Fact]
    public void SwipesTurnShopPagesOncePerTouch()
    {
        Play.Start();
        Play.Type("click ShopBtn", "swipe left");
        // One swipe left moves the pages one width, 1080, to the left. The first page is then no
        // longer found as active.
        Assert.Equal(-1080, Play.Find("ThreePages").localPosition.x);
        Assert.Null(GameObject.Find("Page_1"));

        // The third page is the last. So two more swipes left stop at -2160.
        Play.Type("swipe left", "swipe left");
        Assert.Equal(-2160, Play.Find("ThreePages").localPosition.x);
        Assert.Null(GameObject.Find("Page_2"));

        Play.Type("swipe right");
        Assert.Equal(-1080, Play.Find("ThreePages").localPosition.x);
    }
}
