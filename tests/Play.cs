using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the program does and types its commands.</summary>
static class Play
{
    /// <summary>Loads the scene from the given saved level and gold (0: a first run).</summary>
    public static void Start(int level = 0, int gold = 0)
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Level", level);
        PlayerPrefs.SetInt("Gold", gold);
        Scene.Load();
    }

    public static void Type(params string[] commands)
    {
        foreach (var command in commands) Assert.True(Program.Command(command));
    }

    /// <summary>What the commands print: the speaker and the vibrator are the console.</summary>
    public static string Printed(params string[] commands)
    {
        var old = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Type(commands);
        }
        finally
        {
            Console.SetOut(old);
        }
        return output.ToString();
    }

    public static GamePillars Column(int n) => GameManager.instance.pillarsList[n - 1];

    public static float[] RingHeights(int n)
    {
        var parent = Column(n).childParent;
        var heights = new float[parent.childCount];
        for (int i = 0; i < heights.Length; i++) heights[i] = parent.GetChild(i).localPosition.y;
        Array.Sort(heights);
        return heights;
    }

    public static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    public static Transform Find(string name) => GameObject.Find(name).transform;
}
