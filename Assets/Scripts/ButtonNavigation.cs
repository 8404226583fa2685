/*
 * Button handlers for the main menu. They set the static flags in MenuControl to switch panels,
 * save the sound choice to PlayerPrefs, toggle mission preview objects, and start a level.
 * Starting a level hides the menu objects and ads, shows that level's loading texture, stores the
 * level number under "abc", and runs a coroutine. The coroutine loads scene 1, 2 or 3
 * asynchronously and updates a matching slider and text until loading finishes.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;

public class ButtonNavigation : MonoBehaviour {
	public  Slider loadSlider;
	public Slider loadSlider2;
	public Slider loadSlider3;
	/// <summary>
	/// Last load progress as a whole percent, shared by all three loading coroutines.
	/// </summary>
	private int progressBar;
	public Text loadingText;
	public Text loadingText2;
	public Text loadingText3;
	/// <summary>
	/// Handle of the scene load in progress; each level coroutine overwrites it.
	/// </summary>
	AsyncOperation asyc;
	public GameObject Level1Texture;
	public GameObject Level2Texture;
	public GameObject Level3Texture;

	public GameObject level1;
	public GameObject level2;
	public GameObject level3;
	/// <summary>
	/// Menu objects hidden when any level button is pressed, before the scene load begins.
	/// </summary>
	public GameObject[] DisableObjects;
	public GameObject Commando;
	public GameObject Misiion;
	public GameObject PlayMission1;
	public GameObject PlayMission2;
	public GameObject PlayMission3;
	//Mission Texture
	public GameObject PlayMissionTex2;
	public GameObject PlayMissionTex3;
	public GameObject PlayMissionTex4;
	/// <summary>
	/// Indexed 0 to 2 by Mission1 to Mission3, so it needs at least three entries.
	/// </summary>
	public GameObject[] MissionActive;


	
	// Use this for initialization
	void Start ()
	{

		// Hides every mission preview texture until a Deactive method shows one.
		PlayMissionTex2.SetActive (false);
		PlayMissionTex3.SetActive (false);
		PlayMissionTex4.SetActive (false);
		// GetInt returns 0 for a missing key, so the first run starts with Issound true; a stored
		// 0 means true, anything else means false.
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			MenuControl.Issound = true;
				} 
				else {
			MenuControl.Issound = false;
				} 
		// Clears the last chosen level each time this menu starts.
		PlayerPrefs.SetInt ("abc", 0);
	}
	// Update is called once per frame
	void Update ()
	{
	
	
	
	}

	public void play()
	{
		// Switches to the level-select panel; MenuControl.Update applies the change on its next
		// frame.
		MenuControl.IsLevel = true;
		MenuControl.IsPlay = false;
		MenuControl.IsQuit = false;

	
	}
	public void Mission1()
	{

		PlayMissionTex2.SetActive (false);
		PlayMissionTex3.SetActive (false);
		PlayMissionTex4.SetActive (false);
		// Exactly one MissionActive entry stays on; Mission2 and Mission3 follow the same pattern
		// with their own index.
		MissionActive [0].SetActive (true);
		MissionActive [1].SetActive (false);
		MissionActive [2].SetActive (false);
		
	}
	public void Mission2()
	{
		
		PlayMissionTex2.SetActive (false);
		PlayMissionTex3.SetActive (false);
		PlayMissionTex4.SetActive (false);
		MissionActive [0].SetActive (false);
		MissionActive [1].SetActive (true);
		MissionActive [2].SetActive (false);
		
	}
	public void Mission3()
	{
		
		PlayMissionTex2.SetActive (false);
		PlayMissionTex3.SetActive (false);
		PlayMissionTex4.SetActive (false);
		MissionActive [0].SetActive (false);
		MissionActive [1].SetActive (false);
		MissionActive [2].SetActive (true);
		
	}

	public void more()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Developer");
	}
	//Sound OnOff
	public void soundOn()
	{
		// Keeps the mapping used in Start: Issound false pairs with a stored 1, Issound true with
		// a stored 0.
		MenuControl.Issound = false;
		PlayerPrefs.SetInt ("Sound", 1);
	}
	public void soundOff()
	{
		MenuControl.Issound = true;
		PlayerPrefs.SetInt ("Sound", 0);
	}
	

	public void Share()
	{
		SocialNetworks.ShareURL("Defence Attacks","com.example.defence.attack");
	}
	

	

	public void level_1()
	{

		for (int i = 0; i<DisableObjects.Length;	i++) {
			DisableObjects[i].SetActive(false);
		}
		AdsManager ads = AdsManager.SharedObject ();
		ads.HideBanner ();
		ads.HideAdmobInterstitial ();
		MenuControl.IsLevel = false;
		// Stores the chosen level number: 1 here, 2 and 3 in the other level buttons.
		PlayerPrefs.SetInt ("abc", 1);
		Level1Texture.SetActive (true);

		// Unity stops a coroutine when its component's GameObject is deactivated, so the load
		// depends on this object staying active.
		StartCoroutine (ScenceLoading());
	}
	IEnumerator ScenceLoading()
	{
		asyc = Application.LoadLevelAsync (1);
		while (!asyc.isDone) {
			// Progress runs from 0 to 1 and the cast truncates, so 0.457 shows as "Loading : 45%".
			progressBar = ((int)(asyc.progress * 100));
			loadingText.text = "Loading : " + progressBar + "%";
			loadSlider.value = asyc.progress;
			// Waits one frame per pass; the loop ends once isDone is true.
			yield return null;
		}
	}

	/// <summary>
	/// Same loop as ScenceLoading, but for scene 2 with the second slider and text; ScenceLoading3
	/// does the same for scene 3.
	/// </summary>
	IEnumerator ScenceLoading2()
	{
		asyc = Application.LoadLevelAsync (2);
		while (!asyc.isDone) {
			progressBar = ((int)(asyc.progress * 100));
			loadingText2.text = "Loading : " + progressBar + "%";
			loadSlider2.value = asyc.progress;
			yield return null;
		}
	}

	IEnumerator ScenceLoading3()
	{
		asyc = Application.LoadLevelAsync (3);
		while (!asyc.isDone) {
			progressBar = ((int)(asyc.progress * 100));
			loadingText3.text = "Loading : " + progressBar + "%";
			loadSlider3.value = asyc.progress;
			yield return null;
		}
	}
	//Level 2Button
	public void level_2()
	{
		for (int i = 0; i<DisableObjects.Length;	i++) {
			DisableObjects[i].SetActive(false);
		}
		MenuControl.IsLevel = false;
		Level2Texture.SetActive (true);
		PlayerPrefs.SetInt ("abc", 2);
		AdsManager ads = AdsManager.SharedObject ();
		ads.HideBanner ();
		ads.HideAdmobInterstitial ();
		StartCoroutine (ScenceLoading2());
	}
	public void level_3()
	{

		for (int i = 0; i<DisableObjects.Length;	i++) {
			DisableObjects[i].SetActive(false);
		}

		AdsManager ads = AdsManager.SharedObject ();
		ads.HideBanner ();
		ads.HideAdmobInterstitial ();
		MenuControl.IsLevel = false;
		Level3Texture.SetActive (true);
		PlayerPrefs.SetInt ("abc", 3);
		StartCoroutine (ScenceLoading3());
	}
	public void No()
	{
		// Dismisses the quit prompt and returns to the play panel.
		MenuControl.IsPlay = true;
		MenuControl.IsQuit = false;
	}




	// Active Deactive Mission buttons
	public void Active()
	{
		// Shows the first play-mission button together with the Commando and Misiion objects.
		PlayMission1.SetActive (true);
		Commando.SetActive (true);
		Misiion.SetActive (true);
		
	}
	public void Deactive2()
	{
		// Each Deactive method shows one mission preview texture and hides the other two and all
		// three play-mission buttons.
		PlayMissionTex2.SetActive (true);
		PlayMissionTex3.SetActive (false);
		PlayMissionTex4.SetActive (false);
		PlayMission1.SetActive (false);
		PlayMission2.SetActive (false);
		PlayMission3.SetActive (false);
		
	}
	public void Deactive3()
	{
		PlayMissionTex2.SetActive (false);
		PlayMissionTex3.SetActive (true);
		PlayMissionTex4.SetActive (false);
		PlayMission1.SetActive (false);
		PlayMission2.SetActive (false);
		PlayMission3.SetActive (false);
		
	}
	public void Deactive4()
	{
		PlayMissionTex2.SetActive (false);
		PlayMissionTex3.SetActive (false);
		PlayMissionTex4.SetActive (true);
		PlayMission1.SetActive (false);
		PlayMission2.SetActive (false);
		PlayMission3.SetActive (false);
		
	}
	public void Yes()
	{
	
		print ("Application Exit");
		// Quit does nothing in the editor; in a built player it closes the app.
		Application.Quit ();
	
	}




}
