/*
 * Runs a Unity level's pause, resume, menu, restart and next-level actions. Pause state is shared
 * through the static ButtonPressed.PaussedPress flag. Before the completion actions load a scene,
 * they record a cleared mission in PlayerPrefs based on ButtonClick.mission. Every scene-changing
 * action first starts the Load coroutine to show a handheld activity indicator.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LevelController : MonoBehaviour
{
	public virtual void Start()
	{
		// Clears the shared pause flag so a newly loaded level does not start paused.
		ButtonPressed.PaussedPress = false;
	}

	public virtual void Update()
	{
	}

	public virtual void Pause()
	{
		ButtonPressed.PaussedPress = true;
	}

	public virtual void Resume()
	{
		ButtonPressed.PaussedPress = false;
	}

    public virtual void Menu()
    {
        StartCoroutine_Auto(Load());
        // Build index 0 is loaded, so the menu must be the first scene in the build list.
        Application.LoadLevel(0);
    }

    public virtual void CompleteMenu()
    {
        StartCoroutine_Auto(Load());
        // Only mission values 1 and 2 record a cleared mission; any other value saves nothing
        // before leaving.
        if (ButtonClick.mission == 1)
        {
            PlayerPrefs.SetInt("MisiionCompleted", 0);
            PlayerPrefs.SetInt("OneCleared", 1);
        }
        if (ButtonClick.mission == 2)
        {
            PlayerPrefs.SetInt("MisiionCompleted", 0);
            PlayerPrefs.SetInt("TwoCleared", 1);
        }
        Application.LoadLevel(0);
    }


	
	public virtual void Restart()
	{
		StartCoroutine_Auto(Load());
		ButtonPressed.PaussedPress = false;
		// Reloads the scene currently loaded, by its own build index.
		Application.LoadLevel(Application.loadedLevel);
	}

	public virtual void CompleteRestart()
	{
		StartCoroutine_Auto(Load());
        if (ButtonClick.mission == 1)
        {
            PlayerPrefs.SetInt("MisiionCompleted", 0);
            PlayerPrefs.SetInt("OneCleared", 1);
        }
        if (ButtonClick.mission == 2)
        {
            PlayerPrefs.SetInt("MisiionCompleted", 0);
            PlayerPrefs.SetInt("TwoCleared", 1);
        }
        ButtonPressed.PaussedPress = false;
		Application.LoadLevel(Application.loadedLevel);
	}

	public virtual void Next()
	{
        StartCoroutine_Auto(Load());
        if (ButtonClick.mission == 1)
        {
            PlayerPrefs.SetInt("MisiionCompleted", 0);
            PlayerPrefs.SetInt("OneCleared", 1);
        }
        if (ButtonClick.mission == 2)
        {
            PlayerPrefs.SetInt("MisiionCompleted", 0);
            PlayerPrefs.SetInt("TwoCleared", 1);
        }
        // Loads the following build index, for example scene 4 when scene 3 is loaded.
        Application.LoadLevel(Application.loadedLevel + 1);
	}

	public virtual IEnumerator Load()
	{
		// The style is set before the indicator starts so that it shows in the large style.
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		// A zero-second wait still suspends the coroutine until a later frame.
		yield return new WaitForSeconds(0);
	}
}
