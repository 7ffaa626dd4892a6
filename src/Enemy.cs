/*
 * Drives one enemy in a shooter: Update advances several timers each frame while the enemy is
 * active and branches on enmType into rifle fire (1), a laser (0) or grenade throws (2). Most
 * actions are coroutines that first set enemyStatus to noStatus, so Update's active branch pauses
 * until they set it back to actived. Cover points from EnemyManager are claimed by swapping their
 * tags, and the NavMeshAgent walks the enemy there. ReduceHealth and BlastEnemy handle damage and
 * death through a ragdoll, kill counts and DestroyEnemy, while GamePlay's static flags and player
 * state gate everything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Boo.Lang;
using UnityEngine.UI;

[Serializable]
public class Enemy : MonoBehaviour
{
	[HideInInspector]
	public EnemyStatus enemyStatus;

	public Transform ragdoll;

	public Transform gun;

	public Transform healthBar;

	public Transform body;

	public Transform bulletSpawnPoint;

	public Transform bulletPrefab;

	public Transform effect;

	public Transform muzzleFlash;

	public float bulletsPerSecond = 1;

	public int enmHealth = 5;

	[HideInInspector]
	public Transform enmTargetPoint;

	[NonSerialized]
	public static int deadEnemyCounter;

	[HideInInspector]
	public int timeBetweenStand;

	private int lookAtSpeed;

	[HideInInspector]
	public float timeBetweenBullets;

	private float backupTimeBtnBlt;

	[HideInInspector]
	public float shootTimer;

	[HideInInspector]
	public float enmStandTimer;

	private RaycastHit hit;

	[HideInInspector]
	public int shootFlag;

	[HideInInspector]
	public NavMeshAgent agent;

	[HideInInspector]
	public Animator animator;

	[HideInInspector]
	public Vector3 targetEC;

	public int enmType;

	[HideInInspector]
	public float enmSpeed;

	private float damagePerShoot;

	private float actualWidth;

	[NonSerialized]
	public static int availableEnemy;

	[NonSerialized]
	public static int topAvailableEnemy;

	[HideInInspector]
	public float cpTimer;

	private int cpDelay;

	private int statusFlag = 1;

	[NonSerialized]
	public static Enemy @delegate;

	[HideInInspector]
	public int bombState = Animator.StringToHash("Base Layer.Bomb Throw");

	private int attack;

	public Transform bomb;

	public Transform actualLaser;

	public Transform bombPrefab;

	public Transform bombSpawnPoint;

	public Transform neckForType2;

	[HideInInspector]
	public int blastableFlag;

	public AudioClip[] sound_dead;

	public AudioClip[] sound_grunt;

	public AudioClip sound_alert;

	public AudioClip sound_DeadSnipper;

	private float shootDelay;

	private float timer;

	private float effectsDisplayTime = 0.2f;

	public virtual void Awake()
	{
		// Every enemy's Awake runs this assignment, so only the last one to wake stays as the
		// static reference.
		@delegate = this;
		agent = ((NavMeshAgent)GetComponent(typeof(NavMeshAgent)));
		animator = ((Animator)GetComponent(typeof(Animator)));
		return;
	}

	public virtual void Start()
	{
		// The starting bar width is the full-health scale, and each non-fatal hit takes one equal
		// step off it.
		actualWidth = healthBar.localScale.x;
		deadEnemyCounter = 0;
		// A health of zero becomes 1 so the division below cannot divide by zero.
		enmHealth = ((enmHealth == 0) ? 1 : enmHealth);
		// Example: width 1 and health 5 give 0.2 per hit. The bar shrinks by this fixed step
		// whatever damage value ReduceHealth receives.
		damagePerShoot = actualWidth / enmHealth;
		muzzleFlash.active = false;
		cpDelay = 6;
		shootTimer = 0;
		cpTimer = 0;
		enmStandTimer = 0;
		timeBetweenBullets = 0.15f;
		backupTimeBtnBlt = timeBetweenBullets;
		// A float range cast to int, so the first stand comes after 2, 3 or 4 seconds.
		timeBetweenStand = (int)UnityEngine.Random.Range(2, 4.5f);
		healthBar.transform.parent.active = false;
		// Zero or negative rates fall back to 4 per second, which keeps shootDelay finite: 1/4
		// gives 0.25 s.
		bulletsPerSecond = ((bulletsPerSecond > 0) ? bulletsPerSecond : 4);
		shootDelay = 1f / bulletsPerSecond;
		return;
	}

	public virtual void Update()
	{
		if (enemyStatus == EnemyStatus.actived && GamePlay.playerStatus != PlayerStatus.deActived)
		{
			cpTimer += Time.deltaTime;
			enmStandTimer += Time.deltaTime;
			shootTimer += Time.deltaTime;
			timer += Time.deltaTime;
			// The flash stays on for a fifth of the shot interval. At 1 bullet per second it hides
			// 0.2 s after each shot.
			if (timer >= shootDelay * effectsDisplayTime)
			{
				DisableEffects();
			}
			if (enmType == 1)
			{
				// A position change waits until the enemy is not mid-volley. ChangePosition then
				// raises cpDelay to 1000 so this test stops firing while it runs.
				if (cpTimer > (float)cpDelay && shootFlag == 0)
				{
					StartCoroutine_Auto(ChangePosition());
				}
				else if (enmStandTimer >= (float)timeBetweenStand)
				{
					StartCoroutine_Auto(StandForShoot());
				}
				if (shootFlag == 1)
				{
					// While shootFlag is 1 the rifleman turns smoothly toward the player and fires
					// once every shootDelay.
					Quaternion quaternion = Quaternion.LookRotation(GamePlay.player.position - base.transform.position);
					base.transform.rotation = Quaternion.Slerp(base.transform.rotation, quaternion, Time.deltaTime * 3);
					if (shootTimer >= shootDelay)
					{
						ShootBullet();
						muzzleFlash.active = true;
						timer = 0;
						shootTimer = 0;
					}
				}
			}
			else if (enmType == 0)
			{
				base.transform.LookAt(GamePlay.player.transform);
				if (enmStandTimer >= (float)timeBetweenStand)
				{
					ActiveLaser();
				}
			}
			else if (enmType == 2)
			{
				// The normal throw waits for the stand timer. The case where oneTimeFlag is 1
				// throws after only half a second, and both need bombThrowFlag at 1, which
				// ThrowBom clears.
				if (enmStandTimer >= (float)timeBetweenStand && (GamePlay.oneTimeFlag == 3 || GamePlay.oneTimeFlag == 0) && GamePlay.bombThrowFlag == 1)
				{
					StartCoroutine_Auto(ThrowBom());
				}
				else if (enmStandTimer >= 0.5f && GamePlay.oneTimeFlag == 1 && GamePlay.bombThrowFlag == 1)
				{
					StartCoroutine_Auto(ThrowBom());
				}
				if (cpTimer > (float)cpDelay && shootFlag == 0)
				{
					StartCoroutine_Auto(ChangePosition());
				}
			}
		}
		else if ((NavMeshAgent)GetComponent(typeof(NavMeshAgent)) != null && enemyStatus == EnemyStatus.run && agent.remainingDistance - 0.5f <= agent.stoppingDistance)
		{
			animator.SetBool("Run", false);
			StartCoroutine_Auto(ChangeAnimation());
		}
		else if (GamePlay.playerStatus == PlayerStatus.deActived)
		{
			// When the player is deactivated, every enemy freezes: effects off, agent and animator
			// disabled.
			muzzleFlash.active = false;
			enemyStatus = EnemyStatus.deActived;
			if ((NavMeshAgent)GetComponent(typeof(NavMeshAgent)) != null)
			{
				agent.enabled = false;
			}
			animator.enabled = false;
		}
		return;
	}

	public virtual void DisableEffects()
	{
		muzzleFlash.active = false;
		return;
	}

	public virtual IEnumerator ThrowBom()
	{
		// The timer reset and shootFlag keep Update from starting a second throw or a position
		// change while this one runs.
		enmStandTimer = 0;
		shootFlag = 1;
		// The target is captured here, so the grenade lands where the player stood when the throw
		// began, not after the waits.
		Vector3 plrPos = GamePlay.player.transform.position;
		///<summary>sound when alert range</summary>
		GamePlay.@delegate.audioSource.audio.PlayOneShot(sound_alert);
		if (GamePlay.oneTimeFlag != 1)
		{
			GamePlay.@delegate.ShowBomb();
			GamePlay.bombThrowFlag = 0;
			yield return new WaitForSeconds(1);
			animator.SetBool("BombThrow", true);
			bomb.renderer.enabled = true;
			base.transform.collider.enabled = true;
			iTween.LookTo(base.transform.gameObject, iTween.Hash(new object[] { "looktarget", plrPos, "time", 0.2f }));
			yield return new WaitForSeconds(0.6f);
			GamePlay.@delegate.ThrowbombFrom(bombSpawnPoint.position, plrPos);
			bomb.renderer.enabled = false;
			// Int range with the top excluded: the next throw comes 5 to 11 seconds later.
			timeBetweenStand = UnityEngine.Random.Range(5, 12);
			StartCoroutine_Auto(SitIdle(base.transform));
		}
		else if (GamePlay.oneTimeFlag == 1)
		{
			GamePlay.oneTimeFlag = 2;
			animator.SetBool("BombThrow", true);
			bomb.renderer.enabled = true;
			iTween.LookTo(base.transform.gameObject, iTween.Hash(new object[]
			{
				"looktarget",
				GamePlay.player.transform.position,
				"time",
				0.2f
			}));
			GamePlay.bombThrowFlag = 0;
			yield return new WaitForSeconds(0.6f);
			bomb.renderer.enabled = false;
			animator.enabled = false;
			// On this path the grenade object is spawned here and handed to GamePlay.ShowBomb
			// together with this enemy.
			Transform grenade = (Transform)UnityEngine.Object.Instantiate(bombPrefab, bombSpawnPoint.position, bomb.localRotation);
			StartCoroutine_Auto(GamePlay.@delegate.ShowBomb(base.transform, grenade));
		}
	}

	public virtual IEnumerator ChangePosition()
	{
		// noStatus takes the enemy out of Update's active branch during the two-second wait.
		enmStandTimer = 0;
		cpTimer = 0;
		enemyStatus = EnemyStatus.noStatus;
		cpDelay = 1000;
		yield return new WaitForSeconds(2);
		// Int range, so the next relocation comes 20 to 29 seconds later.
		cpDelay = UnityEngine.Random.Range(20, 30);
		for (int i = 0; i < EnemyManager.@delegate.enmCoverPtArray.Length; i++)
		{
			// Cover points are claimed by tag: the first point tagged empty is marked full and the
			// old one is released; if none is empty the enemy stays put and goes on fighting.
			if (EnemyManager.@delegate.enmCoverPtArray[i].tag == "empty")
			{
				EnemyManager.@delegate.enmCoverPtArray[i].tag = "full";
				enmTargetPoint.tag = "empty";
				enmTargetPoint = EnemyManager.@delegate.enmCoverPtArray[i];
				animator.SetBool("Run", true);
				healthBar.parent.active = false;
				// A death during the wait leaves the status deActived, so the agent gets no
				// destination.
				if (enemyStatus != EnemyStatus.deActived)
				{
					enemyStatus = EnemyStatus.run;
					agent.SetDestination(EnemyManager.@delegate.enmCoverPtArray[i].position);
					gun.renderer.enabled = false;
				}
				enmStandTimer = 0;
				break;
			}
		}
		// Still noStatus means no free cover point was found, so the enemy resumes fighting where
		// it is.
		if (enemyStatus == EnemyStatus.noStatus)
		{
			enemyStatus = EnemyStatus.actived;
		}
	}

	public virtual IEnumerator StandForShoot()
	{
		enemyStatus = EnemyStatus.noStatus;
		// The bullet spawn point is pitched by a random 1 or 2 degrees in one case and 4 to 6 in
		// the other. That changes the angle at which the bullets leave.
		if (GamePlay.@delegate.fired)
		{
			Vector3 spawnAngles = bulletSpawnPoint.localEulerAngles;
			spawnAngles.x = UnityEngine.Random.Range(1, 3);
			bulletSpawnPoint.localEulerAngles = spawnAngles;
		}
		else
		{
			Vector3 spawnAngles = bulletSpawnPoint.localEulerAngles;
			spawnAngles.x = UnityEngine.Random.Range(4, 7);
			bulletSpawnPoint.localEulerAngles = spawnAngles;
		}
		enmStandTimer = 0;
		timeBetweenBullets = backupTimeBtnBlt;
		timeBetweenStand = UnityEngine.Random.Range(9, 18);
		// A coin flip chooses a random yaw offset from one of two ranges, which is added to the
		// current heading.
		int randomRotation = ((UnityEngine.Random.Range(0, 2) == 0) ? UnityEngine.Random.Range(0, -15) : UnityEngine.Random.Range(0, 15));
		float rotationY = base.transform.localEulerAngles.y + (float)randomRotation;
		Vector3 localEulerAngles = base.transform.localEulerAngles;
		localEulerAngles.y = rotationY;
		base.transform.localEulerAngles = localEulerAngles;
		base.transform.collider.enabled = true;
		animator.SetBool("StandAndFire", true);
		yield return new WaitForSeconds(0.5f);
		// shootFlag turns on only after the half-second stand animation, and Update starts firing
		// from then.
		if (shootFlag == 0)
		{
			shootFlag = 1;
		}
		enemyStatus = EnemyStatus.actived;
		StartCoroutine_Auto(SitIdle(base.transform));
		StartCoroutine_Auto(ActiveMuzzleFlash());
	}

	public virtual IEnumerator ActiveMuzzleFlash()
	{
		yield return new WaitForSeconds(0.15f);
		if (enemyStatus == EnemyStatus.actived && shootFlag == 1)
		{
			muzzleFlash.active = true;
		}
	}

	public virtual IEnumerator SitIdle(Transform enemy)
	{
		// The volley lasts a random 1.5 to 2.5 s. shootFlag is then cleared, and 0.2 s later the
		// pose returns to idle.
		yield return new WaitForSeconds(UnityEngine.Random.Range(1.5f, 2.5f));
		shootFlag = 0;
		yield return new WaitForSeconds(0.2f);
		if (enmType == 1)
		{
			animator.SetBool("StandAndFire", false);
		}
		else
		{
			animator.SetBool("BombThrow", false);
		}
		// The collider is switched on while standing and off again here, so the enemy can only be
		// hit while exposed.
		enemy.collider.enabled = false;
		muzzleFlash.active = false;
		healthBar.parent.active = false;
	}

	public virtual void ShootBullet()
	{
		shootTimer = 0;
		Transform bullet = (Transform)UnityEngine.Object.Instantiate(bulletPrefab, new Vector3(bulletSpawnPoint.position.x, bulletSpawnPoint.position.y, bulletSpawnPoint.position.z), Quaternion.Euler(bulletSpawnPoint.rotation.eulerAngles.x, bulletSpawnPoint.rotation.eulerAngles.y, bulletSpawnPoint.rotation.eulerAngles.z));
		Vector3 direction = bullet.transform.TransformDirection(Vector3.forward);
		// Force along the spawn point's forward axis. Its pitch was set in StandForShoot.
		bullet.rigidbody.AddForce(direction * 2500);
		return;
	}

	public virtual IEnumerator ReduceHealth(int damage, RaycastHit hit, Ray ray, int hitPart)
	{
		// Damage to an enemy that is already dead is ignored, so a kill is never counted twice.
		if (enemyStatus != EnemyStatus.deActived)
		{
			// Int range: a hit pulls the next stand forward to 4 to 7 seconds.
			timeBetweenStand = UnityEngine.Random.Range(4, 8);
			enmHealth = enmHealth - damage;
			if (enmHealth > 0)
			{
				GamePlay.@delegate.audioSource.audio.PlayOneShot(sound_grunt[UnityEngine.Random.Range(0, sound_grunt.Length)]);
				muzzleFlash.active = false;
				Transform audioObj = (Transform)UnityEngine.Object.Instantiate(effect, hit.point, Quaternion.identity);
				animator.SetBool("hit", true);
				healthBar.parent.active = true;
				float newWidth = healthBar.localScale.x - damagePerShoot;
				Vector3 localScale = healthBar.localScale;
				localScale.x = newWidth;
				healthBar.localScale = localScale;
				yield return new WaitForSeconds(0.1f);
				animator.SetBool("hit", false);
			}
			else
			{
				///<summary>Enemy dead sound</summary>
				if (enmType == 0)
				{
					GamePlay.@delegate.audioSource.audio.PlayOneShot(sound_DeadSnipper);
				}
				else
				{
					GamePlay.@delegate.audioSource.audio.PlayOneShot(sound_dead[UnityEngine.Random.Range(0, sound_dead.Length)]);
				}
				Transform audioObj2 = (Transform)UnityEngine.Object.Instantiate(effect, hit.point, Quaternion.identity);
				Vector3 position = hit.point;
				body.renderer.enabled = false;
				Transform ragObj = (Transform)UnityEngine.Object.Instantiate(ragdoll, base.transform.position, base.transform.localRotation);
				((Ragdoll)ragObj.GetComponent(typeof(Ragdoll))).AddForceAtPoint(ray, hitPart, enmType);
				// Laser enemies (type 0) hold no cover point and are left out of availableEnemy.
				if (enmType != 0)
				{
					enmTargetPoint.tag = "empty";
					availableEnemy--;
				}
				EnemyManager.@delegate.CountEnemiesKilled(1);
				// Marked deActived before the delayed destroy so that later hits and Update's
				// active branch skip this enemy.
				enemyStatus = EnemyStatus.deActived;
				StartCoroutine_Auto(DestroyEnemy());
			}
		}
	}

	public virtual void BlastEnemy()
	{
		// The ragdoll is spawned without force, and the cover point and enemy counters are updated
		// as in ReduceHealth's death path.
		Transform ragObj = (Transform)UnityEngine.Object.Instantiate(ragdoll, base.transform.position, base.transform.localRotation);
		enmTargetPoint.tag = "empty";
		availableEnemy--;
		EnemyManager.@delegate.CountEnemiesKilled(1);
		StartCoroutine_Auto(DestroyEnemy());
		return;
	}

	public virtual IEnumerator DestroyEnemy()
	{
		// Moved far off at once, then destroyed after 0.2 s, while the main camera shakes briefly.
		base.transform.position = new Vector3(-500, -500, -500);
		iTween.ShakePosition(UnityEngine.Camera.main.gameObject, iTween.Hash(new object[]
		{
			"amount",
			new Vector3(0.025f, 0.02f, 0),
			"time",
			0.1f
		}));
		yield return new WaitForSeconds(0.2f);
		UnityEngine.Object.Destroy(base.transform.gameObject);
	}

	public virtual void ActiveLaser()
	{
		actualLaser.active = true;
		enmStandTimer = 0;
		// A fixed 20 seconds before Update calls this again for a laser enemy.
		timeBetweenStand = 20;
		return;
	}

	public virtual IEnumerator ChangeAnimation()
	{
		// Called when a run ends: the collider goes off and the gun shows again, except for bomb
		// throwers. After 0.2 s the enemy is active again.
		base.transform.collider.enabled = false;
		if (enmType != 2)
		{
			gun.renderer.enabled = true;
		}
		yield return new WaitForSeconds(0.2f);
		enemyStatus = EnemyStatus.actived;
	}

	public virtual void Main()
	{
	}
}
