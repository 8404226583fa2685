using UnityEngine;

public class SoundPlay : MonoBehaviour
{
	public AudioClip buttonClick;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	

	}
	public void playSound ()
	{
		// Plays only while Issound is true, which matches stored Sound 0.
		if(MenuControl.Issound)
		{
		audio.Play();
		}

	}

}
