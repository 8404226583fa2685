/*
 * Runs the main menu with Unity's immediate-mode GUI. Start resets time, picks the first camera,
 * normalises the sound and music preferences and loads textures. Each frame, Update turns Escape
 * presses into flag changes and matches the AudioSource to the music preference. OnGUI then draws
 * the main buttons, the quit dialog or the level grid, chosen by isQuit, ShowLevel and the shared
 * static PlayerFire.level_menu, with any mission panel drawn on top. Choosing a level writes the
 * static SelectedLevel and loads a scene by build index.
 */
using System;

using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

[Serializable]
public class Menu : MonoBehaviour
{

    Texture2D mainMenuBtnBG;
    Texture missionBtn;
    Texture helpBtn, helpText;
    Texture startBtn;
    Texture instructionBG;
    Texture backText;
    public Texture musicOnText;
    public Texture musicOffText;
    Texture texShare, texApp;
    public Texture texSoundOn, texSoundOff;
    Texture texTitle, texBG;
    public GameObject Camera1;
    public GameObject Camera2;
    public Texture quitDialog;
    public Texture texQuit;
    Texture texTryMe;
    public Texture logo;
    public Texture texMenu;
    public AudioClip buttonClick;
    bool isQuit = false;
    public GUISkin mySkin;
    /// <summary>
    /// Cached screen width and height used for most layout maths in OnGUI; some rectangles read
    /// Screen.height directly instead.
    /// </summary>
    float SW, SH;
    Rect rectTryMe;
    bool istexTryMe = true;
    public GameObject MenuAudio;
    public static AndroidJavaClass pluginClass;
    public static AndroidJavaObject  jObject;
    public bool ShowLevel=false;
    /// <summary>
    /// Static so the value outlives the scene change that follows it; set to 1, 2 or 3 just before
    /// a level scene is loaded.
    /// </summary>
    public static int SelectedLevel = 0;
    public GameObject text1;
    /// <summary>
    /// SW and SH are read once here and are not updated later in this class, so every layout uses
    /// the screen size read in Awake. rectTryMe is a square, 25.6% of the screen height on each
    /// side, in the bottom-left corner. At 1080 px high that is about 276 px.
    /// </summary>
    public virtual void Awake()
    {
        SW = Screen.width;
        SH = Screen.height;
        rectTryMe = new Rect(0, Screen.height - Screen.height * 0.256f, Screen.height * 0.256f, Screen.height * 0.256f);
    }

    /// <summary>
    /// Static, so it keeps its value across scene loads; Start sets it to false the first time a
    /// menu starts.
    /// </summary>
    public static bool isMenuAds = true;
	public Texture screenShot;
	public bool showHelp = false;
	public virtual void Start()
    {
        // Restores normal time so the menu runs even if the scene that loaded it left time scaled
        // or paused.
        Time.timeScale = 1;
        // The menu marks adsBlock as 1; the level buttons set it back to 0 just before loading a
        // level.
        PlayerPrefs.SetInt("adsBlock", 1);
        Camera1.gameObject.SetActive(true);
        Camera2.gameObject.SetActive(false);
        if (isMenuAds)
            isMenuAds = false;
        // PlayerPrefs.GetString returns an empty string for a missing key, so only an explicit
        // "False" stays off; anything else, a first launch included, is rewritten as "True".
        if (PlayerPrefs.GetString("MusicOn") == "False")
        {
            PlayerPrefs.SetString("MusicOn", "False");
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetString("MusicOn", "True");
            PlayerPrefs.Save();
        }
        if (PlayerPrefs.GetString("SoundOn") == "False")
        {
            PlayerPrefs.SetString("SoundOn", "False");
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetString("SoundOn", "True");
            PlayerPrefs.Save();
        }
        LoadMyResources();
       

    }
		public bool missionOn = false,missionOn2=false,missionOn3=false;
		public	Texture missionTexture,missionTexture2,missionTexture3;
    public virtual void Update()
    {
	
        // Escape toggles the quit dialog unless the help overlay is open.
        if (Input.GetKeyDown(KeyCode.Escape)&&!showHelp)
        {
			showHelp = false;
            isQuit = !isQuit;
        }
        // PlayerFire.level_menu can be set from outside this class, and this line makes the level
        // grid follow it.
        if(PlayerFire.level_menu)
           ShowLevel = true;

        // When the level grid is open and help is hidden, Escape reaches both this block and the
        // one above, so isQuit is flipped twice and ends unchanged, leaving the main buttons
        // showing.
        if (Input.GetKeyDown(KeyCode.Escape) && ShowLevel)
        {
            PlayerFire.level_menu = false;
            ShowLevel = false;
            PlayerPrefs.SetInt("adsBlock", 1);
            isQuit = !isQuit;
        }
		if(missionOn2 && Input.GetKeyDown(KeyCode.Escape))
			missionOn2 = false;
		if(missionOn && Input.GetKeyDown(KeyCode.Escape))
			missionOn = false;
		if(missionOn3 && Input.GetKeyDown(KeyCode.Escape))
			missionOn3 = false;
        // Checked every frame so a music change made anywhere takes effect on the next frame; a
        // value other than "True" or "False" leaves the source as it is.
        if (PlayerPrefs.GetString("MusicOn") == "True")
            GetComponent<AudioSource>().enabled = true;
        if (PlayerPrefs.GetString("MusicOn") == "False")
            GetComponent<AudioSource>().enabled = false;
    }
    public virtual void OnGUI()
    {
        GUI.skin = mySkin;
        // The main screen is drawn only while neither level flag is set; either flag alone hides
        // it.
        if (!ShowLevel && !PlayerFire.level_menu)
        {
            // Logo is 67% of the width and centred: at 1920 px wide the margin is (1920 - 1286.4)
            // / 2 = 316.8 px.
            GUI.DrawTexture(new Rect((SW - SW * 0.67f) / 2, SH * 0.07f, SW * 0.67f, SH * 0.3f), logo);
            if (!isQuit)
            {


	                // Square button 20% of the height; its x of SW - 0.21·SH leaves a gap of 1% of
	                // the height at the right edge.
	                if (GUI.Button(new Rect(SW - SH * 0.21f, SH * 0.01f, Screen.height * 0.2f, Screen.height * 0.2f),
	                               string.Empty, mySkin.customStyles[2]))
	                {
	                    ShowAd.MyShare();
	                    if (PlayerPrefs.GetString("SoundOn") == "True")
	                        audio.PlayOneShot(buttonClick, 2f);
	                }
	                // Menu buttons are 0.35·SH wide and a third as tall (80/240); at 1080 px high
	                // that is 378 × 126 px.
	                if (GUI.Button(new Rect(SW*0.07f, SH*0.45f, Screen.height*0.35f,
	                                        Screen.height*0.35f*(80/240f)), string.Empty, mySkin.customStyles[1]))
	                {
	                    ShowLevel = true;
	                    PlayerFire.level_menu = true;
	                    if (PlayerPrefs.GetString("SoundOn") == "True")
	                        audio.PlayOneShot(buttonClick, 2f);
	                }
	                if (GUI.Button(new Rect(SW*0.07f, SH*0.6f, Screen.height*0.35f,
	                                        Screen.height*0.35f*(80/240f)), string.Empty, mySkin.customStyles[3]))
	                {
	                    Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
	                    if (PlayerPrefs.GetString("SoundOn") == "True")
	                        audio.PlayOneShot(buttonClick, 2f);
	                }
	                // One toggle is drawn in two styles by the current sound state. The click
	                // sound plays only when turning sound on, because turning it off would silence
	                // it.
	                if (PlayerPrefs.GetString("SoundOn") == "True")
	                {
	                    if (GUI.Button(new Rect(SW*0.07f, SH*0.75f, Screen.height*0.35f,
	                                            Screen.height*0.35f*(80/240f)), string.Empty, mySkin.customStyles[7]))
	                    {
	                        PlayerPrefs.SetString("SoundOn", "False");
	                        PlayerPrefs.Save();
	                    }
	                }
	                else
	                {
	                    if (GUI.Button(new Rect(SW*0.07f, SH*0.75f, Screen.height*0.35f,
	                                            Screen.height*0.35f*(80/240f)), string.Empty, mySkin.customStyles[8]))
	                    {
	                        audio.PlayOneShot(buttonClick, 2f);
	                        PlayerPrefs.SetString("SoundOn", "True");
	                        PlayerPrefs.Save();
	                    }
	                }
				// Help overlay covers the whole screen with screenShot, and its close button is
				// drawn last so it sits on top.
				if(showHelp)
				{
					GUI.DrawTexture(new Rect(0f,0f,SW,SH),screenShot);
					if(GUI.Button(new Rect(SW*0.00001f,SH*0.001f,SH * 0.18f,SH*0.18f),string.Empty,mySkin.customStyles[14]))
					{
						showHelp = false;
						print("False");
					}
				}
            }
            else
            {
                // Quit dialog replaces the main buttons while isQuit is true.
                GUI.DrawTexture(new Rect((SW - SW * 0.8f) / 1.4f, SH * 0.17f, SW * 0.7f, SH*0.6421f),
                                texQuit);

                // Dialog buttons are 0.19·SH wide with a 74:211 height ratio; the first quits the
                // application and the second only closes the dialog.
                if (
                    GUI.Button(
                        new Rect((SW/2.3f - SH*0.17f)/1.3f, SH*0.3f + SH*0.28f, SH*0.19f,
                                 SH*0.19f*74/211), string.Empty, mySkin.customStyles[5]))
                    Application.Quit();
                if (
                    GUI.Button(
                        new Rect((SW/1.8f - SH*0.17f)/1.2f + SW/4.2f, SH*0.3f + SH*0.28f, SH*0.19f,
                                 SH*0.19f*74/211), string.Empty, mySkin.customStyles[6]))
                    isQuit = false;
            }
        }
        // Level grid needs both flags; clearing either one hides it.
        if (ShowLevel && PlayerFire.level_menu)
        {
           
			if(GUI.Button (new Rect(SW * 0.01f,SW * 0.01f,Screen.height * 0.35f,Screen.height * 0.35f * (80/240f)),string.Empty, mySkin.customStyles[15]))
			{
				PlayerFire.level_menu = false;
				ShowLevel = false;
                PlayerPrefs.SetInt("adsBlock", 1);
			}
            // Level 1 clears level_menu and adsBlock, records SelectedLevel 1 and loads build
            // index 1 at once.
            if (GUI.Button(new Rect(SW * 0.11f, SH * 0.2f, Screen.height * 0.2f, Screen.height * 0.2f),
                             string.Empty, mySkin.customStyles[9]))
            {
                if (PlayerPrefs.GetString("SoundOn") == "True")
                    audio.PlayOneShot(buttonClick, 2f);
                PlayerFire.level_menu = false;
                PlayerPrefs.SetInt("adsBlock", 0);
                print("clicked");
                SelectedLevel = 1;
                StartCoroutine(Load());
                Application.LoadLevel(1);
            }
			// Level 2 is unlocked only when the OneCleared preference is 1; otherwise style 10 is
			// drawn and a click does nothing.
			if (PlayerPrefs.GetInt ("OneCleared") == 1) 
			{
				if (GUI.Button (new Rect (SW * 0.33f, SH - SH * 0.8f, Screen.height * 0.2f, Screen.height * 0.2f), string.Empty, mySkin.customStyles [11])) {
					if (PlayerPrefs.GetString ("SoundOn") == "True") {
						audio.PlayOneShot (buttonClick, 2f);
					}
					PlayerFire.level_menu = false;
					PlayerPrefs.SetInt ("adsBlock", 0);
					SelectedLevel = 2;
					StartCoroutine (Load ());
					Application.LoadLevel (2);
				}

			} 
			else 
			{
				if (GUI.Button (new Rect (SW * 0.33f, SH - SH * 0.8f, Screen.height * 0.2f, Screen.height * 0.2f), string.Empty, mySkin.customStyles [10]))
				{
				}
			}
			// When unlocked by TwoCleared, level 3 opens the third mission panel instead of
			// loading. Clearing level_menu hides the grid while ShowLevel stays true.
			if(PlayerPrefs.GetInt("TwoCleared") == 1)
			{
			if(GUI.Button (new Rect(SW * 0.55f,SH - SH * 0.8f,Screen.height * 0.2f,Screen.height * 0.2f), string.Empty,mySkin.customStyles[12]))
				  {
						if(PlayerPrefs.GetString("SoundOn") == "True")
						{
							audio.PlayOneShot(buttonClick,2f);
						}
						PlayerFire.level_menu = false;
						PlayerPrefs.SetInt("adsBlock",0);
					missionOn3 = true;
					SelectedLevel = 3;
				 }
			}else
			{
				if(GUI.Button (new Rect(SW * 0.55f,SH - SH * 0.8f,Screen.height * 0.2f,Screen.height * 0.2f), string.Empty,mySkin.customStyles[10]))
				{}
			}
			// The remaining grid slots always use style 10 and have no action.
			if(GUI.Button (new Rect(SW * 0.77f,SH - SH * 0.8f,Screen.height * 0.2f,Screen.height * 0.2f), string.Empty,mySkin.customStyles[10]))
			{}
				if(GUI.Button (new Rect(SW * 0.33f,SH - SH * 0.4f,Screen.height * 0.2f,Screen.height * 0.2f), string.Empty,mySkin.customStyles[10]))
				{
				 }
			if(GUI.Button (new Rect(SW * 0.55f,SH - SH * 0.4f,Screen.height * 0.2f,Screen.height * 0.2f), string.Empty,mySkin.customStyles[10]))
				{
				}
				if(GUI.Button (new Rect(SW * 0.77f,SH - SH * 0.4f,Screen.height * 0.2f,Screen.height * 0.2f), string.Empty,mySkin.customStyles[10]))
				{
				}
			if(GUI.Button (new Rect(SW * 0.11f,SH - SH * 0.4f,Screen.height * 0.2f,Screen.height * 0.2f), string.Empty,mySkin.customStyles[10]))
				{
				}

        }
		// Panel width is 0.7·SW, but its height is 0.6·SW scaled by 611/893. At 1920 px wide that
		// is 1344 × about 788 px, centred vertically.
		if(missionOn)
		{
			GUI.DrawTexture(new Rect((SW - SW * 0.7f)/2,(SH - SW*0.6f * 611/893)/2,SW*0.7f,SW*0.6f * 611/893),missionTexture);
			if(GUI.Button(new Rect(SW*0.8f,SH*0.12f,Screen.height * 0.11f,Screen.height * 0.11f),string.Empty,mySkin.customStyles[14]))
			{
				if(PlayerPrefs.GetString("SoundOn") == "True")
				{
					audio.PlayOneShot(buttonClick,2f);
				}
				// Closing restores level_menu; ShowLevel is still true, so the level grid
				// reappears.
				PlayerFire.level_menu = true;
				missionOn = false;
			}
			// Start button records SelectedLevel, shows the loading indicator and loads the scene
			// by build index.
			if(GUI.Button(new Rect(SW*0.52f ,SH *0.70f ,Screen.height * 0.4f,Screen.height * 0.4f * 58/319),string.Empty,mySkin.customStyles[13]))
			{
				if(PlayerPrefs.GetString("SoundOn") == "True")
				{
					audio.PlayOneShot(buttonClick,2f);
				}
				SelectedLevel = 1;
				StartCoroutine(Load());
				Application.LoadLevel(2);
			}
		}
		if(missionOn2)
		{
			GUI.DrawTexture(new Rect((SW - SW * 0.7f)/2,(SH - SW*0.6f * 611/893)/2,SW*0.7f,SW*0.6f * 611/893),missionTexture2);
			if(GUI.Button(new Rect(SW*0.8f,SH*0.12f,Screen.height * 0.11f,Screen.height * 0.11f),string.Empty,mySkin.customStyles[14]))
			{
				if(PlayerPrefs.GetString("SoundOn") == "True")
				{
					audio.PlayOneShot(buttonClick,2f);
				}
				PlayerFire.level_menu = true;
				missionOn2 = false;
			}
			if(GUI.Button(new Rect(SW*0.52f ,SH *0.70f ,Screen.height * 0.4f,Screen.height * 0.4f * 58/319),string.Empty,mySkin.customStyles[13]))
			{
				if(PlayerPrefs.GetString("SoundOn") == "True")
				{
					audio.PlayOneShot(buttonClick,2f);
				}
				SelectedLevel = 2;
				StartCoroutine(Load());
				Application.LoadLevel(2);
			}
		}
		if(missionOn3)
		{
			GUI.DrawTexture(new Rect((SW - SW * 0.7f)/2,(SH - SW*0.6f * 611/893)/2,SW*0.7f,SW*0.6f * 611/893),missionTexture3);
			if(GUI.Button(new Rect(SW*0.8f,SH*0.12f,Screen.height * 0.11f,Screen.height * 0.11f),string.Empty,mySkin.customStyles[14]))
			{
				if(PlayerPrefs.GetString("SoundOn") == "True")
				{
					audio.PlayOneShot(buttonClick,2f);
				}
				PlayerFire.level_menu = true;
				missionOn3 = false;
			}
			if(GUI.Button(new Rect(SW*0.52f ,SH *0.70f ,Screen.height * 0.4f,Screen.height * 0.4f * 58/319),string.Empty,mySkin.customStyles[13]))
			{
				if(PlayerPrefs.GetString("SoundOn") == "True")
				{
					audio.PlayOneShot(buttonClick,2f);
				}
				SelectedLevel = 3;
				StartCoroutine(Load());
				Application.LoadLevel(3);
			}
		}
    
  
          

       

    }

    /// <summary>
    /// Loads textures by name from Resources folders; Resources.Load returns null for a name it
    /// cannot find.
    /// </summary>
    public virtual void LoadMyResources()
    {
        mainMenuBtnBG = (Texture2D) Resources.Load("buttonsBg", typeof (Texture2D));
        missionBtn = (Texture) Resources.Load("Play_Btn", typeof (Texture));
        helpBtn = (Texture) Resources.Load("helpBtn", typeof (Texture));
        helpText = (Texture) Resources.Load("HelpScreen", typeof (Texture));

        instructionBG = (Texture) Resources.Load("instructionBG", typeof (Texture));

        texShare = (Texture) Resources.Load("Share_Btn", typeof (Texture));
        texApp = (Texture) Resources.Load("more_apps_btn", typeof (Texture));

        texTitle = (Texture) Resources.Load("texTitle", typeof (Texture));
        texBG = (Texture) Resources.Load("texBG", typeof (Texture));

        texTryMe = (Texture) Resources.Load("texTryMe", typeof (Texture));
    }

  

    /// <summary>
    /// Shows a small activity indicator on the handheld device; callers start this coroutine right
    /// before Application.LoadLevel.
    /// </summary>
    public virtual IEnumerator Load()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
        Handheld.StartActivityIndicator();
        yield return new WaitForSeconds(0);
    }

    public virtual void Main()
    {
    }
}
