using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MagneticScrollView;
using TouchControlsKit;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The typed commands: show the screen, click, type, hold keys and the joystick, scroll, wait, and
/// send the application's pause, resume and quit. Game time passes only inside a command.
/// </summary>
public static class CommandConsole
{
    /// <summary>
    /// Runs one command line; false once the command was quit.
    /// </summary>
    public static bool Execute(string line)
    {
        var words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        Console.WriteLine("> " + line.Trim());
        try
        {
            switch (words[0])
            {
                case "show":
                    Show();
                    break;
                case "click":
                    Click(Find(words[1], words.Length > 2 ? int.Parse(words[2]) : 1));
                    break;
                case "type":
                    Find(words[1]).GetComponent<InputField>().text = string.Join(" ", words.Skip(2));
                    break;
                case "key":
                    var key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
                    Engine.PressKey(key);
                    Engine.Run(Number(words[2]));
                    Engine.ReleaseKey(key);
                    break;
                case "drag":
                    var joystick = Find(words[1]).GetComponent<TCKJoystick>();
                    joystick.axisX.value = Mathf.Clamp(Number(words[2]), -1f, 1f);
                    Engine.Run(Number(words[3]));
                    joystick.axisX.value = 0f;
                    break;
                case "scroll":
                    Find(words[1]).GetComponent<MagneticScrollRect>().ScrollTo(int.Parse(words[2]));
                    Engine.Frame();
                    break;
                case "wait":
                    Engine.Run(Number(words[1]));
                    break;
                case "pause":
                    Engine.SendApplicationPause(true);
                    break;
                case "resume":
                    Engine.SendApplicationPause(false);
                    break;
                case "quit":
                    Engine.SendApplicationQuit();
                    return false;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is NullReferenceException)
        {
            Console.WriteLine("cannot do that: " + e.Message);
        }
        return true;
    }

    private static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    public static string PathOf(GameObject go)
    {
        var t = go.transform;
        string path = go.name;
        while (t.parent != null)
        {
            t = t.parent;
            path = t.name + "/" + path;
        }
        return path;
    }

    /// <summary>
    /// Active scene objects in screen order: each root in creation order, then its children.
    /// </summary>
    public static List<GameObject> ActiveObjects()
    {
        var found = new List<GameObject>();
        foreach (var root in Engine.SceneObjects.Where(go => go.transform.parent == null))
        {
            Collect(root, found);
        }
        return found;
    }

    private static void Collect(GameObject go, List<GameObject> found)
    {
        if (!go.activeInHierarchy)
        {
            return;
        }
        found.Add(go);
        foreach (Transform child in go.transform)
        {
            Collect(child.gameObject, found);
        }
    }

    /// <summary>
    /// The active objects whose name, or path ending, is the given one.
    /// </summary>
    public static List<GameObject> Matches(string name)
    {
        return ActiveObjects().Where(go => PathOf(go) == name || PathOf(go).EndsWith("/" + name)).ToList();
    }

    /// <summary>
    /// The n-th of the matches.
    /// </summary>
    public static GameObject Find(string name, int n = 1)
    {
        var matches = Matches(name);
        if (n < 1 || n > matches.Count)
        {
            throw new ArgumentException("no active object " + name + (n > 1 ? " #" + n : string.Empty));
        }
        return matches[n - 1];
    }

    /// <summary>
    /// OnPointerClick on the object's handlers, then onClick if its Button is interactable and no
    /// closed CanvasGroup is above it; then one frame.
    /// </summary>
    public static void Click(GameObject go)
    {
        try
        {
            foreach (var handler in go.GetComponents<IPointerClickHandler>())
            {
                handler.OnPointerClick(new PointerEventData());
            }
            var button = go.GetComponent<Button>();
            bool blocked = false;
            for (var t = go.transform; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                blocked |= group != null && !group.interactable;
            }
            if (button != null && button.interactable && !blocked)
            {
                button.onClick.Invoke();
            }
            else if (button != null)
            {
                Console.WriteLine(PathOf(go) + " is not interactable");
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        Engine.Frame();
    }

    public static void Show()
    {
        Console.WriteLine("== " + Engine.ActiveScene + " (time " + Time.time.ToString("F2", CultureInfo.InvariantCulture) + ")");
        foreach (var go in ActiveObjects())
        {
            var parts = new List<string>();
            var text = go.GetComponent<Text>();
            if (text != null)
            {
                parts.Add("\"" + text.text.Replace("\n", "\\n") + "\"");
            }
            var button = go.GetComponent<Button>();
            if (button != null)
            {
                parts.Add(button.interactable ? "[button]" : "[button, off]");
            }
            var image = go.GetComponent<Image>();
            if (image != null && (image.sprite != null || image.fillAmount < 1f))
            {
                parts.Add("<" + (image.sprite != null ? image.sprite.name : "no sprite")
                    + (image.fillAmount < 1f ? ", fill " + image.fillAmount.ToString("F2", CultureInfo.InvariantCulture) : string.Empty) + ">");
            }
            if (go.GetComponent<Character>() != null)
            {
                parts.Add("at " + go.transform.position);
            }
            if (parts.Count > 0)
            {
                Console.WriteLine(PathOf(go) + " " + string.Join(" ", parts));
            }
        }
    }
}
