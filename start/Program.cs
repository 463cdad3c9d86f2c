// The start: loads the scene that Unity would load, then drives its frame loop from typed
// commands, one a line; one second of game time passes after each.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Commands rely on the objects that Scene.Load builds and on its first frame having run;
    /// reading stops at the end of input or at quit.
    /// </summary>
    public static void Main()
    {
        Scene.Load();
        string line;
        while ((line = Console.ReadLine()) != null && Command(line))
        {
        }
    }

    /// <summary>Runs one command and lets one second pass; false for quit.</summary>
    public static bool Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.Length == 0 ? "" : words[0])
            {
                case "quit":
                    // Returns before the closing Engine.Run, so quit lets no time pass.
                    return false;
                case "tap":
                    // Pillars count from 1, so "tap 1" clicks pillarsList[0]; a missing or
                    // non-numeric word, or a number outside the list, ends in the catch below.
                    GameManager.instance.pillarsList[int.Parse(words[1]) - 1].GetComponent<EventTrigger>().OnPointerClick(new BaseEventData());
                    break;
                case "click":
                    Click(words[1]);
                    break;
                // A second word other than left or right falls through to unknown command, and a
                // missing one throws IndexOutOfRangeException, caught below; left runs x from 800
                // to 200, right from 200 to 800.
                case "swipe" when words[1] == "left" || words[1] == "right":
                    Swipe(words[1] == "left" ? 800 : 200, words[1] == "left" ? 200 : 800);
                    break;
                case "press":
                    // The press is held for exactly one Step, so only that frame's OnGUI sees
                    // GUI.Button report it; clearing it afterwards keeps later frames from
                    // pressing again.
                    GUI.press = new Vector2(Number(words[1]), Number(words[2]));
                    Engine.Step();
                    GUI.press = null;
                    break;
                case "wait":
                    // Together with the closing Run(1), "wait 2" lets three seconds pass in all.
                    Engine.Run(Number(words[1]));
                    break;
                case "show":
                    foreach (var t in Engine.roots) Show(t, 0);
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentOutOfRangeException)
        {
            // Only parse and index failures are reported here and still get their second of time;
            // any other exception leaves Command and ends Main.
            Console.WriteLine("cannot do: " + line);
        }
        Engine.Run(1);
        return true;
    }

    /// <summary>
    /// InvariantCulture makes "0.5" parse the same way whatever the machine's locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>A click on the active object of that name: its Button, else its PointerClick entries.</summary>
    static void Click(string name)
    {
        var target = GameObject.Find(name);
        // When the name matches no active object, target is null and both lookups give null, so
        // the last branch reports it.
        var button = target == null ? null : target.GetComponent<Button>();
        var trigger = target == null ? null : target.GetComponent<EventTrigger>();
        // A Button wins over an EventTrigger on the same object; only one of them runs.
        if (button != null) button.onClick.Invoke();
        else if (trigger != null) trigger.OnPointerClick(new BaseEventData());
        else Console.WriteLine("nothing to click named " + name);
    }

    /// <summary>One finger across the screen over several frames.</summary>
    static void Swipe(float fromX, float toX)
    {
        for (int i = 0; i <= 6; i++)
        {
            // Seven frames: i 0 is Began, 6 is Ended and 1 to 5 are Moved; x moves in sixths, so a
            // left swipe gives 800, 700, 600, 500, 400, 300, 200 while y stays 500.
            var phase = i == 0 ? TouchPhase.Began : i == 6 ? TouchPhase.Ended : TouchPhase.Moved;
            Input.touches = new[] { new Touch { phase = phase, position = new Vector2(fromX + (toX - fromX) * i / 6, 500) } };
            Engine.Step();
        }
        // Emptied after the last frame so that later frames see no finger.
        Input.touches = new Touch[0];
    }

    static void Show(Transform t, int depth)
    {
        // An inactive object hides its whole subtree, children included.
        if (!t.gameObject.activeSelf) return;
        var line = new string(' ', depth * 2) + t.name + " " + t.localPosition;
        // Scale is printed only when it differs from one, so a panel shrunk to zero shows its
        // scale.
        if (!t.localScale.Equals(Vector3.one)) line += " scale " + t.localScale;
        var text = t.GetComponent<Text>();
        if (text != null) line += " \"" + text.text + "\"";
        Console.WriteLine(line);
        // Each child prints two spaces deeper than its parent.
        foreach (var child in t.children) Show(child, depth + 1);
    }
}
