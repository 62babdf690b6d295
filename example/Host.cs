// The host's part of Unity: loads the scene, runs frames and feeds the player's input from typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    /// <summary>
    /// One frame is 1/30 s, so Wait turns seconds into whole frames: 0.1 s is 3 frames and 1 s is
    /// 30.
    /// </summary>
    public const float FrameTime = 1f / 30f;
    // Where a tap on the enemy lands, in screen pixels (640x1136, origin at the bottom left).
    public static readonly Vector2 EnemyPoint = new Vector2(320, 800);

    // On a device the frames run in real time, which the wall-clock timers rely on.
    public bool RealTime;
    public bool Quit { get; private set; }

    public void Start()
    {
        Engine.LoadScene(SceneBuilder.Build);
        Frame();
    }

    public void Frame()
    {
        Engine.Frame(FrameTime);
        // The Quit check stops a quit the game asks for from broadcasting OnApplicationQuit and
        // saving a second time.
        if (Engine.QuitRequested && !Quit) DoQuit();
    }

    public void Wait(float seconds)
    {
        // Rounded, not truncated, because 0.1 / (1/30) can come out just under 3 and must still
        // give 3 frames. A wait under half a frame runs no frames.
        int frames = (int)Math.Round(seconds / FrameTime);
        for (int i = 0; i < frames && !Quit; i++)
        {
            // 1000 / 30 truncates to 33 ms a frame.
            if (RealTime) Thread.Sleep((int)(FrameTime * 1000));
            Frame();
        }
    }

    public void Run(string line)
    {
        // A null separator splits on any whitespace. Blank lines and lines starting with # do
        // nothing.
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        // A missing argument throws IndexOutOfRangeException and a bad number throws
        // FormatException. An unknown command only prints a message.
        switch (w[0])
        {
            case "wait":
                Wait(float.Parse(w[1], CultureInfo.InvariantCulture));
                return;
            case "tap":
                // With fewer than two coordinates the tap lands on EnemyPoint.
                Tap(w.Length >= 3 ? new Vector2(F(w[1]), F(w[2])) : EnemyPoint);
                return;
            case "swipe":
                Swipe(new Vector2(F(w[1]), F(w[2])), new Vector2(F(w[3]), F(w[4])));
                return;
            case "key":
                // Other key names send nothing, but a frame still runs.
                if (w[1] == "escape") Engine.Key(KeyCode.Escape);
                else if (w[1] == "a") Engine.Key(KeyCode.A);
                break;
            case "click":
                // The words after the method become one string argument. Without them the message
                // carries no argument.
                Click(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
                break;
            case "type":
                TypeText(w[1], string.Join(" ", w.Skip(2)));
                break;
            case "pause":
                Engine.Broadcast("OnApplicationPause", true);
                // Saved after the broadcast so that what the pause handlers store reaches the file
                // a restart reads.
                PlayerPrefs.Save();
                break;
            case "resume":
                Engine.Broadcast("OnApplicationPause", false);
                break;
            case "quit":
                DoQuit();
                return;
            case "show":
                Show();
                return;
            default:
                Console.WriteLine("unknown command: " + w[0]);
                return;
        }
        // Only commands ending in break reach this shared frame, so their effect is handled before
        // the next command. wait, tap and swipe run their own frames; quit and show run none.
        Frame();
    }

    static float F(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    public void Tap(Vector2 point)
    {
        Engine.Touch(point);
        // Down, held and up are all set for this one frame, so a script polling any of them sees
        // the tap.
        Engine.Mouse(point, true, true, true);
        Frame();
        // Cleared after the frame so the next frame sees no press.
        Engine.Mouse(point, false, false, false);
    }

    public void Swipe(Vector2 from, Vector2 to)
    {
        // Spread over three frames (press at from, held at to, release at to), so a script can
        // compare the press and release points.
        Engine.Mouse(from, true, true, false);
        Frame();
        Engine.Mouse(to, false, true, false);
        Frame();
        Engine.Mouse(to, false, false, true);
        Frame();
    }

    // The grey cover that each script puts over a button ("Script.Method" -> its Image field).
    static readonly Dictionary<string, string> covers = new Dictionary<string, string>
    {
        { "NakamaButton.TapPointerDown", "buttonGray" }, { "NakamaButton.TapPointerClick", "buttonGray" },
        { "NakamaButton.TapLvUpPlus1", "buttonGrayPlus1" }, { "NakamaButton.TapLvUpPlus2", "buttonGrayPlus2" },
        { "MissionButton.Tap", "buttonGray" }, { "SkillButton.Tap", "buttonGray" },
        { "CharaDetailWindow.TapSkillButton1", "buttonGray1" }, { "CharaDetailWindow.TapSkillButton2", "buttonGray2" },
        { "CharaDetailWindow.TapSkillButton3", "buttonGray3" },
        { "ShopListNode.TapBuy1", "buttonGray1" }, { "ShopListNode.TapBuy2", "buttonGray2" }, { "ShopListNode.TapBuy3", "buttonGray3" },
    };

    // What a touch on a button does: a message to the active object NAME (NAME#2 is the second of that name).
    // A touch on a greyed button lands on its cover (the script's NoTap where it has one); a hidden button (its cover's
    // group not shown) takes none.
    public void Click(string target, string method, string arg)
    {
        GameObject go = Find(target);
        if (go == null)
        {
            Console.WriteLine("no active object " + target);
            return;
        }
        foreach (Component c in go.GetComponents())
        {
            // A special attack whose button Image is disabled takes the click as nothing.
            if (c is SpecialAttackManager special && method == "TapButton" && Enum.TryParse(arg, out SpecialAttackManager.SPECIAL_ATTACK_TYPE type)
                && (int)type < special.button.Length && !special.button[(int)type].enabled) return;
            // Keyed by the component's exact type name, so a subclass does not match.
            if (!covers.TryGetValue(c.GetType().Name + "." + method, out string field)) continue;
            var cover = (Image)c.GetType().GetField(field).GetValue(c);
            // Checked before enabled: a cover that is not active in the hierarchy means the button
            // is hidden, and the message is dropped.
            if (cover != null && !cover.gameObject.activeInHierarchy) return;
            if (cover != null && cover.enabled)
            {
                if (c.GetType().GetMethod("NoTap") != null) go.SendMessage("NoTap");
                return;
            }
        }
        if (arg == null) go.SendMessage(method);
        else go.SendMessage(method, arg);
    }

    // Typing into an input field: the text goes into the field's Text.
    public void TypeText(string target, string text)
    {
        GameObject go = Find(target);
        // The Text is looked for on the object first, then on its direct child named Text.
        Text field = go == null ? null : go.GetComponent<Text>() ?? go.transform.FindChild("Text")?.GetComponent<Text>();
        if (field == null) Console.WriteLine("no input field " + target);
        else field.text = text;
    }

    public static GameObject Find(string target)
    {
        string name = target;
        int index = 1;
        int hash = target.LastIndexOf('#');
        // TryParse sets index to 0 when it fails, hence the reset to 1. "Button#3" is the third
        // active Button, while "#2" alone or "Button#x" is taken as a whole name. "Button#0" gives
        // the first, because Skip ignores counts below 1.
        if (hash > 0 && int.TryParse(target.Substring(hash + 1), out index)) name = target.Substring(0, hash);
        else index = 1;
        // Only active objects count, in the order SceneObjects gives.
        return Engine.SceneObjects().Where(g => g.name == name && g.activeInHierarchy).Skip(index - 1).FirstOrDefault();
    }

    void DoQuit()
    {
        Engine.Broadcast("OnApplicationQuit");
        // Saved after the broadcast so that the quit handlers' writes reach the file. Quit is set
        // last.
        PlayerPrefs.Save();
        Quit = true;
    }

    // The screen: each active, enabled Text as "path: text", each Slider's value, each Image and Button.
    public List<string> Screen()
    {
        var lines = new List<string>();
        foreach (GameObject go in Engine.SceneObjects())
        {
            if (!go.activeInHierarchy) continue;
            foreach (Component c in go.GetComponents())
            {
                // Empty texts are left out.
                if (c is Text t && t.enabled && t.text.Length > 0) lines.Add(Path(go) + ": " + t.text);
                // Two decimals in invariant culture, so 0.5 prints as "0.50".
                if (c is Slider s && s.enabled) lines.Add(Path(go) + ": " + s.value.ToString("0.00", CultureInfo.InvariantCulture));
                if (c is Image i && i.enabled) lines.Add(Path(go) + ": [image]");
                if (c is Button b && b.enabled) lines.Add(Path(go) + ": [button]");
            }
        }
        return lines;
    }

    void Show()
    {
        foreach (string line in Screen()) Console.WriteLine(line);
    }

    static string Path(GameObject go)
    {
        string path = go.name;
        // Built from the root down, e.g. "Canvas/NameInput/Text".
        for (Transform p = go.transform.parent; p != null; p = p.parent) path = p.gameObject.name + "/" + path;
        return path;
    }
}
