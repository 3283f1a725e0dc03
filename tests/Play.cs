using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the start (example/) as a player would: typed command lines, on fresh saved prefs.
static class Play
{
    // A new run on fresh prefs (or the given ones), then these commands; returns what it printed.
    public static string Start(string commands = "", params (string key, object value)[] prefs)
    {
        File.Delete(PlayerPrefs.FileName);
        PlayerPrefs.Load();
        foreach (var (key, value) in prefs)
        {
            if (value is int i) PlayerPrefs.SetInt(key, i);
            else PlayerPrefs.SetString(key, (string)value);
        }
        return Capture(() => Program.Start()) + Do(commands);
    }

    // The field level: through the menu to Level n, then these commands.
    public static string Field(int level, string commands = "", params (string key, object value)[] prefs)
    {
        return Start("tap Start\ntap Play\ntap \"Level " + level + "\"\n" + commands, prefs);
    }

    // More commands in the same run.
    public static string Do(string commands)
    {
        return Capture(() =>
        {
            foreach (string line in commands.Split('\n')) Program.Execute(line);
        });
    }

    static string Capture(Action run)
    {
        var output = new StringWriter();
        TextWriter was = Console.Out;
        Console.SetOut(output);
        try { run(); }
        finally { Console.SetOut(was); }
        return output.ToString();
    }

    public static bool Shown(string name) { return GameObject.Find(name); }

    public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

    public static int Count(string text, string part)
    {
        return (text.Length - text.Replace(part, "").Length) / part.Length;
    }
}
