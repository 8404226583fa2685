using UnityEngine;

/// <summary>
/// The mission being played, 1 to 3. PlayerFire sets it from the loaded scene, and
/// LevelController reads it to record a cleared mission.
/// </summary>
[System.Serializable]
public class ButtonClick : MonoBehaviour
{
	public static int mission;
}
