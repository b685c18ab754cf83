/*
 * Drives the game from the console: Main builds the world and the scene, runs
 * World.FramesPerSecond frames, then hands each typed line to Do until input ends or the world has
 * quit. Do switches on the first word. Control commands find a visible Button, EventTrigger or
 * Slider by path through Resolve and Visible, act on it and run one frame. Stick and touch
 * commands raise the joystick's events or set EasyTouch.current. After every command except
 * screen, Do compares a fresh Screen listing with the stored one and prints what went and what
 * came, and Look prints the game, player, camera and enemy state read from the managers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Unity's part: builds the scene, runs the frames, and turns typed lines into touches and clicks.
/// Each input command is followed by one frame; the screen lines that changed are printed after
/// each command.
/// </summary>
public static class Host
{
    /// <summary>
    /// The Screen lines as they stood after the last command; Do compares against this list and
    /// then replaces it.
    /// </summary>
    static List<string> shown = new List<string>();

    public static void Main()
    {
        World.New();
        Scene.Build();
        // The first snapshot is taken only after these frames, so the first command's report holds
        // only changes that command caused.
        World.RunFrames(World.FramesPerSecond);
        Console.WriteLine("Commands: wait S, click P, press P, release P, stick X Y | stick off, touch start | touch down DX | touch up, slide P V, screen, look, quit");
        shown = Screen();
        string line;
        // Stops at the end of input, where ReadLine gives null, or once World.hasQuit is set,
        // which is checked before the next line is read.
        while (!World.hasQuit && (line = Console.ReadLine()) != null)
        {
            Do(line);
        }
        World.Quit();
    }

    /// <summary>Runs one command line.</summary>
    public static void Do(string line)
    {
        // Splits into at most two parts, the command word and the rest, so "slide
        // UIAdPanel/HintPanel/S 0.5" gives "slide" and "UIAdPanel/HintPanel/S 0.5".
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // A command without an argument gets an empty string; for wait that reaches float.Parse,
        // which throws on an empty string.
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "wait": World.RunSeconds(Number(arg)); break;
            case "click": Input<Button>(arg, b => b.onClick.Invoke()); break;
            case "press": Input<EventTrigger>(arg, t => t.OnPointerDown(new BaseEventData())); break;
            case "release": Input<EventTrigger>(arg, t => t.OnPointerUp(new BaseEventData())); break;
            case "slide":
                // The last space splits the argument, so the path may itself hold spaces: "A/B C
                // 0.75" gives the path "A/B C" and the value 0.75.
                int space = arg.LastIndexOf(' ');
                if (space > 0) Input<Slider>(arg.Substring(0, space), s => s.value = Number(arg.Substring(space + 1)));
                else Console.WriteLine("usage: slide PATH VALUE");
                break;
            case "stick": Stick(arg); break;
            case "touch": Touch(arg); break;
            case "screen": Screen().ForEach(Console.WriteLine); break;
            case "look": Look(); break;
            case "quit": World.Quit(); break;
            default: Console.WriteLine("unknown command: " + words[0]); break;
        }
        // Enumerable.Except works on distinct lines, so a control whose value changed shows up
        // twice: a slider moving from 0.50 to 0.75 prints "gone: ... [slider 0.50]" and "shown:
        // ... [slider 0.75]".
        List<string> now = Screen();
        if (words[0] != "screen")
        {
            foreach (string s in shown.Except(now)) Console.WriteLine("  gone: " + s);
            foreach (string s in now.Except(shown)) Console.WriteLine("  shown: " + s);
        }
        shown = now;
    }

    /// <summary>
    /// Parsed with the invariant culture, so "0.5" reads the same on every system locale; text that
    /// is not a number throws FormatException.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>
    /// Acts only on a control that exists, has the component T and passes Visible; when any of
    /// these fails, a message is printed and no frame runs.
    /// </summary>
    static void Input<T>(string path, Action<T> act) where T : Component
    {
        GameObject go = Resolve(path);
        T control = go == null ? null : go.GetComponent<T>();
        if (control == null || !Visible(go))
        {
            Console.WriteLine("no visible " + typeof(T).Name + " at " + path);
            return;
        }
        act(control);
        World.RunFrames(1);
    }

    static void Stick(string arg)
    {
        // Takes the first joystick that FindObjectsOfType returns, whether or not more are
        // present.
        ETCJoystick joystick = UnityEngine.Object.FindObjectsOfType<ETCJoystick>().FirstOrDefault();
        if (joystick == null || !Visible(joystick.gameObject))
        {
            Console.WriteLine("no joystick on the screen");
            return;
        }
        string[] xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (arg == "off") joystick.onMoveEnd.Invoke();
        else if (xy.Length == 2) joystick.onMove.Invoke(new Vector2(Number(xy[0]), Number(xy[1])));
        else Console.WriteLine("usage: stick X Y | stick off");
        // The frame runs even after the usage message, so a mistyped stick command still moves
        // time on by one frame.
        World.RunFrames(1);
    }

    /// <summary>A touch starts or ends for one frame; a drag goes on until the touch ends.</summary>
    static void Touch(string arg)
    {
        // An unknown or missing word prints the usage and returns before any frame runs.
        string[] words = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "start": EasyTouch.current = new Gesture { type = EasyTouch.EvtType.On_TouchStart }; break;
            case "up": EasyTouch.current = new Gesture { type = EasyTouch.EvtType.On_TouchUp }; break;
            case "down" when words.Length == 2:
                // A drag is left in EasyTouch.current after its frame, so every later frame sees
                // the same delta until "touch up" or "touch start" replaces it; "touch down 5"
                // gives deltaPosition (5, 0).
                EasyTouch.current = new Gesture { type = EasyTouch.EvtType.On_TouchDown, deltaPosition = new Vector2(Number(words[1]), 0) };
                World.RunFrames(1);
                return;
            default: Console.WriteLine("usage: touch start | touch down DX | touch up"); return;
        }
        World.RunFrames(1);
        // Start and up are cleared after their single frame, so the next frame sees no touch.
        EasyTouch.current = null;
    }

    /// <summary>A path from a panel (its name without "(Clone)") or from a scene root.</summary>
    public static GameObject Resolve(string path)
    {
        // The first segment is compared with each scene object's name after "(Clone)" is removed.
        // Matches are tried in turn, and the first whose remaining path is found wins, so
        // "UIAdPanel/HintPanel/X_BTN" finds the X_BTN child even if another object shares the name
        // UIAdPanel.
        string[] parts = path.Split('/', 2);
        foreach (GameObject go in World.SceneObjects().Where(g => g.name.Replace("(Clone)", "") == parts[0]))
        {
            Transform t = parts.Length == 1 ? go.transform : go.transform.Find(parts[1]);
            if (t != null) return t.gameObject;
        }
        return null;
    }

    /// <summary>Active, and under no CanvasGroup that is hidden.</summary>
    static bool Visible(GameObject go)
    {
        // Checks the object and every ancestor; a CanvasGroup hides only at an alpha of exactly 0,
        // so 0.01 still counts as visible.
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            if (t.GetComponent<CanvasGroup>() is CanvasGroup g && g.alpha == 0) return false;
        }
        return go.activeInHierarchy;
    }

    /// <summary>
    /// The path stops below the root named "UIRoot(Clone)", and only that top segment loses
    /// "(Clone)": X(Clone) under UIRoot(Clone) with child Y gives "X/Y", the form Resolve accepts.
    /// </summary>
    static string PathOf(Transform t) => t.parent == null || t.parent.name == "UIRoot(Clone)" ? t.name.Replace("(Clone)", "") : PathOf(t.parent) + "/" + t.name;

    /// <summary>Each visible control of the panels and the ad panel, with its value or text.</summary>
    public static List<string> Screen()
    {
        var lines = new List<string>();
        // Only objects whose root is "UIRoot(Clone)" or "UIAdPanel" are listed, and one object can
        // add several lines, such as a text line and a hold line.
        foreach (GameObject go in World.SceneObjects().Where(Visible))
        {
            Transform top = go.transform;
            while (top.parent != null) top = top.parent;
            if (top.name != "UIRoot(Clone)" && top.name != "UIAdPanel") continue;
            string path = PathOf(go.transform);
            if (go.GetComponent<Slider>() is Slider s) lines.Add(path + " [slider " + s.value.ToString("F2", CultureInfo.InvariantCulture) + "]");
            if (go.GetComponent<Text>() is Text t) lines.Add(path + " \"" + t.text + "\"");
            // An Image line wins over a plain Button line, so a Button that also has an Image is
            // listed only with its fill amount.
            if (go.GetComponent<Image>() is Image i) lines.Add(path + " [button, filled " + i.fillAmount.ToString("F2", CultureInfo.InvariantCulture) + "]");
            else if (go.GetComponent<Button>() != null) lines.Add(path + " [button]");
            if (go.GetComponent<EventTrigger>() != null) lines.Add(path + " [hold]");
            if (go.GetComponent<ETCJoystick>() != null) lines.Add(path + " [joystick]");
        }
        return lines;
    }

    /// <summary>The enemy's state: its state machine is private, so it is read by reflection.</summary>
    public static string EnemyState(EnemyManager e) =>
        ((FSMSystem)typeof(EnemyManager).GetField("enemyFSMSystem", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(e))?.currentState.GetType().Name;

    /// <summary>
    /// GetManager gives null for a name that is not registered, so each of the four managers must
    /// exist before Look reads their fields.
    /// </summary>
    static void Look()
    {
        MainFacade facade = MainFacade.Instance;
        GameManager game = facade.GetManager<GameManager>("GameManager");
        PlayerManager player = facade.GetManager<PlayerManager>("PlayerManager");
        PlayerDataManager data = facade.GetManager<PlayerDataManager>("PlayerDataManager");
        CameraManager cameraManager = facade.GetManager<CameraManager>("CameraManager");
        Console.WriteLine($"game: {game.gameState}, time scale {Time.timeScale}");
        Transform p = player.playerObj.transform;
        Console.WriteLine($"player: {player.playFSMSystem.currentState.GetType().Name} at {p.position} heading {player.characterModel.transform.eulerAngles.y:F0}, HP {data.HP:F0} Stamina {data.Stamina:F0} VP {data.VP:F1} Thirsty {data.Thirsty:F1}, level {data.playerData.leve}, exp {data.playerData.empirical}, points {data.playerData.adventurePoints}");
        Console.WriteLine($"camera: {cameraManager.mCameraState} at {Camera.main.transform.position}");
        foreach (EnemyManager e in UnityEngine.Object.FindObjectsOfType<EnemyManager>())
        {
            // The distance is measured from the player object's position and printed to one
            // decimal place.
            Console.WriteLine($"enemy: {e.enemyType} {EnemyState(e)} hp {e.hp} distance {Vector3.Distance(e.transform.position, p.position):F1}");
        }
    }
}
