// The start: the host's part of Unity. It loads TitleScene, runs the frame loop of the engine
// stand-in and reads one command a line from a script file or standard input (see README).
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static readonly Stopwatch clock = Stopwatch.StartNew();
    static double frames;
    static bool paced = Environment.GetEnvironmentVariable("PLAYER_UNPACED") != "1";

    static int Main(string[] args)
    {
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        Console.OutputEncoding = new System.Text.UTF8Encoding(false);
        Host.SceneBuilder = Scenes.Build;
        Host.LoadScene("TitleScene");
        Frame();

        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        string line;
        while (!Host.QuitRequested && (line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("player: " + line + ": " + e.Message); }
            Console.Out.Flush();
        }
        if (!Host.QuitRequested)
        {
            Application.Quit();
            Frame();
        }
        Console.Out.Flush();
        Environment.Exit(0);
        return 0;
    }

    /// <summary>One frame, kept in pace with the wall clock unless PLAYER_UNPACED=1.</summary>
    static void Frame()
    {
        if (Host.QuitRequested) return;
        Host.Frame();
        frames++;
        if (!paced) return;
        double ahead = frames * Host.FrameTime * 1000 - clock.Elapsed.TotalMilliseconds;
        if (ahead > 1) Thread.Sleep((int)ahead);
    }

    static void Frames(float seconds)
    {
        int n = (int)Math.Round(seconds / Host.FrameTime);
        for (int i = 0; i < n && !Host.QuitRequested; i++) Frame();
    }

    static void Run(string line)
    {
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        switch (w[0])
        {
            case "wait":
                Frames(float.Parse(w[1]));
                break;
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
                Frame();
                break;
            case "point":
                Input.mousePosition = ScreenPoint(Find(w[1])) + (w.Length > 3 ? new Vector3(float.Parse(w[2]), float.Parse(w[3]), 0) : Vector3.zero);
                Frame();
                break;
            case "track":
                // Follows the object, and the next one of that name once it is gone.
                GameObject target = null;
                int n = (int)Math.Round(float.Parse(w[2]) / Host.FrameTime);
                for (int i = 0; i < n && !Host.QuitRequested; i++)
                {
                    if (!target) target = Scenes.ActiveObjects(w[1]).FirstOrDefault();
                    if (target) Input.mousePosition = ScreenPoint(target);
                    Frame();
                }
                break;
            case "key":
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
                Frame();
                break;
            case "rightclick":
                Input.PressMouseButton(1);
                Frame();
                break;
            case "click":
                Input.mousePosition = ScreenPoint(Find(w[1]));
                Frame();
                Pointer.Click();
                Frame();
                break;
            case "type":
                Type(Find(w[1]), line.Split(new[] { ' ' }, 3).Length > 2 ? line.Split(new[] { ' ' }, 3)[2] : "");
                Frame();
                break;
            case "select":
                Select(Find(w[1]), float.Parse(w[2]));
                Frame();
                break;
            case "print":
                Console.WriteLine(w[1] + ": " + Describe(Find(w[1])));
                break;
            case "quit":
                Application.Quit();
                Frame();
                break;
            default:
                Console.WriteLine("player: unknown command " + w[0]);
                break;
        }
    }

    /// <summary>NAME or NAME#n: the n-th (from 1) active object of that name.</summary>
    static GameObject Find(string spec)
    {
        string[] p = spec.Split('#');
        int n = p.Length > 1 ? int.Parse(p[1]) : 1;
        GameObject g = Scenes.ActiveObjects(p[0]).Skip(n - 1).FirstOrDefault();
        if (g == null) throw new ArgumentException("no active object " + spec);
        return g;
    }

    /// <summary>UI by its position (through its canvas's camera if it has one), 3D objects through the Main Camera.</summary>
    static Vector3 ScreenPoint(GameObject g)
    {
        Canvas canvas = g.GetComponentInParent<Canvas>();
        if (g.transform is RectTransform && canvas != null)
        {
            Canvas root = canvas;
            for (Transform t = canvas.transform; t != null; t = t.parent)
                if (t.GetComponent<Canvas>() != null) root = t.GetComponent<Canvas>();
            Vector3 p = g.transform.position;
            if (root.renderMode == RenderMode.ScreenSpaceOverlay) return new Vector3(p.x, p.y, 0);
            Camera cam = root.worldCamera ?? Camera.main;
            Vector3 s = cam.WorldToScreenPoint(p);
            return new Vector3(s.x, s.y, 0);
        }
        Vector3 sp = Camera.main.WorldToScreenPoint(g.transform.position);
        return new Vector3(sp.x, sp.y, 0);
    }

    static void Type(GameObject g, string text)
    {
        TMP_InputField tmp = g.GetComponent<TMP_InputField>();
        InputField field = g.GetComponent<InputField>();
        if (tmp != null)
        {
            tmp.text = text;
            tmp.onEndEdit.Invoke(text);
        }
        else
        {
            field.text = text;
            field.onEndEdit.Invoke(text);
        }
    }

    static void Select(GameObject g, float value)
    {
        TMP_Dropdown dropdown = g.GetComponent<TMP_Dropdown>();
        if (dropdown != null) dropdown.value = (int)value;
        else g.GetComponent<Slider>().value = value;
    }

    /// <summary>What a person would read on the object: its text, value, colour or chart.</summary>
    static string Describe(GameObject g)
    {
        TMP_Text tmp = g.GetComponent<TMP_Text>();
        Text text = g.GetComponent<Text>();
        TMP_InputField tmpField = g.GetComponent<TMP_InputField>();
        InputField field = g.GetComponent<InputField>();
        TMP_Dropdown dropdown = g.GetComponent<TMP_Dropdown>();
        Slider slider = g.GetComponent<Slider>();
        RadarChart chart = g.GetComponent<RadarChart>();
        Toggle toggle = g.GetComponent<Toggle>();
        Image image = g.GetComponent<Image>();
        Button button = g.GetComponent<Button>();
        AudioSource audio = g.GetComponent<AudioSource>();
        if (tmp != null) return tmp.text.Replace("\n", "\\n");
        if (text != null) return text.text.Replace("\n", "\\n");
        if (tmpField != null) return tmpField.text;
        if (field != null) return field.text;
        if (dropdown != null) return dropdown.value + " " + dropdown.captionText.text + " [" + string.Join(", ", dropdown.options.Select(o => o.text)) + "]";
        if (slider != null) return slider.value + " (" + slider.minValue + ".." + slider.maxValue + ")";
        if (toggle != null) return "on " + toggle.isOn;
        if (chart != null) return string.Join(", ", chart.Parameters.Select(v => v.ToString("F3")));
        if (image != null) return "color " + image.color + (button != null ? " enabled " + button.enabled : "")
            + (image.sprite != null ? " sprite " + image.sprite.texture.width + "x" + image.sprite.texture.height : "");
        if (audio != null) return "playing " + audio.isPlaying;
        if (g.GetComponent<Canvas>() != null) return "canvas enabled " + g.GetComponent<Canvas>().enabled;
        return "active " + g.activeInHierarchy;
    }
}
