// The engine's part of the game, headless: loads scene 0, runs the frames and takes typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        EngineHost.LoadFirstScene();
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
            Execute(line);
    }

    /// <summary>Runs one command: wait S, click NAME, slide NAME V, touch X Y, release, key K, show.
    /// A click, slide or key takes one frame.</summary>
    public static void Execute(string line)
    {
        // Splits on spaces with empty entries dropped, so "click   NewGame" still gives two words.
        // rest keeps everything after the command word, inner spaces included. For example, "slide
        // Music Slider 0.5" gives rest "Music Slider 0.5". Substring works because the trimmed
        // line starts with words[0].
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
        float number;
        // An empty line switches on "" and matches no case. So does a known word whose guard
        // fails, such as "wait abc" or "key Space". Both fall through to the "Can't do" message.
        switch (words.Length == 0 ? "" : words[0])
        {
            case "wait" when words.Length == 2 && Parse(words[1], out number):
                EngineHost.Run(number);
                return;
            case "click" when rest != "":
                Click(rest);
                EngineHost.Frame();
                return;
            // The last word is the value and the name is the rest before the last space: "slide
            // Music Slider 0.5" slides "Music Slider" to 0.5. With three or more words, rest
            // always contains a space, so LastIndexOf never returns -1 here.
            case "slide" when words.Length >= 3 && Parse(words[words.Length - 1], out number):
                Slide(rest.Substring(0, rest.LastIndexOf(' ')).Trim(), number);
                EngineHost.Frame();
                return;
            case "touch" when words.Length == 3 && Parse(words[1], out float x) && Parse(words[2], out float y):
                EngineHost.Touch(new Vector2(x, y));
                return;
            case "release":
                EngineHost.Release();
                return;
            // Only these two key names are accepted; any other key falls through to the "Can't do"
            // message.
            case "key" when words.Length == 2 && (words[1] == "Escape" || words[1] == "Menu"):
                EngineHost.PressKey(words[1] == "Escape" ? KeyCode.Escape : KeyCode.Menu);
                EngineHost.Frame();
                return;
            case "show":
                Show();
                return;
        }
        Console.WriteLine("Can't do: " + line);
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same on any system locale. NumberStyles.Float
    /// allows a sign, a decimal point and an exponent, but not thousands separators.
    /// </summary>
    static bool Parse(string text, out float value)
    {
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    /// <summary>
    /// Returns the first enabled control of type T whose object name matches exactly. It doesn't
    /// check interactable, so a locked control is still found and Click can report it. With
    /// duplicate names, whichever comes first from FindObjectsOfType wins.
    /// </summary>
    static T Active<T>(string name) where T : Selectable
    {
        return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name && c.enabled);
    }

    static void Click(string name)
    {
        // Both lookups run because a name may belong to a button or a toggle.
        Button button = Active<Button>(name);
        Toggle toggle = Active<Toggle>(name);
        // A locked button's tap lands on the active button that lies over it, if there is one.
        Button over = button == null ? null : UnityEngine.Object.FindObjectsOfType<Button>()
            .FirstOrDefault(b => b.transform.parent == button.transform && b.enabled && b.interactable);
        // Order of choice: the named button if interactable, then an enabled, interactable button
        // that is its direct child, then the toggle, flipped. Scenes.ProgressScene puts such a
        // child, the "Lock", under each numbered level button. "is locked" means a control with
        // that name exists but nothing could act.
        if (button != null && button.interactable) button.onClick.Invoke();
        else if (over != null) over.onClick.Invoke();
        else if (toggle != null && toggle.interactable) toggle.isOn = !toggle.isOn;
        else Console.WriteLine(button != null || toggle != null ? name + " is locked" : "No active button or toggle named " + name);
    }

    static void Slide(string name, float value)
    {
        // The value is assigned as given. Only enabled sliders are found.
        Slider slider = Active<Slider>(name);
        if (slider != null) slider.value = value;
        else Console.WriteLine("No active slider named " + name);
    }

    static void Show()
    {
        // LoadedScene is cast to the Scene enum so the scene prints by name. Each component is
        // reported at most once, by the first branch of the chain that matches it. Components that
        // aren't Behaviours have no enabled flag and always pass the filter. Empty texts and
        // images without a sprite are skipped. Newlines print as " / " so an entry stays on one
        // line.
        Console.WriteLine("Scene " + (Scene)EngineHost.LoadedScene);
        foreach (Component c in UnityEngine.Object.FindObjectsOfType<Component>())
        {
            Behaviour b = c as Behaviour;
            if (b != null && !b.enabled) continue;
            if (c is Text text && text.text != "") Console.WriteLine("  Text " + c.name + ": " + text.text.Replace("\r", "").Replace("\n", " / "));
            else if (c is Button button) Console.WriteLine("  Button " + c.name + (button.interactable ? "" : " (locked)"));
            else if (c is Toggle toggle) Console.WriteLine("  Toggle " + c.name + ": " + (toggle.isOn ? "on" : "off") + (toggle.interactable ? "" : " (locked)"));
            else if (c is Slider slider) Console.WriteLine("  Slider " + c.name + ": " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
            else if (c is Image image && image.sprite != null) Console.WriteLine("  Image " + c.name + ": " + image.sprite.name);
            else if (c is Transform && new[] { "Player", "Enemy", "Asteroid", "Boss" }.Contains(c.tag)) Console.WriteLine("  " + c.tag + " " + c.name + " at " + (Vector2)c.transform.position);
        }
    }
}
