using UnityEngine;

/// <summary>
/// State of the in-game buttons that the level scripts share: whether the pause button is down,
/// and whether the camera sequence is running.
/// </summary>
[System.Serializable]
public class ButtonPressed : MonoBehaviour
{
	public static bool PaussedPress;
	public static bool CameraMove;
}
