// Example host: plays Unity's part for the game client — builds the scenes' objects that the scripts look up,
// runs the engine stand-in's frame loop, and passes a player's actions in from standard input, one a line:
//   click <object path>        taps the object through NGUI's UICamera (then runs one frame)
//   type <object path> <text>  sets the text of the object's UIInput (then runs one frame)
//   submit <object path>       presses Enter in the object's UIInput (then runs one frame)
//   tap <object path>          a tap on a 3D object: the mouse pressed on its screen point through the main camera
//                              (its collider's middle), released the next frame; the game's scripts do the picking
//   tapat <x> <y> <z>          the same on a world point (e.g. the ground: tapat 3 0 2)
//   wait <seconds>             runs frames (30 a second, in real time, so the server's answers arrive)
//   show [<object path>]       prints the object's children and what their labels, sprites and inputs show
//   quit
// An object path is a GameObject.Find path of an active object, e.g. RootOfAllUI/Plaform/Enter.
// Options: --data <folder> (PlayerPrefs, persistentDataPath), --resources <folder> (default src/Assets/Resources).
// The server address is NetSingletonInit's setting: 127.0.0.1:9000, or GAME_SERVER_IP / GAME_SERVER_PORT.
using System;
using System.Globalization;
using System.Threading;
using UnityEngine;

/// <summary>
/// Console host that stands in for Unity: loads the Start scene, then turns each line of standard
/// input into a player action and runs frames after it.
/// </summary>
static class Program
{
    /// <summary>
    /// 30 frames a second, so "wait 1" runs 30 frames.
    /// </summary>
    const float FrameTime = 1f / 30f;

    static int Main(string[] args)
    {
        // Options are read in name/value pairs. A name in the last position has no value and is
        // ignored, and an unknown name also skips the token after it.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--data") Engine.DataFolder = args[i + 1];
            else if (args[i] == "--resources") Engine.ResourcesRoot = args[i + 1];
        }

        // Scenes must be registered before any is loaded. The first frame lets the Start scene's
        // scripts set themselves up before the first command.
        Scenes.Register();
        Engine.LoadScene("Start");
        Frames(1);
        while (!Engine.QuitRequested)
        {
            string line = Console.ReadLine();
            if (line == null) break;
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            // Split into at most three parts so the text of "type" keeps its inner spaces.
            string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            string cmd = parts[0];
            if (cmd == "quit") break;
            if (cmd == "wait" && parts.Length > 1)
            {
                float seconds;
                // Invariant culture, so "0.5" parses the same on every locale. Any wait runs at
                // least one frame: "wait 0.01" rounds to 0 frames and is raised to 1.
                if (float.TryParse(parts[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out seconds))
                    Frames(Math.Max(1, (int)Math.Round(seconds / FrameTime)));
                else Console.WriteLine("usage: wait <seconds>");
                continue;
            }
            // "show" with no path prints every root object.
            if (cmd == "show" && parts.Length == 1)
            {
                foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
                    if (go.transform.parent == null) Show(go.transform, "");
                continue;
            }
            if (cmd == "tapat")
            {
                // Split again without the three-part limit, because tapat takes three numbers
                // after the command.
                string[] xyz = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                float x, y, z;
                if (xyz.Length == 4 && float.TryParse(xyz[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                    && float.TryParse(xyz[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y)
                    && float.TryParse(xyz[3], NumberStyles.Float, CultureInfo.InvariantCulture, out z))
                    TapAt(new Vector3(x, y, z));
                else Console.WriteLine("usage: tapat <x> <y> <z>");
                continue;
            }
            // GameObject.Find only finds active objects, so a hidden object reports "no active
            // object".
            GameObject target = parts.Length > 1 ? GameObject.Find(parts[1]) : null;
            if (target == null)
            {
                Console.WriteLine(parts.Length > 1 ? "no active object " + parts[1] : "usage: click|type|submit|tap|tapat|wait|show|quit");
                continue;
            }
            if (cmd == "click")
            {
                UICamera.Tap(target);
                Frames(1);
            }
            else if (cmd == "type")
            {
                UIInput input = target.GetComponent<UIInput>();
                if (input == null) Console.WriteLine(parts[1] + " has no UIInput");
                else input.text = parts.Length > 2 ? parts[2] : "";
                Frames(1);
            }
            else if (cmd == "submit")
            {
                UIInput input = target.GetComponent<UIInput>();
                if (input == null) Console.WriteLine(parts[1] + " has no UIInput");
                else input.Submit();
                Frames(1);
            }
            else if (cmd == "tap")
            {
                Collider collider = target.GetComponent<Collider>();
                // Without a collider the object's own position is tapped. TapAt runs its own
                // frames, so none are run here.
                TapAt(collider != null ? collider.bounds.center : target.transform.position);
            }
            else if (cmd == "show") Show(target.transform, "");
            else Console.WriteLine("unknown command " + cmd);
        }
        // Reached on "quit", at the end of input, or when the game asks to quit.
        Application.Quit();
        return 0;
    }

    /// <summary>
    /// Every frame also waits about 33 ms of real time, so the server's replies can arrive between
    /// frames.
    /// </summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count && !Engine.QuitRequested; i++)
        {
            Engine.Step(FrameTime);
            Thread.Sleep((int)(FrameTime * 1000));
        }
    }

    // The mouse pressed on the world point's screen point (through the main camera) for a frame, then released.
    static void TapAt(Vector3 world)
    {
        if (Camera.main == null)
        {
            Console.WriteLine("no main camera");
            return;
        }
        // The press and the release fall on separate frames, so scripts see the button go down in
        // one frame and up in the next.
        Engine.SetMousePosition(Camera.main.WorldToScreenPoint(world));
        Engine.SetMouseButton(0, true);
        Frames(1);
        Engine.SetMouseButton(0, false);
        Frames(1);
    }

    static void Show(Transform t, string indent)
    {
        string text = indent + t.name;
        GameObject go = t.gameObject;
        UILabel label = go.GetComponent<UILabel>();
        // Line breaks are escaped so each object stays on one output line.
        if (label != null) text += " label=\"" + label.text.Replace("\n", "\\n") + "\"";
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null) text += " sprite=" + sprite.spriteName + (sprite.enabled ? "" : " (off)");
        UIInput input = go.GetComponent<UIInput>();
        if (input != null) text += " input=\"" + input.text + "\"";
        UICheckbox box = go.GetComponent<UICheckbox>();
        if (box != null) text += box.isChecked ? " [x]" : " [ ]";
        UISlider slider = go.GetComponent<UISlider>();
        if (slider != null) text += " value=" + slider.sliderValue.ToString("0.##", CultureInfo.InvariantCulture);
        // A hidden object is listed, but its children are not walked.
        if (!go.activeSelf)
        {
            Console.WriteLine(text + " (hidden)");
            return;
        }
        Console.WriteLine(text);
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
    }
}
