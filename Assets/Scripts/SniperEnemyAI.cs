using UnityEngine;

/// <summary>
/// While enemiesStop is set, the enemies freeze and the player's controls are hidden.
/// </summary>
[System.Serializable]
public class SniperEnemyAI : MonoBehaviour
{
	public static bool enemiesStop;
}
