// The start: plays the host's part that Unity would play. It registers the scene built in code as
// scene 0, runs frames of simulated time, feeds typed input and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Each simulated frame advances 1/60 s, and Wait turns seconds into a frame count by rounding.
    /// For example, Wait(0.5) runs 30 frames, Wait(0.01) rounds 0.6 up to 1 frame, and Wait(0) runs
    /// none.
    /// </summary>
    public const float FrameTime = 1f / 60;

    public static void Start()
    {
        // The quit flag is cleared first because Frames stops at once while it is set.
        PlayerLoop.quitRequested = false;
        PlayerLoop.RegisterScene(0, Scene.Build);
        PlayerLoop.LoadScene(0);
    }

    public static void Frames(int count)
    {
        // The loop stops as soon as a frame requests quit, so any frames left in the count are
        // skipped.
        for (int i = 0; i < count && !PlayerLoop.quitRequested; i++) PlayerLoop.RunFrame(FrameTime);
    }

    public static void Wait(float seconds) { Frames(Mathf.RoundToInt(seconds / FrameTime)); }

    public static void Key(KeyCode key)
    {
        // The key is set before the frame runs, so that frame's scripts can read it.
        Input.PressKey(key);
        Frames(1);
    }

    /// <summary>A drag from the middle of the screen: button down on one frame, up on the next.</summary>
    public static void Swipe(float dx, float dy)
    {
        // The screen is 540 by 960, so the drag starts at (270, 480). Scripts see the drag only as
        // the button going down here and coming up at the offset one frame later.
        var middle = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        Input.mousePosition = middle;
        Input.SetMouseButton(true);
        Frames(1);
        Input.mousePosition = middle + new Vector3(dx, dy, 0);
        Input.SetMouseButton(false);
        Frames(1);
    }

    public static void Touch(float dx, float dy)
    {
        var middle = new Vector2(Screen.width / 2f, Screen.height / 2f);
        // Three frames go by: Began at the middle, Moved halfway and Ended at the full offset. For
        // example, "touch 100 0" gives x values of 270, 320 and 370.
        foreach (var (phase, at) in new[] { (TouchPhase.Began, middle), (TouchPhase.Moved, middle + new Vector2(dx / 2, dy / 2)), (TouchPhase.Ended, middle + new Vector2(dx, dy)) })
        {
            Input.SetTouch(new UnityEngine.Touch { position = at, phase = phase });
            Frames(1);
        }
    }

    /// <summary>Clicks the named button if it is on screen; says so and does nothing otherwise.</summary>
    public static bool Click(string name)
    {
        // Names match without regard to case. HighScore and Quit each exist on two panels, so
        // FirstOrDefault(OnScreen) picks the first one whose panel can be seen.
        var button = Scene.buttons.Where(b => b.name.Equals(name, StringComparison.OrdinalIgnoreCase)).Select(b => b.button).FirstOrDefault(OnScreen);
        if (button == null)
        {
            Console.WriteLine("No " + name + " button on screen.");
            return false;
        }
        // The handler is called directly and no frame runs, so effects that need a frame show only
        // after a later command.
        button.onClick();
        return true;
    }

    static bool OnScreen(Component c)
    {
        // A component counts as hidden when it is inactive or when it or any ancestor has a
        // UIPanel with alpha of 0 or less. For example, the tutorial's OK button starts hidden
        // because its panel starts at alpha 0.
        if (!c.gameObject.activeInHierarchy) return false;
        for (var t = c.transform; t != null; t = t.parent)
        {
            var panel = t.GetComponent<UIPanel>();
            if (panel != null && panel.alpha <= 0) return false;
        }
        return true;
    }

    /// <summary>Runs one command line; false once the game has quit.</summary>
    public static bool Execute(string line)
    {
        // A null separator splits on any whitespace, and RemoveEmptyEntries drops the empty
        // strings that runs of spaces would leave.
        var words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // Blank and # lines do nothing, but they still report whether the game is running.
        if (words.Length == 0 || words[0].StartsWith("#")) return !PlayerLoop.quitRequested;
        // Invariant culture makes "0.5" parse the same whatever the machine's locale is.
        float Arg(int i) { return float.Parse(words[i], CultureInfo.InvariantCulture); }
        try
        {
            switch (words[0].ToLowerInvariant())
            {
                case "wait": Wait(Arg(1)); break;
                case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); break;
                case "swipe": Swipe(Arg(1), Arg(2)); break;
                case "touch": Touch(Arg(1), Arg(2)); break;
                case "click": Click(words[1]); break;
                default: Console.WriteLine("Commands: wait S, key NAME, swipe DX DY, touch DX DY, click NAME"); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            // Only these cases are caught: bad numbers, unknown key names (which make Enum.Parse
            // throw ArgumentException) and missing arguments. Each is reported and the loop goes
            // on; any other exception propagates.
            Console.WriteLine("Cannot read '" + line.Trim() + "': " + e.Message);
        }
        return !PlayerLoop.quitRequested;
    }

    /// <summary>Each visible panel with its labels, then the runner, what lies ahead, floating texts, the camera and the sound.</summary>
    public static string ScreenText()
    {
        var text = new StringBuilder();
        // Only panels under the UIManager that pass OnScreen are listed, one line each.
        foreach (var panel in UnityEngine.Object.FindObjectOfType<UIManager>().GetComponentsInChildren<UIPanel>().Where(OnScreen))
        {
            var labels = panel.GetComponentsInChildren<UILabel>().Select(l => l.name + ": " + l.text.TrimEnd('\n').Replace("\n", " / "));
            var buttons = panel.GetComponentsInChildren<UIButton>().Select(b => "[" + b.name.Replace("Button", "") + "]");
            // Multi-line labels are joined with " / ", and "Button" is stripped from button names.
            // The Where drops the empty entry a panel with no buttons would leave.
            text.AppendLine(panel.name + " | " + string.Join(" | ", labels.Concat(new[] { string.Join(" ", buttons) }).Where(s => s != "")));
        }
        var runner = GameObject.FindWithTag("Player");
        var animator = runner.GetComponent<Animator>();
        // When several flags are set, the first one wins in this order: flying, ascending, the
        // Jumping animator bool, then Sliding.
        string state = StaticVariables.flying ? "flying" : StaticVariables.ascending ? "ascending" : animator.GetBool("Jumping") ? "jumping" : animator.GetBool("Sliding") ? "sliding" : "on foot";
        text.AppendLine("Runner: lane " + StaticVariables.currentColumn + ", at " + runner.transform.position + ", speed " + StaticVariables.characterSpeed
            + ", " + (StaticVariables.alive ? "alive" : "dead") + ", " + state + (Time.timeScale == 0 ? ", paused" : ""));
        text.AppendLine(Ahead(runner.transform));
        var texts = UnityEngine.Object.FindObjectsOfType<TextMesh>().Select(t => t.text).ToList();
        if (texts.Count > 0) text.AppendLine("Texts: " + string.Join(", ", texts));
        var sources = UnityEngine.Object.FindObjectOfType<AudioManager>().GetComponents<AudioSource>().Where(s => s.isPlaying && s.loop).Select(s => s.clip.name).ToList();
        // Looped sources that are playing are split by which enum their clip name belongs to. Each
        // group prints "-" when it is empty.
        text.AppendLine("Camera: " + Camera.main?.name + " | music: " + string.Join(", ", sources.Where(n => Enum.IsDefined(typeof(BGMEnum), n)).DefaultIfEmpty("-"))
            + " | loops: " + string.Join(", ", sources.Where(n => Enum.IsDefined(typeof(LoopSFX2DEnum), n)).DefaultIfEmpty("-")));
        return text.ToString();
    }

    static readonly string[] Lanes = { "Left", "Middle", "Right" };
    static readonly string[] AheadTags = { "ObstaclesIndestructible", "ObstaclesDestructibleBullet", "ObstaclesDestructibleMissile", "Coin", "PowerUp" };

    /// <summary>Obstacles, coins and power-ups up to 60 units ahead along the runner's facing, by the
    /// track lane each stands in, nearest first.</summary>
    static string Ahead(Transform runner)
    {
        // The inverse rotation maps world offsets into the runner's frame, where z is straight
        // ahead and x is to the side.
        var toRunner = Quaternion.Inverse(runner.rotation);
        Vector3 Offset(Transform t) { return toRunner * (t.position - runner.position); }
        // Lanes are counted from the middle of the track: the nearest platform laid the way the runner faces.
        var track = GameObject.FindGameObjectsWithTag("Platform").Where(p => (toRunner * (p.transform.rotation * Vector3.forward)).z > 0.9f)
            .OrderBy(p => Vector3.Distance(p.transform.position, runner.position)).FirstOrDefault();
        // Without a matching platform, the runner's own x is used as the middle of the track.
        float middle = track == null ? 0 : Offset(track.transform).x;
        var lanes = Lanes.Select(l => new List<(float at, string what)>()).ToArray();
        foreach (var go in AheadTags.SelectMany(GameObject.FindGameObjectsWithTag))
        {
            var offset = Offset(go.transform);
            // Only objects between 0 and 60 units ahead are kept.
            if (offset.z < 0 || offset.z > 60) continue;
            var twoLane = go.GetComponent<ObstacleTwoLane>();
            // A two-lane blocker is placed by its obstacle child's x rather than by its root. Half
            // is half a lane width and is used to split that blocker across two lanes.
            float side = (twoLane == null ? offset.x : Offset(twoLane.obstacle.transform).x) - middle, half = StaticVariables.columnDistance / 2;
            // Off this stretch of track: beyond a turn, or left behind one where the Destroyer swung past.
            if (Mathf.Abs(side) > 2 * StaticVariables.columnDistance) continue;
            var what = (offset.z, go.name.Replace("(Clone)", "") + " " + Mathf.RoundToInt(offset.z) + (go.transform.position.y > 5 ? " (air)" : ""));
            // A two-lane blocker is entered at side minus half and at side plus half. With a lane
            // width d and side = d/2, the two positions 0 and d round to Middle and Right. The
            // lane index is clamped to the range -1 to 1 and then shifted by one.
            foreach (var s in twoLane == null ? new[] { side } : new[] { side - half, side + half })
                lanes[(int)Mathf.Clamp(Mathf.RoundToInt(s / StaticVariables.columnDistance), -1, 1) + 1].Add(what);
        }
        // Each lane lists at most its four nearest items.
        return "Ahead: " + string.Join(" | ", Lanes.Select((l, i) => l + ": " + string.Join(", ", lanes[i].OrderBy(t => t.at).Take(4).Select(t => t.what).DefaultIfEmpty("-"))));
    }

    public static void Main(string[] args)
    {
        int seedAt = Array.IndexOf(args, "--seed");
        // With "--seed N", Random is seeded so the same input gives the same run. A non-numeric N
        // makes int.Parse throw.
        if (seedAt >= 0 && seedAt + 1 < args.Length) UnityEngine.Random.InitState(int.Parse(args[seedAt + 1]));
        Start();
        // One frame runs before the first print so the scene's scripts have had a frame.
        Frames(1);
        Console.Write(ScreenText());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Blank and comment lines are skipped without an echo or a screen print.
            if (line.Trim() == "" || line.Trim().StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            bool running = Execute(line);
            Console.Write(ScreenText());
            // The loop ends when the game quits or when input runs out.
            if (!running) { Console.WriteLine("The game has quit."); break; }
        }
    }
}
