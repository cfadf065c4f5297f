// The host's part: runs the frame loop and turns typed commands into the player's input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
    public const string Usage = "commands: tap PATH | down PATH | up PATH | back | wait SECONDS | show | quit";

    /// <summary>The object at a path such as "Menus/MainScreen/Buttons/Classic", hidden ones too.</summary>
    public static GameObject At(string path)
    {
        string[] parts = path.Split('/', 2);
        Transform root = Engine.Roots().Select(g => g.transform).FirstOrDefault(t => t.name == parts[0]);
        return (parts.Length == 1 ? root : root?.Find(parts[1]))?.gameObject;
    }

    /// <summary>Sends a finger message to the object and lets one frame pass.</summary>
    public static void Touch(string path, string message)
    {
        GameObject target = At(path);
        if (target == null)
        {
            Console.WriteLine("no object " + path);
            return;
        }
        target.SendMessage(message);
        Engine.Frame();
    }

    public static void Execute(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "tap":
                Touch(argument, "OnMouseDown");
                Touch(argument, "OnMouseUp");
                break;
            case "down":
                Touch(argument, "OnMouseDown");
                break;
            case "up":
                Touch(argument, "OnMouseUp");
                break;
            case "back":
                Engine.PressKey(KeyCode.Escape);
                Engine.Frame();
                break;
            case "wait" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                Engine.Run(seconds);
                break;
            case "show":
                foreach (GameObject root in Engine.Roots())
                {
                    Show(root.transform, 0);
                }
                break;
            case "quit":
                Engine.Quit();
                break;
            default:
                Console.WriteLine(Usage);
                break;
        }
    }

    /// <summary>
    /// Prints the objects that the screen draws as an indented tree, with each text mesh's text and
    /// each sprite's name: not an inactive object or one scaled to zero, with what it holds, nor one
    /// whose Renderer is off.
    /// </summary>
    static void Show(Transform t, int depth)
    {
        if (!t.gameObject.activeSelf || t.localScale.x == 0 || t.localScale.y == 0 || t.GetComponent<Renderer>()?.enabled == false)
        {
            return;
        }
        tk2dTextMesh text = t.GetComponent<tk2dTextMesh>();
        string sprite = t.GetComponent<tk2dSprite>()?.spriteName;
        Console.WriteLine(new string(' ', depth * 2) + t.name + (text != null ? " \"" + text.shown + "\"" : "") + (sprite != null ? " [" + sprite + "]" : ""));
        foreach (Transform child in t)
        {
            Show(child, depth + 1);
        }
    }
}
