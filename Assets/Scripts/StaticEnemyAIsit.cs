/*
 * An enemy that chases the player and then runs a timed attack cycle near them, draining the
 * shared player health while its attack clips play. Each Update first checks the global pause,
 * mission-over and stop flags (from other classes and PlayerPrefs) and freezes the rigidbody when
 * any is set. It also bails out while a hit or fall reaction plays. It idles once the player is
 * dead, and does nothing beyond the activation distance. Otherwise it moves toward the player
 * beyond attackDist and calls Attack within it. Attack advances the RandomTime timer to pick the
 * clip, then raycasts at the player to decide whether damage lands.
 */
using System;
using UnityEngine;

[Serializable]
public class StaticEnemyAIsit : MonoBehaviour
{
	public AnimationClip walkAnim;

	public AnimationClip runAnim;

	public AnimationClip pointingGunAnim;

	public AnimationClip fireStandingAnim;

	public AnimationClip fireWalkingAnim;

	public AnimationClip fireRunningAnim;

	public AnimationClip fireSittingAnim;

	public AnimationClip fromStandToSquatAnim;

	public AnimationClip fromSquatToStandAnim;

	public AnimationClip dyingonBackAnim;

	public AnimationClip dyingOnBeltAnim;

	public AnimationClip idleAnim;

	public AnimationClip attackAnim;

	public AnimationClip layingAnim;

	public AnimationClip FromStandingAnim;

	public AnimationClip FromLayingAnim;

	public GameObject damageGO;

	public Transform bullet;

	public Transform bulletPosition;

	public AudioClip enemyAudio;

	/// <summary>
	/// Time.time after which BulletFire may shoot again; with fireRate 0.5 that allows at most two
	/// shots per second.
	/// </summary>
	private float nextFire;

	private float fireRate = 0.5f;

	private float bulletSpeed = 10f;

	private int stopMiniTankFireing;

	/// <summary>
	/// Shots since the last burst reset; BulletFire zeroes it after the fifteenth shot.
	/// </summary>
	private int countBullets;

	private bool isMachineFire;

	public PlayerRotation SPlayerRotation;

	public AudioClip zombieFootStep;

	public AudioClip zombieAttack1;

	public AudioClip zombieAttack2;

	public AudioClip playerHit1;

	public AudioClip playerHit2;

	public AudioClip enemyDie1;

	public AudioClip enemyDie2;

	public Transform player;

	public Transform model;

	private Transform _me;

	public Transform enemyForDist;

	public Transform playerForDist;

	public Transform checkHitByEnemy;

	public Transform flamePos;

	/// <summary>
	/// Keeps the starting localSpeed so Update can restore it after the attack range sets
	/// localSpeed to zero.
	/// </summary>
	private float tempspeed;

	public float localSpeed = 5f;

	public float attackDist = 5;

	private float time;

	private float alpha;

	private bool isZombieHit;

	private bool isZombieRun;

	[NonSerialized]
	public static bool isZombieHitPlayer;

	public bool isDrawBloodTexture;

	public Texture bloodTexture;

	/// <summary>
	/// Seconds into the attack cycle; Attack adds deltaTime each frame it runs and wraps it to zero
	/// at 15.6.
	/// </summary>
	public float RandomTime;

	public GameObject flame;

	public PlayerProperties PlayerPropertiesVar;

	[NonSerialized]
	public static int enemyActivationDistance = 200;

	/// <summary>
	/// Caches the player and the starting speed that Update relies on. The inspector's bloodTexture
	/// is replaced by the "damage" resource.
	/// </summary>
	public virtual void Start()
	{
		gameObject.rigidbody.useGravity = true;
		player = GameObject.Find("Player").transform;
		tempspeed = localSpeed;
		if (!_me)
		{
			_me = transform;
		}
		model.animation[attackAnim.name].wrapMode = WrapMode.Loop;
		model.animation[idleAnim.name].wrapMode = WrapMode.Once;
		bloodTexture = Resources.Load("damage", typeof(Texture)) as Texture;
	}

	public virtual void Update()
	{
		if (!PlayButton2.sound)
		{
			AudioListener.volume = 0f;
		}
		else
		{
			AudioListener.volume = 1f;
		}
		if (PlayerPrefs.GetInt("MisiionFailed") == 1 || PlayerPrefs.GetInt("MisiionCompleted") == 1 || ButtonPressed.PaussedPress)
		{
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			model.animation.Stop();
		}
		if (ButtonPressed.PaussedPress)
		{
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			model.animation.Stop();
		}
		if (SniperEnemyAI.enemiesStop)
		{
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			model.animation.Stop();
		}
		else if (PlayerFire.isPause || PlayerPrefs.GetInt("MisiionFailed") == 1 || PlayerPrefs.GetInt("MisiionCompleted") == 1)
		{
			model.animation.Stop();
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		}
		else
		{
			// Returns early so chasing and attacking do not override a hit or fall reaction while
			// it plays.
			if (model.transform.animation.IsPlaying("hit1") || model.transform.animation.IsPlaying("fallBack") || model.transform.animation.IsPlaying("fallToFace"))
			{
				if (PlayerFire.isPause)
				{
					model.animation.Stop();
					GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
				}
				return;
			}
			if (PlayerProperties.playerHealth <= 0)
			{
				model.animation.Stop(attackAnim.name);
				model.animation.Play(idleAnim.name);
			}
			else
			{
				// Activation uses the playerForDist/enemyForDist pair, while the attack range
				// below measures _me against player.
				if (!(Vector3.Distance(playerForDist.position, enemyForDist.position) > enemyActivationDistance) && !ButtonPressed.PaussedPress)
				{
					if (!model.animation.IsPlaying("Daying_squat") || !model.animation.IsPlaying("Daying_on_back") || !model.animation.IsPlaying("MG_Die_on_back") || !model.animation.IsPlaying("MG_Die_on_back"))
					{
						GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
					}
					// Runs after the looser constraint above, so a playing death clip ends the
					// frame with the body fully frozen.
					if (model.animation.IsPlaying("Daying_squat") || model.animation.IsPlaying("Daying_on_back") || model.animation.IsPlaying("MG_Die_on_back") || model.animation.IsPlaying("MG_Die_on_back"))
					{
						GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
					}
					if (!(Vector3.Distance(_me.position, player.position) <= attackDist))
					{
						if (!model.animation.IsPlaying("Daying_squat") && !model.animation.IsPlaying("Daying_on_back") && !model.animation.IsPlaying("MG_Die_on_back") && !model.animation.IsPlaying("MG_Die_on_back"))
						{
							model.animation.Stop(attackAnim.name);
							localSpeed = tempspeed;
							isZombieHitPlayer = false;
							// Turns toward the player at a rate of 9 × deltaTime, then zeroes
							// pitch and roll so only the yaw changes.
							model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9f);
							model.eulerAngles = new Vector3(0f, model.eulerAngles.y, 0f);
							Vector3 velocity = model.TransformDirection(0f, 0f, localSpeed);
							// Moves forward by localSpeed units per second; at 5 and 60 fps that
							// is about 0.083 units per frame.
							GetComponent<Rigidbody>().MovePosition(GetComponent<Rigidbody>().position + velocity * Time.deltaTime);
							model.animation.Play(runAnim.name);
							// The flag limits ZombieRun to one scheduling per chase; Attack sets
							// it false again.
							if (!isZombieRun)
							{
								isZombieRun = true;
								Invoke("ZombieRun", 0.5f);
								print("sound played");
							}
						}
					}
					else if (!(Vector3.Distance(_me.position, player.position) > attackDist))
					{
						// Zero speed makes the MovePosition inside Attack a no-op, so near the
						// player the enemy only turns.
						localSpeed = 0f;
						if (model.animation.IsPlaying("Daying_squat") || model.animation.IsPlaying("Daying_on_back") || model.animation.IsPlaying("MG_Die_on_back") || model.animation.IsPlaying("MG_Die_on_back"))
						{
							model.animation.Stop(attackAnim.name);
						}
						Attack();
						GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
					}
					else
					{
						model.animation[attackAnim.name].layer = -1;
						localSpeed = tempspeed;
					}
				}
				else
				{
					GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
				}
			}
		}
	}

	/// <summary>
	/// Skipped entirely while a death or hit clip plays, so the timer and damage pause during
	/// those.
	/// </summary>
	public virtual void Attack()
	{
		if (model.animation.IsPlaying("Daying_squat") || model.animation.IsPlaying("Daying_on_back") || model.animation.IsPlaying("hit1"))
		{
			return;
		}
		// The timer picks the clip: 0–7 attack, 7–8.8 FromStanding, 8.8–13.8 laying, 13.8–15.6
		// FromLaying. For example, RandomTime 10 plays layingAnim. A value exactly on a boundary,
		// such as 7, plays none that frame.
		RandomTime += Time.deltaTime;
		if (RandomTime > 0f && RandomTime < 7f)
		{
			model.animation.Play(attackAnim.name);
		}
		if (RandomTime > 7f && RandomTime < 8.8f)
		{
			model.animation.Play(FromStandingAnim.name);
		}
		if (RandomTime > 8.8f && RandomTime < 13.8f)
		{
			model.animation.Play(layingAnim.name);
		}
		if (RandomTime > 13.8f && RandomTime < 15.6f)
		{
			model.animation.Play(FromLayingAnim.name);
		}
		if (RandomTime >= 15.6f)
		{
			RandomTime = 0f;
		}
		gameObject.rigidbody.useGravity = true;
		// Layer 1 gives these clips blending priority over lower-layer clips, such as the run clip
		// played below.
		model.animation[attackAnim.name].layer = 1;
		model.animation[layingAnim.name].layer = 1;
		model.animation[FromLayingAnim.name].layer = 1;
		model.animation[FromStandingAnim.name].layer = 1;
		model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9f);
		model.eulerAngles = new Vector3(0f, model.eulerAngles.y, 0f);
		Vector3 velocity = model.TransformDirection(0f, 0f, localSpeed);
		GetComponent<Rigidbody>().MovePosition(GetComponent<Rigidbody>().position + velocity * Time.deltaTime);
		model.animation.Play(runAnim.name);
		isZombieRun = false;
		// Damage is possible only while the attack or laying clip plays, not during the two
		// transition clips.
		if (model.animation.IsPlaying(attackAnim.name) || model.animation.IsPlaying(layingAnim.name))
		{
			Vector3 forward = player.position - transform.position;
			RaycastHit hitInfo = default(RaycastHit);
			// The ray starts 3 units above this object and returns the first collider hit, so
			// anything between the enemy and the player stops the damage.
			if (Physics.Raycast(transform.position + new Vector3(0f, 3f, 0f), forward, out hitInfo))
			{
				Vector3 direction = hitInfo.point - transform.position;
				Vector3 reflect = Vector3.Reflect(direction, hitInfo.normal);
				// Debug lines only draw in the editor's scene view.
				Debug.DrawLine(transform.position, hitInfo.point, Color.red);
				Debug.DrawRay(hitInfo.point, reflect, Color.green);
				if ((hitInfo.collider.tag == "Player" || hitInfo.collider.tag == "MainCamera") && PlayerPrefs.GetInt("MisiionFailed") == 0 && PlayerPrefs.GetInt("MisiionCompleted") == 0 && !ButtonPressed.PaussedPress)
				{
					// Damage is given per second, scaled by the frame's time, and depends on the
					// scene index: scene 1 removes 0.048 per second, and scenes other than 1–3
					// take none.
					if (Application.loadedLevel == 1)
					{
						PlayerFire.health -= 0.048f * Time.deltaTime;
					}
					// Scenes 2 and 3 both remove 0.03 per second, about 0.0005 in a 60 fps frame.
					if (Application.loadedLevel == 2)
					{
						PlayerFire.health -= 0.03f * Time.deltaTime;
					}
					if (Application.loadedLevel == 3)
					{
						PlayerFire.health -= 0.03f * Time.deltaTime;
					}
					Invoke("Spark", 0.5f);
					// The flag allows at most one attack sound every 1.333 seconds;
					// ZombieHitPlayer clears it when it runs.
					if (!isZombieHit)
					{
						isZombieHit = true;
						Invoke("ZombieHitPlayer", 1.333f);
					}
				}
			}
		}
	}

	/// <summary>
	/// Restarts the attack cycle at the attack clip.
	/// </summary>
	public virtual void Recount()
	{
		RandomTime = 0f;
	}

	public virtual void AttackAnimation1()
	{
		// The int overload returns 1 to 49. A value of 10 jumps into the laying phase; anything
		// from 16 up wraps to zero on the next Attack.
		RandomTime = UnityEngine.Random.Range(1, 50);
	}

	public virtual void layAnimation1()
	{
		RandomTime = UnityEngine.Random.Range(1, 50);
	}

	public virtual void ZombieHitPlayer()
	{
		// The int range excludes its maximum, so index is 0 or 1 and picks between the two attack
		// clips. Either clip plays only when the "Sound" pref is 0.
		int index = UnityEngine.Random.Range(0, 2);
		if (index == 0)
		{
			if (PlayerPrefs.GetInt("Sound") == 0)
			{
				GetComponent<AudioSource>().PlayOneShot(zombieAttack1, 2f);
			}
		}
		else if (PlayerPrefs.GetInt("Sound") == 0)
		{
			GetComponent<AudioSource>().PlayOneShot(zombieAttack2, 2f);
		}
		isZombieHit = false;
	}

	public virtual void ZombieRun()
	{
	}

	public virtual void PlayerHit()
	{
		GetComponent<AudioSource>().PlayOneShot(playerHit1, 2f);
	}

	public virtual void ForDrawingBloodTexture()
	{
		isDrawBloodTexture = false;
	}

	/// <summary>
	/// Spawns a temporary object at the given position with its own AudioSource, destroyed after
	/// the clip's length, and also plays the clip on this object's source. The returned source
	/// stops existing once its object is destroyed.
	/// </summary>
	public virtual AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume)
	{
		GameObject emitter = new GameObject("One shot audio");
		emitter.transform.position = position;
		AudioSource audioSource = (AudioSource)emitter.AddComponent(typeof(AudioSource));
		audioSource.clip = clip;
		audioSource.volume = volume;
		audioSource.minDistance = 20f;
		audioSource.Play();
		GetComponent<AudioSource>().PlayOneShot(clip, 2f);
		UnityEngine.Object.Destroy(emitter, clip.length);
		return audioSource;
	}

	public virtual void BulletFire()
	{
		// Fires only when Time.time has passed nextFire, and each shot pushes nextFire 0.5 s
		// later.
		if (!(Time.time <= nextFire))
		{
			isMachineFire = true;
			Transform firedBullet = UnityEngine.Object.Instantiate(bullet, bulletPosition.position, bulletPosition.rotation) as Transform;
			// The local velocity (-4, 0, 110) is rotated into world space by this enemy's
			// transform, not by the muzzle's.
			firedBullet.rigidbody.velocity = transform.TransformDirection(new Vector3(-4f, 0f, bulletSpeed + 100f));
			// Stops the bullet from colliding with the enemy that fired it; the bullet is
			// destroyed after 2.5 s in any case.
			Physics.IgnoreCollision(firedBullet.collider, collider, true);
			UnityEngine.Object.Destroy(firedBullet.gameObject, 2.5f);
			nextFire = Time.time + fireRate;
			countBullets++;
			if (countBullets > 14)
			{
				countBullets = 0;
				// After a 15-shot burst, stores the current time plus 3 seconds, truncated to
				// whole seconds.
				stopMiniTankFireing = (int)(3f + Time.time);
				isMachineFire = false;
			}
		}
	}
}
