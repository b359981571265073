/*
 * Runs the built scene as a console loop in which each typed line is one command: it advances
 * frames, stands in for keys and the mouse, calls a method by name as a UI button would, or prints
 * the active objects. The loop ends when input runs out, on quit, or when Application.Quit sets
 * EngineHost.quitRequested during a frame.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds scene 0, runs its frames and takes a player's clicks and keys as typed
/// lines, one command a line (see README.md).
/// </summary>
public static class Program
{
    public static void Main()
    {
        HorseScene.Load();
        Console.WriteLine("commands: frames N | click OBJECT METHOD [VALUE] | hold KEY | release KEY | mouse X Y | show | quit");
        string line;
        while (!EngineHost.quitRequested && (line = Console.ReadLine()) != null && Run(line))
        {
        }
    }

    /// <summary>Carries out one command; false when the run ends.</summary>
    public static bool Run(string line)
    {
        // RemoveEmptyEntries lets extra spaces pass, and a blank line does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        switch (words[0])
        {
            case "frames":
                int frames = int.Parse(words[1]);
                // Each frame is a fixed 1/60 s of real time, so "frames 60" advances one second at
                // timeScale 1 and stops early if a frame asks to quit.
                for (int i = 0; i < frames && !EngineHost.quitRequested; i++) EngineHost.Step(1f / 60f);
                break;
            case "click":
                Click(words[1], words[2], words.Length > 3 ? words[3] : null);
                break;
            case "hold":
                Input.Hold(Enum.Parse<KeyCode>(words[1]));
                break;
            case "release":
                Input.Release(Enum.Parse<KeyCode>(words[1]));
                break;
            case "mouse":
                // Invariant culture makes 12.5 parse with a dot whatever the system's locale.
                Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
                break;
            case "show":
                Show();
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
        // A quit raised during any command ends the run, not only the quit command.
        return !EngineHost.quitRequested;
    }

    /// <summary>What a UI button's OnClick does: the object's own method, or its first component's that has it.</summary>
    static void Click(string objectName, string method, string value)
    {
        GameObject go = null;
        foreach (GameObject o in EngineHost.Objects)
        {
            // Among objects with the same name, the first active one wins; an inactive one is kept
            // only while no active match has been found, so inactive A then active B gives B.
            if (o.name == objectName && (go == null || o.activeInHierarchy && !go.activeInHierarchy)) go = o;
        }
        if (go == null)
        {
            Console.WriteLine("no object " + objectName);
            return;
        }
        int count = value == null ? 0 : 1;
        // The object itself is tried before its components, in their order; the first type with a
        // public method of that name and 0 or 1 parameters (one only when a value was typed) is
        // called, and the search stops.
        foreach (object target in new object[] { go }.Concat(go.GetComponents<Component>()))
        {
            MethodInfo m = Array.Find(target.GetType().GetMethods(), x => x.Name == method && x.GetParameters().Length == count);
            if (m == null) continue;
            // The typed text is converted to the parameter's type, so "0.5" becomes 0.5 for a
            // float parameter.
            object[] args = count == 0 ? null : new[] { Convert.ChangeType(value, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // An exception from the called method is printed and the run goes on.
                Console.Error.WriteLine(method + ": " + e.InnerException);
            }
            return;
        }
        Console.WriteLine("no method " + method + " on " + objectName);
    }

    static void Show()
    {
        // Inactive objects are skipped; each active one shows its world position and any text,
        // slider, audio and Animator values.
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "time {0:F2} timeScale {1}", Time.time, Time.timeScale));
        foreach (GameObject go in EngineHost.Objects)
        {
            if (!go.activeInHierarchy) continue;
            string line = go.name + " " + go.transform.position;
            foreach (Component c in go.GetComponents<Component>())
            {
                if (c is Text text) line += " text \"" + text.text + "\"" + (text.enabled ? "" : " (off)");
                if (c is Slider slider) line += string.Format(CultureInfo.InvariantCulture, " slider {0:F1}/{1}", slider.value, slider.maxValue);
                if (c is AudioSource audio) line += " audio " + (audio.enabled ? "on" : "off") + (audio.isPlaying ? " playing" : "");
                if (c is Animator anim)
                {
                    foreach (var p in anim.parameterValues) line += " " + p.Key + "=" + string.Format(CultureInfo.InvariantCulture, "{0}", p.Value);
                }
            }
            Console.WriteLine(line);
        }
    }
}
