// The host's input and output: typed commands become pointer events, input axes, head turns, network
// changes, player events, the Java side's messages and frames; "screen" prints what the headset shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStub;

/// <summary>
/// Turns typed lines into simulated input on the running engine, steps it once per acting command,
/// and appends any engine errors not yet reported.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Index into Engine.Errors of the first error not yet printed; NewErrors advances it to the
    /// list's end each time it runs.
    /// </summary>
    static int _errorsShown;

    /// <summary>Clears the engine, loads the data, registers the scenes, loads scene 0, runs a few frames.</summary>
    public static string Start(string dataPath)
    {
        Engine.Reset();
        JavaSide.JavaHost.Load(dataPath);
        Scenes.Register();
        // Set after the data load and scene registration, so the first report holds only errors
        // raised by loading scene 0 and the short run after it.
        _errorsShown = Engine.Errors.Count;
        Engine.LoadScene(0);
        Engine.Run(0.1f);
        return NewErrors();
    }

    /// <summary>Runs one command line and returns what it prints (may be empty).</summary>
    public static string Run(string line)
    {
        line = line.Trim();
        // The first word is the command and the trimmed rest is its argument, which may itself
        // hold spaces: "click  MessageBoxUI/OKBtn" gives cmd "click" and arg "MessageBoxUI/OKBtn".
        int space = line.IndexOf(' ');
        string cmd = space < 0 ? line : line.Substring(0, space);
        string arg = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
        string output = string.Empty;
        switch (cmd)
        {
            // Empty lines and "quit" return at once without stepping the engine or reporting
            // errors.
            case "":
            case "quit":
                return string.Empty;
            // Prints state without stepping the engine, followed by any errors raised since the
            // last report.
            case "screen":
                return Join(Screen(), NewErrors());
            case "wait":
                // Num gives 0 for an unparseable argument, so "wait abc" runs the engine for zero.
                Engine.Run(Num(arg));
                return NewErrors();
            case "click":
            case "enter":
            case "exit":
            case "down":
            case "up":
                float x = 0;
                // Only "up" takes a trailing number: "up MovieProgressSlider 0.75" gives arg
                // "MovieProgressSlider" and x 0.75; if the last word does not parse, it stays part
                // of the path and x stays 0.
                int last = arg.LastIndexOf(' ');
                if (cmd == "up" && last > 0 && float.TryParse(arg.Substring(last + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out x))
                {
                    arg = arg.Substring(0, last).Trim();
                }
                GameObject go = Resolve(arg);
                if (go == null)
                {
                    return "no object: " + arg;
                }
                // Only a warning: the pointer event below is still sent to the inactive object.
                if (!go.activeInHierarchy)
                {
                    output = "inactive: " + arg;
                }
                // Enter sets the gaze flag before its pointer event and exit clears it after, so
                // the flag is set during both; down and up set the mouse button before their
                // pointer events.
                if (cmd == "click") Pointer.Click(go);
                else if (cmd == "enter") { Gaze(true); Pointer.Enter(go); }
                else if (cmd == "exit") { Pointer.Exit(go); Gaze(false); }
                else if (cmd == "down") { Input.SetMouseButton(true); Pointer.Down(go); }
                else { Input.SetMouseButton(false); Pointer.Up(go, new Vector2(x, 0)); }
                break;
            case "axis":
                // Needs exactly two words; a double space makes an empty part and fails the count,
                // and a non-numeric value becomes 0.
                string[] parts = arg.Split(' ');
                if (parts.Length != 2) return "usage: axis NAME VALUE";
                Input.SetAxis(parts[0], Num(parts[1]));
                break;
            case "mouseup":
                Input.MouseUp();
                break;
            case "head":
                GameObject head = GameObject.Find("CardboardMain/Head");
                if (head == null) return "no object: CardboardMain/Head";
                // Replaces the whole local rotation, so any earlier pitch or roll is reset and
                // only the yaw in degrees remains.
                head.transform.localRotation = Quaternion.Euler(0, Num(arg), 0);
                break;
            case "net":
                if (arg != "wifi" && arg != "mobile" && arg != "none") return "usage: net wifi|mobile|none";
                // wifi gives (connected, wifi), mobile gives (connected, not wifi), none gives
                // (not connected, not wifi).
                JavaSide.JavaHost.Current.SetNetwork(arg != "none", arg == "wifi");
                break;
            case "stall":
            case "fail":
                MediaPlayerCtrl player = MediaPlayerCtrl.Instance;
                if (player == null) return "no player in the scene";
                if (cmd == "stall") player.Stall(Num(arg));
                else player.Fail();
                break;
            case "send":
                // The method is the last word and everything before it is the path, so "send
                // MovieUI Hide" targets "MovieUI" with method "Hide".
                int split = arg.LastIndexOf(' ');
                if (split < 0) return "usage: send PATH METHOD";
                string path = arg.Substring(0, split).Trim();
                GameObject target = Resolve(path);
                if (target == null) return "no object: " + path;
                if (!target.activeInHierarchy) output = "inactive: " + path;
                // The Java side's UnitySendMessage: the method by name on the object's components.
                target.SendMessage(arg.Substring(split + 1));
                break;
            default:
                return "unknown command: " + cmd;
        }
        // Every command that reaches here gets exactly one engine step after its action, so errors
        // raised by that action's handlers are collected in the same report.
        Engine.Step();
        return Join(output, NewErrors());
    }

    /// <summary>GameObject.Find, else the first object (active ones first) whose path ends with PATH.</summary>
    public static GameObject Resolve(string path)
    {
        // Empty or null paths resolve to nothing rather than matching every object.
        if (string.IsNullOrEmpty(path)) return null;
        GameObject go = GameObject.Find(path);
        if (go != null) return go;
        GameObject inactive = null;
        // The list is read by index while children are appended to its end, so objects are visited
        // breadth-first and a shallower match wins over a deeper one.
        List<Transform> stack = new List<Transform>();
        foreach (GameObject root in Engine.Roots) stack.Add(root.transform);
        for (int i = 0; i < stack.Count; i++)
        {
            Transform t = stack[i];
            string full = PathOf(t);
            // Matches whole name segments only: "OKBtn" finds "MessageBoxUI/OKBtn" but "KBtn" does
            // not; a leading '/' is allowed for a full-path match.
            if (full == path.TrimStart('/') || full.EndsWith("/" + path))
            {
                if (t.gameObject.activeInHierarchy) return t.gameObject;
                // The first inactive match is kept only as a fallback when no active one is found.
                if (inactive == null) inactive = t.gameObject;
            }
            for (int c = 0; c < t.childCount; c++) stack.Add(t.GetChild(c));
        }
        return inactive;
    }

    public static string PathOf(Transform t)
    {
        // Root-first names joined by '/', with no leading slash, e.g. "CardboardMain/Head/Main
        // Camera".
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    /// <summary>The active scene, then each active object that shows something, by depth.</summary>
    public static string Screen()
    {
        StringBuilder sb = new StringBuilder("scene: " + SceneManager.GetActiveScene().name);
        foreach (GameObject root in Engine.Roots) Print(root.transform, string.Empty, 0, sb);
        return sb.ToString();
    }

    static void Print(Transform t, string prefix, int depth, StringBuilder sb)
    {
        // Skipping an object that is itself inactive also skips its whole subtree.
        if (!t.gameObject.activeSelf) return;
        string path = prefix + t.name;
        string info = Info(t.gameObject);
        // Objects with nothing to show add no line and no indent; their name is carried as a
        // prefix instead, e.g. a Button0 under LauncherUI/launcherUI/LauncherMenuUI prints at
        // depth 0 as "LauncherUI/launcherUI/LauncherMenuUI/Button0 [enabled]", and its Text child
        // prints one indent deeper.
        if (info.Length > 0)
        {
            sb.Append('\n').Append(' ', depth * 2).Append(path).Append(info);
            path = string.Empty;
            depth++;
        }
        else
        {
            path += "/";
        }
        for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), path, depth, sb);
    }

    static string Info(GameObject go)
    {
        StringBuilder sb = new StringBuilder();
        Text text = go.GetComponent<Text>();
        // Newlines are escaped so each object stays on one output line.
        if (text != null && text.enabled) sb.Append(" \"").Append((text.text ?? string.Empty).Replace("\n", "\\n")).Append('"');
        Image image = go.GetComponent<Image>();
        if (image != null && image.enabled)
        {
            if (image.sprite != null) sb.Append(" image=").Append(SpriteName(image.sprite));
            // A fill is printed only when below 1, with two decimals, e.g. " fill=0.40".
            if (image.fillAmount < 1) sb.Append(" fill=").Append(image.fillAmount.ToString("F2", CultureInfo.InvariantCulture));
        }
        Button button = go.GetComponent<Button>();
        if (button != null && button.enabled) sb.Append(button.interactable ? " [enabled]" : " [disabled]");
        Slider slider = go.GetComponent<Slider>();
        if (slider != null && slider.enabled) sb.Append(" value=").Append(slider.value.ToString("F2", CultureInfo.InvariantCulture));
        MediaPlayerCtrl player = go.GetComponent<MediaPlayerCtrl>();
        if (player != null && !string.IsNullOrEmpty(player.Url))
        {
            // The video on the screens: what the player plays, where, and in which stereo mode.
            sb.Append(" player=").Append(player.GetCurrentState()).Append(' ').Append(player.Url)
              .Append(" at ").Append(Client.Util.Formatter.HourMinuteSecond(player.GetSeekPosition()))
              .Append(' ').Append(player.GetStereoMode());
        }
        return sb.ToString();
    }

    static string SpriteName(Sprite sprite)
    {
        // The texture's name is used only when the sprite's own name is empty and a texture
        // exists.
        string name = !string.IsNullOrEmpty(sprite.name) || sprite.texture == null ? sprite.name : sprite.texture.name;
        // A downloaded image is named by its URL: its file name is enough.
        return name != null && name.Contains("://") ? name.Substring(name.LastIndexOf('/') + 1) : name;
    }

    static void Gaze(bool overObject)
    {
        CardBoardSDK.GazeInputModule gaze = UnityEngine.Object.FindObjectOfType(typeof(CardBoardSDK.GazeInputModule)) as CardBoardSDK.GazeInputModule;
        // Scenes without a gaze module are left unchanged.
        if (gaze != null) gaze.PointerOverGameObject = overObject;
    }

    static float Num(string s)
    {
        float v;
        // Invariant culture means "1.5" always reads as one and a half; empty or unparseable text
        // gives 0.
        return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f;
    }

    static string NewErrors()
    {
        List<Exception> errors = Engine.Errors;
        // If the list is now shorter than the count already shown, as after it has been cleared,
        // reporting restarts at its first entry.
        if (_errorsShown > errors.Count) _errorsShown = 0;
        StringBuilder sb = new StringBuilder();
        for (; _errorsShown < errors.Count; _errorsShown++)
        {
            Exception e = errors[_errorsShown];
            if (sb.Length > 0) sb.Append('\n');
            // One line per error, as type name and message, with the message's newlines flattened
            // to spaces.
            sb.Append("error: ").Append(e.GetType().Name).Append(": ").Append(e.Message.Replace("\n", " "));
        }
        return sb.ToString();
    }

    static string Join(string a, string b)
    {
        // Joins with a newline, leaving out an empty side so no blank lines appear.
        return a.Length == 0 ? b : b.Length == 0 ? a : a + "\n" + b;
    }
}
