// The host's side of the engine: project settings, the scene registry and the player's commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Drives the game's scripts from text commands. Start resets the engine, loads preferences, names
/// the user layers, sets a portrait 1080×1920 screen, registers the five scene builders, launches
/// "Start" and steps one frame. Run parses a command and turns it into simulated input: a button
/// click, a pointer swipe or tap, a drag through the object's own drag methods, a key press or a
/// pause broadcast. After most commands it steps one frame, and after "wait" it steps as many
/// frames as the given seconds cover. Ended is the shared state: Quit sets it, Start clears it, and
/// while it is true Run and Frames do nothing.
/// </summary>
public static class Host
{
    public static bool Ended { get; private set; }

    /// <summary>Sets the project up as Unity's player would and loads the first scene.</summary>
    public static void Start(string prefsFile = null)
    {
        Engine.Reset();
        // Clearing Ended lets Run and Frames work again after an earlier Quit.
        Ended = false;
        PlayerPrefs.Load(prefsFile);
        // GameScene's prefabs look these names up with LayerMask.NameToLayer, so a name changed
        // here must be changed there too.
        LayerMask.SetUserLayers("Player", "Partner", "Enemy", "Strong Enemy", "Informator", "Terrain",
            "Movable Terrain", "Wall", "Killable Barrier", "KillTerrain", "Floor");
        // This matches the Game scene's 1080 by 1920 canvas; Swipe and Drag start from its centre,
        // (540, 960).
        Screen.SetResolution(1080, 1920, true);
        Engine.RegisterScene("Start", StartScene.Build);
        Engine.RegisterScene("Map", MapScene.Build);
        Engine.RegisterScene("Game", GameScene.Build);
        Engine.RegisterScene("SkinShop", SkinShopScene.Build);
        Engine.RegisterScene("PartnerShop", PartnerShopScene.Build);
        // Launch takes one of the names registered just above.
        Engine.Launch("Start");
        // One frame is stepped so the first scene has run once before any command arrives.
        Frames(1);
    }

    /// <summary>Runs one command line; frames run after it.</summary>
    public static void Run(string line)
    {
        line = line.Trim();
        // Blank lines and lines starting with # are skipped without echo, and so is every line
        // after Quit.
        if (line.Length == 0 || line.StartsWith("#") || Ended) return;
        Console.WriteLine("> " + line);
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The argument is everything after the command word, inner spaces kept: "click Back 2"
        // gives "Back 2".
        string argument = line.Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "show":
                // show only prints; it returns before the frame step, so it never advances time.
                Console.Write(Show());
                return;
            case "click":
                Click(argument);
                break;
            case "swipe":
                Swipe(argument);
                break;
            case "tap":
                Tap(int.Parse(words[1]), int.Parse(words[2]));
                break;
            case "drag":
                Drag(argument);
                break;
            case "key":
                if (argument == "escape") Input.PressKey(KeyCode.Escape);
                else Console.WriteLine("unknown key: " + argument);
                break;
            case "wait":
                // The seconds use a dot decimal; with a 1/60 s frame time, "wait 0.5" gives
                // round(0.5 × 60) = 30 frames, and no extra frame is added after them.
                Frames((int)Math.Round(float.Parse(argument, CultureInfo.InvariantCulture) / Engine.FrameTime));
                return;
            case "pause":
                // pause and resume broadcast OnApplicationPause with true or false, as when the
                // app is sent to the background and brought back.
                Engine.Broadcast("OnApplicationPause", true);
                break;
            case "resume":
                Engine.Broadcast("OnApplicationPause", false);
                break;
            case "quit":
                Quit();
                return;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                return;
        }
        // Each input command gets exactly one frame, so its effects appear in the next show.
        Frames(1);
    }

    /// <summary>Sends OnApplicationQuit and ends.</summary>
    public static void Quit()
    {
        // A second call does nothing, so OnApplicationQuit is sent once.
        if (Ended) return;
        Engine.Quit();
        Ended = true;
    }

    private static void Frames(int count)
    {
        // The loop stops between frames as soon as Ended becomes true.
        for (int i = 0; i < count && !Ended; i++)
        {
            Engine.Step();
            // A quit requested by a script during a frame is checked after each step and turned
            // into a full Quit.
            if (Engine.quitRequested) Quit();
        }
    }

    private static string PathOf(Transform t)
    {
        // Builds the path recursively from the root down, joined with slashes, for example
        // Canvas/Boosts/UseBoost0.
        return t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name;
    }

    private static string Format(Vector3 v)
    {
        // Prints only x and y with at most two decimals and a dot, for example (1.5, -0.33); z is
        // dropped.
        return "(" + v.x.ToString("0.##", CultureInfo.InvariantCulture) + ", " + v.y.ToString("0.##", CultureInfo.InvariantCulture) + ")";
    }

    /// <summary>The active scene and one line per active object that shows something.</summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            GameObject go = t.gameObject;
            List<string> parts = new List<string>();
            SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
            // Each part is listed only when its component is enabled and has something to show; an
            // object with no listed part prints nothing.
            if (sr != null && sr.enabled && sr.sprite != null) parts.Add("sprite " + sr.sprite.name + " at " + Format(t.position));
            Image image = go.GetComponent<Image>();
            if (image != null && image.enabled && image.sprite != null)
                parts.Add("image " + image.sprite.name + (image.fillAmount < 1 ? " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : ""));
            Text text = go.GetComponent<Text>();
            // Line breaks become spaces so each object stays on one output line.
            if (text != null && text.enabled && text.text.Length > 0) parts.Add("text \"" + text.text.Replace("\n", " ") + "\"");
            Button button = go.GetComponent<Button>();
            // Buttons and toggles are listed even when disabled, with their interactable or on
            // state.
            if (button != null) parts.Add("button " + (button.interactable ? "on" : "off"));
            Toggle toggle = go.GetComponent<Toggle>();
            if (toggle != null) parts.Add("toggle " + (toggle.isOn ? "on" : "off"));
            Animator animator = go.GetComponent<Animator>();
            if (animator != null && animator.currentState.Length > 0) parts.Add("anim " + animator.currentState);
            if (parts.Count > 0) sb.AppendLine("  " + PathOf(t) + ": " + string.Join(", ", parts));
        }
        return sb.ToString();
    }

    private static void Click(string name)
    {
        int nth = 0;
        int space = name.LastIndexOf(' ');
        // A trailing number picks one of several matches, counted from 1: "Map 2" searches for Map
        // and takes the second match. A last word that is not a number stays part of the name.
        if (space > 0 && int.TryParse(name.Substring(space + 1), out nth)) name = name.Substring(0, space);
        List<Button> found = new List<Button>();
        foreach (Button b in UnityEngine.Object.FindObjectsOfType<Button>())
        {
            string path = PathOf(b.transform);
            // A name matches the whole path or any tail after a slash, so a button at A/B/C is
            // found by C, B/C or A/B/C but not by B.
            if (b.enabled && (path == name || path.EndsWith("/" + name))) found.Add(b);
        }
        // A number outside 1..count is ignored, so the count check below then reports none or
        // several.
        if (nth > 0 && nth <= found.Count) found = new List<Button> { found[nth - 1] };
        if (found.Count != 1)
        {
            Console.WriteLine(found.Count == 0 ? "no active button " + name : "several buttons " + name + ": give its parent too, or its number");
            return;
        }
        if (!found[0].interactable)
        {
            Console.WriteLine("button " + name + " is off");
            return;
        }
        // The listeners are invoked directly; no pointer events are sent.
        found[0].onClick.Invoke();
    }

    private static Vector2 Direction(string direction)
    {
        switch (direction)
        {
            case "up": return Vector2.up;
            case "down": return Vector2.down;
            case "left": return Vector2.left;
            case "right": return Vector2.right;
        }
        // The exception is not caught in Swipe or Drag, so it reaches whoever called Run.
        throw new ArgumentException("no direction " + direction);
    }

    /// <summary>
    /// Returns the first enabled MonoBehaviour that implements T, in FindObjectsOfType's order, or
    /// null when there is none.
    /// </summary>
    private static T Handler<T>() where T : class
    {
        foreach (MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
            if (mb is T handler && mb.enabled) return handler;
        return null;
    }

    private static void Swipe(string direction)
    {
        Vector2 start = new Vector2(Screen.width / 2f, Screen.height / 2f);
        // A 300-pixel stroke from the screen centre: at 1080×1920, "swipe up" goes from (540, 960)
        // to (540, 1260).
        Vector2 end = start + Direction(direction) * 300;
        IDragHandler drag = Handler<IDragHandler>();
        if (drag == null)
        {
            Console.WriteLine("nothing here takes a swipe");
            return;
        }
        Pointer(start, end, drag);
    }

    /// <summary>Pointer down at start, a drag to end when there is a drag handler, pointer up at end.</summary>
    private static void Pointer(Vector2 start, Vector2 end, IDragHandler drag)
    {
        // Down, drag and up each go to the first enabled handler of that kind, which need not be
        // the same object. A missing down or up handler is skipped, and each event is built with a
        // null event system.
        Handler<IPointerDownHandler>()?.OnPointerDown(new PointerEventData(null) { position = start, pressPosition = start });
        drag?.OnDrag(new PointerEventData(null) { position = end, pressPosition = start });
        Handler<IPointerUpHandler>()?.OnPointerUp(new PointerEventData(null) { position = end, pressPosition = start });
    }

    private static void Tap(int x, int y)
    {
        TerrainMatrix matrix = TerrainMatrix.instance;
        // x indexes the grid's first dimension and y its second. With no TerrainMatrix, or a cell
        // outside the grid, the command only prints a message.
        if (matrix == null || x < 0 || y < 0 || x >= matrix.LevelData.GetLength(0) || y >= matrix.LevelData.GetLength(1))
        {
            Console.WriteLine("no cell " + x + " " + y);
            return;
        }
        // The cell's terrain part is projected through the main camera, and the tap is a down and
        // an up at that point with no drag.
        Vector2 point = Camera.main.WorldToScreenPoint(matrix.LevelData[x, y].terrainPart.transform.position);
        Pointer(point, point, null);
    }

    private static void Drag(string direction)
    {
        foreach (MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            // GetMethod with only a name finds public methods, so only objects whose type has
            // public OnDrag_Begin and OnDrag_End are used, and only the first one found.
            MethodInfo begin = mb.GetType().GetMethod("OnDrag_Begin"), end = mb.GetType().GetMethod("OnDrag_End");
            if (begin == null || end == null) continue;
            // The simulated mouse starts at the screen centre for the begin call and is moved 300
            // pixels in the given direction before the end call.
            Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            begin.Invoke(mb, null);
            Input.mousePosition += (Vector3)(Direction(direction) * 300);
            end.Invoke(mb, null);
            return;
        }
        Console.WriteLine("nothing here takes a drag");
    }
}
