// The example host's start: it loads scene 0, runs frames and reads the player's commands from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        Host.Setup();
        Engine.LoadScene(0);
        // Start is only run from RunFrame, so this frame lets the loaded scene's scripts run Start
        // before the first command is read.
        Engine.RunFrame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A failing command, such as one with a missing word, a bad number or an unknown key
            // name, prints its message and the loop goes on; only quit or the end of input stops
            // it.
            try { if (!Host.Command(line)) break; }
            catch (Exception ex) { Console.WriteLine("error: " + ex.Message); }
        }
    }
}

public static partial class Host
{
    /// <summary>Runs one typed command; false on quit.</summary>
    public static bool Command(string line)
    {
        List<string> words = Split(line);
        if (words.Count == 0) return true;
        string verb = words[0];
        if (verb == "quit") return false;
        // Every command but quit and a blank line runs one frame before its action, and the Engine
        // actions run another after it; so wait 1 runs 1 + 50 frames, as 1 / 0.02 rounds to 50.
        Engine.RunFrame();
        if (verb == "wait") { Engine.Run(Number(words[1])); return true; }
        if (verb == "key") { Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); return true; }
        if (words.Count < 2) { Console.WriteLine("usage: click|type|slide|toggle|drag|show NAME ..., key KEY, wait SECONDS, quit"); return true; }
        GameObject target = Named(words[1]);
        if (target == null) { Console.WriteLine("no active object named " + words[1]); return true; }
        switch (verb)
        {
            case "click": Engine.Click(target); break;
            // Words after the name are joined by single spaces, so runs of blanks collapse unless
            // they are quoted.
            case "type": Engine.Type(target, string.Join(" ", words.Skip(2))); break;
            case "slide": Engine.Slide(target, Number(words[2])); break;
            case "toggle": Engine.Toggle(target); break;
            case "drag": Engine.Drag(target, Number(words[2]), Number(words[3])); break;
            case "show": Console.Write(Show(target)); break;
            default: Console.WriteLine("unknown command " + verb); break;
        }
        return true;
    }

    /// <summary>
    /// Invariant culture, so a dot is the decimal mark whatever the machine's locale.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>The active object of that name; NAME#k is the k-th of several.</summary>
    public static GameObject Named(string name)
    {
        int k = 1, hash = name.LastIndexOf('#');
        // Go#2 takes the second active Go; a leading # or a suffix that is not a number, as in
        // A#b, keeps the whole text as the name, and Go#0 finds nothing.
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out k)) name = name.Substring(0, hash); else k = 1;
        List<GameObject> all = Engine.FindAll(name);
        return k >= 1 && k <= all.Count ? all[k - 1] : null;
    }

    static List<string> Split(string line)
    {
        List<string> words = new List<string>();
        StringBuilder word = null;
        bool quoted = false;
        foreach (char c in line)
        {
            // A quote toggles quoting, is dropped, and opens a word even when nothing follows, so
            // "" yields an empty word and ab"c d"e yields the one word abc de.
            if (c == '"') { quoted = !quoted; word = word ?? new StringBuilder(); continue; }
            if (char.IsWhiteSpace(c) && !quoted) { if (word != null) words.Add(word.ToString()); word = null; continue; }
            (word = word ?? new StringBuilder()).Append(c);
        }
        if (word != null) words.Add(word.ToString());
        return words;
    }

    /// <summary>Active state, world position and each component's public fields and properties.</summary>
    public static string Show(GameObject go)
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine(go.name + " active=" + go.activeSelf + " position=" + go.transform.position + " tag=" + go.tag);
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is Transform) continue;
            sb.Append("  " + c.GetType().Name + ":");
            // Climbs from the concrete type up to, not including, Component or Object;
            // DeclaredOnly lists each level's own members once, so base-class members still
            // appear.
            for (Type t = c.GetType(); t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    sb.Append(" " + f.Name + "=" + Describe(f.GetValue(c)));
                foreach (PropertyInfo p in t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (p.GetIndexParameters().Length == 0 && p.CanRead) sb.Append(" " + p.Name + "=" + Describe(p.GetValue(c)));
            }
            sb.AppendLine();
        }
        return sb.ToString();
    }

    static string Describe(object v)
    {
        if (v is Object o) return o ? o.name : "null";
        if (v == null) return "null";
        if (v is string s) return "\"" + s + "\"";
        if (v is System.Collections.IEnumerable e)
        {
            List<object> items = e.Cast<object>().ToList();
            // At most 16 items, each described in turn: a list of 20 shows 16 and then ", ... 20
            // in all".
            return "[" + string.Join(", ", items.Take(16).Select(Describe)) + (items.Count > 16 ? ", ... " + items.Count + " in all" : "") + "]";
        }
        return v.ToString();
    }
}
