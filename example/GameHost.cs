/*
 * Drives the game from text commands, with no editor: Start resets the host engine, registers both
 * scene builders and the UI prefabs, loads UIScene and steps one frame. Exec splits each line into
 * words and hands it to a scene load, a reflective call or assignment, simulated mouse input, a
 * timed wait or a text dump of the active hierarchy. Call and Set resolve a target first as a
 * scene object (all of its components) and otherwise as a game class (its static side, then the
 * object in its Instance member). They then use the first member whose signature fits and whose
 * arguments TryConvert can read. Frames advance only through UnityEngine.Host.Step with the fixed
 * FrameTime.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part of what Unity does: registers the scenes, runs frames and turns typed commands
/// into calls, as taps and the engine would.
/// </summary>
public static class GameHost
{
    /// <summary>
    /// Fixed step length of one sixtieth of a second; Wait and Mouse advance the host only in steps
    /// of this size.
    /// </summary>
    public const float FrameTime = 1f / 60f;
    /// <summary>
    /// Flags for every reflective lookup: public and non-public, instance and static.
    /// FlattenHierarchy adds inherited public and protected static members, but private statics of
    /// a base class stay out of reach.
    /// </summary>
    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
    /// <summary>
    /// Type names from commands are looked up only in the assembly that contains GameController.
    /// </summary>
    static readonly Assembly game = typeof(GameController).Assembly;

    /// <summary>
    /// Clears the engine, registers the two scenes and starts in UIScene. prefsFile null keeps the
    /// profile in memory.
    /// </summary>
    public static void Start(string prefsFile)
    {
        UnityEngine.Host.Reset();
        // Assigned before the first scene load, so that load already uses this prefs file.
        PlayerPrefs.FilePath = prefsFile;
        // Each scene name is bound to the builder that creates its objects; a name must be
        // registered before LoadScene or the scene command can use it.
        SceneManager.RegisterScene("UIScene", UISceneBuilder.Build);
        SceneManager.RegisterScene("PlayGameScene", PlaySceneBuilder.Build);
        UISceneBuilder.RegisterPrefabs();
        UIController.FirstIn = true;
        SceneManager.LoadScene("UIScene");
        Wait(FrameTime);
    }

    public static void Wait(float seconds)
    {
        // The small tolerance stops float rounding in the summed t from adding an extra step:
        // Wait(FrameTime) runs exactly one step, Wait(0.5) runs 30, and zero or negative time runs
        // none.
        for (float t = 0; t < seconds - 0.0001f; t += FrameTime)
        {
            UnityEngine.Host.Step(FrameTime);
        }
    }

    /// <summary>Runs one command line; what it prints goes to output.</summary>
    public static void Exec(string line, TextWriter output)
    {
        line = line.Trim();
        // Blank lines and lines starting with # are ignored, so command scripts can carry
        // comments.
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return;
        }
        // A null separator array splits on any whitespace and drops empty pieces, so runs of
        // spaces or tabs between words do not matter.
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // A missing word throws IndexOutOfRangeException inside the try, so a short command prints
        // an error line instead of ending the loop that calls Exec.
        try
        {
            switch (words[0])
            {
                case "scene":
                    SceneManager.LoadScene(words[1]);
                    Wait(FrameTime);
                    break;
                case "call":
                    // Words after the method name become the argument strings; a void or null
                    // result prints nothing.
                    object result = Call(words[1], words[2], words.Skip(3).ToArray());
                    if (result != null)
                    {
                        output.WriteLine(result);
                    }
                    break;
                case "set":
                    // The value is the rest of the line rejoined with single spaces, so a string
                    // value can contain spaces.
                    Set(words[1], words[2], string.Join(" ", words.Skip(3)));
                    break;
                case "mouse":
                    Mouse(words[1], Num(words[2]), Num(words[3]));
                    break;
                case "wait":
                    Wait(Num(words[1]));
                    break;
                case "print":
                    Print(words.Length > 1 ? words[1] : null, output);
                    break;
                default:
                    output.WriteLine("error: unknown command " + words[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            // MethodInfo.Invoke wraps exceptions thrown by the game's code in
            // TargetInvocationException; unwrapping it shows the game's own message.
            if (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            output.WriteLine("error: " + e.Message);
        }
    }

    static float Num(string s)
    {
        // Invariant culture makes "0.5" parse the same under any system locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static void Mouse(string action, float x, float y)
    {
        // The position is set before the button state changes, so a down or up happens at the
        // given point; drag only moves the pointer.
        Input.mousePosition = new Vector3(x, y, 0);
        if (action == "down")
        {
            Input.PressMouse(0);
        }
        else if (action == "up")
        {
            Input.ReleaseMouse(0);
        }
        else if (action != "drag")
        {
            throw new ArgumentException("mouse down|drag|up X Y");
        }
        UnityEngine.Host.Step(FrameTime);
    }

    /// <summary>An object by path ("A/B/C") or by name anywhere in the scene.</summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        // First pass: an exact path from a root, e.g. "UIRoot/ModelBox" finds the ModelBox child
        // of the root named UIRoot.
        foreach (GameObject root in UnityEngine.Host.RootObjects())
        {
            if (root.name == parts[0])
            {
                Transform t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts.Skip(1)));
                if (t != null)
                {
                    return t.gameObject;
                }
            }
        }
        // Second pass: the first object named parts[0] in depth-first order under each root, with
        // the rest of the path resolved below it. "ScoreXunBaoBox/WinContent" therefore works even
        // though ScoreXunBaoBox sits under UIManager. If the rest of the path is missing below
        // that first match, the search moves on to the next root rather than to another match in
        // the same root.
        foreach (GameObject root in UnityEngine.Host.RootObjects())
        {
            Transform t = FindDeep(root.transform, parts[0]);
            if (t != null && parts.Length > 1)
            {
                t = t.Find(string.Join("/", parts.Skip(1)));
            }
            if (t != null)
            {
                return t.gameObject;
            }
        }
        return null;
    }

    static Transform FindDeep(Transform t, string name)
    {
        // Pre-order search: a node is tested before its children, and children are tested in index
        // order.
        if (t.name == name)
        {
            return t;
        }
        for (int i = 0; i < t.childCount; i++)
        {
            Transform found = FindDeep(t.GetChild(i), name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    static Type GameType(string name)
    {
        // A type outside any namespace is preferred, a UnityEngine type of the same name is the
        // fallback, and null means neither exists.
        return game.GetTypes().FirstOrDefault(t => t.Name == name && t.Namespace == null)
            ?? game.GetTypes().FirstOrDefault(t => t.Name == name && t.Namespace == "UnityEngine");
    }

    /// <summary>
    /// The objects a target names: the components of a scene object, or a class's static side and
    /// the object in its static Instance.
    /// </summary>
    static List<KeyValuePair<Type, object>> Targets(string target)
    {
        var list = new List<KeyValuePair<Type, object>>();
        GameObject go = Find(target);
        // A scene object takes precedence: when one matches, a class of the same name is not
        // considered.
        if (go != null)
        {
            foreach (Component c in go.GetComponents<Component>())
            {
                list.Add(new KeyValuePair<Type, object>(c.GetType(), c));
            }
            return list;
        }
        Type type = GameType(target);
        if (type == null)
        {
            throw new ArgumentException("unknown target " + target);
        }
        // The static side is listed first with a null object, so Call and Set try static members
        // before instance ones.
        list.Add(new KeyValuePair<Type, object>(type, null));
        object instance = null;
        PropertyInfo p = type.GetProperty("Instance", All);
        // The field lookup also accepts the name Instace. A property named Instance wins over
        // either field.
        FieldInfo f = type.GetField("Instance", All) ?? type.GetField("Instace", All);
        if (p != null)
        {
            instance = p.GetValue(null);
        }
        else if (f != null)
        {
            instance = f.GetValue(null);
        }
        if (instance != null)
        {
            list.Add(new KeyValuePair<Type, object>(instance.GetType(), instance));
        }
        return list;
    }

    public static object Call(string target, string method, string[] args)
    {
        foreach (var t in Targets(target))
        {
            // Candidates have the requested name and at least as many parameters as there are
            // arguments; overloads are tried in the order reflection returns them.
            foreach (MethodInfo m in t.Key.GetMethods(All).Where(m => m.Name == method && m.GetParameters().Length >= args.Length))
            {
                // Static methods pair only with the static entry (null object) and instance
                // methods only with an object. Open generic methods cannot be invoked and are
                // skipped.
                if (m.IsStatic != (t.Value == null) || m.IsGenericMethodDefinition)
                {
                    continue;
                }
                ParameterInfo[] ps = m.GetParameters();
                // A method taking one string named result is refused with an error instead of
                // being called with typed text.
                if (ps.Length == 1 && ps[0].ParameterType == typeof(string) && ps[0].Name == "result")
                {
                    throw new ArgumentException("a purchase answer comes from billing, not from typed input");
                }
                // Parameters past the given arguments must all be optional: M(int a, float b = 1)
                // accepts the single argument "3" and is invoked with 3 and 1.
                if (ps.Skip(args.Length).Any(p => !p.IsOptional))
                {
                    continue;
                }
                object[] values = new object[ps.Length];
                bool ok = true;
                for (int i = 0; i < ps.Length && ok; i++)
                {
                    if (i >= args.Length)
                    {
                        values[i] = ps[i].DefaultValue;
                    }
                    else
                    {
                        // A failed conversion ends this loop and moves on to the next candidate
                        // instead of throwing.
                        ok = TryConvert(args[i], ps[i].ParameterType, out values[i]);
                    }
                }
                if (ok)
                {
                    // The first candidate whose arguments all convert is invoked, and its return
                    // value goes back to Exec.
                    return m.Invoke(t.Value, values);
                }
            }
        }
        throw new ArgumentException("no method " + method + " on " + target + " for these arguments");
    }

    public static void Set(string target, string member, string value)
    {
        foreach (var t in Targets(target))
        {
            // A field is preferred. The property is looked up only when no field has the name, and
            // it must be writable.
            FieldInfo f = t.Key.GetField(member, All);
            PropertyInfo p = f == null ? t.Key.GetProperty(member, All) : null;
            Type type = f != null ? f.FieldType : p != null && p.CanWrite ? p.PropertyType : null;
            bool isStatic = f != null ? f.IsStatic : p != null && p.GetSetMethod(true).IsStatic;
            // The member must be static for the static entry and non-static for an object entry;
            // otherwise the next target is tried.
            if (type == null || isStatic != (t.Value == null))
            {
                continue;
            }
            object v;
            // Unlike Call, an unreadable value throws at the first matching member instead of
            // trying later targets.
            if (!TryConvert(value, type, out v))
            {
                throw new ArgumentException("cannot read " + value + " as " + type.Name);
            }
            if (f != null)
            {
                f.SetValue(t.Value, v);
            }
            else
            {
                p.SetValue(t.Value, v);
            }
            // Only the first matching target is written, even when several components have the
            // member.
            return;
        }
        throw new ArgumentException("no member " + member + " on " + target);
    }

    static bool TryConvert(string s, Type type, out object value)
    {
        value = null;
        CultureInfo inv = CultureInfo.InvariantCulture;
        try
        {
            if (type == typeof(string))
            {
                value = s;
            }
            else if (type.IsEnum)
            {
                // Enum.Parse accepts a member name or its numeric value, and the match is
                // case-sensitive.
                value = Enum.Parse(type, s);
            }
            else if (type == typeof(bool))
            {
                value = bool.Parse(s);
            }
            else if (type.IsPrimitive)
            {
                // Numbers go through double, and Convert.ChangeType rounds to an integer type:
                // "2.6" gives 3 and "2.5" gives 2, since ties go to the even value.
                value = Convert.ChangeType(double.Parse(s, inv), type, inv);
            }
            else if (type == typeof(Vector3))
            {
                // A vector is three comma-separated numbers, e.g. "0,1,5". Fewer than three
                // numbers throw inside the try and count as a failure.
                float[] n = s.Split(',').Select(x => float.Parse(x, inv)).ToArray();
                value = new Vector3(n[0], n[1], n[2]);
            }
            else if (type == typeof(Collision))
            {
                // The Collision wraps the Collider on the named object.
                value = new Collision(Find(s).GetComponent<Collider>());
            }
            else if (type == typeof(GameObject))
            {
                value = Find(s);
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                value = Find(s).GetComponent(type);
            }
            else
            {
                return false;
            }
            // A null result counts as failure, just like a parse error. For a path that names
            // nothing, GetComponent on the null from Find throws and lands in the catch.
            return value != null;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>The screen as text: each active object with its text or sprite name.</summary>
    public static void Print(string path, TextWriter output)
    {
        if (path != null)
        {
            GameObject go = Find(path);
            if (go == null)
            {
                throw new ArgumentException("unknown target " + path);
            }
            Print(go.transform, 0, output);
            return;
        }
        foreach (GameObject root in UnityEngine.Host.RootObjects())
        {
            Print(root.transform, 0, output);
        }
    }

    static void Print(Transform t, int depth, TextWriter output)
    {
        // An inactive object is left out together with its whole subtree, so inactive boxes and
        // panels do not appear.
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        // Two spaces of indent per level, so a grandchild of a root starts with four spaces.
        string line = new string(' ', depth * 2) + t.name;
        foreach (Component c in t.GetComponents<Component>())
        {
            // Every component is checked for public string members text and spriteName; text is
            // quoted, a sprite name is bracketed, and several components can add to the same line.
            object text = Member(c, "text");
            object sprite = Member(c, "spriteName");
            if (text != null)
            {
                line += " \"" + text + "\"";
            }
            if (sprite != null)
            {
                line += " [" + sprite + "]";
            }
        }
        output.WriteLine(line);
        for (int i = 0; i < t.childCount; i++)
        {
            Print(t.GetChild(i), depth + 1, output);
        }
    }

    static object Member(object o, string name)
    {
        PropertyInfo p = o.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
        FieldInfo f = o.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance);
        // A property wins over a field of the same name; a member of any type other than string
        // yields null and adds nothing.
        return p != null && p.PropertyType == typeof(string) ? p.GetValue(o) : f != null && f.FieldType == typeof(string) ? f.GetValue(o) : null;
    }
}
