// The host's commands (see README): each line drives the engine as a player or the editor would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Turns script lines into engine actions: input and clicks, reflection calls on scene components,
/// scene loads, state printouts and random seeding. Run catches errors from any command and prints
/// them, so a script goes on after a bad line.
/// </summary>
public static class Commands
{
    // Runs one command line; a bad command prints one error line.
    public static void Run(string line)
    {
        // Splitting drops empty entries, so repeated spaces count as one. The rest of the line is
        // rejoined with single spaces, so click  Fight and click Fight name the same object.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines do nothing, and so does any line whose first word begins with #, so both
        // #note and # note act as comments.
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        string rest = string.Join(" ", words.Skip(1));
        try
        {
            switch (words[0])
            {
                case "wait":
                    // Invariant parsing makes wait 0.5 mean half a second whatever the machine's
                    // culture.
                    Engine.Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                    break;
                case "key":
                    // Key names match without regard to case, so key space gives KeyCode.Space;
                    // one frame then runs.
                    Engine.KeyDown(Enum.Parse<KeyCode>(rest, true));
                    Engine.Frame();
                    break;
                case "click":
                    // GameObject.Find returns active objects only, so click cannot reach an
                    // inactive one, unlike send and show.
                    GameObject target = GameObject.Find(rest);
                    if (target == null) throw new ArgumentException("no active object named '" + rest + "'");
                    Engine.Click(target);
                    Engine.Frame();
                    break;
                case "send":
                    // Send gets the separate words, not a joined name, so it can decide where the
                    // object name ends.
                    Send(words.Skip(1).ToArray());
                    Engine.Frame();
                    break;
                case "scene":
                    SceneManager.LoadScene(rest);
                    Engine.Frame();
                    break;
                case "show":
                    Show(rest);
                    break;
                case "seed":
                    UnityEngine.Random.InitState(int.Parse(rest, CultureInfo.InvariantCulture));
                    break;
                default:
                    throw new ArgumentException("unknown command '" + words[0] + "'");
            }
        }
        catch (Exception e)
        {
            // Each failure prints ERROR, the trimmed line and the exception message on one line.
            Console.Out.WriteLine("ERROR: " + line.Trim() + ": " + e.Message);
        }
    }

    // The object is named by the longest run of leading words that names a scene object.
    static void Send(string[] words)
    {
        // Longer names are tried first, and one word is always left for the method. For send Trap
        // Continue Click, count 2 tries object Trap Continue with method Click and no arguments.
        // Only if that object is absent does count 1 try Trap with method Continue and argument
        // Click.
        for (int count = words.Length - 1; count >= 1; count--)
        {
            GameObject target = FindAny(string.Join(" ", words.Take(count)));
            if (target == null) continue;
            string methodName = words[count];
            string[] args = words.Skip(count + 1).ToArray();
            bool called = false;
            // Every component with a matching method is called, so two components that both
            // declare it both run.
            foreach (Component c in target.GetComponents<Component>())
            {
                MethodInfo method = FindMethod(c.GetType(), methodName, args.Length);
                if (method == null) continue;
                ParameterInfo[] parameters = method.GetParameters();
                object[] values = new object[parameters.Length];
                for (int i = 0; i < args.Length; i++) values[i] = Convert(args[i], parameters[i].ParameterType);
                // a pointer handler (OnBeginDrag, OnDrag, OnEndDrag...) gets an event at the mouse position
                if (parameters.Length > args.Length) values[args.Length] = new PointerEventData { position = Input.mousePosition };
                called = true;
                Engine.Safe(() => Engine.Call(method, c, values));
            }
            // Once an object is found, a missing method is an error; shorter names are not tried.
            if (!called) throw new ArgumentException(target.name + " has no method " + methodName + " taking " + args.Length + " argument(s)");
            return;
        }
        throw new ArgumentException("no object named by '" + string.Join(" ", words) + "'");
    }

    static MethodInfo FindMethod(Type type, string name, int parameterCount)
    {
        // Using DeclaredOnly on each type up the base chain also finds private methods of base
        // classes. The first match on name and count wins, with the most derived type checked
        // first.
        for (Type t = type; t != null; t = t.BaseType)
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (m.Name == name && (m.GetParameters().Length == parameterCount
                    || m.GetParameters().Length == parameterCount + 1 && m.GetParameters()[parameterCount].ParameterType == typeof(PointerEventData))) return m;
        return null;
    }

    static object Convert(string arg, Type type)
    {
        if (type == typeof(string)) return arg;
        if (type == typeof(int)) return int.Parse(arg, CultureInfo.InvariantCulture);
        if (type == typeof(float)) return float.Parse(arg, CultureInfo.InvariantCulture);
        // bool.Parse ignores case, so true and True both work; enums are also parsed without
        // regard to case.
        if (type == typeof(bool)) return bool.Parse(arg);
        if (type.IsEnum) return Enum.Parse(type, arg, true);
        throw new ArgumentException("cannot pass '" + arg + "' as " + type.Name);
    }

    static void Show(string name)
    {
        GameObject target = FindAny(name);
        if (target == null) throw new ArgumentException("no object named '" + name + "'");
        string shown = name + ": " + (target.activeInHierarchy ? "active" : "inactive");
        // A Text on the object itself wins; otherwise the first Text among its children is shown.
        Text text = target.GetComponent<Text>() ?? target.GetComponentInChildren<Text>();
        if (text != null) shown += " text=\"" + text.text + "\"";
        Image image = target.GetComponent<Image>();
        SpriteRenderer spriteRenderer = target.GetComponent<SpriteRenderer>();
        // Image wins over SpriteRenderer. sprite=none means a component with no sprite set, and no
        // sprite field at all means neither component is present.
        Sprite sprite = image != null ? image.sprite : spriteRenderer != null ? spriteRenderer.sprite : null;
        if (image != null || spriteRenderer != null) shown += " sprite=" + (sprite == null ? "none" : sprite.name);
        Console.Out.WriteLine(shown);
    }

    // An active object of that name, else an inactive one.
    static GameObject FindAny(string name)
    {
        GameObject active = GameObject.Find(name);
        if (active != null) return active;
        // Passing true includes inactive objects; the first Transform with that exact name is
        // returned.
        foreach (Transform t in Object.FindObjectsOfType<Transform>(true))
            if (t.name == name) return t.gameObject;
        return null;
    }
}
