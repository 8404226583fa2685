using UnityEngine;

public class admobBlock : MonoBehaviour
{
	/// <summary>
	/// Public, so Unity serializes it and it is set in the Inspector.
	/// </summary>
	public GameObject admob;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}
