// The start: does the host's part and no more. It builds the game's scene (Scene.cs), registers it as scene 0,
// and runs its frames from standard input, one line a step, printing one line of what is shown after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;

public static class Play
{
    public static void Main()
    {
        UnityEngine.Random.InitState(Environment.TickCount);
        New();
        Console.WriteLine(Show());
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Handle(line));
        }
    }

    public static void New()
    {
        EventSystem.Clicks.Clear();
        Engine.Start(Scene.Build);
    }

    // One step: key and button names are held, `mouse X Y` moves the pointer, a number N runs N frames,
    // and the words of the scene's UI buttons click them while their screens are shown.
    public static string Handle(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var held = new List<string>();
        int frames = 1;
        for (int i = 0; i < words.Length; i++)
        {
            if (words[i] == "mouse" && i + 2 < words.Length)
            {
                string x = words[++i], y = words[++i];
                if (float.TryParse(x, NumberStyles.Float, CultureInfo.InvariantCulture, out float mouseX) && float.TryParse(y, NumberStyles.Float, CultureInfo.InvariantCulture, out float mouseY))
                {
                    Input.mousePosition = new Vector3(mouseX, mouseY, 0f);
                }
            }
            else if (int.TryParse(words[i], out int n))
            {
                frames = n;
            }
            else if (buttons.TryGetValue(words[i], out var button))
            {
                if (button.shown())
                {
                    EventSystem.Clicks.Add(button.click);
                }
            }
            else
            {
                held.Add(words[i]);
            }
        }
        Input.Hold(held.ToArray());
        for (int f = 0; f < frames && !Application.quitRequested; f++)
        {
            Engine.Step();
        }
        return Show();
    }

    // Each button clicks only while the screen that holds it is shown.
    static readonly Dictionary<string, (Func<bool> shown, Action click)> buttons = new Dictionary<string, (Func<bool>, Action)>
    {
        ["start"] = (() => Scene.Menu.mainMenu.activeInHierarchy, () => { Scene.Menu.ButtonPresed(); Scene.Menu.StartPressed(); }),
        ["quit"] = (() => Scene.Menu.mainMenu.activeInHierarchy, () => Scene.Menu.EndGame()),
        ["twitter"] = (() => Scene.Menu.mainMenu.activeInHierarchy, () => Scene.Menu.Twitter()),
        ["pause"] = (() => Scene.Menu.UIplay.activeInHierarchy || Scene.Menu.Pause.activeInHierarchy, () => Scene.Player.PauseContinu()),
        ["exit"] = (() => Scene.Menu.Pause.activeInHierarchy, () => Scene.Menu.ExitPressed()),
        ["continue"] = (() => Scene.Player.UIwin.activeInHierarchy, () => Scene.Player.WINmes()),
        ["restart"] = (() => Scene.Player.UIwin.activeInHierarchy, () => Scene.Menu.ExitPressedGGGGG()),
        ["interact"] = (() => Scene.Panel.IntertButton.activeInHierarchy, () => Scene.Dial.OnInteractButton()),
    };

    // The shown screens, where the player is, the HUD texts (grey ones, not yet bought, left out), prompts, symbols, the gate and the player.
    public static string Show()
    {
        var screens = new (string name, GameObject screen)[] { ("menu", Scene.Menu.mainMenu), ("play", Scene.Menu.UIplay), ("pause", Scene.Menu.Pause),
            ("win", Scene.Player.UIwin), ("end", Scene.Menu.End), ("transition", Scene.Player.Transitions), ("dial", Scene.Dial.gameObject) };
        var parts = new List<string> { string.Join(" ", screens.Where(s => s.screen.activeInHierarchy).Select(s => s.name)) };
        parts.Add(Scene.World.SGCfold.activeSelf ? "SGC" : Scene.World.GOAULDfold.activeSelf ? "Goa'uld base" : "planet");
        parts.Add(Texts(Scene.Menu.UIplay.transform));
        parts.AddRange(Scene.Roots.SelectMany(Tree).Where(t => t.name == "IntertButton" && t.gameObject.activeInHierarchy).Select(t => ("prompt " + Texts(t)).Trim()));
        if (Scene.Dial.gameObject.activeInHierarchy)
        {
            parts.Add("dial " + Symbols(Scene.Dial.KeyArray));
        }
        parts.Add("baal " + Symbols(Scene.Gate.BaalAdressUI));
        parts.Add(GATE.ON ? "gate on" : "gate off");
        parts.Add("player " + Scene.Player.transform.position);
        return string.Join(" | ", parts.Select(p => p.Trim()).Where(p => p != ""));
    }

    static string Texts(Transform root) => string.Join(" ", Tree(root).Select(t => t.GetComponent<TextMeshProUGUI>())
        .Where(t => t != null && t.gameObject.activeInHierarchy && t.text != "" && !t.color.Equals(Scene.Grey)).Select(t => t.name + "=" + t.text));

    static string Symbols(Transform row) => string.Join(" ", Enumerable.Range(1, 7).Select(row.GetChild)
        .Where(t => t.gameObject.activeInHierarchy).Select(t => t.GetComponent<KeyShow>().Key));

    static IEnumerable<Transform> Tree(Transform t) => new[] { t }.Concat(Enumerable.Range(0, t.childCount).SelectMany(i => Tree(t.GetChild(i))));
}

// Clicks the scene's UI buttons during a frame, as Unity's event system does.
public class EventSystem : MonoBehaviour
{
    public static readonly List<Action> Clicks = new List<Action>();

    void Update()
    {
        var clicks = Clicks.ToList();
        Clicks.Clear();
        clicks.ForEach(click => click());
    }
}
