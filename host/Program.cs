// The start: does the engine's part for the game's three scenes. It loads the first scene (the
// argument, default menu_scene) and runs frames of 1/60 s while it reads commands from standard input.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    /// <summary>
    /// Fixed step: 60 frames make one second, whatever the real clock does.
    /// </summary>
    public const float Frame = 1f / 60;
    public bool Quit { get; private set; }

    /// <summary>
    /// Scenes are registered before LoadNow looks the name up; the quit handler goes in first so a
    /// quit during the opening frame stops the loops.
    /// </summary>
    public Host(string firstScene)
    {
        Scenes.Register();
        Application.quitting += () => Quit = true;
        Engine.LoadNow(firstScene);
        Frames(1);
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count && !Quit; i++) Engine.Step(Frame);
    }

    /// <summary>
    /// Rounds to whole frames: wait 1 gives 60, wait 0.01 gives 0.6, so 1, and wait 0.005 gives 0.
    /// </summary>
    public void Wait(float seconds) => Frames((int)Math.Round(seconds / Frame));

    public static int Main(string[] args)
    {
        var host = new Host(args.Length > 0 ? args[0] : "menu_scene");
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null) host.Run(line);
        return 0;
    }

    /// <summary>
    /// Invariant culture, so "0.5" reads the same under any locale; a non-numeric word makes it
    /// throw.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    // A point from "X Y" or from an object's name; null (and "no NAME" printed) when there is none.
    Vector3? Point(string[] words)
    {
        // "move 1 2" gives (1, 2, 0); "move 3" has too few words, so it looks up an object named
        // "3".
        if (words.Length >= 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var x))
            return new Vector3(x, F(words[2]));
        return Named(Rest(words))?.transform.position;
    }

    // A name may hold spaces ("Main Camera"): the rest of the line.
    static string Rest(string[] words) => string.Join(" ", words.Skip(1));

    static GameObject Named(string name)
    {
        var g = Engine.Find(name);
        if (g == null) Engine.Output.WriteLine("no " + name);
        return g;
    }

    /// <summary>
    /// Kept across commands and sent again after each one that steps a frame, so "press" then
    /// "move" drags with the button down.
    /// </summary>
    Vector3 mouse;
    bool button;

    /// <summary>Runs one command line.</summary>
    public void Run(string line)
    {
        // "wait 1 # settle" runs as "wait 1".
        int hash = line.IndexOf('#');
        if (hash >= 0) line = line.Substring(0, hash);
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "wait": Wait(F(words[1])); return;
            case "press":
            case "move":
                if (!(Point(words) is Vector3 p)) return;
                mouse = p;
                if (words[0] == "press") button = true;
                break;
            case "release": button = false; break;
            case "click":
                // Calls the button's listeners directly, not through the mouse; a missing Button
                // still lets one frame run.
                Named(Rest(words))?.GetComponent<Button>()?.onClick.Invoke();
                break;
            case "slide":
                // Here the name is one word; words[2] is the value.
                var target = Named(words[1]);
                if (target == null) return;
                var slider = target.GetComponent<Slider>();
                if (slider != null)
                {
                    // Assigning an unchanged value notifies nobody, so listeners are invoked
                    // directly; every slide reaches onValueChanged.
                    if (slider.value == F(words[2])) slider.onValueChanged.Invoke(F(words[2]));
                    else slider.value = F(words[2]);
                }
                var dropdown = target.GetComponent<TMP_Dropdown>();
                if (dropdown != null)
                {
                    // Cut to an int: 2.7 selects index 2.
                    if (dropdown.value == (int)F(words[2])) dropdown.onValueChanged.Invoke((int)F(words[2]));
                    else dropdown.value = (int)F(words[2]);
                }
                break;
            case "type":
                var field = Named(words[1])?.GetComponent<TMP_InputField>();
                if (field == null) return;
                // Words after the name are rejoined with single spaces and fed one character at a
                // time; the field is not cleared first.
                foreach (var ch in string.Join(" ", words.Skip(2))) field.ProcessCharacter(ch);
                break;
            case "look":
                var g = Named(Rest(words));
                if (g != null) Engine.Output.WriteLine(Look(g));
                return;
            case "screen":
                Screen.SetResolution((int)F(words[1]), (int)F(words[2]), false);
                break;
            default:
                Engine.Output.WriteLine("unknown command " + words[0]);
                return;
        }
        // Only commands that change input or UI get here; each advances one frame, or two after a
        // scene load.
        Input.SetMouse(mouse, button);
        var loads = Engine.SceneLoads;
        Frames(1);
        // A scene loaded in that frame gets its first frame too, so that its Start has run.
        if (Engine.SceneLoads != loads) Frames(1);
    }

    /// <summary>
    /// Only the first component found in this order is shown: an object with a Slider and an Image
    /// reports its value, not its fill.
    /// </summary>
    public static string Look(GameObject g)
    {
        string part = "";
        if (g.GetComponent<Text>() is Text t) part = " text \"" + t.text + "\"";
        else if (g.GetComponent<TMP_Text>() is TMP_Text tt) part = " text \"" + tt.text + "\"";
        else if (g.GetComponent<TMP_InputField>() is TMP_InputField f) part = " text \"" + f.text + "\"";
        else if (g.GetComponent<Slider>() is Slider s) part = " value " + s.value.ToString(CultureInfo.InvariantCulture);
        else if (g.GetComponent<TMP_Dropdown>() is TMP_Dropdown d) part = " value " + d.value;
        else if (g.GetComponent<Image>() is Image i) part = " fill " + i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
        else if (g.GetComponent<Camera>() is Camera c) part = " rect " + c.rect;
        return g.name + (g.activeSelf ? " active " : " inactive ") + g.transform.position + part;
    }
}
