/*
 * Does the Unity player's part and no more: loads the scene that Scene builds, runs it through the
 * stand-in engine's frame loop, and reads commands from the input, one a line, running one frame
 * after each. See README.md for the commands and options.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Player
{
    public static void Main(string[] args)
    {
        Run(args, Console.In, Console.Out);
    }

    /// <summary>
    /// Options are read as flag and value pairs. An unknown flag is skipped along with its value,
    /// and int.Parse throws on a value that is not a whole number. quit changes only through
    /// Application.quitting, so no more input is read once a frame has raised that event.
    /// </summary>
    public static void Run(string[] args, TextReader input, TextWriter output)
    {
        int displays = 1;
        // The test i + 1 < args.Length leaves a trailing flag without a value unread.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--displays")
            {
                displays = int.Parse(args[i + 1]);
            }
            else if (args[i] == "--seed")
            {
                UnityEngine.Random.InitState(int.Parse(args[i + 1]));
            }
        }
        Display.displays = Enumerable.Range(0, displays).Select(i => new Display()).ToArray();
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        try
        {
            Engine.Load(Scene.Build());
            // This first frame runs every Awake and Start before any command is read.
            Engine.Frame();
            string line;
            // quit is tested before ReadLine, so no line is consumed after the game quits.
            while (!quit && (line = input.ReadLine()) != null)
            {
                Command(line, output);
                Engine.Frame();
            }
        }
        finally
        {
            Application.quitting -= onQuit;
        }
        if (quit)
        {
            output.WriteLine("The game quit.");
        }
    }

    private static void Command(string line, TextWriter output)
    {
        // The verb is the text before the first space, and the argument is the rest, trimmed at
        // its start. For "type UI/Teams Panel/Teams/0/Input = Red", the split below gives the path
        // and "Red".
        string verb = line.Split(' ')[0];
        string argument = line.Substring(verb.Length).TrimStart();
        if (verb == "show")
        {
            foreach (GameObject root in Engine.roots)
            {
                Show(root.transform, root.name, output);
            }
            output.WriteLine();
            return;
        }
        if (verb == "wait")
        {
            // Seconds become frames at the fixed step: "wait 1.5" runs 1.5 / 0.02 = 75 frames, and
            // Run adds one more frame after the command.
            for (int frame = (int)Math.Round(double.Parse(argument) / Time.deltaTime); frame > 0; frame--)
            {
                Engine.Frame();
            }
            return;
        }
        string[] typed = argument.Split(" = ", 2);
        Transform target = Find(verb == "type" ? typed[0] : argument);
        if (target == null)
        {
            output.WriteLine("Unknown command or path: " + line);
        }
        else if (verb == "click")
        {
            Selectable selectable = target.GetComponent<Selectable>();
            // A control that is not interactable, or that sits under an inactive object, is
            // refused and nothing is invoked.
            if (selectable == null || !selectable.interactable || !target.gameObject.activeInHierarchy)
            {
                output.WriteLine(argument + " can't be clicked now");
            }
            else if (selectable is Button button)
            {
                button.onClick.Invoke();
            }
            else
            {
                ((Toggle)selectable).isOn = !((Toggle)selectable).isOn;
            }
        }
        else if (verb == "type" && typed.Length == 2)
        {
            // Sets the Text child's text directly. A type line without " = " gets the unknown
            // message.
            target.Find("Text").GetComponent<Text>().text = typed[1];
        }
        else if (verb == "hover")
        {
            // Uses default event data. If the object has no such handler, hover, leave and release
            // do nothing and print nothing.
            target.GetComponent<IPointerEnterHandler>()?.OnPointerEnter(new PointerEventData());
        }
        else if (verb == "leave")
        {
            target.GetComponent<IPointerExitHandler>()?.OnPointerExit(new PointerEventData());
        }
        else if (verb == "release")
        {
            target.GetComponent<IPointerUpHandler>()?.OnPointerUp(new PointerEventData());
        }
        else
        {
            output.WriteLine("Unknown command or path: " + line);
        }
    }

    /// <summary>
    /// Follows a path of names from a root; a segment that names no child but is a number takes the
    /// child at that index.
    /// </summary>
    private static Transform Find(string path)
    {
        // The first segment names a root. A name is tried before an index, so a child named "0"
        // wins over the child at index 0.
        Transform[] level = Engine.roots.Select(root => root.transform).ToArray();
        Transform found = null;
        foreach (string name in path.Split('/'))
        {
            found = level.FirstOrDefault(item => item.gameObject.name == name);
            if (found == null && uint.TryParse(name, out uint index) && index < level.Length)
            {
                found = level[index];
            }
            if (found == null)
            {
                return null;
            }
            level = found.Cast<Transform>().ToArray();
        }
        return found;
    }

    /// <summary>
    /// An object whose activeSelf is false is skipped together with its whole subtree. Each shown
    /// component gets one line.
    /// </summary>
    private static void Show(Transform item, string path, TextWriter output)
    {
        if (!item.gameObject.activeSelf)
        {
            return;
        }
        Text text = item.GetComponent<Text>();
        Selectable selectable = item.GetComponent<Selectable>();
        Image image = item.GetComponent<Image>();
        AudioSource audioSource = item.GetComponent<AudioSource>();
        if (text != null && text.text != string.Empty)
        {
            output.WriteLine(path + ": \"" + text.text + "\"");
        }
        if (selectable is Toggle toggle)
        {
            output.WriteLine(path + (toggle.isOn ? ": toggle on" : ": toggle off"));
        }
        else if (selectable != null)
        {
            output.WriteLine(path + (selectable.interactable ? ": button" : ": button, not interactable"));
        }
        if (image != null)
        {
            Color c = image.color;
            output.WriteLine($"{path}: image at ({item.position.x:0}, {item.position.y:0}), colour ({c.r:0.00}, {c.g:0.00}, {c.b:0.00}, {c.a:0.00})");
        }
        if (audioSource != null && audioSource.isPlaying)
        {
            output.WriteLine(path + ": plays " + audioSource.clip.name + (audioSource.loop ? ", loop" : ""));
        }
        Transform[] children = item.Cast<Transform>().ToArray();
        for (int i = 0; i < children.Length; i++)
        {
            string name = children[i].gameObject.name;
            // A name shared by siblings prints as the child's index among all children, inactive
            // ones included. So two children named Title at indexes 0 and 2 print as path/0 and
            // path/2, which Find resolves back to the same children.
            bool isUnique = children.Count(child => child.gameObject.name == name) == 1;
            Show(children[i], path + "/" + (isUnique ? name : i.ToString()), output);
        }
    }
}
