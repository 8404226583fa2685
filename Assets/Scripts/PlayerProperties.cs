using UnityEngine;

/// <summary>
/// The player's health and the three gun models that PlayerFire shows one at a time.
/// </summary>
[System.Serializable]
public class PlayerProperties : MonoBehaviour
{
	public static float playerHealth;
	public GameObject GunMachine;
	public GameObject GunTT;
	public GameObject RL;

	/// <summary>
	/// Sets up the starting loadout: the rifle shown, the pistol and the launcher hidden.
	/// </summary>
	public virtual void loadPlayerProperties()
	{
		GunMachine.SetActive(true);
		GunTT.SetActive(false);
		RL.SetActive(false);
	}
}
