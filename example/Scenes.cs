using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code as Unity builds them from scene files: scene 0 the menu, scenes
/// 1 to 3 the levels. The fields a scene leaves empty get blank placeholders; those that are not
/// part of the scene's layout are kept under the inactive object "Assets", as prefabs and art are
/// kept out of a live scene.
/// </summary>
public static class Scenes
{
    static GameObject assets;

    public static void Register()
    {
        Engine.Scenes[0] = BuildMenu;
        for (int level = 1; level <= 3; level++)
            Engine.Scenes[level] = BuildLevel;
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float z = 0)
    {
        var o = new GameObject(name);
        o.transform.parent = parent?.transform;
        o.transform.localPosition = new Vector3(x, 0, z);
        o.SetActive(active);
        return o;
    }

    /// <summary>An object that the centre ray can hit, reacting by its tag.</summary>
    static GameObject Body(string name, string tag, GameObject parent, float x, float z)
    {
        var o = Make(name, parent, x: x, z: z);
        o.tag = tag;
        o.AddComponent<CapsuleCollider>();
        return o;
    }

    /// <summary>An enemy: one body that is its own model, so a shot plays the death clip on the object hit.</summary>
    static GameObject Enemy(string name, string tag, GameObject parent, float x, float z)
    {
        var o = Body(name, tag, parent, x, z);
        o.AddComponent<Rigidbody>();
        o.AddComponent<Animation>();
        return o;
    }

    static T Make<T>(string name, GameObject parent) where T : Component => Make(name, parent).AddComponent<T>();

    /// <summary>Each empty public field of c gets a blank placeholder of its type, named after it, under parent.</summary>
    static void Fill(Component c, GameObject parent = null)
    {
        foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            var type = f.FieldType;
            if (f.GetValue(c) != null || !typeof(UnityEngine.Object).IsAssignableFrom(type))
                continue;
            UnityEngine.Object value;
            if (type == typeof(GameObject))
                value = Make(f.Name, parent ?? assets);
            else if (type == typeof(Transform))
                value = Make(f.Name, parent ?? assets).transform;
            else if (typeof(Component).IsAssignableFrom(type))
                value = Make(f.Name, parent ?? assets).AddComponent(type);
            else if (type == typeof(GUISkin))
                value = new GUISkin { customStyles = Enumerable.Range(0, 16).Select(_ => new GUIStyle()).ToArray() };
            else
                value = (UnityEngine.Object)Activator.CreateInstance(type);
            value.name = f.Name;
            f.SetValue(c, value);
        }
    }

    static void BuildMenu()
    {
        assets = Make("Assets", active: false);

        var menuObject = Make("Menu");
        menuObject.AddComponent<AudioSource>();
        var menu = menuObject.AddComponent<Menu>();
        menu.Camera1 = Make("Camera1");
        menu.Camera2 = Make("Camera2");
        Fill(menu);

        var canvas = Make("Canvas");
        var control = canvas.AddComponent<MenuControl>();
        Fill(control, canvas);
        var navigation = canvas.AddComponent<ButtonNavigation>();
        // The loading screens, each with its progress slider and text.
        navigation.Level1Texture = Make("Level1Texture", canvas, false);
        navigation.loadSlider = Make<Slider>("loadSlider", navigation.Level1Texture);
        navigation.loadingText = Make<Text>("loadingText", navigation.Level1Texture);
        navigation.Level2Texture = Make("Level2Texture", canvas, false);
        navigation.loadSlider2 = Make<Slider>("loadSlider2", navigation.Level2Texture);
        navigation.loadingText2 = Make<Text>("loadingText2", navigation.Level2Texture);
        navigation.Level3Texture = Make("Level3Texture", canvas, false);
        navigation.loadSlider3 = Make<Slider>("loadSlider3", navigation.Level3Texture);
        navigation.loadingText3 = Make<Text>("loadingText3", navigation.Level3Texture);
        navigation.MissionActive = new[] { Make("MissionActive0", canvas), Make("MissionActive1", canvas, false), Make("MissionActive2", canvas, false) };
        Fill(navigation, canvas);
        foreach (var hidden in new[] { navigation.Commando, navigation.Misiion, navigation.PlayMission1, navigation.PlayMission2, navigation.PlayMission3 })
            hidden.SetActive(false);
        navigation.DisableObjects = new[] { control.Levelbutton, navigation.Misiion, navigation.Commando };

        var sound = Make("Sound");
        var play = sound.AddComponent<SoundPlay>();
        Fill(play);
        sound.AddComponent<AudioSource>().clip = play.buttonClick;

        var ads = Make("Ads");
        var admob = Make("admob");
        ads.AddComponent<AdsInitlization>();
        ads.AddComponent<admenu>().admobObject = admob;
        ads.AddComponent<admobBlock>().admob = admob;
    }

    static void BuildLevel()
    {
        assets = Make("Assets", active: false);

        var player = Make("Player");
        player.tag = "Player";
        // Big enough for the enemies' rays, which start 3 units above them, to reach it.
        player.AddComponent<CapsuleCollider>().radius = 3.5f;
        var camera = Make("Camera", player);
        camera.tag = "MainCamera";
        camera.AddComponent<CharacterController>();
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        var properties = camera.AddComponent<PlayerProperties>();
        properties.GunMachine = Make<Animation>("GunMachine", camera).gameObject;
        properties.GunTT = Make<Animation>("GunTT", camera).gameObject;
        properties.RL = Make<Animation>("RL", camera).gameObject;

        var fire = camera.AddComponent<PlayerFire>();
        fire.SPlayerProperties = properties;
        fire.character = camera.GetComponent<CharacterController>();
        fire.mouseLookScript = camera.AddComponent<MouseLock>();
        fire.fpcScript = player.AddComponent<FirstPersonControl>();
        var hud = fire.AllTexture = Make("AllTexture");
        fire.healthSlider = Make<Slider>("healthSlider", hud);
        fire.ScoreText = Make<Text>("ScoreText", hud);
        fire.EnemiesText = Make<Text>("EnemiesText", hud);
        fire.BulletText = Make<Text>("BulletText", hud);
        fire.PauseButton = Make("PauseButton");
        fire.PauseDialog = Make("PauseDialog", active: false);
        fire.MissionCompleteDialog = Make("MissionCompleteDialog", active: false);
        fire.MissionFailedDialog = Make("MissionFailedDialog", active: false);
        fire.AmmoOut = Make("AmmoOut", active: false);
        fire.rlRocket = Make<Rigidbody>("rlRocket", camera).gameObject;
        fire.rocket = Make<Rigidbody>("rocket", camera).gameObject;

        // Eleven waves along the camera's centre ray, six enemies each: waves 0 to 5, the ones
        // that PlayerFire opens, hold 36, the highest kill target.
        fire.level = new GameObject[11];
        for (int wave = 0; wave < 11; wave++)
        {
            fire.level[wave] = Make("Wave" + wave, active: wave == 0);
            for (int i = 0; i < 6; i++)
                Enemy("Enemy" + i, i % 2 == 0 ? "StaticEnemyRifle" : "StaticEnemyGun", fire.level[wave], 0, 10 + wave * 8 + i);
        }
        Fill(fire);

        // Off the centre ray, at 30 degrees to the right and to the left.
        Body("HealthPack", "Health", null, 4, 6.93f);
        Body("Tank", "TankBody", null, -4, 6.93f);

        var patrolObject = Enemy("PatrolEnemy", "PatrolEnemy", null, 10, -6);
        patrolObject.AddComponent<AudioSource>();
        var patrol = patrolObject.AddComponent<StaticEnemyAI>();
        patrol.model = patrolObject.transform;
        patrol.patrolPoints = new[] { Make("PatrolPoint1", x: 10, z: -4).transform, Make("PatrolPoint2", x: 10, z: 4).transform };
        patrol.patrolWalkAnimationList = new[] { new AnimationClip { name = "walk" } };
        Fill(patrol);

        var chargingObject = Enemy("ChargingEnemy", "StaticEnemyGun", null, -20, 0);
        chargingObject.AddComponent<AudioSource>();
        var charging = chargingObject.AddComponent<StaticEnemyAIsit>();
        charging.model = chargingObject.transform;
        charging.enemyForDist = chargingObject.transform;
        charging.playerForDist = player.transform;
        charging.bulletPosition = Make("BulletPosition", chargingObject).transform;
        charging.bullet = Make<Rigidbody>("bullet", assets).transform;
        charging.bullet.gameObject.AddComponent<CapsuleCollider>();
        Fill(charging);

        var controller = Make("LevelController");
        controller.AddComponent<LevelController>();
        controller.AddComponent<GameAds>();
    }
}
