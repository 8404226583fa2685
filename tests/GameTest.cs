using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as a new run would: the example's scenes, a PlayerPrefs file of the test's own,
/// and the scripts' static state as it is at launch. The engine's log is kept in Log.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
    readonly TextWriter error = Console.Error;
    protected readonly StringWriter Log = new StringWriter();

    protected GameTest()
    {
        Console.SetError(Log);
        Engine.Reset(prefs);
        Scenes.Register();
        Application.platform = RuntimePlatform.Android;
        (ButtonPressed.PaussedPress, SniperEnemyAI.enemiesStop, PlayerFire.level_menu) = (false, false, false);
        (MenuControl.IsPlay, MenuControl.IsLevel, MenuControl.IsQuit) = (false, false, false);
        AdsManager.SharedObject().HideBanner();
        AdsManager.SharedObject().HideAdmobInterstitial();
    }

    public void Dispose()
    {
        Console.SetError(error);
        File.Delete(prefs);
    }

    /// <summary>Loads the scene and runs its first frame.</summary>
    protected static void Start(int level)
    {
        Engine.LoadLevel(level);
        Engine.Frame();
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame();
    }

    protected static void Seconds(float seconds) => Frames((int)Math.Ceiling(seconds / 0.02f));

    protected static void Click(float x, float y)
    {
        Engine.Click = new Vector2(x, y);
        Engine.Frame();
    }

    protected static void Key(KeyCode key)
    {
        Engine.Keys.Add(key);
        Engine.Frame();
    }

    protected static void Touch(float x, float y, float dx = 0, float dy = 0)
    {
        Engine.Touches = new[] { new Touch { position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy) } };
        Engine.Frame();
    }

    /// <summary>Calls a method of the scene's component, as a wired UI button does, then runs a frame.</summary>
    protected static void Press<T>(Action<T> button) where T : Component
    {
        button(Find<T>());
        Engine.Frame();
    }

    /// <summary>A touch on PlayerFire's fire button, in screen points, then the frames until the rifle is ready again.</summary>
    protected static void Shoot()
    {
        Touch(1187, 150);
        while (Find<PlayerFire>().SPlayerProperties.GunMachine.animation.isPlaying && Time.timeScale > 0)
            Engine.Frame();
    }

    protected static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);

    protected static T Find<T>() where T : Component => Engine.Objects.Select(o => o.GetComponent<T>()).First(c => c);

    protected static bool Drawn(string texture) => Engine.Drawn.Any(d => d.texture && d.texture.name == texture);

    protected static bool ButtonDrawn(int style, float x, float y) => Engine.Buttons.Any(b => b.style == style && b.rect.Contains(new Vector2(x, y)));
}
