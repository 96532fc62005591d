// The host's part: starts the game as the Unity player would and plays the player's taps, key
// presses and physics contacts from commands on standard input, one a line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // The save folder is the first argument if one is given, else trap-platformer-save in the
        // system temp directory, so runs started without an argument share one save folder.
        Scenes.Launch(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "trap-platformer-save"));
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null) Do(line);
        // The application loses focus as the player leaves it.
        Engine.Broadcast("OnApplicationFocus", false);
    }

    /// <summary>
    /// Runs one command line. A line with a word missing throws IndexOutOfRangeException and a bad
    /// number throws FormatException. The catch below prints either as type name and message, and
    /// reading goes on.
    /// </summary>
    public static void Do(string line)
    {
        // Empty entries are dropped, so repeated spaces do no harm, but a name that contains a
        // space can't be given.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            switch (words[0])
            {
                // wait 1 plays Math.Round(1 / 0.02) = 50 frames of 1/50 s.
                case "wait": Engine.Run(Number(words[1])); break;
                case "click": Click(Find(words[1]), words[1]); break;
                case "send": Send(words); break;
                case "touch":
                case "leave":
                    // With no OTHER word, the contact is made with the first object tagged Player,
                    // so touch Lava pairs the lava with the player; with no player in play this
                    // throws, and the catch below reports it.
                    var other = words.Length > 2 ? Find(words[2]) : GameObject.FindGameObjectsWithTag("Player").FirstOrDefault() ?? throw new Exception("no player in play");
                    if (!Engine.Contact(Find(words[1]), other, words[0] == "touch")) Console.WriteLine("(no contact: a collider is off, an object inactive or the pair ignored)");
                    break;
                // Only key escape is accepted: key with another word falls to the help text, and
                // key alone throws and is caught.
                case "key" when words[1] == "escape": Engine.KeyUp(KeyCode.Escape); break;
                case "show": Show(Find(words[1])); break;
                default: Console.WriteLine("commands: wait SECONDS | click BUTTON | send OBJECT METHOD [NUMBER] | touch NAME [OTHER] | leave NAME [OTHER] | key escape | show NAME"); break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
        }
    }

    /// <summary>
    /// Invariant culture, so 0.5 parses the same under any system locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    // The active object of that name, else an inactive one.
    public static GameObject Find(string name) =>
        Engine.Objects.Where(g => g.name == name).OrderByDescending(g => g.activeInHierarchy).FirstOrDefault() ?? throw new Exception("no object named " + name);

    // The scene's only wiring that sends messages: the hold-to-move pad, each message to
    // GameplayController with the pad control that sends it.
    static readonly Dictionary<string, string> padMessages = new Dictionary<string, string>
    {
        ["MovePlayerLeft"] = "LeftPad", ["MovePlayerRight"] = "RightPad", ["MovePlayerStop"] = "RightPad",
        ["JumpPlayer"] = "JumpPad", ["Crouch"] = "CrouchPad", ["UnCrouch"] = "CrouchPad",
    };

    /// <summary>
    /// The message goes only while its pad control is active in the hierarchy. A fourth word
    /// becomes the float argument, else the argument is null.
    /// </summary>
    static void Send(string[] words)
    {
        // Only message names listed in padMessages, sent to the object named GameplayController,
        // pass this check; anything else prints the list of allowed messages.
        if (words[1] != "GameplayController" || !padMessages.TryGetValue(words[2], out var pad))
            Console.WriteLine("can't send " + words[1] + " " + words[2] + ": only the pad's messages to GameplayController are wired (" + string.Join(", ", padMessages.Keys) + ")");
        else if (!Find(pad).activeInHierarchy)
            Console.WriteLine("can't send " + words[2] + ": the pad is hidden");
        else
            Find(words[1]).SendMessage(words[2], words.Length > 3 ? Number(words[3]) : null);
    }

    static void Click(GameObject target, string name)
    {
        var button = target.GetComponent<Button>();
        // A click needs a Button component on an active object that reports IsInteractable. Its
        // onClick listeners are then invoked directly, with no pointer event.
        if (button != null && target.activeInHierarchy && button.IsInteractable()) button.onClick.Invoke();
        else Console.WriteLine("can't click " + name + ": it is hidden or not interactable");
    }

    // As the inspector shows it: each component's public simple fields and values.
    static void Show(GameObject target)
    {
        // Prints one header line (name, tag, active state and world position), then one line per
        // component.
        Console.WriteLine(target.name + " [" + target.tag + "] " + (target.activeInHierarchy ? "active" : "inactive") + " at " + target.transform.position);
        foreach (var component in target.GetComponents<Component>())
        {
            var type = component.GetType();
            // Public instance fields and properties are both gathered; properties declared on
            // Component itself and indexed properties are left out.
            var fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public).Select(f => (f.Name, Value: f.GetValue(component)));
            var properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p => p.DeclaringType != typeof(Component) && p.GetIndexParameters().Length == 0)
                .Select(p => (p.Name, Value: p.GetValue(component)));
            // Only strings, Unity objects and non-null value types are printed, so null members
            // and collections drop out; GameObject and Component values print as their object's
            // name.
            var shown = fields.Concat(properties).Where(v => v.Value is string || v.Value is UnityEngine.Object || v.Value?.GetType().IsValueType == true)
                .Select(v => v.Name + "=" + (v.Value is GameObject g ? g.name : v.Value is Component c ? c.gameObject.name : v.Value));
            Console.WriteLine("  " + type.Name + ": " + string.Join(", ", shown));
        }
    }
}
