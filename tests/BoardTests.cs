/*
 * Drives the ring-stacking board through typed taps, waits and clicks and checks the results from
 * saved PlayerPrefs, UI texts and ring heights. Each test first calls Play.Start, which wipes the
 * prefs and reloads the scene. So a test depends only on its own commands. Ring heights are read
 * as sorted local y values. So the assertions ignore the order of a column's children, and a stack
 * of n rings reads 0, 0.35, 0.7 and so on.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class BoardTests
{
    /// <summary>
    /// Fails on a different ring count before comparing values. Each height must match to three
    /// decimal places.
    /// </summary>
    static void AssertHeights(int column, params float[] expected)
    {
        var heights = Play.RingHeights(column);
        Assert.Equal(expected.Length, heights.Length);
        for (int i = 0; i < expected.Length; i++) Assert.Equal(expected[i], heights[i], 3);
    }

    [Fact]
    public void StartWipesFirstRunAndResumesSavedLevel()
    {
        // A saved level of 0 counts as a first run. The game stores level 1, and the 77 gold is
        // reset to 0.
        Play.Start(0, 77);
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal(0, PlayerPrefs.GetInt("Gold"));

        // The label has two spaces before the number. A resumed level keeps the gold that was
        // given.
        Play.Start(2, 50);
        Assert.Equal("Level  2", Play.Text("LevelText"));
        Assert.Equal(4, GameManager.instance.pillarsList.Count);
        Assert.Equal(50, PlayerPrefs.GetInt("Gold"));
    }

    [Fact]
    public void TapLiftsAndLowersAndIsIgnoredWhileRingsMove()
    {
        Play.Start(1);
        Play.Type("tap 1");
        // The first tap raises the whole stack of column 1 by 2 (0 and 0.35 become 2 and 2.35) and
        // makes it the current column.
        AssertHeights(1, 2, 2.35f);
        Assert.Same(Play.Column(1).gameObject, GameManager.instance.currentObj);

        // A second tap on the same column lowers it again and clears the selection. The following
        // tap on column 3 then moves nothing.
        Play.Type("tap 1", "tap 3");
        AssertHeights(1, 0, 0.35f);
        Assert.Null(GameManager.instance.currentObj);

        // Both clicks come in the same frame while the lifted rings are still moving. So the
        // second click neither changes the current column nor sets a target.
        Play.Column(1).OnClickEvent(null);
        Play.Column(2).OnClickEvent(null);
        Assert.Same(Play.Column(1).gameObject, GameManager.instance.currentObj);
        Assert.Null(GameManager.instance.targetObj);
    }

    [Fact]
    public void MoveStacksRingsOnTheTarget()
    {
        Play.Start(2);
        var printed = Play.Printed("tap 1", "tap 3");

        // Three rings spaced 0.35 apart land on column 3. One speaker line with clip 0 is printed
        // for each ring moved.
        AssertHeights(3, 0, 0.35f, 0.7f);
        Assert.Equal(3, Play.Column(3).childList.Count);
        Assert.Empty(Play.Column(1).childList);
        Assert.Equal(3, Regex.Matches(printed, @"\[speaker\] clip 0").Count);
    }

    [Fact]
    public void MoveTakesOnlyFreeSlotsOnEachSide()
    {
        Play.Start(2);
        // Column 3 takes rings from column 1, and then column 2 takes rings from column 3. In the
        // end column 2 holds two rings, and only column 2 shows its ok icon.
        Play.Type("tap 1", "tap 3", "tap 3", "tap 2");
        AssertHeights(2, 0, 0.35f);
        AssertHeights(3, 0);
        Assert.True(Play.Column(2).okIcon.activeSelf);
        Assert.False(Play.Column(3).okIcon.activeSelf);

        // A move back from column 3 to the finished column 2 changes no heights.
        Play.Type("tap 3", "tap 2");
        AssertHeights(2, 0, 0.35f);
        AssertHeights(3, 0);

        // On level 3, a move from column 1 leaves column 5 with a single ring and column 1 empty.
        Play.Start(3);
        Play.Type("tap 1", "tap 5");
        AssertHeights(5, 0);
        Assert.Empty(Play.Column(1).childList);
    }

    [Fact]
    public void WinShowsEffectsThenVictoryPanel()
    {
        Play.Start(1);
        Play.Type("tap 1", "tap 2");
        // The effects clone appears as soon as the winning move is made. The victory panel needs
        // the 5-second wait.
        Assert.NotNull(GameObject.Find("Effects(Clone)"));
        Assert.Null(GameObject.Find("VictoryPanel"));

        var printed = Play.Printed("wait 5");
        Assert.Contains("[speaker] clip 2", printed);
        // Level 1 awards 10 gold, and the ad offer shows double, 20. The progress bar fills to
        // 0.2, and its text reads 20.
        Assert.Equal("+10", Play.Text("GoldText"));
        Assert.Equal("Get X2", Play.Text("GetText"));
        Assert.Equal("20", Play.Text("AdText"));
        Assert.Equal("20", Play.Text("ScheduleText"));
        Assert.Equal(0.2f, GameObject.Find("ScheduleImg").GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
        Assert.NotNull(GameObject.Find("Effects(Clone)"));

        // One more frame, with no time passing, is needed before the effects clone is gone.
        Play.Type("wait 0");
        Assert.Null(GameObject.Find("Effects(Clone)"));
    }

    [Fact]
    public void ContinueSavesAndSlidesInTheNextBoard()
    {
        Play.Start(1);
        // Continue stores level 2, the 10 gold won and 0.2 progress. It then places the four new
        // columns under MainPos and leaves OutsidePos empty.
        Play.Type("tap 1", "tap 2", "wait 5", "click ContinueBtn");
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.Equal(10, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("process"), 3);
        Assert.Equal("Level  2", Play.Text("LevelText"));
        Assert.Null(GameObject.Find("VictoryPanel"));
        Assert.Equal(4, Play.Find("MainPos").childCount);
        Assert.Equal(0, Play.Find("OutsidePos").childCount);

        // Level 2 awards 20 gold, and no ad panel is shown after this win.
        Play.Type("tap 1", "tap 2", "wait 5");
        Assert.Equal("+20", Play.Text("GoldText"));
        Assert.Null(GameObject.Find("AdPanel"));
    }

    [Fact]
    public void ContinueAddsAwardToSavedGoldAfterWrapAndPurchase()
    {
        Play.Start(5, 500);
        // Continuing after level 5 wraps round to level 1, and the saved gold ends at 50.
        Play.Type("tap 2", "tap 1", "wait 5", "click ContinueBtn");
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal("Level  1", Play.Text("LevelText"));
        Assert.Equal(50, PlayerPrefs.GetInt("Gold"));

        Play.Start(1, 400);
        // 400 gold less the item bought plus the level-1 award of 10 gives the asserted 110. So
        // the purchase costs 300 here.
        Play.Type("click ShopBtn", "click Item_1", "click BuyBtn", "click BackBtn");
        Play.Type("tap 1", "tap 2", "wait 5", "click ContinueBtn");
        Assert.Equal(110, PlayerPrefs.GetInt("Gold"));
    }

    [Fact]
    public void RetryRebuildsTheBoardAndDropsTheSelection()
    {
        Play.Start(1);
        Play.Type("tap 1");
        var old = Play.Column(1);

        Play.Type("click RetryBtn");
        // The old column compares equal to null because the retry destroyed it, even though the
        // reference is still held.
        Assert.True(old == null);
        Assert.Equal(3, Play.Find("MainPos").childCount);
        AssertHeights(1, 0, 0.35f);

        // After the retry nothing is selected. So a tap lifts column 1 again instead of lowering
        // it.
        Play.Type("tap 1");
        AssertHeights(1, 2, 2.35f);
        Assert.Same(Play.Column(1).gameObject, GameManager.instance.currentObj);
    }

    [Fact]
    public void BoardsOfMoreThanSixColumnsShowUpperAndLowerPlanes()
    {
        Play.Start(2);
        // The upper plane is absent on level 2 and appears after winning it. Level 3 shows the
        // upper and lower planes but not the middle one.
        Assert.Null(GameObject.Find("PlaneUp"));
        Play.Type("tap 1", "tap 2", "wait 5");
        Assert.NotNull(GameObject.Find("PlaneUp"));

        Play.Start(3);
        Assert.NotNull(GameObject.Find("PlaneUp"));
        Assert.NotNull(GameObject.Find("PlaneDown"));
        Assert.Null(GameObject.Find("PlaneMid"));
    }
}
