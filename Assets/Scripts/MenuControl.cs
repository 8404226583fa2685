/*
 * Drives the main menu each frame from static flags that ButtonNavigation sets on button presses.
 * Update unlocks the level buttons from saved cleared flags, handles Escape, mirrors Issound into
 * PlayerPrefs and the sound buttons, then shows the panel for whichever flag is set.
 */
using UnityEngine;

public class MenuControl : MonoBehaviour {
	public GameObject playButton;
	public GameObject Levelbutton;
	public GameObject Quitbutton;
	public GameObject SoundOn;
	public GameObject SoundOff;
	public static bool Issound;
	public static bool IsPlay;
	public static bool IsLevel;

	public static bool IsQuit;
	
	public GameObject buttonLevel2;
	public GameObject buttonLevel3;
	public GameObject buttonLevel2Lock;
	public GameObject buttonLevel3Lock;

	void Start () {
		// Every menu load opens on the play panel, whatever the flags held before.
		IsPlay = true;
		IsLevel = false;
		IsQuit = false;
		if(PlayerPrefs.GetInt("abc")==1)
		{
		}
	}

	// Update is called once per frame
	void Update () {

		// Checked every frame, so a level cleared elsewhere unlocks its button without reloading
		// the menu.
		if (PlayerPrefs.GetInt ("OneCleared") == 1) {
			buttonLevel2.SetActive (true);
			buttonLevel2Lock.SetActive (false);
		}
		else {
			buttonLevel2Lock.SetActive (true);
			buttonLevel2.SetActive (false);
		}

		if (PlayerPrefs.GetInt ("TwoCleared") == 1) {
			buttonLevel3.SetActive (true);
			buttonLevel3Lock.SetActive (false);
		}
		else {
			buttonLevel3Lock.SetActive (true);
			buttonLevel3.SetActive (false);
		}

		if (Input.GetKeyDown (KeyCode .Escape)) 
		{
			// The else-if chain makes one press take one step: level goes to play, play goes to
			// quit, quit goes back to play.
			if (IsLevel && !IsPlay) {
				IsPlay = true;
				IsLevel = false;
				print ("Press BackButton");
			}else if (IsPlay && !IsLevel) {
				IsQuit = true;
				IsLevel = false;
				IsPlay = false;
				print ("Press Two");
			}else if (IsQuit && !IsPlay && !IsLevel) {
				IsPlay = true;
				IsQuit = false;
			}
		}

		if (Issound) {
			PlayerPrefs.SetInt ("Sound", 0);
			SoundOn.SetActive (true);
			SoundOff.SetActive (false);
		} else {
			PlayerPrefs.SetInt ("Sound", 1);
			SoundOn.SetActive (false);
			SoundOff.SetActive (true);
		}

		if (IsPlay) {
			playButton.SetActive (true);
			Levelbutton.SetActive (false);
			Quitbutton.SetActive (false);
		
		} else {
		}
		if(IsLevel) {
			playButton.SetActive (false);
			Levelbutton.SetActive (true);
			Quitbutton.SetActive (false);
		}
		// Checked last, so if several flags are true the quit panel wins over the others.
		if (IsQuit) {
			playButton.SetActive (false);
			Levelbutton.SetActive (false);
			Quitbutton.SetActive (true);
	
		}




	}
		
}
