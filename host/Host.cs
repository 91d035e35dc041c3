// The engine's part for the game's scripts: loads the scenes, runs the frames and passes on the
// player's typed commands, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using EVP;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        // The scene builders have to be registered before the first load, because Engine.Frame
        // looks up the pending scene's builder by name when it applies the load.
        Scenes.Register();
        Load("MainMenu");
        string line;
        // The loop ends on any of three conditions: Engine.Quit is set, input ends (ReadLine gives
        // null), or a line reads "quit" after trimming. Quit is only checked between commands, so
        // a command's frames always finish first.
        while (!Engine.Quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Do(line);
        }
    }

    public static void Load(string scene)
    {
        // LoadScene only records the scene as pending. Nothing is destroyed or built until Step
        // runs a frame.
        SceneManager.LoadScene(scene);
        Step();
    }

    // Runs a frame, and one more after each scene load so that the new scene starts.
    static void Step()
    {
        // The first frame applies the pending load and returns true. The next frame runs Awake,
        // Start and Update for the new scene. If a script in that frame asks for another load, the
        // loop follows it, so a chain of loads is followed until a frame ends with none.
        while (Engine.Frame())
        {
        }
    }

    public static void Do(string line)
    {
        // Only spaces separate words, and runs of spaces give no empty words. A tab stays inside a
        // word.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        // A missing argument becomes the empty string. Then drive and wait report a
        // FormatException, and enter, leave, hit and part find no object with that tag.
        string arg = words.Length > 1 ? words[1] : "";
        try
        {
            switch (words[0])
            {
                case "click":
                    // Every word after the target is parsed as an int and boxed, because
                    // MethodInfo.Invoke takes object[]. For example, "click
                    // VehicleSelection.SelectVehicle 1" calls SelectVehicle(1). A word that is not
                    // an integer gives a FormatException, which is reported below.
                    Click(arg, words.Skip(2).Select(w => (object)int.Parse(w)).ToArray());
                    break;
                case "enter":
                    Touch(arg, "OnTriggerEnter");
                    break;
                case "leave":
                    Touch(arg, "OnTriggerExit");
                    break;
                case "hit":
                    Touch(arg, "OnCollisionEnter");
                    break;
                case "part":
                    Touch(arg, "OnCollisionExit");
                    break;
                case "drive":
                    // The speed is parsed with the invariant culture, so "2.5" means two and a
                    // half whatever the machine's locale.
                    Bus().GetComponent<VehicleController>().speed = float.Parse(arg, CultureInfo.InvariantCulture);
                    Step();
                    break;
                case "wait":
                    // Seconds become frames of 1/60 s, rounded, so "wait 1.5" runs 90 frames. A
                    // scene load during the wait still takes effect at the end of its frame, and
                    // the new scene's first frame counts among the 90.
                    for (int i = 0; i < Math.Round(double.Parse(arg, CultureInfo.InvariantCulture) * 60); i++)
                    {
                        Engine.Frame();
                    }
                    break;
                case "show":
                    Console.WriteLine("scene " + Engine.Scene);
                    // Find gives the first active object named Canvas in creation order. Each
                    // scene builder makes exactly one.
                    Show(GameObject.Find("Canvas").transform, "  ");
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0] + " (click, enter, leave, hit, part, drive, wait, show, quit)");
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is InvalidOperationException)
        {
            Console.WriteLine(words[0] + ": " + e.Message);
        }
    }

    // What a button's OnClick does: calls a public method on the live component of that type.
    static void Click(string target, object[] args)
    {
        string[] parts = target.Split('.');
        // The target is split on every dot, so only a type with no namespace can be named. "A.B.C"
        // has three parts and is rejected.
        Type type = typeof(GameManagers).Assembly.GetType(parts[0]);
        if (type == null || parts.Length != 2)
        {
            throw new InvalidOperationException("write Type.Method with a script's type, not " + target);
        }
        // The component must be of exactly that type, not a subclass, and sit on an object active
        // in the hierarchy. The first one in creation order wins. Assets taken out with
        // Engine.Prefab are not in Objects, so they are never chosen.
        Component component = Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Component>()).FirstOrDefault(c => c.GetType() == type);
        MethodInfo method = type.GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance);
        if (component == null || method == null || method.GetParameters().Length != args.Length)
        {
            throw new InvalidOperationException("no live " + parts[0] + " with a public " + parts[1] + " taking " + args.Length + " number(s)");
        }
        try
        {
            method.Invoke(component, args);
        }
        catch (TargetInvocationException e)
        {
            // An exception thrown by the called method is printed but does not stop the command,
            // and the frames below still run.
            Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
        }
        // Stepping after the call lets a scene load that the method asked for take effect before
        // the next command.
        Step();
    }

    static GameObject Bus()
    {
        // The bool test on GameManagers.GameIns also treats a destroyed instance as absent.
        if (Engine.Scene != "GamePlay" || !GameManagers.GameIns)
        {
            throw new InvalidOperationException("no bus outside a round");
        }
        return GameManagers.GameIns.m_MyPlayer;
    }

    // The bus enters or leaves a trigger, or hits or comes away from a body, tagged so.
    static void Touch(string tag, string message)
    {
        GameObject bus = Bus();
        // Only live objects count, and the first one created with the tag is used.
        GameObject other = GameObject.FindGameObjectsWithTag(tag).FirstOrDefault();
        if (other == null)
        {
            throw new InvalidOperationException("no live object tagged " + tag);
        }
        Collider collider = other.GetComponent<Collider>();
        bool collision = message.StartsWith("OnCollision");
        // A trigger message carries the other object's Collider. A collision message carries a
        // Collision whose single contact names that Collider. SendMessage delivers it to every
        // behaviour on the bus that has a method of that name.
        bus.SendMessage(message, collision ? new Collision { gameObject = other, contacts = new[] { new ContactPoint { otherCollider = collider } } } : collider);
        Step();
    }

    static void Show(Transform parent, string indent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            GameObject g = parent.GetChild(i).gameObject;
            // An inactive object is skipped together with all its children, so closed panels and
            // their contents print nothing.
            if (!g.activeSelf)
            {
                continue;
            }
            Text text = g.GetComponent<Text>();
            Image image = g.GetComponent<Image>();
            // As an example, the Label "Kmh" made by Scenes.GamePlay with text "0" prints as `
            // Kmh "0"`. An Image with fillAmount 0.5 adds " 0.50". The Text and Image tests are
            // bool tests, so a missing component adds nothing.
            Console.WriteLine(indent + g.name + (text ? " \"" + text.text + "\"" : "") + (image ? " " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : ""));
            Show(g.transform, indent + "  ");
        }
    }
}
