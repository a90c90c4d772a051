/*
 * Drives the game's scripts from text commands read one line at a time from standard input, until
 * input ends. Main registers the scenes and loops, and Command splits each line into words and
 * calls the engine. A scene opened with open starts its scripts only on the next run, because
 * Start runs in the first frame. Press and Touch deliver a message to one object and then apply
 * any scene load that message asked for at once, not at the end of the next frame. Errors from
 * parsing or a missing Player end only the current command and are printed in parentheses.
 */
using System;
using System.Linq;
using AudienceNetwork;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: reads one command a line and does the engine's part (scenes, frames, clicks, the
/// player's moves, collisions). "help" lists the commands.
/// </summary>
public static class Program
{
    /// <summary>
    /// Every run advances in fixed frames of this length, so run 0.6 is Math.Round(0.6 / 0.02) = 30
    /// frames.
    /// </summary>
    const float FrameTime = 0.02f;
    const string Help = "commands: open <scene> | press <handler> [int] | run <seconds> | move <dz> [dx] | turn <heading>"
        + " | touch <tag or name> | show | where <name> | impression [handlers]";

    public static void Main()
    {
        Scenes.Register();
        Console.WriteLine(Help);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Blank lines and lines whose first character is # are skipped without an echo; a #
            // after leading spaces is not taken as a comment.
            if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try
            {
                // Exceptions thrown inside a script's Start, Update or message handler are logged
                // by the engine and never reach this catch. Only those from the command itself do,
                // such as a bad number or a scene with no Player object.
                Command(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("(" + e.Message + ")");
            }
        }
    }

    static GameObject Player()
    {
        // First throws when the open scene has no object named Player, as in the menu and shop
        // scenes.
        return Engine.Objects.First(o => o.name == "Player");
    }

    public static void Command(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string arg = w.Length > 1 ? w[1] : "";
        // number is the second word read as a float, or 0 when it is missing or not a number. A
        // run with a bad argument therefore runs no frames.
        float number = w.Length > 1 && float.TryParse(arg, out float f) ? f : 0;
        switch (w[0])
        {
            case "open":
                // An unknown name gives index -1, which Load reports and ignores, leaving the
                // current scene as it was.
                Engine.Load(Engine.IndexOf(arg));
                break;
            case "press":
                // The optional third word must be an integer. It is boxed so SendMessage can pass
                // it to a handler that takes one argument.
                Press(arg, w.Length > 2 ? (object)int.Parse(w[2]) : null);
                break;
            case "run":
                for (int i = (int)Math.Round(number / FrameTime); i > 0; i--) Engine.Frame(FrameTime);
                break;
            case "move":
                // The second word moves along Z and an optional third along X; the position
                // changes directly, with no physics.
                Player().transform.position += new Vector3(w.Length > 2 ? float.Parse(w[2]) : 0, 0, number);
                break;
            case "turn":
                // eulerAngles wraps the heading into 0-360, so turn -60 gives 300.
                Player().transform.eulerAngles = new Vector3(0, number, 0);
                break;
            case "touch":
                Touch(arg);
                break;
            case "show":
                Show();
                break;
            case "where":
                foreach (GameObject o in Engine.Objects.Where(o => o.activeSelf && o.name.StartsWith(arg)))
                    Console.WriteLine(o.name + " at " + o.transform.position + " heading " + o.transform.eulerAngles);
                break;
            case "impression":
                // Without an argument one handler is attached; impression 0 attaches none.
                Impression(w.Length > 1 ? (int)number : 1);
                break;
            default:
                Console.WriteLine(Help);
                break;
        }
    }

    /// <summary>A UI click: refused while its button is hidden or disabled; else the handler's object gets the message.</summary>
    static void Press(string handler, object value)
    {
        // Only handlers listed in Scenes.Buttons are checked. A click is refused when that object
        // is hidden or has a disabled Button; an object without a Button, such as a canvas, is
        // judged only by being shown.
        if (Scenes.Buttons.TryGetValue(handler, out GameObject button) && (!button.activeSelf || button.GetComponent<Button>()?.enabled == false))
        {
            Console.WriteLine("(" + button.name + " takes no click now)");
            return;
        }
        // The receiver is the first shown object with a component whose type has a public method
        // of that name. SendMessage then calls that method on every component of the object,
        // public or not.
        GameObject target = Engine.Objects.FirstOrDefault(o => o.activeSelf && o.components.Any(c => c.GetType().GetMethod(handler) != null));
        if (target == null) Console.WriteLine("(no button calls " + handler + " here)");
        else target.SendMessage(handler, value);
        // A load the handler asked for, such as LevelSelection's LoadLevel, takes effect now, so
        // the next command already sees the new scene.
        Engine.LoadPending();
    }

    /// <summary>
    /// The player runs into an object, a shown one by tag or name, else a hidden one by name: a trigger
    /// collider sends OnTriggerEnter, a solid one OnCollisionEnter.
    /// </summary>
    static void Touch(string tagOrName)
    {
        // Shown objects are matched by tag or name first. Only when none matches is a hidden one
        // taken by exact name, so a hidden checkpoint can still be touched.
        GameObject other = Engine.Objects.FirstOrDefault(o => o.activeSelf && (o.tag == tagOrName || o.name == tagOrName))
            ?? Engine.Objects.FirstOrDefault(o => o.name == tagOrName);
        Collider collider = other?.GetComponent<Collider>();
        if (collider == null)
        {
            Console.WriteLine("(nothing here is " + tagOrName + ")");
            return;
        }
        if (collider.isTrigger) Player().SendMessage("OnTriggerEnter", collider);
        else Player().SendMessage("OnCollisionEnter", new Collision(other));
        Engine.LoadPending();
    }

    static void Show()
    {
        Console.WriteLine("scene " + Engine.SceneName + " (" + Engine.SceneIndex + "), timeScale " + Time.timeScale + ", volume " + AudioListener.volume);
        // Text labels and parts named GameObject are left out of this list; the labels are printed
        // below with their text.
        Console.WriteLine("shown: " + string.Join(" ", Engine.Objects.Where(o => o.activeSelf && o.GetComponent<Text>() == null && o.name != "GameObject").Select(o => o.name)));
        foreach (GameObject o in Engine.Objects.Where(o => o.activeSelf))
        {
            Text text = o.GetComponent<Text>();
            if (text != null) Console.WriteLine("  " + o.name + ": " + text.text);
            if (o.GetComponent<Button>()?.enabled == false) Console.WriteLine("  " + o.name + ": disabled");
            if (o.GetComponent<AudioSource>()?.mute == true) Console.WriteLine("  " + o.name + ": muted");
        }
        // PlayerPrefs keeps its keys sorted, so saved values print in key order.
        Console.WriteLine("saved: " + string.Join(", ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
    }

    /// <summary>The Java side's onLoggingImpression call on a native ad's impression proxy.</summary>
    static void Impression(int handlers)
    {
        NativeAd ad = new NativeAd();
        for (int i = 1; i <= handlers; i++)
        {
            // The loop variable is copied so each handler prints its own number; capturing i would
            // make every handler print handlers + 1.
            int n = i;
            ad.NativeAdWillLogImpression += () => Console.WriteLine("impression logged by handler " + n);
        }
        // Invoke calls the proxy's onLoggingImpression by name through reflection, as the Java
        // side would, with a Java object as its argument.
        new NativeAdBridgeImpressionListenerProxy(ad, new AndroidJavaObject()).Invoke("onLoggingImpression", new object[] { new AndroidJavaObject() });
        Console.WriteLine("Audience Network SDK " + SdkVersion.Build);
    }
}
