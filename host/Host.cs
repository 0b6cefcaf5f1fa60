/*
 * Reads one command per line from the console and turns each into input for the game scripts. Main
 * calls Start, which opens Menu, and then passes each line to Run until input ends or the line is
 * quit; PlayerPrefs are saved on the way out. Run splits the line and picks a command. Every
 * command ends by running at least one Engine.Frame, so the scripts react before the next line is
 * read. Scripts and their fields are found by reflection over Engine.Objects, and placeholders
 * answer by the names that Scenes gives them.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays the engine's part for the game. It builds the scenes, runs the frames, takes
/// the player's typed commands (one a line) and prints what the screen would show.
/// </summary>
public static class Host
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Run(line);
        }
        PlayerPrefs.Save();
    }

    /// <summary>Registers the scenes and opens the first one, Menu.</summary>
    public static void Start()
    {
        Scenes.Register();
        Engine.LoadNow("Menu");
        Engine.Frame();
    }

    public static void Run(string line)
    {
        // The line is split into at most three pieces, so the last piece keeps its spaces: "type
        // Registration.txtname John Smith" gives words[2] "John Smith".
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        try
        {
            switch (words[0])
            {
                case "press": Press(words[1], words.Length > 2 ? words[2] : null); break;
                case "type": TypeText(words[1], words.Length > 2 ? words[2] : ""); break;
                case "drag": Drag(Find(words[1]), float.Parse(words[2], CultureInfo.InvariantCulture)); break;
                case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                case "focus": Engine.Send("OnApplicationFocus", true); Engine.Frame(); break;
                case "show": Console.WriteLine(words.Length > 1 ? State(Find(words[1])) : ShowScreen()); break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (System.Reflection.TargetInvocationException e)
        {
            // Invoke wraps whatever the game method threw, so the inner exception is logged. A
            // frame still runs, so coroutines that were already started keep going.
            Debug.LogException(e.InnerException);
            Engine.Frame();
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is MissingMemberException || e is NullReferenceException)
        {
            // These are the errors a malformed command causes: a missing word, a number that does
            // not parse, an unknown object or script, a method with no matching parameter count,
            // or a field name that GetField does not find, which gives null.
            Console.WriteLine("usage: press Type.Method [arg] | type Type.field text | drag name x | wait seconds | focus | show [name] | quit (" + e.Message + ")");
        }
    }

    public static void Wait(float seconds)
    {
        // Frames run until their summed Time.deltaTime reaches the given seconds. The 1e-4 slack
        // keeps float rounding from adding one extra frame at the end.
        for (float t = 0; t < seconds - 1e-4f; t += Time.deltaTime)
        {
            Engine.Frame();
        }
    }

    public static GameObject Find(string name)
    {
        // This takes the first object with that name, whether it is active or not.
        return Engine.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);
    }

    static Component Script(string typeName)
    {
        // Only scripts that are enabled, on objects active in the hierarchy, are counted. When
        // several match, the first in Engine.Objects order wins.
        return Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>())
            .FirstOrDefault(c => c.GetType().Name == typeName && c.enabled) ?? throw new ArgumentException("no active " + typeName);
    }

    static void Press(string target, string arg)
    {
        string[] parts = target.Split('.');
        var script = (MonoBehaviour)Script(parts[0]);
        // An overload is chosen by its parameter count alone: with no argument the method must
        // take none, and with an argument it must take exactly one.
        var method = script.GetType().GetMethods().FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == (arg == null ? 0 : 1)) ?? throw new MissingMemberException(target);
        // The argument is parsed only for an int parameter. Any other parameter type receives the
        // raw string, and Invoke throws ArgumentException unless that type is string.
        object[] args = arg == null ? new object[0] : new object[] { method.GetParameters()[0].ParameterType == typeof(int) ? int.Parse(arg) : arg };
        object result = method.Invoke(script, args);
        // Calling a coroutine method only creates its iterator; its body runs only once
        // StartCoroutine is given it.
        if (result is IEnumerator routine)
        {
            script.StartCoroutine(routine);
        }
        Engine.Frame();
    }

    static void TypeText(string target, string text)
    {
        string[] parts = target.Split('.');
        Component script = Script(parts[0]);
        object field = script.GetType().GetField(parts[1]).GetValue(script);
        if (field is InputField input)
        {
            input.text = text;
            field = input.textComponent;
        }
        ((Text)field).text = text;
        Engine.Frame();
    }

    /// <summary>The pointer goes down on the object, moves to x two units a frame and is released.</summary>
    public static void Drag(GameObject figure, float x)
    {
        Vector3 p = figure.transform.position;
        // The pointer goes down at the figure's own position, and one frame runs so the press is
        // seen before any move.
        Input.mousePosition = p;
        Input.Press(true);
        Engine.Frame();
        while (Input.mousePosition.x != x)
        {
            // Each step covers at most two units, and y and z stay where the drag began. From x 10
            // toward 15 the steps are 2, 2 and 1, which is four frames in all, counting the
            // release.
            float step = Math.Clamp(x - Input.mousePosition.x, -2, 2);
            Input.mousePosition = new Vector3(Input.mousePosition.x + step, p.y, p.z);
            Engine.Frame();
        }
        Input.Press(false);
        Engine.Frame();
    }

    /// <summary>Every active text, as name: text, and every shown picture, as name: picture.</summary>
    public static string ShowScreen()
    {
        // A RawImage counts only once it has a texture. When an object has both a Text and a
        // picture, the text is shown.
        return string.Join("\n", Engine.Objects.Where(o => o.activeInHierarchy && (o.GetComponent<Text>() != null || o.GetComponent<RawImage>()?.texture != null))
            .Select(o => o.name + ": " + (o.GetComponent<Text>()?.text ?? o.GetComponent<RawImage>().texture.name)));
    }

    public static string State(GameObject o)
    {
        var image = o.GetComponent<Image>();
        var raw = o.GetComponent<RawImage>();
        // The result reads, for example, "Main.ball active at (…) colour … sprite …". Each part
        // after the position appears only when that component is present.
        return o.name + (o.activeInHierarchy ? " active" : " inactive") + " at " + o.transform.position
            + (image != null ? " colour " + image.color + " sprite " + image.sprite : "")
            + (raw != null ? " texture " + raw.texture : "")
            + (o.GetComponent<Text>() != null ? " text " + o.GetComponent<Text>().text : "");
    }
}
