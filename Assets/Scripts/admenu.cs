using UnityEngine;

public class admenu : MonoBehaviour
{
	public GameObject admobObject;


	// Use this for initialization
	void Start ()
	{
	// A missing adsBlock key reads as 0, so the banner starts hidden.
	if(PlayerPrefs.GetInt("adsBlock")==0)
		{
		admobObject.SetActive(false);
		}

	else if(PlayerPrefs.GetInt("adsBlock")==1)
		{
		admobObject.SetActive(true);
		}


	}

	// Update is called once per frame
	void Update ()
	{
	// Re-read every frame so a stored change applies without reloading.
	if(PlayerPrefs.GetInt("adsBlock")==0)
		{
		admobObject.SetActive(false);
		}

	else if(PlayerPrefs.GetInt("adsBlock")==1)
		{
		admobObject.SetActive(true);
		}
	}
}
