/*
 * Moves an enemy between patrol points and makes it attack the player while it waits at each
 * point. Update runs every frame and checks the pause flag and the mission-end flags stored in
 * PlayerPrefs. When any of them is set, it freezes the rigidbody and stops the model's animation.
 * Otherwise it runs the handler for the current patrol state: the moving handler walks toward the
 * current point, and the waiting handler counts down a random delay, advances the point index and
 * restarts a walk clip. While waiting, the enemy turns toward the player and raycasts at them,
 * draining health on each frame the ray reaches them. Start must run first, because it picks the
 * first walk clip and finds the object named "Player".
 */
using UnityEngine;

/// <summary>
/// Update runs only the handler that matches the current state, so exactly one of them runs on any
/// frame it is not blocked.
/// </summary>
public enum PatrolBehaviorState { MovingToNextPatrolPoint, WaitingForNextMove }

[System.Serializable]
public class StaticEnemyAI :MonoBehaviour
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
	private float nextFire;
	public AudioClip enemyAudio;
	static public int  enemyActivationDistance= 1;
	private float fireRate = 0.2F;
	private float bulletSpeed = 10.0F;
	private int stopMiniTankFireing;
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
	private float tempspeed;
	public float localSpeed = 5.0F;
	public float attackDist =5;
	private float time;
	private float alpha;
	private bool isZombieHit;
	private bool isZombieRun;
	static public bool isZombieHitPlayer;
	public bool isDrawBloodTexture;
	public Texture bloodTexture;
	public GameObject flame;
	public PlayerProperties PlayerPropertiesVar;
	public float RandomTime;
	static public bool bloodTexture1;
	public bool FireSound;
	public Transform[] patrolPoints;
	public float patrolWalkSpeed = 2.0f;
	public AnimationClip[] patrolWalkAnimationList;
	public AnimationClip[] patrolIdleAnimationList;
	public float delayAtPatrolPointMin = 2.0f;
	public float delayAtPatrolPointMax = 5.0f;
	
	PatrolBehaviorState patrolBehaviorState;
	/// <summary>
	/// Index into patrolPoints, kept within range by the wraparound in ChooseNextDestination.
	/// </summary>
	int patrolPointIndex;
	float timeToWaitBeforeNextMove;
	
	public AudioClip breathSound;
	public AudioClip walkingSound;
	AnimationClip patrolWalkAnimation;
	public virtual void PlayRandomWalkAnimation()
	{
		// The integer Random.Range excludes its upper bound, so every clip can be picked. The list
		// must not be empty. The clip picked here is kept until the next patrol point.
		patrolWalkAnimation = patrolWalkAnimationList[Random.Range(0,patrolWalkAnimationList.GetLength(0))];
		animation.CrossFade(patrolWalkAnimation.name, 0.2f, PlayMode.StopAll );
	}
	public virtual void PlayRandomIdleAnimation()
	{
	}
	public virtual void Start ()
	{
		patrolPointIndex = 0;
		
		patrolBehaviorState = PatrolBehaviorState.MovingToNextPatrolPoint;
		
		// This value is never read before arrival sets a fresh delay, because the state starts as
		// MovingToNextPatrolPoint.
		timeToWaitBeforeNextMove = -1.0f;
		
		PlayRandomWalkAnimation();
		
		gameObject.rigidbody.useGravity=true;
		
		player = GameObject.Find("Player").transform;

	}
	
	public virtual Vector3 GetCurrentDestination()
	{
		// patrolPoints must not be empty, because the index starts at 0.
		return patrolPoints[patrolPointIndex].position;
	}
	
	public virtual void ChooseNextDestination()
	{
		// With 3 points, index 2 becomes 3, which resets to 0, so the patrol loops forever.
		patrolPointIndex ++;
		
		if (patrolPointIndex >= patrolPoints.GetLength(0))
		{
			patrolPointIndex = 0;
		}
		// Clears the shared "fire" flag that arrival set to 1, so it reads 1 only while the enemy
		// waits at a point.
		PlayerPrefs.SetInt("fire", 0);
	}
	
	public virtual void UpdateMovingToNextPatrolPoint()
	{
		// Pointing the whole object at the point lets Translate along local forward move it
		// straight there. At speed 2 and a 0.02 s frame, it moves 0.04 units.
		transform.forward = GetCurrentDestination() - transform.position;
		transform.Translate(Vector3.forward * patrolWalkSpeed * Time.deltaTime);
		// Arrival means coming within 0.5 units, unless a death clip is playing.
		if( (GetCurrentDestination () - transform.position).magnitude < .5f&&!model.animation.IsPlaying("MG_Die_on_back")&&!model.animation.IsPlaying("Daying_on_back")&&!model.animation.IsPlaying("Daying_on_belt"))
		{
			// The float Random.Range includes both bounds, so the default wait is 2 to 5 seconds.
			timeToWaitBeforeNextMove = Random.Range(delayAtPatrolPointMin,delayAtPatrolPointMax);
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			patrolBehaviorState = PatrolBehaviorState.WaitingForNextMove;
			PlayerPrefs.SetInt("fire", 1);
		}
	}
	
	public virtual void UpdateWaitingForNextMove()
	{
		// The state switches on the first frame the countdown drops below zero.
		timeToWaitBeforeNextMove -= Time.deltaTime;
		if( (timeToWaitBeforeNextMove < 0)&&!model.animation.IsPlaying("MG_Die_on_back")&&!model.animation.IsPlaying("Daying_on_back")&&!model.animation.IsPlaying("Daying_on_belt"))
		{
			ChooseNextDestination();
			
			patrolBehaviorState = PatrolBehaviorState.MovingToNextPatrolPoint;
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			PlayRandomWalkAnimation();
		}
	}
	
	public virtual void Update(){
		// This sets the global listener volume every frame, for the whole scene.
		if(PlayButton2.sound)
				AudioListener.volume=1;
		else
				AudioListener.volume=0;
		if(ButtonPressed.PaussedPress){
			this.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			model.animation.Stop();
		}
		
		if(PlayerPrefs.GetInt("MisiionFailed")==1||PlayerPrefs.GetInt("MisiionCompleted")==1){
			this.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			model.animation.Stop();
		}
		// Both branches also skip while a death clip plays, so a dying enemy neither moves nor
		// attacks.
		if(patrolBehaviorState == PatrolBehaviorState.MovingToNextPatrolPoint&&!ButtonPressed.PaussedPress&&PlayerPrefs.GetInt("MisiionFailed")==0&&PlayerPrefs.GetInt("MisiionCompleted")==0&&!model.animation.IsPlaying("MG_Die_on_back")&&!model.animation.IsPlaying("Daying_on_back")&&!model.animation.IsPlaying("Daying_on_belt"))
		{
			UpdateMovingToNextPatrolPoint();
			FireSound=false;
			// Replays the walk clip chosen when this leg began.
			model.animation.Play(patrolWalkAnimation.name);
		}
		else if(patrolBehaviorState == PatrolBehaviorState.WaitingForNextMove&&!ButtonPressed.PaussedPress&&PlayerPrefs.GetInt("MisiionFailed")==0&&PlayerPrefs.GetInt("MisiionCompleted")==0&&!model.animation.IsPlaying("MG_Die_on_back")&&!model.animation.IsPlaying("Daying_on_back")&&!model.animation.IsPlaying("Daying_on_belt"))
		{
			UpdateWaitingForNextMove();
			FireSound=true;
			model.animation.Play(attackAnim.name);
			// Turns the model a fraction of the way toward the player each frame. The next line
			// keeps only the yaw so the model stays upright.
			model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9);
			model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);

			Vector3 forward = player.position - transform.position;
			RaycastHit Hit=new RaycastHit();
			// The ray starts 3 units above the pivot and stops at the first collider toward the
			// player, so anything in between blocks the damage.
			if(Physics.Raycast(transform.position + new Vector3(0, 3, 0), forward,out Hit)){
				// direction and reflect feed only the debug lines drawn in the Scene view.
				Vector3 direction = Hit.point - transform.position; 
				Vector3 reflect = Vector3.Reflect(direction, Hit.normal);
				Debug.DrawLine(transform.position, Hit.point, Color.red);
				Debug.DrawRay(Hit.point, reflect, Color.green);
				if(Hit.collider.tag=="Player"||Hit.collider.tag=="MainCamera")
					if(PlayerPrefs.GetInt("MisiionFailed")==0)
				{
					// Damage is given per second, scaled by the frame's time.
					if(Application.loadedLevel==1)
						PlayerFire.health-=0.0054f*Time.deltaTime;
					// At 60 fps, 0.0054 per second takes 0.00009 per frame. Only scenes 1 to 3
					// deal damage, all at the same rate.
					if(Application.loadedLevel==2)
						PlayerFire.health-=0.0054f*Time.deltaTime;
					if(Application.loadedLevel==3)
						PlayerFire.health-=0.0054f*Time.deltaTime;
				
					// The flag keeps at most one ZombieHitPlayer call pending. The call runs one
					// second later and clears the flag.
					if (!isZombieHit)
					{
						isZombieHit = true;
						Invoke("ZombieHitPlayer",1);
					}
				}
			}
		}

	}
	
	public virtual void ZombieHitPlayer ()
	{
		// The integer Random.Range(0,2) returns 0 or 1, so both clips are equally likely.
		int index = Random.Range(0,2);
		if (index == 0)
		{
			// A clip plays only when the "Sound" pref is 0, at a volume scale of 2.
			if(PlayerPrefs.GetInt("Sound")==0)
				this.audio.PlayOneShot(zombieAttack1, 2);
		}
		else if(PlayerPrefs.GetInt("Sound")==0)
				this.audio.PlayOneShot(zombieAttack2, 2);
		
			// Clearing the flag lets the next hit schedule another sound, so attack sounds repeat
			// about once a second at most.
			isZombieHit =false;
	}
	
	public virtual void Main (){}
}
