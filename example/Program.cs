// Does Unity's part for the scripts in src/ over the UnityEngine stand-in: builds the scene in code,
// reads one line of standard input a frame (N frames when it starts with a number N), runs the
// frames and prints what a player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The static fields hold the one scene that Build makes and that Feed, Show and the tests read;
/// each Build replaces it after Engine.Reset empties the engine's lists.
/// </summary>
public static class Program
{
    public static GameObject cam, player;
    public static controller Controller => cam.GetComponent<controller>();

    public static void Main(string[] args)
    {
        Build(args.Length > 0 ? args[0] : "mainControler");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Feed(line));
        }
    }

    static GameObject Make(string name, GameObject parent, float x, float y, float z = 0)
    {
        var g = new GameObject(name);
        // A null parent leaves the object at the top level; the parent is set before the position,
        // so the world position given is stored as an offset from the parent.
        g.transform.parent = parent?.transform;
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    static GameObject Bar(string name, GameObject parent)
    {
        var g = new GameObject(name);
        // A bar gets a RectTransform in place of its Transform so that Width can read its
        // sizeDelta; with no position set, it sits where its parent is.
        g.AddComponent<RectTransform>().parent = parent.transform;
        return g;
    }

    static GameObject Solid(string name, string tag, float x, float y, string layer = "Default")
    {
        var g = Make(name, null, x, y);
        g.tag = tag;
        g.layer = LayerMask.NameToLayer(layer);
        g.AddComponent<Collider2D>();
        return g;
    }

    /// <summary>The scene, with the player script of that name on the player "1".</summary>
    public static void Build(string script)
    {
        Engine.Reset();
        // Show's number formatting and float.Parse in Point follow the current culture, so this
        // keeps the decimal mark as '.' for both input and output.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        cam = Make("Main Camera", null, 0, 0, -10);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        // Placed at world (15, 3, 10), which is stored as an offset of (15, 3, 20) from the
        // camera; Show finds it through the camera because the joystick's base has the same name.
        Make("background", cam, 15, 3, 10);
        var canvas = Make("Canvas", cam, 0, 0);
        var p = Make("p", canvas, -4, 4);
        Bar("backGround_p", p);
        Bar("pow", p);
        p.AddComponent<power>();
        var h = Make("h", canvas, 2, 4).AddComponent<health>();
        h.background_gobj = Bar("backGround_h", h.gameObject);
        h.cur_gobj = Bar("hp", h.gameObject);
        // Base of the joystick at world (-4.5, -2.5): with the camera at x 0 and orthographicSize
        // 5 on an 800 by 600 screen, this is screen point (130, 150), the point from which the
        // tests measure touches.
        var background = Make("background", Make("joystick", canvas, -4.5f, -2.5f), -4.5f, -2.5f);
        Make("handle", background, -4.5f, -2.5f).AddComponent<MyjoyStick>();
        Make("button1", canvas, 5, -3.5f).AddComponent<button>().thekeyCode = KeyCode.J;
        Make("button2", canvas, 3, -3.5f).AddComponent<button>().thekeyCode = KeyCode.Space;
        // Engine.Frame runs Start and Update in the order components are added, so the controller
        // runs after every canvas part and before the player script added below.
        cam.AddComponent<controller>();

        player = Solid("1", "Untagged", -1, -2);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<ConstantForce2D>();
        switch (script)
        {
            case "headMain":
                player.AddComponent<headMain>().api = cam;
                break;
            case "testerHead":
                player.AddComponent<testerHead>().api = cam;
                break;
            case "mainControler":
                var m = player.AddComponent<mainControler>();
                m.api = cam;
                m.animator = player.AddComponent<Animator>();
                break;
            default:
                throw new ArgumentException("no player script " + script);
        }

        Solid("ground", "ground", 0, -4, "groundLay");
        Solid("dieGround", "dieGround", 0, -20);
        foreach (var (name, x, start) in new[] { ("gm-1", 35f, 0f), ("gm-2", 59.5f, 20f) })
        {
            var platform = Solid(name, "ground", x, -5, "groundLay").AddComponent<往复运动>();
            platform.start = start;
            platform.stop = start + 10;
        }
        var trigger = Solid("trigger", "Untagged", 30, -4);
        trigger.GetComponent<Collider2D>().isTrigger = true;
        trigger.AddComponent<triger>();
    }

    /// <summary>One line of input: its frames, then what a player would see.</summary>
    public static string Feed(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        int frames = 1;
        // A leading whole number sets the frame count, so "60 D" holds D for 60 frames and "0"
        // only prints; a negative count runs no frame.
        if (words.Count > 0 && int.TryParse(words[0], out var n))
        {
            frames = n;
            words.RemoveAt(0);
        }
        // Keys, touches, mouse and contacts last only for this line's frames; the engine's
        // last-frame key set is not cleared here, so a key held on two lines in a row counts as
        // pressed down only at the start of the first.
        Input.keys.Clear();
        Input.touches.Clear();
        Input.mouse = null;
        Engine.contacts.Clear();
        foreach (var word in words)
        {
            // Each word is touch=x,y or mouse=x,y in screen pixels, on=name for a contact between
            // the player and that object, or a KeyCode name spelled exactly as in the enum, since
            // Enum.Parse is case-sensitive here.
            var part = word.Split('=');
            switch (part[0])
            {
                case "touch":
                    Input.touches.Add(Point(part[1]));
                    break;
                case "mouse":
                    Input.mouse = Point(part[1]);
                    break;
                case "on":
                    Engine.contacts.Add((player.GetComponent<Collider2D>(), GameObject.Find(part[1]).GetComponent<Collider2D>()));
                    break;
                default:
                    Input.keys.Add(Enum.Parse<KeyCode>(word));
                    break;
            }
        }
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
        return Show();
    }

    static Vector2 Point(string xy) => new Vector2(float.Parse(xy.Split(',')[0]), float.Parse(xy.Split(',')[1]));

    public static float Width(string bar) => GameObject.Find(bar).GetComponent<RectTransform>().sizeDelta.x;

    static string Show()
    {
        var c = Controller;
        var handle = GameObject.Find("handle").transform;
        var animator = player.GetComponent<Animator>();
        var shown = $"t={Time.time:F2} pos={player.transform.position} vel={player.GetComponent<Rigidbody2D>().velocity} force={player.GetComponent<ConstantForce2D>().force} facing={player.transform.eulerAngles.y}"
            + $" input={c.GetUserInput()} handle={handle.position} base={handle.parent.localEulerAngles.z:F1}"
            + $" health={c.GetHealth():F2}/{c.GetHealth_max():F2} power={c.GetPower():F2} bars={Width("hp"):F2}/{Width("pow"):F2} alive={c.GetState()}"
            + $" camera={cam.transform.position.x:F2} background={cam.transform.Find("background").position.x:F2}";
        // Only the mainControler scene has an Animator; a parameter not yet set prints as blank.
        if (animator != null)
        {
            shown += $" speed={animator.parameters.GetValueOrDefault("speed"):F2} jump={animator.parameters.GetValueOrDefault("jump")}";
        }
        return shown + $" platforms={GameObject.Find("gm-1").transform.position.x:F2},{GameObject.Find("gm-2").transform.position.x:F2}";
    }
}
