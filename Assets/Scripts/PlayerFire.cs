/*
 * Runs the player side of a touch first-person shooter: it fires the selected weapon, resolves
 * hits, counts kills, steps through stages and drives the HUD, pause and mission-result screens.
 * Start must run first, because it clears the static fields and the PlayerPrefs flags and computes
 * the screen-based rectangles the GUI code uses. Each frame, Update copies pause, sound and
 * mission state between PlayerPrefs and the scene objects, compares Enemies with the scene's
 * target, and moves levelActive through the level array as capsule colliders disappear. OnGUI
 * draws the crosshair and calls DrawGamePlayGUI, which turns touches inside rectFire into
 * CameraJerk coroutines. CameraJerk spends ammo and calls checkHit, which raycasts from the screen
 * centre and dispatches on the collider tag to the Hit* handlers, effect prefabs or the tank path.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// RequireComponent makes Unity add a CharacterController wherever this script is attached, but the
/// movement code below uses the separately assigned character field.
/// </summary>
[Serializable, RequireComponent(typeof(CharacterController))]
public class PlayerFire : MonoBehaviour
{
    /// <summary>
    /// Template for the launcher rocket: CameraJerk clones it and pushes the clone with a force,
    /// and it hides or shows this object to indicate whether a round is loaded. Update reactivates
    /// it at each stage step.
    /// </summary>
    public GameObject rlRocket;
    public GameObject prefebRLPartical;
    public GameObject gunFireFlamePos;
    public GameObject gunFireFlame;
    /// <summary>
    /// Holds only the most recent rocket clone spawned by CameraJerk.
    /// </summary>
    private GameObject prefebRL;
    public GameObject enemyRegdollPrefab;
    public GameObject JoystickBG;
    public GameObject JoystickGameObj;
    public GameObject touchPad;
    public GameObject metalEffect;
    public GameObject concreteEffect;
    public GameObject dirtEffect;
    public GameObject bloodEffect;
    public GameObject prefabBuildingFire;
    public GameObject prefabBuildingSmoke;
    public GameObject wall1Effect;
    public GameObject rocket;
    public GameObject car;
    /// <summary>
    /// Ordered stages. Update can activate indexes up to 10, so the array is read at positions 0
    /// through 10.
    /// </summary>
    public GameObject[] level;
    private Vector2 touchDeltaPosition;
    public object SpareValueTwo;
    public object SpareValueOne;
    public float speed = 0.8f;
    /// <summary>
    /// Hits left before the current target dies. All four Hit* handlers share it and reset it to 1
    /// after a kill, so with the default of 1 every hit is a kill. Because it lives on the player,
    /// hits on different enemies draw from the same count.
    /// </summary>
    public int enemyPower = 1;
    /// <summary>
    /// Rounds in the machine-gun magazine. CameraJerk takes one per shot, ReloadWeapon sets it back
    /// to 30, and the HUD shows it against countReload.
    /// </summary>
    public int playerGunBurst = 30;
    /// <summary>
    /// Magazine for WEAPON_TT, refilled to 30 by ReloadWeapon from countReload2.
    /// </summary>
    public int DplayerGunBurst = 30;
    /// <summary>
    /// Launcher shots allowed before the next reload. ReloadWeapon sets it to 1, so every launch
    /// triggers a reload.
    /// </summary>
    public int rlGunBurst = 1;
    /// <summary>
    /// Whole-second time before which the machine gun cannot fire or be shown by changeWeapon. A
    /// reload at 12.7 s stores (int)16.7 = 16, so firing resumes once Time.time passes 16, about
    /// 3.3 s later.
    /// </summary>
    public int timeReload;
    public int DtimeReload;
    /// <summary>
    /// Launcher cooldown, stored as (int)(Time.time + 1). A launch at 5.4 s stores 6, so the next
    /// launch needs Time.time past 6, which is 0.6 s later. The real wait therefore depends on the
    /// fraction and is at most 1 s.
    /// </summary>
    public int DFireTime;
    /// <summary>
    /// Reserve for WEAPON_TT. Each ReloadWeapon on that weapon subtracts 30.
    /// </summary>
    public int countReload2 = 90;
    /// <summary>
    /// Machine-gun reserve. With the default of 90, reloads take it to 60, 30 and 0, giving 120
    /// shots in all. After that, playerGunBurst and countReload are both 0, which shows AmmoOut in
    /// Update and fails the mission in OnGUI.
    /// </summary>
    public int countReload = 90;
    /// <summary>
    /// Rockets left. Start sets it to 6 and each launch takes one. At 0, a fire touch only plays
    /// EmptyBurstSound, and rlRocket is hidden.
    /// </summary>
    public int counterRL;
    private int score;
    /// <summary>
    /// Kill count that Update compares with the scene target: 18, 24 or 36 for scenes 1, 2 and 3.
    /// Sniper kills add to it at once, while rifle, patrol and gun kills add to it 3.55 s later
    /// through CountEnemies.
    /// </summary>
    public int Enemies;
    public int Enemies2;
    private int bestScore;
    public int tankHealth;
    /// <summary>
    /// Index into level of the stage being played. Update advances it, and OnGUI checks it for 6 in
    /// mission 2.
    /// </summary>
    [NonSerialized]
    public static int levelActive;
    [NonSerialized]
    public static int mapActive;
    [NonSerialized]
    public static int stage;
    /// <summary>
    /// Result of the latest raycast in checkHit. The Hit* handlers and BuildingFire read it, so
    /// they act on whatever checkHit last stored.
    /// </summary>
    public RaycastHit hit;
    public bool isLog;
    [NonSerialized]
    public static bool isSnipper;
    [NonSerialized]
    public static bool isPause;
    public bool isRL;
    public bool isReloadSec;
    public bool isReloadDef;
    public bool isReloadRL;
    [NonSerialized]
    public static bool isRocketFire;
    public bool istexFire = true;
    public bool isAdsPause = true;
    public bool collectionActivation;
    public bool isDeathAds = true;
    public bool isPlayLevelExplosion = true;
    public GameObject tankeffect;
    [NonSerialized]
    public static bool correctWallHit;
    public Texture snipper;
    public GUIText uiText;
    public PlayerProperties SPlayerProperties;
    public AudioClip ReloadSound;
    public AudioClip FireSound;
    public AudioClip TTFireSound;
    public AudioClip EmptyBurstSound;
    public AudioClip RLFireSound;
    public AudioClip woodSound;
    public AudioClip metalSound;
    public AudioClip concreteSound;
    public AudioClip enemyDie1;
    public AudioClip enemyDie2;
    public AudioClip buttonClick;
    public AudioClip birdsAudio;
    public AudioClip crowAudio;
    public AudioClip windCrossing;
    public AudioClip explosionSound;
    public AudioClip playerBreathe;
    /// <summary>
    /// The screen size is read once in Start, so a later resolution change does not move any of
    /// the layouts based on it.
    /// </summary>
    private float SW;
    private float SH;
    public GUISkin guiSkin;
    private Texture texPause;
    public Texture texFire;
    private Texture texReload;
    private Texture texSnipper;
    private Texture texRL;
    private Texture texSecGun;
    private Texture texDifGun;
    private Texture texStand;
    private Texture texSit;
    public Texture targetPointer;
    private Texture texDReload;
    public Texture clockBG;
    public Texture clockFG;
    private Texture texResume;
    private Texture texRestart;
    private Texture texMenu;
    private Texture texBG;
    private Texture checkpointClear;
    private Texture texZombie;
    private Texture texPlayerBlood;
    private Texture pause;
    private Texture gameOver;
    private Texture NextLevel;
    public float clockFGMaxWidth;
    public float currentHealth;
    private object startTime;
    private int btnHealthX;
    private int btnHealthY;
    private int btnHealthWidth;
    private int btnHealthHeight;
    public GameObject cameraPos;
    public Vector3 cameraVec;
    /// <summary>
    /// Weapon ids compared with SelWeapon. They are public, so inspector values must stay distinct
    /// for the weapon branches to stay separate.
    /// </summary>
    public int WEAPON_TT = 1;
    public int WEAPON_GUN = 2;
    public int WEAPON_RL = 3;
    public int SelWeapon = 2;
    /// <summary>
    /// Fire button area in touch coordinates, where y grows from the bottom edge as Input.GetTouch
    /// positions do. See Start for its size.
    /// </summary>
    private Rect rectFire;
    private Rect SniperFire;
    /// <summary>
    /// Set to 1 by the stage steps in Update, with stages 4 and 5 both writing zombieactive4.
    /// </summary>
    public int zombieactive1;
    public int zombieactive2;
    public int zombieactive3;
    public int zombieactive4;
    public CharacterController character;
    public FirstPersonControl fpcScript;
    public MouseLock mouseLookScript;
    [NonSerialized]
    public static AndroidJavaClass pluginClassP;
    [NonSerialized]
    public static AndroidJavaObject jObjectP;
    private bool zombieActive;
    public bool isPlayBirdsAudio;
    public bool isPlayCrowAudio;
    public bool isPlayWindCrossingAudio;
    public bool isbreathe;
    [NonSerialized]
    public static bool LevelDisable;
    public GUIText ComputerMissionText;
    public GUIText ComputerMissionHeadText;
    public GameObject flashing_Label;
    [NonSerialized]
    public static int kill_Enemies;
    [NonSerialized]
    public static int Destroy_tanks;
    [NonSerialized]
    public static bool Tank_Texture;
    [NonSerialized]
    public static bool level_menu;
    [NonSerialized]
    public static bool misiion_Generator;
    public GameObject CameraMovement;
    public GameObject CaretBox;
    public GameObject CaretBox_1;
    public bool dilaog_show;
    public bool dilaog_show2;
    public GameObject damageGO;
    [NonSerialized]
    public static bool Fire;
    public Texture CashBar;
    public Texture enemies;
    /// <summary>
    /// When true, OnGUI fails the mission just as running out of ammo does.
    /// </summary>
    public bool Loose;
    public Texture losseTexture;
    public bool isMenuAds;
    public GameObject MissionCompleteDialog;
    public GameObject MissionFailedDialog;
    public GameObject PauseDialog;
    public GameObject PauseButton;
    public GameObject flme;
    public GameObject flmePosition;
    public GameObject skipButton;
    public bool GunFire;
    public bool checkLead;
    public bool checkChart;
    public bool checkhyzap;
    public GameObject AmmoOut;
    public UnityEngine.UI.Slider healthSlider;
    [NonSerialized]
    public static float health;
    public UnityEngine.UI.Text ScoreText;
    public UnityEngine.UI.Text EnemiesText;
    public UnityEngine.UI.Text BulletText;
    public GameObject AllTexture;
    [NonSerialized]
    public static float rotationSpeed = 130f;

    public virtual void Start()
    {
        // The pixel size captured here sizes rectFire, the health slider and most of the drawn
        // rectangles.
        SW = Screen.width;
        SH = Screen.height;
        // Two health values are reset. health drives the slider and the failure check, while
        // PlayerProperties.playerHealth is written by the Health pickup in checkHit and by
        // GameEndWrongly.
        health = 1;
        PlayerProperties.playerHealth = 1;
        levelActive = 0;

        // These keys act as flags shared with other scripts. Update and OnGUI read them every
        // frame, and PlayerPrefs outlive the scene, so a stale 1 would show a result dialog and
        // stop time at once.
        PlayerPrefs.SetInt("MisiionCompleted", 0);
        PlayerPrefs.SetInt("MisiionFailed", 0);

        PlayerPrefs.SetInt("PauseMenu", 0);

        // Time.timeScale carries over between scenes, and Update sets it to 0 while paused or on a
        // result screen, so it is restored here.
        Time.timeScale = 1;
        SPlayerProperties.loadPlayerProperties();

        SelWeapon = WEAPON_GUN;

        PlayerPrefs.SetInt("FailedPetrol", 0);
        PlayerPrefs.SetInt("carte", 0);

        kill_Enemies = 0;
        isMenuAds = true;

        dilaog_show = false;
        dilaog_show2 = false;
        misiion_Generator = false;
        Destroy_tanks = 0;
        Invoke("mission", 4);
        LevelDisable = false;

        bestScore = PlayerPrefs.GetInt("bestScore");
        stage = 1;

        isSnipper = false;

        // Six rockets per scene. The launcher's loaded state starts from rlGunBurst's initial
        // value of 1.
        counterRL = 6;

        mapActive = 1;
        correctWallHit = false;

        // Each of these starts a self-repeating chain. The invoked method sets its flag and
        // schedules itself again, so birds follow every 15 s after the first call at 1 s, crows
        // every 20 s from 20 s, and wind every 9 s from 9 s.
        Invoke("ForBirdsAudio", 1);
        Invoke("ForCrowAudio", 20);
        Invoke("ForWindCrossingAudio", 9);

        SelWeapon = WEAPON_GUN;
        // On a 1920x1080 screen this gives x = 1920 - 255.96 = 1664.04, y = 108 and sides of
        // 233.28. That is a square near the right edge, about 108 px above the bottom, matching
        // the fire texture DrawGamePlayGUI draws at 0.7 SH from the top.
        rectFire = new Rect(SW - SH * 0.237f, SH - SH * 0.9f, SH * 0.216f, SH * 0.216f);

        tankHealth = 0;

        startTime = 10f;

        clockFGMaxWidth = clockFG.width;
        currentHealth = 100f;

        // On a 1080-pixel-high screen this gives 358 by 46, the sizes DrawPauseDialog applies to
        // the skin's horizontal slider and thumb.
        btnHealthWidth = (int)(SH * 0.332f);
        btnHealthHeight = (int)(SH * 0.043f);

        btnHealthX = (int)(SH * 0.17f);
        btnHealthY = (int)(SH * 0.058f);

        // OnGUI resets style 2 to Screen.width / 40 on each GUI pass, so the size set here for
        // that style only lasts until the first pass.
        guiSkin.customStyles[0].fontSize = (int)(SH * 0.035f);
        guiSkin.customStyles[1].fontSize = (int)(SH * 0.055f);
        guiSkin.customStyles[2].fontSize = (int)(SW * 0.05f);

        //Sound scripts
        if (PlayerPrefs.GetString("SoundOn") == "False")
        {
            // Update overwrites AudioListener.volume from PlayButton2.sound every frame, so these
            // two branches only hold until the first Update.
            AudioListener.volume = 0;
        }
        else
        {
            // Any stored value other than "False", including an unset key, counts as on and is
            // written back as "True", which is the value the button handlers later test.
            PlayerPrefs.SetString("SoundOn", "True");
            AudioListener.volume = 1;
        }
    }

    public virtual void Update()
    {
        // Mirrors ButtonPressed.PaussedPress into the "Paused" preference every frame so other
        // scripts can read it.
        if (!ButtonPressed.PaussedPress)
            PlayerPrefs.SetInt("Paused", 0);
        else
            PlayerPrefs.SetInt("Paused", 1);

        // The same gate as the DrawGamePlayGUI call in OnGUI. The HUD canvas shows only when
        // nothing is blocking play; otherwise AllTexture is hidden.
        if (!isPause && health > 0 && !SniperEnemyAI.enemiesStop && !ButtonPressed.CameraMove && !ButtonPressed.PaussedPress && PlayerPrefs.GetInt("MisiionFailed") == 0 && PlayerPrefs.GetInt("MisiionCompleted") == 0)
        {
            healthSlider.value = health;

            AllTexture.SetActive(true);
            ScoreText.text = string.Empty + score;
            // The target follows the scene index. For example, scene 2 with 7 kills shows "7 /
            // 24", and any scene other than 2 or 3 shows 18.
            EnemiesText.text = Enemies + " / " + (Application.loadedLevel == 3 ? 36 : Application.loadedLevel == 2 ? 24 : 18);
            BulletText.text = playerGunBurst + " / " + countReload;
        }
        else
        {
            AllTexture.SetActive(false);
        }

        print("Helath=" + health);
        //Sound scripts
        if (PlayButton2.sound)
        {
            // This runs every frame, so PlayButton2.sound decides the listener volume after Start.
            AudioListener.volume = 1;
        }
        else
        {
            AudioListener.volume = 0;
        }

        // ButtonClick.mission follows the loaded scene index. CameraJerk and ReloadWeapon use it
        // to choose animation names and speeds.
        if (Application.loadedLevel == 1)
            ButtonClick.mission = 1;

        if (Application.loadedLevel == 2)
            ButtonClick.mission = 2;

        if (Application.loadedLevel == 3)
            ButtonClick.mission = 3;

        print("mission=" + ButtonClick.mission);

        // Activated while CameraMove is set; this method does not deactivate it.
        if (ButtonPressed.CameraMove)
            CameraMovement.gameObject.SetActive(true);

        // Time stops while either mission flag or the pause press is set and returns to 1
        // otherwise. Because this runs every frame, a timeScale set by any other script is
        // overridden on the next Update.
        if (PlayerPrefs.GetInt("MisiionFailed") == 1 || PlayerPrefs.GetInt("MisiionCompleted") == 1 || ButtonPressed.PaussedPress)
        {
            PauseButton.gameObject.SetActive(false);
            Time.timeScale = 0;
        }
        else
        {
            PauseButton.gameObject.SetActive(true);
            Time.timeScale = 1;
        }

        // Mirrors pause or camera movement into "RadarPause" for other scripts.
        if (ButtonPressed.PaussedPress || ButtonPressed.CameraMove)
            PlayerPrefs.SetInt("RadarPause", 1);
        else
            PlayerPrefs.SetInt("RadarPause", 0);

        // The pause press turns mouse look off and shows the dialog. The next block restores both
        // once the press clears, and it also resets checkChart.
        if (ButtonPressed.PaussedPress)
        {
            mouseLookScript.enabled = false;
            PauseDialog.gameObject.SetActive(true);
        }

        if (!ButtonPressed.PaussedPress)
        {
            mouseLookScript.enabled = true;

            checkChart = false;
            PauseDialog.gameObject.SetActive(false);
        }

        // A failure turns mouse look off, and this method does not turn it back on.
        if (PlayerPrefs.GetInt("MisiionFailed") == 1)
        {
            mouseLookScript.enabled = false;

            MissionFailedDialog.gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetInt("MisiionFailed") == 0)
            MissionFailedDialog.gameObject.SetActive(false);

        // The out-of-ammo notice appears only when the magazine and the reserve are both exactly
        // 0.
        if (countReload == 0 && playerGunBurst == 0)
            AmmoOut.SetActive(true);
        else
            AmmoOut.SetActive(false);

        // While CameraMove stays true, each frame schedules another CameraDeactive: 22 s later in
        // mission 1 and 10 s later in mission 2. The first one to run loads the next scene.
        // Mission 3 schedules nothing here.
        if (ButtonPressed.CameraMove == true)
        {
            if (ButtonClick.mission == 1)
                Invoke("CameraDeactive", 22);
            else
                if (ButtonClick.mission == 2)
                    Invoke("CameraDeactive", 10);
        }

        // Reaching the scene target sets MisiionCompleted. The top of the next Update reads it,
        // hides the HUD and pause button, and stops time.
        if (Enemies == 18 && Application.loadedLevel == 1)
        {
            mouseLookScript.enabled = false;

            PlayerPrefs.SetInt("MisiionCompleted", 1);
        }

        if (Enemies == 24 && Application.loadedLevel == 2)
        {
            mouseLookScript.enabled = false;
            PlayerPrefs.SetInt("MisiionCompleted", 1);
        }

        if (Enemies == 36 && Application.loadedLevel == 3)
        {
            mouseLookScript.enabled = false;

            PlayerPrefs.SetInt("MisiionCompleted", 1);
        }

        if (PlayerPrefs.GetInt("MisiionCompleted") == 1)
            MissionCompleteDialog.gameObject.SetActive(true);

        if (PlayerPrefs.GetInt("MisiionCompleted") == 0)
        {
            MissionCompleteDialog.gameObject.SetActive(false);
        }

        // Set once playerHealth drops below 500. This method does not clear it.
        if (PlayerProperties.playerHealth < 500)
            isbreathe = true;

        if (!SPlayerProperties.GunMachine.animation.isPlaying && SelWeapon == WEAPON_GUN)
        {
            float tempPositionY = character.transform.position.y;

            Vector3 tempVecPos = character.transform.position;
            tempVecPos.y = tempPositionY;
            character.transform.position = tempVecPos;
        }

        // Every check below reads level[levelActive] as it stands at that point, so one frame can
        // pass through several checks. Only active CapsuleCollider components in the stage's
        // hierarchy count. For example, with levelActive 0 and one capsule collider left in
        // level[0], this block activates level[1] and sets levelActive to 1. The next check then
        // tests level[1] and advances only if it has none.
        if (level[levelActive].GetComponentsInChildren(typeof(CapsuleCollider)).Length == 1 && level[levelActive].activeSelf == true)
        {
            level[1].SetActive(true);
            stage = 2;
            print("Now Enter Into Rebuild Function");
            mapActive = 2;
            rlRocket.gameObject.SetActive(true);
            collectionActivation = false;
            levelActive = 1;

            print("level 1");
            zombieactive1 = 1;
        }

        // Checks alternate between exactly one and zero remaining colliders. Only the first three
        // steps also set stage and mapActive, to 2, 3 and 4.
        if (level[levelActive].GetComponentsInChildren(typeof(CapsuleCollider)).Length == 0 && level[levelActive].activeSelf == true)
        {
            mapActive = 3;
            stage = 3;
            rlRocket.gameObject.SetActive(true);
            print("zombies activated");
            level[2].SetActive(true);
            collectionActivation = false;
            levelActive = 2;

            zombieactive2 = 1;
        }

        if (level[levelActive].GetComponentsInChildren(typeof(CapsuleCollider)).Length == 1 && level[levelActive].activeSelf == true)
        {
            mapActive = 4;
            stage = 4;
            rlRocket.gameObject.SetActive(true);
            level[3].SetActive(true);
            collectionActivation = false;
            levelActive = 3;
            zombieactive3 = 1;
        }

        if (level[levelActive].GetComponentsInChildren(typeof(CapsuleCollider)).Length == 0 && level[levelActive].activeSelf == true)
        {
            rlRocket.gameObject.SetActive(true);
            level[4].SetActive(true);
            collectionActivation = false;
            levelActive = 4;
            zombieactive4 = 1;
        }

        if (level[levelActive].GetComponentsInChildren(typeof(CapsuleCollider)).Length == 1 && level[levelActive].activeSelf == true)
        {
            rlRocket.gameObject.SetActive(true);
            level[5].SetActive(true);
            collectionActivation = false;
            levelActive = 5;
            zombieactive4 = 1;
            print("Now Enter into last Option");
        }

        // Unlike the other steps, this one moves levelActive to 6 without activating level[6]. The
        // following check needs level[6] to be active before it can continue.
        if (level[levelActive].GetComponentsInChildren(typeof(CapsuleCollider)).Length == 0 && level[levelActive].activeSelf == true)
        {
            collectionActivation = false;
            levelActive = 6;
        }

        if (level[levelActive].GetComponentsInChildren(typeof(CapsuleCollider)).Length == 0 && level[levelActive].activeSelf == true)
        {
            rlRocket.gameObject.SetActive(true);
            level[7].SetActive(true);
            collectionActivation = false;
            levelActive = 7;
        }

        if (level[levelActive].GetComponentsInChildren(typeof(CapsuleCollider)).Length == 0 && level[levelActive].activeSelf == true)
        {
            rlRocket.gameObject.SetActive(true);
            level[8].SetActive(true);
            collectionActivation = false;
            levelActive = 8;
        }

        if (level[levelActive].GetComponentsInChildren(typeof(CapsuleCollider)).Length == 0 && level[levelActive].activeSelf == true)
        {
            rlRocket.gameObject.SetActive(true);

            level[9].SetActive(true);
            collectionActivation = false;
            levelActive = 9;
        }

        if (level[levelActive].GetComponentsInChildren(typeof(CapsuleCollider)).Length == 0 && level[levelActive].activeSelf == true)
        {
            rlRocket.gameObject.SetActive(true);
            level[10].SetActive(true);
            collectionActivation = false;
            levelActive = 10;
        }

        if (levelActive == 10)
            print("Game End!");
    }

    /// <summary>
    /// Scheduled from Update while CameraMove is set. Load only starts the activity indicator, and
    /// the scene load right after it does not wait for the coroutine.
    /// </summary>
    public virtual void CameraDeactive()
    {
        StartCoroutine(Load());
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    /// <summary>
    /// Sets dilaog_show and clears the mission-generator flag; nothing else in this class reads
    /// them.
    /// </summary>
    public virtual void NExtLevel()
    {
        dilaog_show = true;
        misiion_Generator = false;
    }

    public virtual void OnGUI()
    {
        GUI.skin = guiSkin;

        //#################Mission Complete###############################
        if (levelActive == 6 && ButtonClick.mission == 2 && PlayerPrefs.GetInt("Mission") == 1)
        {
            // Shown only in mission 2 at stage index 6 with the "Mission" preference at 1. On a
            // 1920x1080 screen the panel is 1344 wide and about 788.2 high, at y of about 145.9.
            // The left button returns to scene 0 with level_menu set, and the right button reloads
            // the current scene.
            GUI.DrawTexture(new Rect(((SW - SW * 0.728f) / 2), ((SH - (SW * 0.6f * 611 / 893)) / 2), SW * 0.7f, (SW * 0.6f * 611 / 893)), NextLevel);

            // Button size follows the screen height. At 1080 high it is 378 by about 117.6.
            if (GUI.Button(new Rect(SW * 0.57f, (SH * 0.62f), (Screen.height * 0.35f), (Screen.height * 0.35f * 61 / 196)), "", guiSkin.customStyles[1]))
            {
                if (PlayerPrefs.GetString("SoundOn") == "True")
                {
                    GetComponent<AudioSource>().PlayOneShot(buttonClick, 2);
                }
                StartCoroutine(Load());
                isPause = false;
                Application.LoadLevel(Application.loadedLevel);
            }

            if (GUI.Button(new Rect(SW * 0.23f, (SH * 0.62f), (Screen.height * 0.35f), (Screen.height * 0.35f * 61 / 196)), "", guiSkin.customStyles[2]))
            {
                if (PlayerPrefs.GetString("SoundOn") == "True")
                {
                    GetComponent<AudioSource>().PlayOneShot(buttonClick, 2);
                }
                StartCoroutine(Load());
                PlayerPrefs.SetInt("levelTrue", 1);

                level_menu = true;
                Application.LoadLevel(0);
            }
        }

        //##################################################################################
        guiSkin.customStyles[2].fontSize = Screen.width / 40;
        // Style sizes follow Screen.width on every GUI pass. At 1920 wide, integer division gives
        // 48, 192, 38 and 48 for styles 2 to 5.
        guiSkin.customStyles[3].fontSize = Screen.width / 10;
        guiSkin.customStyles[4].fontSize = Screen.width / 50;
        guiSkin.customStyles[5].fontSize = Screen.width / 40;
        // The crosshair is drawn at half the texture's size, offset from the screen centre by its
        // width / 3.7 and height / 3.4. For a 128 px texture that is a 64 px square starting about
        // 34.6 px left of and 37.6 px above the centre.
        if (health > 0 && PlayerPrefs.GetInt("MisiionFailed") == 0 && PlayerPrefs.GetInt("MisiionCompleted") == 0 && !ButtonPressed.PaussedPress && !ButtonPressed.CameraMove)
            GUI.DrawTexture(new Rect(SW / 2 - targetPointer.width / 3.7f, SH / 2 - targetPointer.height / 3.4f, targetPointer.width / 2, targetPointer.height / 2), targetPointer);

        if (!isPause && health > 0 && !SniperEnemyAI.enemiesStop && !ButtonPressed.CameraMove && !ButtonPressed.PaussedPress && PlayerPrefs.GetInt("MisiionFailed") == 0 && PlayerPrefs.GetInt("MisiionCompleted") == 0)
            DrawGamePlayGUI();

        // Zero health marks the mission as failed, and Update then stops game time, so the
        // losseFunction invoked here to set FailedPetrol waits while the failed screen is up.
        if (health <= 0)
        {
            PlayerPrefs.SetInt("MisiionFailed", 1);
            if (!checkLead)
                checkLead = true;
            // OnGUI runs at least once per frame and keeps running while health stays at or below
            // 0, so this schedules losseFunction repeatedly. Each call sets the same flag to 1.
            Invoke("losseFunction", 5);
        }

        // An empty magazine and reserve, or Loose, fails the mission, stops player movement and
        // hides the joystick and touch pad.
        if (Loose == true || (countReload <= 0 && playerGunBurst <= 0))
        {
            PlayerPrefs.SetInt("MisiionFailed", 1);
            if (!checkLead)
                checkLead = true;

            fpcScript.enabled = false;

            JoystickBG.SetActive(false);
            JoystickGameObj.SetActive(false);
            touchPad.SetActive(false);

            // A score of 130 against a best of 100 stores 130 and flushes PlayerPrefs to disk.
            // Otherwise the unchanged best is rewritten without a flush.
            if (score > bestScore)
            {
                bestScore = score;
                PlayerPrefs.SetInt("bestScore", bestScore);
                PlayerPrefs.Save();
            }
            else
                PlayerPrefs.SetInt("bestScore", bestScore);
        }

        // The joystick is hidden while SniperEnemyAI.enemiesStop is set; the touch pad is left as
        // it is.
        if (SniperEnemyAI.enemiesStop == true)
        {
            JoystickBG.SetActive(false);
            JoystickGameObj.SetActive(false);
        }
    }

    /// <summary>
    /// Runs 5 s of scaled time after failure is detected.
    /// </summary>
    public virtual void losseFunction()
    {
        PlayerPrefs.SetInt("FailedPetrol", 1);
    }

    /// <summary>
    /// Loads the next build index directly, without showing the activity indicator.
    /// </summary>
    public virtual void NextCamera()
    {
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    /// <summary>
    /// Draws the immediate-mode pause screen and switches off movement and touch controls while it
    /// is up. Resume only clears isPause. Restart goes to scene 0 with levelTrue and level_menu
    /// set. The third button sets isAdsPause and reloads the current scene.
    /// </summary>
    public virtual void DrawPauseDialog()
    {
        fpcScript.enabled = false;

        JoystickBG.SetActive(false);
        JoystickGameObj.SetActive(false);
        touchPad.SetActive(false);

        guiSkin.horizontalSlider.fixedWidth = btnHealthWidth;
        guiSkin.horizontalSlider.fixedHeight = btnHealthHeight;

        guiSkin.horizontalSliderThumb.fixedWidth = btnHealthWidth * 0.1f;
        guiSkin.horizontalSliderThumb.fixedHeight = btnHealthHeight;

        guiSkin.customStyles[0].fontSize = Screen.width / 10;

        GUI.DrawTexture(new Rect(((SW - SW * 0.728f) / 2), ((SH - (SW * 0.6f * 611 / 893)) / 2), SW * 0.7f, (SW * 0.6f * 611 / 893)), pause);

        // The click plays on every press, but volume is restored only when SoundOn is "True".
        if (GUI.Button(new Rect(SW * 0.622f, (SH * 0.62f), (Screen.height * 0.3f), (Screen.height * 0.3f * 61 / 196)), "", guiSkin.customStyles[0])) //Resume
        {
            GetComponent<AudioSource>().PlayOneShot(buttonClick, 2);
            if (PlayerPrefs.GetString("SoundOn") == "True")
            {
                AudioListener.volume = 1;
            }
            isPause = false;
        }

        if (GUI.Button(new Rect(SW * 0.4f, (SH * 0.62f), (Screen.height * 0.3f), (Screen.height * 0.3f * 61 / 196)), "", guiSkin.customStyles[2])) //Restart
        {
            GetComponent<AudioSource>().PlayOneShot(buttonClick, 2);
            if (PlayerPrefs.GetString("SoundOn") == "True")
            {
                AudioListener.volume = 1;
            }

            StartCoroutine(Load());

            PlayerPrefs.SetInt("levelTrue", 1);

            isPause = false;

            level_menu = true;
            Application.LoadLevel(0);
        }

        if (GUI.Button(new Rect(SW * 0.18f, (SH * 0.62f), (Screen.height * 0.3f), (Screen.height * 0.3f * 61 / 196)), "", guiSkin.customStyles[8]))
        {
            isAdsPause = true;
            GetComponent<AudioSource>().PlayOneShot(buttonClick, 2);
            if (PlayerPrefs.GetString("SoundOn") == "True")
            {
                AudioListener.volume = 1;
            }

            StartCoroutine(Load());

            isPause = false;

            Application.LoadLevel(Application.loadedLevel);
        }
    }

    public virtual void DrawGamePlayGUI()
    {
        // Zooming applies only to the machine gun. Any other weapon keeps the crosshair and the
        // field of view already on the camera.
        if (isSnipper == true)
        {
            if (SelWeapon == WEAPON_GUN)
            {
                GetComponent<Camera>().fieldOfView = 10;
                // The scope is drawn as an SW-by-SW square centred on the screen. On a 1920x1080
                // screen it starts at y = -420 and overflows the top and bottom equally, and
                // ScaleToFit fits the texture inside it.
                GUI.DrawTexture(new Rect(0, (SH - SW) / 2, SW, SW), snipper, ScaleMode.ScaleToFit);
            }
            else
                GUI.DrawTexture(new Rect(SW / 2 - targetPointer.width / 3.7f, SH / 2 - targetPointer.height / 3.4f, targetPointer.width / 2, targetPointer.height / 2), targetPointer);
        }
        else
        {
            GetComponent<Camera>().fieldOfView = 27;
        }

        fpcScript.enabled = true;

        // Each touch inside rectFire tries to fire, so two fingers on the button can start two
        // CameraJerk coroutines in one GUI pass.
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (rectFire.Contains(Input.GetTouch(i).position) && Input.touchCount > 0)
            {
                Fire = true;
                istexFire = false;
                // WEAPON_TT fires only while rounds remain and its fire animation is not playing,
                // so its fire rate follows the animation's length.
                if (SelWeapon == WEAPON_TT && DtimeReload >= 0 && DplayerGunBurst > 0 && !SPlayerProperties.GunTT.animation.isPlaying && countReload2 >= 0)
                {
                    // Only the second assignment stays. Moving the player to Ignore Raycast keeps
                    // its own colliders out of checkHit's raycast, which uses the default layer
                    // mask. Only the WEAPON_TT branch of CameraJerk puts the layer back to
                    // Default.
                    gameObject.layer = 1;
                    gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
                    StartCoroutine(CameraJerk());
                }

                // Besides ammo and the reload time, the machine gun waits until no GunMachine
                // animation is playing. A running reload or fire animation therefore blocks the
                // next shot.
                if (SelWeapon == WEAPON_GUN && timeReload < Time.time && countReload >= 0 && playerGunBurst > 0 && (!SPlayerProperties.GunMachine.animation.isPlaying))
                {
                    gameObject.layer = 1;
                    gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
                    StartCoroutine(CameraJerk());
                }

                // Both branches share the DFireTime cooldown. With no rockets, a touch plays the
                // empty sound at most once per cooldown; otherwise it launches a rocket.
                if (SelWeapon == WEAPON_RL)
                {
                    if (counterRL <= 0 && DFireTime < Time.time)
                    {
                        DFireTime = (int)(Time.time + 1);
                        if (PlayerPrefs.GetString("SoundOn") == "True")
                            AudioSource.PlayClipAtPoint(EmptyBurstSound, transform.position);
                    }
                    else if (DFireTime < Time.time)
                    {
                        DFireTime = (int)(Time.time + 1);
                        StartCoroutine(CameraJerk());
                    }
                }

                // The pressed image is drawn 5 px up and left and larger: about 254.9 px versus
                // 233.3 px at 1080 high. The flag is then set back to true, so the block after the
                // loop also draws the normal-size button.
                if (istexFire == false)
                {
                    istexFire = true;
                    GUI.DrawTexture(new Rect(SW - SH * 0.237f - 5, SH * 0.7f - 5, SH * 0.236f, SH * 0.236f), texFire);
                }
                else
                {
                    GUI.DrawTexture(new Rect(SW - SH * 0.237f, SH * 0.7f, SH * 0.216f, SH * 0.216f), texFire);
                }
            }
            else
            {
                istexFire = true;
            }
        }

        if (istexFire == false)
        {
            istexFire = true;
            GUI.DrawTexture(new Rect(SW - SH * 0.237f - 5, SH * 0.7f - 5, SH * 0.236f, SH * 0.236f), texFire);
        }
        else
        {
            GUI.DrawTexture(new Rect(SW - SH * 0.237f, SH * 0.7f, SH * 0.216f, SH * 0.216f), texFire);
        }
    }

    public virtual void GunFireFunction()
    {
        GunFire = false;
    }

    public virtual IEnumerator CameraJerk()
    {
        // The animation depends on the mission. Mission 2 plays "Fire" at its own speed, while
        // missions 1 and 3 play "fire1" at six times speed, and mission 1 also stops all other
        // clips. The muzzle flash clone lives 0.1 s.
        if (SelWeapon == WEAPON_GUN)
        {
            if (ButtonClick.mission == 2)
            {
                GameObject Spark1 = (GameObject)Instantiate(flme, flmePosition.transform.position, flmePosition.transform.rotation);
                Destroy(Spark1, 0.1f);
                SPlayerProperties.GunMachine.animation.Play("Fire");
            }

            if (ButtonClick.mission == 3)
            {
                GameObject Spark2 = (GameObject)Instantiate(flme, flmePosition.transform.position, flmePosition.transform.rotation);
                Destroy(Spark2, 0.1f);
                SPlayerProperties.GunMachine.animation.Play("fire1");
                SPlayerProperties.GunMachine.animation["fire1"].speed = 6.0f;
            }

            if (ButtonClick.mission == 1)
            {
                GameObject Spark = (GameObject)Instantiate(flme, flmePosition.transform.position, flmePosition.transform.rotation);
                Destroy(Spark, 0.1f);
                SPlayerProperties.GunMachine.animation.Play("fire1", PlayMode.StopAll);
                SPlayerProperties.GunMachine.animation["fire1"].speed = 6.0f;
            }

            // Here a "Sound" value of 0 means sound is on, unlike the string "SoundOn" used by the
            // menu buttons.
            if (PlayerPrefs.GetInt("Sound") == 0)
                AudioSource.PlayClipAtPoint(FireSound, transform.position);

            // One round per shot, each with its own raycast. When the shot empties the magazine,
            // the reserve is above 0 and the last reload time has passed, ReloadWeapon runs at
            // once. For example, the 30th shot with 60 in reserve leaves 30 in reserve and 30 in
            // the magazine.
            if (playerGunBurst > 0)
            {
                playerGunBurst--;
                checkHit();
            }
            if (timeReload < Time.time && playerGunBurst <= 0 && countReload > 0)
            {
                ReloadWeapon();
            }
        }

        // WEAPON_TT reloads as soon as its magazine empties, if countReload2 is above 0.
        if (SelWeapon == WEAPON_TT)
        {
            DFireTime = (int)(Time.time + 0.5f);
            if (DplayerGunBurst > 0)
            {
                SPlayerProperties.GunTT.animation.Play("fire1");
                SPlayerProperties.GunTT.animation["fire1"].speed = 6.0f;

                AudioSource.PlayClipAtPoint(TTFireSound, transform.position);
                checkHit();

                float tempPositionY = transform.position.y;

                Vector3 tempVecPos = character.transform.position;
                tempVecPos.y = tempPositionY;
                character.transform.position = tempVecPos;

                DplayerGunBurst--;

                if (DplayerGunBurst <= 0 && countReload2 > 0)
                {
                    ReloadWeapon();
                }
            }
            // Only the Default assignment stays, so the player's colliders become raycast targets
            // again after a WEAPON_TT shot.
            gameObject.layer = 2;

            gameObject.layer = LayerMask.NameToLayer("Default");
        }
        if (SelWeapon == WEAPON_RL)
        {
            // Spends a rocket and spawns the clone before any hit test. The force is mostly along
            // the local z axis, with a small push to the left and upward, converted to world space
            // by TransformDirection.
            rocket.rigidbody.isKinematic = false;
            counterRL--;
            prefebRLPartical.gameObject.SetActive(true);
            prefebRL = (GameObject)Instantiate(rlRocket, rlRocket.transform.position, rlRocket.transform.rotation);
            prefebRL.rigidbody.AddForce(transform.TransformDirection(new Vector3(-75, 75, 5000)));

            float tempPositionY = transform.position.y + 0.035f;

            Vector3 tempVecPos = character.transform.position;
            tempVecPos.y = tempPositionY;
            character.transform.position = tempVecPos;

            // The raycast for the rocket happens at launch time, at the screen centre, not where
            // the clone later lands.
            if (rlGunBurst > 0)
            {
                checkHit();

                print("true");
                rlGunBurst--;
            }

            // rlGunBurst is 1 before each launch, so every launch reaches this block: the launcher
            // is hidden, reloaded, and shown again after a 1-second wait.
            if (rlGunBurst <= 0)
            {
                rlRocket.gameObject.SetActive(false);

                ReloadWeapon();
                rocket.rigidbody.isKinematic = true;

                yield return new WaitForSeconds(1);
                rlRocket.gameObject.SetActive(true);
            }

            // This follows the wait above, so on the last rocket the SetActive(true) just before
            // it is undone in the same step.
            if (counterRL == 0)
                rlRocket.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides all three weapons and then shows only the selected one. The TT and machine gun stay
    /// hidden while timeReload is still ahead of Time.time, so switching during a reload shows
    /// neither. Choosing the TT stores "SelectedGun" 1 and saves it.
    /// </summary>
    public virtual void changeWeapon()
    {
        SPlayerProperties.GunTT.SetActive(false);
        SPlayerProperties.GunMachine.SetActive(false);

        SPlayerProperties.RL.SetActive(false);
        isRL = false;
        if (SelWeapon == WEAPON_RL)
        {
            isRL = true;
            SPlayerProperties.RL.SetActive(true);
        }

        if (SelWeapon == WEAPON_TT && timeReload < Time.time)
        {
            PlayerPrefs.SetInt("SelectedGun", 1);

            PlayerPrefs.Save();
            SPlayerProperties.GunTT.SetActive(true);
        }

        if (SelWeapon == WEAPON_GUN && timeReload < Time.time)
        {
            SPlayerProperties.GunMachine.SetActive(true);
        }
    }

    /// <summary>
    /// Called from CameraJerk when a magazine empties. It refills to the full size and takes a full
    /// 30 from the reserve. For example, a machine-gun reserve of 60 becomes 30 with a magazine of
    /// 30, and timeReload moves about 4 s ahead.
    /// </summary>
    public virtual void ReloadWeapon()
    {
        if (SelWeapon == WEAPON_GUN)
        {
            if (PlayerPrefs.GetInt("Sound") == 0)
                AudioSource.PlayClipAtPoint(ReloadSound, transform.position);
            if (ButtonClick.mission == 2)
                SPlayerProperties.GunMachine.animation.Play("Reload");

            if (ButtonClick.mission == 3)
                SPlayerProperties.GunMachine.animation.Play("reload");

            if (ButtonClick.mission == 1)
                SPlayerProperties.GunMachine.animation.Play("reload1");

            timeReload = (int)(Time.time + 4);
            isReloadSec = true;
            countReload -= 30;
            playerGunBurst = 30;
        }

        if (SelWeapon == WEAPON_TT)
        {
            SPlayerProperties.GunTT.animation.Play("reload1");
            countReload2 -= 30;
            DplayerGunBurst = 30;
        }

        // For the launcher, reloading only turns the trail particles off and allows one more shot.
        // counterRL tracks the rocket supply.
        if (SelWeapon == WEAPON_RL)
        {
            prefebRLPartical.gameObject.SetActive(false);
            rlGunBurst = 1;
        }
    }

    public virtual void checkHit()
    {
        // Casts from the centre of the main camera's viewport, which is where the crosshair is
        // drawn. A miss returns before any effect, sound or score change.
        Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
        if (!Physics.Raycast(ray, out hit))
            return;

        GameObject tempEffect;

        if (SelWeapon == WEAPON_TT || SelWeapon == WEAPON_GUN)
        {
            Debug.DrawLine(transform.position, hit.point, Color.red);
            print(hit.collider.tag);
            // Dispatch goes by tag only. PatrolEnemy shares the rifle handler, the Metal tag
            // spawns the car prefab, bullets on TankBody only spark and clang, and tags that are
            // not listed do nothing.
            switch (hit.collider.tag)
            {
                case "StaticEnemyRifle":
                    HitStaticEnemyRifle();
                    break;

                case "StaticEnemyGun":
                    HitStaticEnemyGun();
                    break;

                case "PatrolEnemy":
                    HitStaticEnemyRifle();
                    break;

                case "SniperLyingEnemy":
                    HitSniperLyingEnemy();
                    break;

                case "SniperEnemy":
                    HitSniperEnemy();
                    break;

                case "Metal":
                    tempEffect = (GameObject)Instantiate(car, hit.point, transform.rotation);
                    Destroy(tempEffect, 1);
                    break;

                case "TankBody":
                    tempEffect = (GameObject)Instantiate(metalEffect, hit.point, transform.rotation);
                    Destroy(tempEffect, 1);

                    AudioSource.PlayClipAtPoint(metalSound, transform.position);
                    break;

                case "Concrete":
                    tempEffect = (GameObject)Instantiate(concreteEffect, hit.point, transform.rotation);
                    Destroy(tempEffect, 0.7f);

                    AudioSource.PlayClipAtPoint(concreteSound, transform.position);
                    break;

                case "Building":
                    tempEffect = (GameObject)Instantiate(concreteEffect, hit.point, transform.rotation);
                    Destroy(tempEffect, 0.7f);

                    AudioSource.PlayClipAtPoint(concreteSound, transform.position);
                    break;

                case "Dirt":
                    tempEffect = (GameObject)Instantiate(dirtEffect, hit.point, transform.rotation);
                    Destroy(tempEffect, 1);
                    break;

                case "Steel":
                    tempEffect = (GameObject)Instantiate(dirtEffect, hit.point, transform.rotation);
                    Destroy(tempEffect, 1);
                    break;

                // Shooting a Health pickup sets playerHealth to 999.9999 and hides the pickup. The
                // health field used by the slider is left unchanged.
                case "Health":
                    PlayerProperties.playerHealth = 999.9999f;
                    hit.collider.gameObject.SetActive(false);
                    break;
            }
        }

        if (SelWeapon == WEAPON_RL)
        {
            Debug.DrawLine(transform.position, hit.point, Color.red);

            switch (hit.collider.tag)
            {
                // A rocket on TankBody leaves the tank effect for 10 s and removes the hit object
                // after 1 s. TankHit then adds 20 score and one destroyed tank at the same moment.
                case "TankBody":
                    tempEffect = (GameObject)Instantiate(tankeffect, hit.point, transform.rotation);
                    Tank_Texture = true;
                    Destroy(tempEffect, 10);

                    Destroy(hit.collider.gameObject, 1);
                    Invoke("TankHit", 1);
                    break;

                default:
                    Tank_Texture = false;
                    break;
            }
        }
    }

    /// <summary>
    /// Handles StaticEnemyRifle and PatrolEnemy hits. On a kill, the collider is disabled first so
    /// later rays pass through the body and cannot count it twice. The body plays its death clip on
    /// animation layer 4, at 0.4 speed, with the rigidbody frozen. It is removed after 3.55 s, the
    /// same delay after which CountEnemies adds the kill.
    /// </summary>
    public virtual void HitStaticEnemyRifle()
    {
        GameObject tempBullethole;

        tempBullethole = (GameObject)Instantiate(bloodEffect, hit.point, transform.rotation);

        Destroy(tempBullethole, 0.5f);

        enemyPower--;

        if (enemyPower == 0)
        {
            hit.collider.enabled = false;
            if (PlayerPrefs.GetInt("Sound") == 0)
                GetComponent<AudioSource>().PlayOneShot(enemyDie1, 5);

            Invoke("CountEnemies", 3.55f);
            score = score + 10;

            kill_Enemies++;

            if (PlayerPrefs.GetInt("Sound") == 0)
                PlayAudioClip(enemyDie2, hit.point, 1.0f, 25);

            hit.collider.gameObject.animation["Daying_on_belt"].layer = 4;
            hit.collider.animation["Daying_on_belt"].speed = 0.4f;
            hit.collider.gameObject.animation.Play("Daying_on_belt");

            hit.collider.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            Destroy(hit.collider.gameObject, 3.55f);

            enemyPower = 1;
        }
    }

    /// <summary>
    /// Same flow as HitStaticEnemyRifle, with the squat death clip at 0.3 speed. It does not
    /// increment kill_Enemies.
    /// </summary>
    public virtual void HitStaticEnemyGun()
    {
        GameObject tempBullethole;

        tempBullethole = (GameObject)Instantiate(bloodEffect, hit.point, transform.rotation);

        Destroy(tempBullethole, 0.5f);

        enemyPower--;

        if (enemyPower == 0)
        {
            hit.collider.enabled = false;
            if (PlayerPrefs.GetInt("Sound") == 0)
                GetComponent<AudioSource>().PlayOneShot(enemyDie1, 5);

            Invoke("CountEnemies", 3.55f);
            score = score + 10;

            if (PlayerPrefs.GetInt("Sound") == 0)
                PlayAudioClip(enemyDie2, hit.point, 1.0f, 25);

            hit.collider.gameObject.animation["Daying_squat"].layer = 4;
            hit.collider.animation["Daying_squat"].speed = 0.3f;
            hit.collider.gameObject.animation.Play("Daying_squat");

            hit.collider.rigidbody.constraints = RigidbodyConstraints.FreezeAll;

            Destroy(hit.collider.gameObject, 3.55f);

            enemyPower = 1;
        }
    }

    /// <summary>
    /// Counts the kill in Enemies at once rather than through CountEnemies. The lying death clip
    /// runs at 0.15 speed and the body is removed after 3 s.
    /// </summary>
    public virtual void HitSniperLyingEnemy()
    {
        GameObject tempBullethole;

        tempBullethole = (GameObject)Instantiate(bloodEffect, hit.point, transform.rotation);

        Destroy(tempBullethole, 0.5f);

        enemyPower--;

        if (enemyPower == 0)
        {
            hit.collider.enabled = false;

            if (PlayerPrefs.GetInt("Sound") == 0)
                GetComponent<AudioSource>().PlayOneShot(enemyDie1, 5);

            Enemies = Enemies + 1;
            score = score + 10;

            if (PlayerPrefs.GetInt("Sound") == 0)
                PlayAudioClip(enemyDie1, hit.point, 1.0f, 15);

            hit.collider.gameObject.animation["Daying_lying"].layer = 4;
            hit.collider.animation["Daying_lying"].speed = 0.15f;
            hit.collider.gameObject.animation.Play("Daying_lying");

            hit.collider.rigidbody.constraints = RigidbodyConstraints.FreezeAll;

            Destroy(hit.collider.gameObject, 3);

            enemyPower = 1;
        }
    }

    /// <summary>
    /// The enemy is swapped for a ragdoll at the hit point. Destroy only takes effect at the end of
    /// the frame, so the rotation read on the next line is still available.
    /// </summary>
    public virtual void HitSniperEnemy()
    {
        GameObject tempBullethole;

        tempBullethole = (GameObject)Instantiate(bloodEffect, hit.point, transform.rotation);

        Destroy(tempBullethole, 0.5f);

        enemyPower--;

        if (enemyPower == 0)
        {
            hit.collider.enabled = false;

            if (PlayerPrefs.GetInt("Sound") == 0)
                GetComponent<AudioSource>().PlayOneShot(enemyDie1, 5);

            Enemies = Enemies + 1;
            score = score + 10;

            if (PlayerPrefs.GetInt("Sound") == 0)
                PlayAudioClip(enemyDie2, hit.point, 1.0f, 15);

            Destroy(hit.collider.gameObject);
            GameObject tempEnemyRegdoll = (GameObject)Instantiate(enemyRegdollPrefab, hit.point, hit.collider.gameObject.transform.rotation);
            Destroy(tempEnemyRegdoll, 5);

            enemyPower = 1;
        }
    }

    /// <summary>
    /// Invoked by name one second after a rocket hits a tank.
    /// </summary>
    public virtual void TankHit()
    {
        HitTank();
    }

    public virtual void HitTank()
    {
        score = score + 20;
        Destroy_tanks++;
    }

    /// <summary>
    /// Places smoke and fire at the last hit collider's position and rotation. The spawned objects
    /// are not destroyed here.
    /// </summary>
    public virtual void BuildingFire()
    {
        Instantiate(prefabBuildingSmoke, hit.collider.transform.position, hit.collider.transform.rotation);

        Instantiate(prefabBuildingFire, hit.collider.transform.position, hit.collider.transform.rotation);
    }

    /// <summary>
    /// Clears zombieActive and raises collectionActivation, which every stage step in Update sets
    /// back to false.
    /// </summary>
    public virtual void ActivateNextZombiesCollection()
    {
        collectionActivation = true;
        zombieActive = false;
    }

    public virtual void ForBirdsAudio()
    {
        isPlayBirdsAudio = true;
        // Reschedules itself, so the flag is raised again every 15 s for as long as this component
        // lives.
        Invoke("ForBirdsAudio", 15);
    }

    public virtual void ForCrowAudio()
    {
        isPlayCrowAudio = true;
        Invoke("ForCrowAudio", 20);
    }

    public virtual void ForWindCrossingAudio()
    {
        isPlayWindCrossingAudio = true;
        Invoke("ForWindCrossingAudio", 9);
    }

    public virtual void GameEndWrongly()
    {
        // Zeroes PlayerProperties.playerHealth only. The health field that OnGUI checks for
        // failure is a separate value.
        PlayerProperties.playerHealth = 0;
    }

    public virtual void LevelExplosionTrue()
    {
        isPlayLevelExplosion = true;
    }

    public virtual AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume, float distance)
    {
        // Instantiate an emitter object at 'position'.
        GameObject emitter = new GameObject("One shot audio");
        emitter.transform.position = position;

        // Add an audio source onto the emitter.
        AudioSource source = emitter.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        // minDistance is the radius within which the clip plays at full volume. The callers here
        // pass 15 or 25.
        source.minDistance = distance;

        // Play the clip, and self-destruct after it has finished playing.
        source.Play();

        // The clip also plays through this object's own AudioSource at volume scale 2, so it is
        // heard from both the emitter position and the player.
        GetComponent<AudioSource>().PlayOneShot(clip, 2);
        Destroy(emitter, clip.length);

        return source;
    }

    public virtual void CountEnemies()
    {
        // Invoked 3.55 s after a rifle, patrol or gun kill, when the body is removed. Update
        // compares the new count with the scene target.
        Enemies++;
    }

    public virtual IEnumerator Load()
    {
        // Shows the large Android activity indicator. WaitForSeconds(0) resumes on a later frame,
        // and nothing in this coroutine stops the indicator.
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
        yield return new WaitForSeconds(0);
    }
}
