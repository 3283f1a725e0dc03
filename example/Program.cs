// The start: plays the part of Unity's player for the game's scripts. It registers the two scenes
// (Scenes.cs) with the engine stand-in, loads scene 0, runs frames and turns typed commands, one a
// line, into taps, presses, keys, axes and trigger touches.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Run(Console.In);
    }

    public static void Run(TextReader input)
    {
        Start();
        string line;
        // All the work happens in the condition, so the loop body is empty. The run stops at the
        // end of input, when the game asks to quit, or when Execute returns false.
        while (!Runtime.QuitRequested && (line = input.ReadLine()) != null && Execute(line)) { }
    }

    public static void Start()
    {
        // Clearing the list first keeps it from growing when Start is called more than once in one
        // process.
        Runtime.Scenes.Clear();
        Runtime.Scenes.Add(Scenes.Menu);
        Runtime.Scenes.Add(Scenes.Field);
        Runtime.Start();
        // This first step runs scene 0, and with it the scripts of the menu.
        Step();
    }

    // One frame; a frame that loads a scene is followed by one more, so that its scripts have started.
    static void Step()
    {
        // If the frame loads a scene, LoadCount changes. The extra frame then lets the new scene's
        // scripts start before the next command looks at them.
        int loads = Runtime.LoadCount;
        Runtime.Frame();
        if (Runtime.LoadCount != loads) Runtime.Frame();
    }

    // Runs one command line; false ends the run.
    public static bool Execute(string line)
    {
        List<string> w = Words(line);
        if (w == null) { Console.WriteLine("Can't read: " + line); return true; }
        if (w.Count == 0) return true;
        float number = 0f;
        // The number is read with the invariant culture, so "0.5" means the same in every locale.
        // Only the axis command uses it.
        bool numbered = w.Count > 2 && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        // The key joins the command word and the word count. For example, "tap Start" becomes
        // "tap/2", so a command with the wrong count falls to the usage message.
        switch (w[0] + "/" + w.Count)
        {
            case "quit/1": return false;
            case "tap/2": Tap(w[1]); break;
            case "press/2": Press(w[1], EventTriggerType.PointerDown); break;
            case "release/2": Press(w[1], EventTriggerType.PointerUp); break;
            case "key/2":
                // The name has to match a KeyCode member as written, because this overload
                // compares case-sensitively.
                if (Enum.TryParse(w[1], out KeyCode key)) { Input.PressKey(key); Step(); }
                else Console.WriteLine("No key " + w[1]);
                break;
            case "axis/3":
                if (!numbered) goto default;
                Input.SetAxis(w[1], number);
                Step();
                break;
            case "touch/3":
            case "touch/4":
                int steps = 1;
                // Without a fourth word the touch lasts one frame. A fourth word that isn't an
                // integer prints the usage message.
                if (w.Count == 4 && !int.TryParse(w[3], out steps)) goto default;
                Touch(w[1], w[2], steps);
                break;
            case "wait/2":
                if (!float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) goto default;
                // Each Step counts as 0.02 seconds. For example, "wait 1" runs 50 steps, and "wait
                // 0.001" rounds to 0 but still runs one step. The loop stops early if the game
                // quits.
                for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / 0.02f)) && !Runtime.QuitRequested; i++) Step();
                break;
            case "show/1":
                // Only active roots are printed, and Show goes on to list only their active
                // children.
                foreach (GameObject g in Runtime.Roots.Where(g => g.activeInHierarchy)) Show(g, 0);
                Console.WriteLine("Audio listener: volume " + Number(AudioListener.volume) + (AudioListener.pause ? ", paused" : ""));
                break;
            case "show/2":
                // Any active object of that name will do, because the test always passes.
                GameObject shown = Shown(w[1], g => true);
                if (shown) Show(shown, 0);
                break;
            case "prefs/1":
                foreach (var p in PlayerPrefs.All) Console.WriteLine(p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
                break;
            default:
                Console.WriteLine("Can't read: " + line + " (commands: tap, press, release, key, axis, touch, wait, show, prefs, quit)");
                break;
        }
        // Any command can end the run, for example a tap whose handler asks to quit.
        if (Runtime.QuitRequested) Console.WriteLine("The game quits.");
        return !Runtime.QuitRequested;
    }

    // Words split at spaces; names with spaces go in double quotes. Null when a quote is left open.
    static List<string> Words(string line)
    {
        var words = new List<string>();
        var word = new StringBuilder();
        bool quoted = false, any = false;
        foreach (char c in line)
        {
            // A quote marks the word as present, so "" on its own gives an empty word.
            if (c == '"') { quoted = !quoted; any = true; }
            else if (c == ' ' && !quoted) { if (any) words.Add(word.ToString()); word.Clear(); any = false; }
            else { word.Append(c); any = true; }
        }
        // An open quote, as in tap "Level 1, makes the whole line unreadable.
        if (quoted) return null;
        if (any) words.Add(word.ToString());
        return words;
    }

    // The first object of that name that is shown and passes the test; else says why and gives null.
    static GameObject Shown(string name, Func<GameObject, bool> test)
    {
        // When several active objects share the name, the order of ActiveObjects decides which one
        // is used.
        GameObject g = Runtime.ActiveObjects().FirstOrDefault(o => o.name == name && test(o));
        // If GameObject.Find still finds the name, the object exists but failed the test, so the
        // message differs.
        if (!g) Console.WriteLine(GameObject.Find(name) ? name + " can't take that command" : "Nothing named " + name + " is shown");
        return g;
    }

    static void Tap(string name)
    {
        GameObject g = Shown(name, o => o.GetComponent<Button>());
        if (!g) return;
        Button button = g.GetComponent<Button>();
        // A button that isn't interactable gets neither its click nor a frame.
        if (!button.interactable) { Console.WriteLine(name + " is not interactable"); return; }
        button.onClick.Invoke();
        Step();
    }

    static void Press(string name, EventTriggerType type)
    {
        GameObject g = Shown(name, o => o.GetComponent<EventTrigger>());
        if (!g) return;
        // Every entry of the wanted type is invoked, in list order, and then one frame runs.
        foreach (EventTrigger.Entry e in g.GetComponent<EventTrigger>().triggers.Where(e => e.eventID == type)) e.callback.Invoke();
        Step();
    }

    // The two colliders overlap for that many frames: Enter, Stay each frame, then Exit, each sent to
    // the scripts of both objects with the other's collider. It ends early when either is gone.
    static void Touch(string first, string second, int steps)
    {
        // The second name is only looked up once the first is found, so at most one failure is
        // printed.
        GameObject a = Shown(first, o => true), b = a ? Shown(second, o => true) : null;
        if (!b) return;
        Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
        // This is checked again each frame, because handlers may destroy or disable either object
        // or collider.
        Func<bool> touching = () => a && b && a.activeInHierarchy && b.activeInHierarchy && ca && cb && ca.enabled && cb.enabled;
        // b is checked again here, because a's handler may have destroyed it.
        Action<string> both = message => { a.SendMessage(message, cb); if (b) b.SendMessage(message, ca); };
        if (!touching()) { Console.WriteLine(first + " and " + second + " don't touch (a collider is off)"); return; }
        both("OnTriggerEnter");
        for (int i = 0; i < steps && touching() && !Runtime.QuitRequested; i++)
        {
            both("OnTriggerStay");
            Step();
        }
        // Exit is sent only while the two still touch. If one was lost during the Stay frames, no
        // Exit follows.
        if (touching()) both("OnTriggerExit");
    }

    static void Show(GameObject g, int depth)
    {
        var notes = new List<string>();
        foreach (Component c in g.GetComponents<Component>())
        {
            if (c is Text text) notes.Add("\"" + text.text + "\"");
            if (c is Image image) notes.Add("image " + (image.sprite ? image.sprite.name : "none") + " fill " + Number(image.fillAmount));
            if (c is Button button && !button.interactable) notes.Add("not interactable");
            // && binds tighter than ||, so each type test goes with its own enabled check.
            if (c is Behaviour behaviour && !behaviour.enabled || c is Collider collider && !collider.enabled || c is Renderer renderer && !renderer.enabled)
                notes.Add(c.GetType().Name + " off");
            if (c is Renderer r && r.material.mainTexture) notes.Add("texture " + r.material.mainTexture.name);
            if (c is Animation animation && animation.playing != null) notes.Add("plays " + animation.playing);
            if (c is RCC_Skidmarks skidmarks && skidmarks.marks.Count > 0)
                notes.Add(skidmarks.marks.Count + " marks, last at " + skidmarks.marks[skidmarks.marks.Count - 1].position);
        }
        // Position and angles are noted only when not zero, and scale only when not one.
        Note(notes, "at", g.transform.position, 0f);
        Note(notes, "turned", g.transform.localEulerAngles, 0f);
        Note(notes, "scale", g.transform.localScale, 1f);
        Console.WriteLine(new string(' ', 2 * depth) + g.name + (notes.Count > 0 ? ": " + string.Join(", ", notes) : ""));
        for (int i = 0; i < g.transform.childCount; i++)
            if (g.transform.GetChild(i).gameObject.activeSelf) Show(g.transform.GetChild(i).gameObject, depth + 1);
    }

    // Notes the vector unless all three of its parts are the plain value.
    static void Note(List<string> notes, string label, Vector3 v, float plain)
    {
        // The test is exact, so a scale of (1, 1, 1.0001) is noted.
        if (v.x != plain || v.y != plain || v.z != plain) notes.Add(label + " " + v);
    }

    /// <summary>
    /// Shows at most three decimals with no trailing zeros: 0.5 gives "0.5", 1/3 gives "0.333" and
    /// 1 gives "1".
    /// </summary>
    static string Number(float f) { return f.ToString("0.###", CultureInfo.InvariantCulture); }
}
