/*
 * Checks that a first start builds the level-1 board from levelTestConfig. There is one column per
 * row entry, and each column has that row's height limit and ring count.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartShowsLevelOneBoard()
    {
        Play.Start();
        var level = JsonUtility.FromJson<LevelData>(Resources.Load<TextAsset>("levelTestConfig").text).levels[0];

        Assert.Equal("Level  1", Play.Text("LevelText"));
        var mainPos = Play.Find("MainPos");
        Assert.Equal(level.rows.Count, mainPos.childCount);
        for (int i = 0; i < level.rows.Count; i++)
        {
            var column = mainPos.GetChild(i).GetComponent<GamePillars>();
            Assert.Equal(level.rows[i].tall, column.maxPillars);
            Assert.Equal(level.rows[i].circle, column.childParent.childCount);
        }
    }
}
