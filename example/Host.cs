// The host: what the Unity player and a person at it do for the game's scripts. It loads a level (the example's
// scene builders stand in for Unity's scene files), runs frames, and feeds keys, mouse and clicks; `show` tells
// what a person would see: the shown UniSWF clips, the GUI buttons, the player.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using pumpkin.display;
using pumpkin.events;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Stays -1 until Start loads a level; once it passes 1, Command returns false and the
    /// program's read loop stops, since only levels 0 and 1 have builders here.
    /// </summary>
    public static int level { get; private set; } = -1;

    // Starts a fresh engine with PlayerPrefs kept in prefsPath, and loads the level.
    public static void Start(int startLevel, string prefsPath)
    {
        Engine.Reset(prefsPath);
        // The loader is set before the first Load so that a level change asked for by a script,
        // which Step handles after clearing the scene, is rebuilt through Load as well.
        Engine.LevelLoader = Load;
        Load(startLevel);
    }

    public static void Load(int index)
    {
        level = index;
        // Any other index only prints a line, leaving the scene that Step has already emptied.
        if (index == 0) Levels.Title();
        else if (index == 1) Levels.Game();
        else Console.WriteLine("level " + index + ": the ending, which has no scripts here");
    }

    // The folder holding stubs/updates, found upward from where the program runs.
    public static string Root
    {
        get
        {
            // Climbs from the program's folder through each parent, so a run from a build output
            // folder still finds the project root; with no match it falls back to the working
            // folder.
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
                if (Directory.Exists(Path.Combine(dir.FullName, "stubs", "updates"))) return dir.FullName;
            return Directory.GetCurrentDirectory();
        }
    }

    /// <summary>
    /// A stage counts as shown only on an object active in the hierarchy, with the behaviour
    /// enabled and its camera, if it has one, enabled; an overlay whose camera is switched off
    /// stays out of every lookup and out of Show.
    /// </summary>
    public static IEnumerable<MovieClipOverlayCameraBehaviour> ShownStages() =>
        Engine.Scene.Where(g => g.activeInHierarchy)
            .Select(g => g.GetComponent<MovieClipOverlayCameraBehaviour>())
            .Where(s => s != null && s.enabled && (s.camera == null || s.camera.enabled));

    // The topmost shown clip of that name, or of that symbol.
    public static MovieClip Clip(string name)
    {
        // Stages are searched last first, and within a stage the last match wins because addChild
        // moves a clip to the end; the first stage with any match, by name or else by symbol,
        // decides, even if a lower stage matches by name.
        foreach (var s in ShownStages().Reverse())
        {
            var found = s.stage.shown.OfType<MovieClip>().LastOrDefault(c => c.name == name)
                ?? s.stage.shown.OfType<MovieClip>().LastOrDefault(c => c.symbol == name);
            if (found != null) return found;
        }
        return null;
    }

    public static bool MouseDown(string name) => Press(Clip(name) ?? Missing(name), MouseEvent.MOUSE_DOWN, true);
    /// <summary>
    /// When no shown clip matches, Missing prints it and Press returns false without stepping a
    /// frame.
    /// </summary>
    public static bool MouseUp(string name) => Press(Clip(name) ?? Missing(name), MouseEvent.MOUSE_UP, false);

    // A press and release on the same clip, as a finger does.
    public static bool Click(string name)
    {
        var clip = Clip(name) ?? Missing(name);
        // Two frames pass, one after the press and one after the release.
        return Press(clip, MouseEvent.MOUSE_DOWN, true) && Press(clip, MouseEvent.MOUSE_UP, false);
    }

    static MovieClip Missing(string name) { Console.WriteLine("no shown clip " + name); return null; }

    static bool Press(MovieClip clip, string type, bool pressed)
    {
        if (clip == null) return false;
        // The pointer is put on the clip's x and y first so mouse positions read by scripts are
        // over the clip; listeners then run at once from dispatchEvent, before the Step that lets
        // Update see the button change.
        Engine.MouseMove(clip.x, clip.y);
        Engine.MouseButton(pressed);
        clip.dispatchEvent(new MouseEvent(type));
        Engine.Step();
        return true;
    }

    public static void Mouse(float x, float y) { Engine.MouseMove(x, y); Engine.Step(); }

    public static void Drag(float x1, float y1, float x2, float y2)
    {
        Engine.MouseMove(x1, y1);
        Engine.MouseButton(true);
        Engine.Step();
        // Six equal moves, one frame each: from (0,0) to (60,30) the pointer visits (10,5),
        // (20,10) and on to (60,30); with the press and release frames a drag takes eight frames.
        for (int i = 1; i <= 6; i++) { Engine.MouseMove(x1 + (x2 - x1) * i / 6, y1 + (y2 - y1) * i / 6); Engine.Step(); }
        Engine.MouseButton(false);
        Engine.Step();
    }

    public static void Down(KeyCode key) { Engine.KeyDown(key); Engine.Step(); }
    public static void Up(KeyCode key) { Engine.KeyUp(key); Engine.Step(); }
    public static void Key(KeyCode key) { Down(key); Up(key); }
    /// <summary>
    /// The label is only stored; the next Step's OnGUI pass consumes it and then clears it.
    /// </summary>
    public static void Gui(string label) { Engine.ClickGui(label); Engine.Step(); }
    public static void Wait(float seconds) => Engine.Run(seconds);

    public static void Joy(float x)
    {
        var joystick = GameObject.FindGameObjectWithTag("joystick");
        // With no object tagged joystick nothing is sent, but the frame still steps.
        if (joystick != null) joystick.SendMessage("xmove", x);
        Engine.Step();
    }

    public static string Show()
    {
        var text = new StringBuilder();
        foreach (var s in ShownStages())
        {
            text.AppendLine("stage " + s.gameObject.name + ":");
            // Empty clip names print as "-", the frame shows as current/total, and positions are
            // rounded to whole units.
            foreach (var c in s.stage.shown.OfType<MovieClip>())
                text.AppendLine(string.Format(CultureInfo.InvariantCulture, "  {0} ({1}) {2}/{3} x={4:0} y={5:0}",
                    c.name == "" ? "-" : c.name, c.symbol, c.currentFrame, c.totalFrames, c.x, c.y));
        }
        if (Engine.GuiShown.Count > 0) text.AppendLine("gui: " + string.Join(" ", Engine.GuiShown));
        var spot = GameObject.FindGameObjectWithTag("playerspot");
        if (spot != null)
        {
            // The manager lookups use ?. so a missing manager leaves state, hp and the lit spot
            // and path blank instead of failing.
            var manager = GameObject.FindGameObjectWithTag("gamemanager")?.GetComponent<gamemanager>();
            var at = spot.GetComponent<at>();
            text.AppendLine(string.Format(CultureInfo.InvariantCulture, "player: x={0:0.00} road={1} state={2} hp={3:0.##}",
                spot.transform.position.x, at.localroad?.name, manager?.playerstate, manager?.myhp));
            var hand = manager?.transform.FindChild("ui_hand").GetComponent<uicamera_handcircle>().localspot;
            var foot = manager?.transform.FindChild("ui_foot").GetComponent<uicamera_footcircle>().localpath;
            text.AppendLine("lit: spot=" + (hand == null ? "-" : hand.name) + " path=" + (foot == null ? "-" : foot.name));
            // Only renderers under the player's current road whose material has a texture are
            // listed; with no road the null skips the line.
            var painted = at.localroad?.GetComponentsInChildren(typeof(Renderer)).Cast<Renderer>().Where(r => r.material.mainTexture != null);
            if (painted != null && painted.Any())
                text.AppendLine("room: " + string.Join(" ", painted.Select(r => r.gameObject.name + "=" + r.material.mainTexture.name)));
        }
        return text.ToString();
    }

    // One typed command; false when the run should end.
    public static bool Command(string line)
    {
        var p = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are skipped and keep the run going.
        if (p.Length == 0 || p[0].StartsWith("#")) return true;
        float F(int i) => float.Parse(p[i], CultureInfo.InvariantCulture);
        // Key names match without regard to case, so "space" gives KeyCode.Space.
        KeyCode K() => Enum.Parse<KeyCode>(p[1], true);
        // Clip names and GUI labels may hold spaces; they are rejoined with single spaces, so runs
        // of spaces collapse to one.
        string rest = string.Join(" ", p.Skip(1));
        try
        {
            switch (p[0])
            {
                case "down": Down(K()); break;
                case "up": Up(K()); break;
                case "key": Key(K()); break;
                case "mouse": Mouse(F(1), F(2)); break;
                case "click": Click(rest); break;
                case "mousedown": MouseDown(rest); break;
                case "mouseup": MouseUp(rest); break;
                case "drag": Drag(F(1), F(2), F(3), F(4)); break;
                case "joy": Joy(F(1)); break;
                case "gui": Gui(rest); break;
                case "wait": Wait(F(1)); break;
                case "show": Console.Write(Show()); break;
                case "quit": return false;
                default: Console.WriteLine("unknown command: " + p[0]); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            // A bad number, a missing argument or an unknown key name is reported and the run goes
            // on; other exceptions are not caught here.
            Console.WriteLine("bad command: " + line);
        }
        // The run ends when a script asked to quit or the level has moved past 1.
        return !Engine.QuitRequested && level <= 1;
    }
}
