/*
 * Main splits each input line into words and hands them to Run, which sets the Engine's input,
 * runs frames, calls or sets a component member by reflection, loads a scene or prints the scene
 * with Show. Key and click last one frame, since Engine clears its input after each frame. Touch
 * and mouse are kept here and fed into every frame of the next frames command. A failing command
 * prints a line starting with a question mark, and the loop goes on.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: registers the scenes, builds scene 0, then runs the commands typed on
/// standard input, one a line, until the input ends or the game quits. The engine's log goes to
/// the standard error.
/// </summary>
public static class Program
{
    /// <summary>
    /// A touch held through the next frames command; its position moves by its delta each frame.
    /// </summary>
    static Touch? heldTouch;
    /// <summary>
    /// Mouse state held through the next frames command; its position and delta stay fixed.
    /// </summary>
    static (Vector3 position, Vector2 delta)? heldMouse;

    public static void Main()
    {
        // Vectors and times printed by Show then use a dot as the decimal separator, whatever the
        // machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Engine.LoadLevel(0);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                // Methods invoked by reflection wrap their exception, so the inner one carries the
                // useful message.
                Console.WriteLine("? " + (e.InnerException ?? e).Message);
            }
        }
        if (Engine.QuitRequested)
            Console.WriteLine("quit");
        PlayerPrefs.Save();
    }

    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Run(string[] words)
    {
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "frames":
                // The loop stops early if a frame quits the game. Every frame reapplies the held
                // input, because Engine clears it after each frame.
                for (int i = int.Parse(words[1]); i > 0 && !Engine.QuitRequested; i--)
                {
                    if (heldTouch is Touch t)
                    {
                        Engine.Touches = new[] { t };
                        // Sets up the next frame's touch: touch 100 200 5 0 followed by frames 3
                        // sends x 100, then 105, then 110.
                        heldTouch = new Touch { position = new Vector2(t.position.x + t.deltaPosition.x, t.position.y + t.deltaPosition.y), deltaPosition = t.deltaPosition };
                    }
                    if (heldMouse is var (position, delta))
                        (Engine.MouseHeld, Engine.MousePosition, Engine.MouseDelta) = (true, position, delta);
                    Engine.Frame();
                }
                // Held input ends with the frames command, so a later frames command starts
                // without it.
                heldTouch = null;
                heldMouse = null;
                break;
            case "key":
                Engine.Keys.Add(Enum.Parse<KeyCode>(words[1]));
                break;
            case "click":
                Engine.Click = new Vector2(F(words[1]), F(words[2]));
                break;
            case "touch":
                heldTouch = new Touch
                {
                    position = new Vector2(F(words[1]), F(words[2])),
                    deltaPosition = words.Length > 4 ? new Vector2(F(words[3]), F(words[4])) : default
                };
                break;
            case "mouse":
                heldMouse = (new Vector3(F(words[1]), F(words[2]), 0), new Vector2(F(words[3]), F(words[4])));
                break;
            case "platform":
                Application.platform = Enum.Parse<RuntimePlatform>(words[1]);
                break;
            case "press":
            case "set":
                var names = words[1].Split('.');
                var component = Engine.Objects.SelectMany(Components)
                    .FirstOrDefault(c => c.GetType().Name == names[0]) ?? throw new ArgumentException("no " + names[0] + " in this scene");
                if (words[0] == "press")
                    (component.GetType().GetMethod(names[1], Type.EmptyTypes) ?? throw new ArgumentException("no method " + words[1])).Invoke(component, null);
                else
                {
                    var field = component.GetType().GetField(names[1]) ?? throw new ArgumentException("no field " + words[1]);
                    // The text is converted to the field's type, so True or 2.5 work; a type that
                    // cannot be converted throws and prints an error.
                    field.SetValue(component, Convert.ChangeType(words[2], field.FieldType, CultureInfo.InvariantCulture));
                }
                break;
            case "load":
                Engine.LoadLevel(int.Parse(words[1]));
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("? commands: frames N, key NAME, click X Y, touch X Y [DX DY], mouse X Y DX DY, platform NAME, press Class.method, set Class.field VALUE, load N, show");
                break;
        }
    }

    /// <summary>The components of an active object itself.</summary>
    static Component[] Components(GameObject o) => o.GetComponentsInChildren(typeof(Component)).Where(c => c.gameObject == o).ToArray();

    /// <summary>
    /// Builds a slash-separated path from the root, so Camera under Player gives Player/Camera.
    /// </summary>
    static string Path(GameObject o) => o.transform.parent == null ? o.name : Path(o.transform.parent.gameObject) + "/" + o.name;

    static void Show()
    {
        Console.WriteLine($"level {Application.loadedLevel}, time {Time.time:0.00} s");
        // Only objects active in the hierarchy are listed.
        var active = Engine.Objects.Where(o => o.activeInHierarchy).ToList();
        foreach (var o in active)
        {
            var parts = Components(o).Where(c => c is not Transform).Select(c => c.GetType().Name
                + (c is Behaviour b && !b.enabled ? "(off)" : "")
                + (c is AudioSource a && a.isPlaying ? $"(playing {a.clip.name})" : ""));
            var angles = o.transform.eulerAngles;
            // The rotation is printed only when some angle is nonzero.
            var turned = angles.x != 0 || angles.y != 0 || angles.z != 0 ? $" turned {angles}" : "";
            Console.WriteLine($"  {Path(o)} at {o.transform.position}{turned} [{string.Join(" ", parts)}]");
        }
        // Where(t => t) uses Unity's bool conversion to drop objects without the component.
        foreach (var text in active.Select(o => o.GetComponent<Text>()).Where(t => t))
            Console.WriteLine($"  text {Path(text.gameObject)}: \"{text.text}\"");
        foreach (var slider in active.Select(o => o.GetComponent<Slider>()).Where(s => s))
            Console.WriteLine($"  slider {Path(slider.gameObject)}: {slider.value:0.###}");
        foreach (var (rect, texture) in Engine.Drawn)
            Console.WriteLine($"  drew {texture?.name ?? "(none)"} {rect}");
        foreach (var (rect, style) in Engine.Buttons)
            Console.WriteLine($"  button style {style} {rect}");
        var ads = AdsManager.SharedObject();
        Console.WriteLine($"  ads: initialised {ads.IsInitialized}, banner {ads.IsBannerShowing}, interstitial {ads.IsInterstitialShowing}");
        foreach (var (key, value) in Engine.Prefs)
            Console.WriteLine($"  pref {key} = {value.Substring(2)}");
    }
}
