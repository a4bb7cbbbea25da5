// The start: plays the engine's part for the scripts in src/. It builds the three scenes in code,
// as the scenes' inspectors would wire them, runs frames, and turns typed lines into taps and clicks.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public static class Start
{
    /// <summary>
    /// Each frame advances time by this step, so a typed "wait 1" runs 30 frames and "wait 0.1"
    /// runs 3.
    /// </summary>
    const float FrameTime = 1f / 30;
    /// <summary>
    /// Set through the Application.quitting handler; once it is true, Main stops reading lines.
    /// </summary>
    public static bool quit;

    static void Main()
    {
        Begin();
        string line;
        while (!quit && (line = Console.ReadLine()) != null) Do(line);
    }

    /// <summary>Hands the engine the scene list and loads the menu.</summary>
    public static void Begin()
    {
        // Cleared first, so a quit from an earlier run does not stop the next one.
        quit = false;
        // Removing before adding leaves one handler when Begin runs more than once, as the tests
        // do before each case.
        Application.quitting -= Quit;
        Application.quitting += Quit;
        // The order fixes the build indices: LoadScene(0) below picks Menu, and a scene loaded by
        // name is looked up by these strings.
        SceneManager.scenes = new System.Collections.Generic.List<(string, Action)> { ("Menu", Menu), ("Model", Model), ("Video", Video) };
        // Feeding no fingers clears touches left from an earlier run, so the next typed touch
        // starts with phase Began.
        Input.Feed();
        // LoadScene only records the request; Finish then clears the engine, builds the menu and
        // gives its active scripts Start.
        SceneManager.LoadScene(0);
        SceneManager.Finish();
    }

    static void Quit() => quit = true;

    /// <summary>One user action.</summary>
    public static void Do(string line)
    {
        // Extra spaces are dropped. The words after the first are parsed with the invariant
        // culture, and a word that fails to parse becomes NaN, which makes numeric false; "wait x"
        // therefore falls to the default branch and prints not understood.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
        bool numeric = numbers.Length > 0 && !numbers.Any(float.IsNaN);
        switch (words.FirstOrDefault())
        {
            // Finish runs right after the click, so a scene load that the clicked method asks for
            // is built before the next line. A method that no script has falls through to not
            // understood.
            case "click" when words.Length == 2 && Click(words[1]):
                SceneManager.Finish();
                break;
            case "touch" when numeric && (numbers.Length == 2 || numbers.Length == 4):
                // Numbers are paired into fingers: "touch 150 300 200 300" puts two fingers down,
                // at (150, 300) and (200, 300), for one frame.
                Frame(Enumerable.Range(0, numbers.Length / 2).Select(i => new Vector2(numbers[2 * i], numbers[2 * i + 1])).ToArray());
                break;
            case "wait" when numeric && numbers.Length == 1:
                // Seconds are rounded to whole frames, with at least one: 0.1 / (1/30) gives 3
                // frames, while 0.01 or a negative value still gives 1.
                int frames = Math.Max(1, (int)Math.Round(numbers[0] / FrameTime));
                for (int i = 0; i < frames; i++) Frame();
                break;
            // Only the first slider found is set, and one frame follows so that scripts read the
            // new value in their Update.
            case "slide" when numeric && numbers.Length == 1 && Engine.Components<Slider>().Count > 0:
                Engine.Components<Slider>()[0].value = numbers[0];
                Frame();
                break;
            case "show" when words.Length == 1:
                // Printing starts at each object that has no parent; Show walks down through the
                // children from there.
                foreach (GameObject root in Engine.objects.Where(o => o.transform.parent == null)) Show(root.transform, "");
                break;
            default:
                Console.WriteLine("not understood: " + line);
                break;
        }
    }

    /// <summary>One frame with these fingers down.</summary>
    static void Frame(params Vector2[] fingers)
    {
        // Fingers are fed before the frame, so scripts see them in this frame's Update. Frames run
        // by wait feed no fingers, which lifts every finger, so a touch after a wait starts as
        // Began, while consecutive touch lines keep the finger down as Moved.
        Input.Feed(fingers);
        Engine.Frame(FrameTime);
    }

    /// <summary>A button press: calls the public method on every script of the loaded scene that has it.</summary>
    static bool Click(string method)
    {
        // GetMethod with an empty type list matches only public methods, instance or static, that
        // take no parameters; all matches are collected before any of them is called.
        MonoBehaviour[] scripts = Engine.Components<MonoBehaviour>().Where(s => s.GetType().GetMethod(method, Type.EmptyTypes) != null).ToArray();
        foreach (MonoBehaviour script in scripts) Engine.Send(script, method);
        // False lets Do report the line as not understood.
        return scripts.Length > 0;
    }

    static void Show(Transform t, string indent)
    {
        // An inactive object is left out together with its whole subtree.
        if (!t.gameObject.activeInHierarchy) return;
        string line = $"{indent}{t.name} at {t.position} rotation {t.eulerAngles} scale {t.localScale}";
        foreach (Component c in t.gameObject.components)
        {
            // Each listed component type adds its state to the line; any other component adds
            // nothing.
            line += c switch
            {
                Animator a => string.Concat(a.bools.Select(b => $" {b.Key}={b.Value}")),
                AudioSource a => a.isPlaying ? " sound playing" : " sound stopped",
                VideoPlayer v => v.isPlaying ? " video playing" : " video paused",
                Image i => " sprite " + i.sprite?.name,
                RectTransform r => " size " + r.sizeDelta,
                Slider s => FormattableString.Invariant($" value {s.value}"),
                Scrollbar s => FormattableString.Invariant($" value {s.value}"),
                _ => ""
            };
        }
        Console.WriteLine(line);
        // Each level of depth indents by two more spaces.
        foreach (Transform child in t.children) Show(child, indent + "  ");
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject o = new GameObject(name);
        // Positions given here are world units and stay where they are set; parenting only builds
        // the hierarchy that activity and child order depend on.
        o.transform.SetParent(parent?.transform);
        o.transform.position = new Vector3(x, y, 0);
        o.SetActive(active);
        return o;
    }

    static BoxCollider Box(GameObject o, float width, float height)
    {
        BoxCollider box = o.AddComponent<BoxCollider>();
        // Depth is 1, so boxes at z 0 overlap in z for the trigger test. The half size is also
        // scaled by the object's own localScale.
        box.size = new Vector3(width, height, 1);
        return box;
    }

    static void Menu() => Make("Canvas").AddComponent<Mainscen>();

    /// <summary>The model as the target-tracking camera spawns it, with its camera and UI.</summary>
    static void Model()
    {
        Slider zoom = Make("Zoom Slider").AddComponent<Slider>();
        zoom.value = 5;
        GameObject camera = Make("Main Camera");
        // The camera sits at z -10, and taps become rays along +z from the screen x and y at that
        // depth.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraZoom>().rotationSlider = zoom;

        GameObject main = Make("Main(Clone)");
        main.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        main.AddComponent<RotateObject>().RotateOn = true;
        main.AddComponent<ScleObject>();
        GameObject turbine = Make("Turbine", main);
        SpinFan spin = Make("Blades", turbine).AddComponent<SpinFan>();
        spin.Speed = 90;
        spin.Z = true;
        GameObject exploded = Make("Exploded", turbine);
        exploded.AddComponent<Animator>();
        exploded.AddComponent<ExplodeAnimation>();
        Make("Half", turbine);
        Make("Whole", turbine);

        string[] parts = { "Anemometer", "Controller", "Gearbox", "Generator", "Yaw", "Brake", "Rotor", "WindVane", "LowSpeedShaft", "HighSpeedShaft", "Tower", "Blade", "Nacelle" };
        // Parts starts inactive, so none of its boxes can be hit until a script shows it.
        GameObject set = Make("Parts", main, active: false);
        // Part i stands at x 100 + 50i, y 300, with a 40 by 40 box. Anemometer is at 100, and
        // Controller is at 150, covering x 130 to 170.
        for (int i = 0; i < parts.Length; i++) Box(Make(parts[i], set, 100 + 50 * i, 300), 40, 40);
        GameObject power = Make("Power Particles", set, active: false);
        // The 13 parts fill children 0 to 12, and the power group is made as child 13. Moving
        // child 12, Nacelle, to the end shifts the power group down to index 12.
        set.transform.GetChild(12).SetParent(set.transform); // the power group stands as child 12, where PowerSupply finds it
        Patrol spark = Make("Spark", power).AddComponent<Patrol>();
        spark.Main = main.transform;
        // The way points lie at (0, 0), (1, 0) and (1, 1) in world units.
        spark.wayPoints = new[] { Make("Point 0", power).transform, Make("Point 1", power, 1).transform, Make("Point 2", power, 1, 1).transform };

        GameObject canvas = Make("Canvas");
        ButtonsScript buttons = Make("Buttons", canvas).AddComponent<ButtonsScript>();
        buttons.gameObject.AddComponent<AudioSource>();
        buttons.doneButton = Make("Done", canvas);
        buttons.focus = Make("Focus", canvas);
        buttons.switchButton = Make("Switch", canvas);
        PowerSupply powerSupply = Make("Power", canvas).AddComponent<PowerSupply>();
        powerSupply.gameObject.AddComponent<AudioSource>();
        DetailsOnTouch details = Make("Details", canvas).AddComponent<DetailsOnTouch>();
        details.offSound = powerSupply;
        details.SwitchButton = buttons.switchButton.AddComponent<Image>();
        details.Set = new Sprite { name = "Set" };
        details.Detailed = new Sprite { name = "Detailed" };
        details.CloseButton = Make("Close", canvas);
        details.Cam1Panel = Make("Cam1Panel", canvas);
        details.Cam2Panel = Make("Cam2Panel", canvas);
        details.TouchButton = Make("Touch Area", canvas).AddComponent<RectTransform>();
        // Panels are made in the order of parts, so panel i belongs to parts[i].
        details.Panels = parts.Select(part => Make(part + " Panel", canvas)).ToArray();
        Make("Scrollbar", canvas).AddComponent<Scrollbar>().gameObject.AddComponent<ScrollOnStart>();
    }

    /// <summary>The video on a cube, its skip icon and the puzzle that follows.</summary>
    static void Video()
    {
        Make("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        GameObject cube = Make("Cube", null, 400, 300);
        Box(cube, 200, 200);
        // The clip holds only a 3 second length, so it reaches its end after about 90 frames of
        // play at 30 frames a second.
        cube.AddComponent<VideoPlayer>().clip = new VideoClip { name = "Blank", length = 3 };
        Play play = cube.AddComponent<Play>();
        // The click icon gets no box, so taps pass through it. The skip icon below gets a 60 by 60
        // box, so a tap at (700, 50) hits it.
        play.clickIcon = Make("Click_Icon", null, 400, 100);
        play.SkipIcon = Make("Skip_Icon", null, 700, 50);
        Box(play.SkipIcon, 60, 60);
        play.SkipIcon.AddComponent<Skip>();

        GameObject puzzle = Make("Puzzle");
        GameObject panel = Make("Puzzle Panel", puzzle);
        puzzle.AddComponent<Puzzle>().PuzzlePanel = panel;
        GameObject piece = Make("Piece", panel, 200, 300);
        Box(piece, 100, 100);
        piece.AddComponent<ImageMove>();
        GameObject target = Make("Target", panel, 600, 300);
        // Only the target is a trigger. Once the piece's box is within 100 units of it on x and y,
        // the target's scripts get OnTriggerEnter; at the start, the two are 400 apart.
        Box(target, 100, 100).isTrigger = true;
        Success success = target.AddComponent<Success>();
        success.colorImage = Make("Color Image", panel);
        success.SuccessImage = Make("Success Image", panel);
    }
}
