using UnityEngine;

/// <summary>
/// The in-game sound switch. The level scripts set AudioListener.volume from it every frame, so
/// it starts on.
/// </summary>
[System.Serializable]
public class PlayButton2 : MonoBehaviour
{
	public static bool sound = true;
}
