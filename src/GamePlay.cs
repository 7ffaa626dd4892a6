/*
 * Drives the player during a level: spawning the chosen character, cover-to-cover movement,
 * hold-to-aim shooting, damage and death, bomb alerts, pause, and the end-of-level summary. Awake
 * sets up state that other scripts read through the static fields, and Start then picks the
 * character and resets the run statistics. Update branches on the shared playerStatus: when active
 * it raycasts from the screen centre and sends each hit to HandleCollision; the collide states
 * settle the camera at a new cover; finishedEnm records the results once. Coroutines and iTween
 * completion callbacks handle the timed steps, and most of them hand control back by setting
 * playerStatus to actived.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GamePlay : MonoBehaviour
{
	/// <summary>
	/// Shared state machine value read and written here and by other scripts; nearly every branch
	/// in Update, ReduceHealth and ButtonPressed is gated on it.
	/// </summary>
	[NonSerialized]
	public static PlayerStatus playerStatus;

	[NonSerialized]
	public static MuzzleFlash muzzleFlash;

	[NonSerialized]
	public static Button buttonStatus;

	public Transform botTarget;

	public Material wallHoleMaterial;

	public Material metalHoleMaterial;

	public GUITexture gui_Topdoor;

	public GUITexture gui_buttomdoor;

	public GUITexture gui_bomb;

	public GUITexture gui_bloodEffect;

	public GUITexture leftBtn;

	public GUITexture rightBtn;

	public GUITexture gui_Alert;

	public GUITexture gui_indicator;

	public GUITexture gui_PauseAlert;

	public GUITexture gui_blackBg;

	public GUITexture gui_NextLevel;

	public GUITexture gui_Health;

	public GUITexture gui_DeadAlert;

	public GUITexture gui_healthAlert;

	/// <summary>
	/// Bomb-alert handshake: ShowBomb(Transform, Transform) only runs while this equals 2, and its
	/// blink loop ends as soon as another script changes it.
	/// </summary>
	[NonSerialized]
	public static int oneTimeFlag;

	public Texture2D[] bloodEffectTextureArray;

	public Texture2D texture_dead;

	public Texture2D texture_healthAlert;

	public GUIText text_Alert;

	public Transform winEffect;

	public Transform playerRenderer;

	public SmoothLookAt SmoothLookAtScript;

	public Transform playerGun;

	public Transform labelPrefab;

	private Transform bomberEnemy;

	public Transform bombPrefab;

	private Transform bombPrefab1;

	public Transform bulletPrefab;

	private Transform bullet;

	public Transform effect;

	public Transform bulletHitEffect;

	public Transform sparkEffect;

	public Transform[] ragdoll;

	public Transform bloodEffect;

	public Transform leftMuzzleFlash;

	public Transform rightMuzzleFlash;

	public Transform holeEffect;

	public Transform leftTarget;

	public Transform rightTarget;

	public Transform playerMoveTarget;

	public Transform idleTarget;

	public Transform playerTarget;

	public ShooterGameCamera camerScriptObj;

	public Transform leftSpawnPoint;

	public Transform rightSpawnPoint;

	/// <summary>
	/// Which cover the player last reached: -1 after the left target trigger, 1 after the right
	/// one, and 0 before either. Update uses it to choose the bullet spawn point.
	/// </summary>
	private int side;

	[NonSerialized]
	public static Transform player;

	[HideInInspector]
	public float fullHealth;

	[HideInInspector]
	public float healthFraction;

	private Animator playerAnimator;

	private NavMeshAgent agent;

	[HideInInspector]
	public bool fired;

	/// <summary>
	/// Minimum seconds between shots; Update compares timer against it, so 0.15 fires at most about
	/// six or seven shots a second.
	/// </summary>
	private float shootDelay;

	private int layerMask;

	private float damagePerShoot;

	private int damagePer;

	private Ray ray;

	private RaycastHit hit;

	private RaycastHit hit1;

	private float actualCameraFOV;

	private float actualHealthWidth;

	/// <summary>
	/// Aiming cycle: 1 means ready to stand up, 0 means standing and firing, 2 means lowering back
	/// to cover until OnCompleteAnimation restores 1 after 0.5 s.
	/// </summary>
	private int playerStandFlag;

	private int shootRange;

	/// <summary>
	/// Last GamePlay that ran Awake, giving other scripts a static handle to this instance.
	/// </summary>
	[NonSerialized]
	public static GamePlay @delegate;

	private int damageECpAmount;

	[HideInInspector]
	public int animationStatus;

	private Vector3 destination;

	private GameObject tempObject;

	private float timer;

	/// <summary>
	/// Set to 1 by ActiveMuzzleFlash once the stand-up delay has passed; Update fires only while it
	/// is 1.
	/// </summary>
	private int shootFlag;

	private Transform ragdollRef;

	private int followBulletFlag;

	private int startTime;

	private int timeTaken;

	private int headShot;

	private int bulletUsed;

	/// <summary>
	/// Reset to 1 in Start, ShowBombGP and DeactiveIndicator.
	/// </summary>
	[NonSerialized]
	public static int bombThrowFlag = 1;

	[NonSerialized]
	public static int temp = 1;

	public AudioClip bgMusic;

	public AudioClip sound_Shoot;

	public AudioClip sound_metal1;

	public AudioClip sound_metal2;

	public AudioClip sound_wall;

	public AudioClip sound_headShot;

	public AudioClip sound_playerDead;

	public AudioClip sound_PlayerHited;

	public AudioClip[] sound_Blast;

	public AudioClip sound_button;

	[HideInInspector]
	public AudioSource audioSource;

	[HideInInspector]
	public AudioSource backgroundMusic;

	/// <summary>
	/// Lives loaded from PlayerPrefs in Start and written back by ReduceLives so the count lasts
	/// beyond this scene.
	/// </summary>
	[NonSerialized]
	public static int remainingLives;

	[NonSerialized]
	public static int totalEnemiesKilled;

	[NonSerialized]
	public static int totalBulletsUsed;

	[NonSerialized]
	public static int totalHeadShots;

	[NonSerialized]
	public static int totalTimeTaken;

	private int selectedPlayer;

	public Transform[] playersArray;

	public Avatar[] avatarsArray;

	public Transform[] spawnPointsArray;

	public Transform[] muzzleFlashArray;

	public Transform[] gunsArray;

	private float currentHealth;

	/// <summary>
	/// One-shot guard so PlayerDead runs its body once even when several damage sources call it.
	/// </summary>
	private int isDead;

	private float fovValue;

	private int levelNum;

	/// <summary>
	/// shootRange is the raycast length in world units; damageECpAmount is the damage each hit
	/// passes to an EnemyCoverPointHealth.
	/// </summary>
	public GamePlay()
	{
		this.shootRange = 600;
		this.damageECpAmount = 1;
	}

	/// <summary>
	/// Runs before Start, so the statics, the Animator and NavMeshAgent references and the two
	/// AudioSources exist before Start or any other script reads them.
	/// </summary>
	public virtual void Awake()
	{
		this.fovValue = 30f;
		this.levelNum = PlayerPrefs.GetInt("selectedLevel");
		@delegate = this;
		MusicPlayingScript.targetMusicFlag = "game";
		Time.timeScale = 1f;
		this.gui_Topdoor.enabled = true;
		this.gui_buttomdoor.enabled = true;
		player = this.transform;
		playerStatus = PlayerStatus.actived;
		muzzleFlash = MuzzleFlash.right;
		this.playerAnimator = (Animator)this.GetComponent(typeof(Animator));
		this.agent = (NavMeshAgent)this.GetComponent(typeof(NavMeshAgent));
		this.fullHealth = 100f;
		// The checks rise in order and each later match overwrites the earlier one. For example,
		// level 12 gives 120, level 22 gives 160, and level 36 gives 220.
		if (this.levelNum > 10)
		{
			this.fullHealth = 120f;
		}
		if (this.levelNum > 15)
		{
			this.fullHealth = 140f;
		}
		if (this.levelNum > 20)
		{
			this.fullHealth = 160f;
		}
		if (this.levelNum > 25)
		{
			this.fullHealth = 180f;
		}
		if (this.levelNum > 30)
		{
			this.fullHealth = 200f;
		}
		if (this.levelNum > 35)
		{
			this.fullHealth = 220f;
		}
		this.gui_bloodEffect.enabled = false;
		this.gui_NextLevel.gameObject.SetActive(false);
		this.gui_PauseAlert.gameObject.SetActive(false);
		this.leftBtn.enabled = false;
		this.gui_Alert.enabled = false;
		this.gui_healthAlert.enabled = false;
		this.gui_blackBg.enabled = false;
		playerStatus = PlayerStatus.actived;
		// The first added source plays one-shot effects; the second loops the background track
		// that Start assigns and plays.
		this.audioSource = (AudioSource)this.gameObject.AddComponent(typeof(AudioSource));
		this.audioSource.volume = 1f;
		this.audioSource.rolloffMode = AudioRolloffMode.Linear;
		this.backgroundMusic = (AudioSource)this.gameObject.AddComponent(typeof(AudioSource));
		this.backgroundMusic.loop = true;
		this.backgroundMusic.playOnAwake = true;
		this.backgroundMusic.volume = 1f;
		this.backgroundMusic.pitch = 1f;
		this.backgroundMusic.rolloffMode = AudioRolloffMode.Linear;
	}

	public virtual void Start()
	{
		// A stored value of 0 is turned into 1, because ChangePlayer indexes its arrays with
		// selectedPlayer - 1 and needs at least 1.
		this.selectedPlayer = PlayerPrefs.GetInt("SelectedPlayer");
		if (this.selectedPlayer == 0)
		{
			PlayerPrefs.SetInt("SelectedPlayer", 1);
			this.selectedPlayer = PlayerPrefs.GetInt("SelectedPlayer");
		}
		this.selectedPlayer = PlayerPrefs.GetInt("SelectedPlayer");
		this.selectedPlayer = ((this.selectedPlayer > 0) ? this.selectedPlayer : 0);
		print(RuntimeServices.op_Addition("selectedPlayer ", this.selectedPlayer));
		this.ChangePlayer(this.selectedPlayer);
		Monitor.gameStatus = 1;
		Monitor.alertStatus = 0;
		this.OpenDoor();
		this.playerStandFlag = 1;
		this.tempObject = new GameObject("obj_Bullet");
		this.actualCameraFOV = Camera.main.fieldOfView;
		this.leftMuzzleFlash.gameObject.SetActive(false);
		this.rightMuzzleFlash.gameObject.SetActive(false);
		this.shootDelay = 0.15f;
		this.damagePerShoot = 1f;
		this.fired = false;
		this.animationStatus = 0;
		this.timer = 0f;
		this.currentHealth = this.fullHealth;
		this.text_Alert.enabled = false;
		this.healthFraction = this.currentHealth / this.fullHealth;
		// The health bar's full pixel width, taken before the bar is hidden.
		this.actualHealthWidth = this.gui_Health.pixelInset.width;
		this.gui_Health.gameObject.SetActive(false);
		this.gui_bloodEffect.enabled = false;
		// Sets the bits for the Player and Ignore Raycast layers, then inverts them, giving a mask
		// that selects every other layer.
		this.layerMask = 1 << (LayerMask.NameToLayer("Player") & 31);
		this.layerMask |= 1 << (LayerMask.NameToLayer("Ignore Raycast") & 31);
		this.layerMask = ~this.layerMask;
		this.camerScriptObj.pivotOffset = this.camerScriptObj.pivotOffsetSitLeftSide;
		this.FadeOut();
		bombThrowFlag = 1;
		this.headShot = 0;
		this.bulletUsed = 0;
		this.timeTaken = 0;
		// Whole seconds since startup. Update and PlayerDead subtract it from Time.time to get the
		// level duration.
		this.startTime = (int)Time.time;
		this.backgroundMusic.clip = this.bgMusic;
		this.backgroundMusic.Play();
		if (PlayerPrefs.GetInt("remainingLives") == 0 && EnemyManager.@delegate.level == 1)
		{
			PlayerPrefs.SetInt("remainingLives", 0);
		}
		remainingLives = PlayerPrefs.GetInt("remainingLives");
		print(RuntimeServices.op_Addition("RL :", remainingLives));
		// Level 1 starts a new run, so the cumulative totals that each finished level adds to are
		// cleared.
		if (EnemyManager.@delegate.level == 1)
		{
			totalBulletsUsed = 0;
			totalEnemiesKilled = 0;
			totalHeadShots = 0;
			totalTimeTaken = 0;
		}
		if (EnemyManager.@delegate.level == 5)
		{
			this.rightBtn.gameObject.SetActive(false);
		}
	}

	public virtual void Update()
	{
		bool backCamActive = true;
		if (playerStatus == PlayerStatus.actived)
		{
			this.timer += Time.deltaTime;
			// Holding Jump, or Monitor.backCam being true, raises the player to fire, but only
			// from the ready state (1). Releasing moves to state 2, and OnCompleteAnimation
			// returns it to 1, so the cycle cannot restart mid-animation.
			if ((Input.GetButtonDown("Jump") || Monitor.backCam == backCamActive) && this.playerStandFlag == 1)
			{
				this.playerStandFlag = 0;
				this.animationStatus = 1;
				this.fired = true;
				this.playerAnimator.SetBool("StandForFire", true);
				((Collider)this.transform.GetComponent<Collider>()).enabled = true;
				// A positive pivot x means the camera currently sits on the right-hand side, so
				// the right-hand shooting offset is kept on that side.
				if (this.camerScriptObj.pivotOffset.x > 0f)
				{
					this.camerScriptObj.pivotOffset = this.camerScriptObj.pivotOffsetShootRightHand;
				}
				else
				{
					this.camerScriptObj.pivotOffset = this.camerScriptObj.pivotOffsetShootLeftHand;
				}
				// Moves the fovCube's z to fovValue (30), which zooms the camera in while aiming;
				// the release branch moves it back to the saved field of view.
				iTween.MoveTo(this.camerScriptObj.fovCube.gameObject, iTween.Hash("position", new Vector3(0f, 0f, this.fovValue), "easeType", iTween.EaseType.linear, "time", 0.25f));
				this.StartCoroutine_Auto(this.ActiveMuzzleFlash());
			}
			else if ((Input.GetButtonUp("Jump") || !Monitor.backCam) && this.playerStandFlag == 0)
			{
				this.playerStandFlag = 2;
				this.shootFlag = 0;
				this.leftMuzzleFlash.gameObject.SetActive(false);
				this.rightMuzzleFlash.gameObject.SetActive(false);
				this.playerAnimator.SetBool("StandForFire", false);
				this.playerAnimator.SetBool("Shoot", false);
				((Collider)this.transform.GetComponent<Collider>()).enabled = false;
				this.fired = false;
				this.animationStatus = 0;
				iTween.MoveTo(this.camerScriptObj.fovCube.gameObject, iTween.Hash("position", new Vector3(0f, 0f, this.actualCameraFOV), "easeType", iTween.EaseType.linear, "time", 0.25f));
				this.StartCoroutine_Auto(this.OnCompleteAnimation());
			}
			if (this.fired)
			{
				this.transform.LookAt(this.playerTarget);
				this.ray = Camera.main.ScreenPointToRay(new Vector3((float)Screen.width * 0.5f, (float)Screen.height * 0.5f, 0f));
				// Fires only when ActiveMuzzleFlash has armed shootFlag, at least shootDelay has
				// passed since the last shot, and the centre-screen ray hits something within
				// shootRange.
				if (this.shootFlag == 1 && !(this.timer < this.shootDelay) && Physics.Raycast(this.ray, out this.hit, (float)this.shootRange))
				{
					this.followBulletFlag = 1;
					this.timer = 0f;
					this.bulletUsed++;
					this.destination = this.hit.point;
					// side is -1 only after reaching the left target; the left spawn point is used
					// in every other case.
					Transform spawnPoint = ((this.side != -1) ? this.leftSpawnPoint : this.rightSpawnPoint);
					float distance = Vector3.Distance(spawnPoint.position, this.destination);
					float bulletSpeed = 200f;
					// The bullet moves at a constant 200 units per second, so a hit 100 units away
					// gives a 0.5 s tween. The damage itself is applied straight away through
					// SendCollisionDetails, not when the tween arrives.
					float travelTime = distance / bulletSpeed;
					Transform bulletClone = (Transform)Instantiate(this.bulletPrefab, spawnPoint.position, Quaternion.Euler(spawnPoint.rotation.eulerAngles.x, spawnPoint.rotation.eulerAngles.y, spawnPoint.rotation.eulerAngles.z));
					// tempObject is a reusable marker placed at the hit point so the new bullet
					// can turn to face it with LookAt.
					this.tempObject.transform.position = this.destination;
					bulletClone.LookAt(this.tempObject.gameObject.transform);
					iTween.MoveTo(bulletClone.gameObject, iTween.Hash("position", this.destination, "easeType", iTween.EaseType.linear, "time", travelTime, "oncomplete", "DestroyBullet", "oncompletetarget", this.gameObject, "oncompleteparams", bulletClone));
					this.GetComponent<AudioSource>().PlayOneShot(this.sound_Shoot);
					this.SendCollisionDetails(this.hit, this.ray);
				}
			}
		}
		else if (playerStatus == PlayerStatus.collideWithRight)
		{
			// Moves the camera pivot a fraction of the way to the right-side sit offset each frame
			// and turns the body back to yaw 0. When the pivot is within 0.3 units, both are
			// snapped into place and the status returns to actived after 0.15 s.
			this.camerScriptObj.pivotOffset = Vector3.Lerp(this.camerScriptObj.pivotOffset, this.camerScriptObj.pivotOffsetSitRightSide, Time.deltaTime * 10f);
			float angleY = Mathf.LerpAngle(this.transform.localEulerAngles.y, 0f, Time.deltaTime * 5f);
			this.transform.localEulerAngles = new Vector3(0f, angleY, 0f);
			float pivotDistance = Vector3.Distance(this.camerScriptObj.pivotOffset, this.camerScriptObj.pivotOffsetSitRightSide);
			if (!(pivotDistance > 0.3f))
			{
				this.camerScriptObj.pivotOffset = this.camerScriptObj.pivotOffsetSitRightSide;
				this.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				this.leftBtn.enabled = true;
				this.playerGun.GetComponent<Renderer>().enabled = true;
				this.StartCoroutine_Auto(this.BlinkHealthImage());
				this.StartCoroutine_Auto(this.PlayerStatusActive());
			}
			// A negative x scale mirrors the model while it sits behind right-hand cover; the left
			// branch restores 1.
			int scaleX = -1;
			Vector3 scale = this.transform.localScale;
			scale.x = scaleX;
			this.transform.localScale = scale;
		}
		else if (playerStatus == PlayerStatus.collideWithLeft)
		{
			this.camerScriptObj.pivotOffset = Vector3.Lerp(this.camerScriptObj.pivotOffset, this.camerScriptObj.pivotOffsetSitLeftSide, Time.deltaTime * 10f);
			float angleY = Mathf.LerpAngle(this.transform.localEulerAngles.y, 0f, Time.deltaTime * 5f);
			this.transform.eulerAngles = new Vector3(0f, angleY, 0f);
			float pivotDistance = Vector3.Distance(this.camerScriptObj.pivotOffset, this.camerScriptObj.pivotOffsetSitLeftSide);
			if (!(pivotDistance > 0.3f))
			{
				this.camerScriptObj.pivotOffset = this.camerScriptObj.pivotOffsetSitLeftSide;
				this.transform.eulerAngles = new Vector3(0f, 0f, 0f);
				this.rightBtn.enabled = true;
				this.playerGun.GetComponent<Renderer>().enabled = true;
				this.StartCoroutine_Auto(this.BlinkHealthImage());
				this.StartCoroutine_Auto(this.PlayerStatusActive());
			}
			int scaleX = 1;
			Vector3 scale = this.transform.localScale;
			scale.x = scaleX;
			this.transform.localScale = scale;
		}
		else if (playerStatus == PlayerStatus.finishedEnm)
		{
			// Changing the status first means this branch runs on a single frame, so the results
			// and totals below are recorded once.
			playerStatus = PlayerStatus.win;
			iTween.MoveTo(this.camerScriptObj.fovCube.gameObject, iTween.Hash("position", new Vector3(0f, 0f, 60f), "easeType", iTween.EaseType.easeInBack, "time", 1.5f, "oncomplete", "zoomCamera", "oncompleteTarget", this.gameObject));
			this.winEffect.gameObject.SetActive(true);
			this.playerAnimator.SetTrigger("Win");
			this.fired = false;
			this.rightMuzzleFlash.gameObject.SetActive(false);
			this.leftMuzzleFlash.gameObject.SetActive(false);
			this.timeTaken = (int)(Time.time - (float)this.startTime);
			// Time is stored times 100, so 42 s becomes 4200. The best time is replaced when none
			// is stored (0) or when the new value is smaller.
			Monitor.timeTaken = this.timeTaken * 100;
			Monitor.prevTimeTaken = PlayerPrefs.GetInt("bestTime_" + PlayerPrefs.GetInt("selectedLevel"));
			if (Monitor.prevTimeTaken == 0 || Monitor.timeTaken < Monitor.prevTimeTaken)
				PlayerPrefs.SetInt("bestTime_" + PlayerPrefs.GetInt("selectedLevel"), Monitor.timeTaken);
			this.StartCoroutine_Auto(this.ShowAlert());
			FireBullets.isFired = 0;
			totalBulletsUsed += this.bulletUsed;
			totalEnemiesKilled += EnemyManager.enemiesKilled + EnemyManager.totalBotsKilled;
			totalTimeTaken += this.timeTaken;
			totalHeadShots += this.headShot;
			Monitor.backCam = false;
		}
	}

	/// <summary>
	/// The short delay keeps the collide states in place for 0.15 s after the snap before control
	/// returns to the active branch.
	/// </summary>
	public virtual IEnumerator PlayerStatusActive()
	{
		yield return new WaitForSeconds(0.15f);
		playerStatus = PlayerStatus.actived;
	}

	/// <summary>
	/// Both door panels are reset to y 0 and then slide to y 1 and y -1 over half a second, which
	/// uncovers the screen.
	/// </summary>
	public virtual void OpenDoor()
	{
		this.gui_Topdoor.transform.position = new Vector3(0f, 0f, this.gui_Topdoor.transform.position.z);
		this.gui_buttomdoor.transform.position = new Vector3(0f, 0f, this.gui_buttomdoor.transform.position.z);
		iTween.MoveTo(this.gui_Topdoor.gameObject, iTween.Hash("position", new Vector3(0f, 1f, this.gui_Topdoor.transform.position.z), "easetype", iTween.EaseType.linear, "time", 0.5f));
		iTween.MoveTo(this.gui_buttomdoor.gameObject, iTween.Hash("position", new Vector3(0f, -1f, this.gui_buttomdoor.transform.position.z), "easetype", iTween.EaseType.linear, "time", 0.5f));
	}

	/// <summary>
	/// Called by the win zoom-out tween when it completes; it then zooms back in to fovValue.
	/// </summary>
	public virtual void zoomCamera()
	{
		iTween.MoveTo(this.camerScriptObj.fovCube.gameObject, iTween.Hash("position", new Vector3(0f, 0f, this.fovValue), "easeType", iTween.EaseType.easeInBack, "time", 0.85f));
	}

	public virtual IEnumerator ShowAlert()
	{
		// Builds kills, bullets used, headshots and seconds, each separated by a blank line, for
		// other scripts to display through Monitor.finalLabel.
		Monitor.finalLabel = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(EnemyManager.enemiesKilled + EnemyManager.totalBotsKilled, "\n\n"), this.bulletUsed), "\n\n"), this.headShot), "\n\n"), this.timeTaken);
		yield return new WaitForSeconds(3f);
		Monitor.gameStatus = 21;
		this.gui_NextLevel.gameObject.SetActive(true);
		this.gui_blackBg.enabled = true;
		this.text_Alert.enabled = true;
		// Sizes are given for a 480x320 reference screen and scaled by the real one. A
		// 960-pixel-wide screen gives a font size of 40.
		this.text_Alert.fontSize = 20 * Screen.width / 480;
		this.text_Alert.lineSpacing = 1f;
		this.text_Alert.pixelOffset = new Vector2(15 * Screen.width / 480, 50 * Screen.height / 320);
		this.text_Alert.text = "LEVEL FINISHED";
	}

	public virtual IEnumerator OnCompleteAnimation()
	{
		yield return new WaitForSeconds(0.5f);
		this.playerStandFlag = 1;
	}

	public virtual void SendCollisionDetails(RaycastHit hited, Ray ray)
	{
		this.StartCoroutine_Auto(this.HandleCollision(hited, ray));
	}

	/// <summary>
	/// Picks the reaction from the hit object's components and tags, in this order: an Enemy
	/// component, the head tag, then groups of surface tags, and finally a cover point with
	/// EnemyCoverPointHealth. Only the first match runs.
	/// </summary>
	public virtual IEnumerator HandleCollision(RaycastHit hited, Ray ray)
	{
		Transform hole4 = default(Transform);
		if ((UnityEngine.Object)(Enemy)((Component)hited.transform).GetComponent(typeof(Enemy)) != (UnityEngine.Object)null)
		{
			Enemy enemy = (Enemy)((Component)hited.transform).GetComponent(typeof(Enemy));
			((Component)enemy.muzzleFlash).gameObject.SetActive(false);
			// Interrupts the enemy's firing for 0.6 s and drops its muzzle flash while the 1-point
			// damage is applied.
			enemy.enmStandTimer = 0;
			enemy.shootFlag = 2;
			enemy.cpTimer = 0;
			enemy.timeBetweenBullets = 100f;
			this.StartCoroutine_Auto(enemy.ReduceHealth((int)this.damagePerShoot, hited, ray, 0));
			yield return new WaitForSeconds(0.6f);
			enemy.shootFlag = 0;
		}
		else if (((Component)hited.transform).tag == "head")
		{
			this.GetComponent<AudioSource>().PlayOneShot(this.sound_headShot);
			((Component)hited.transform).tag = "0";
			HeadParent hp = (HeadParent)((Component)hited.transform).GetComponent(typeof(HeadParent));
			Enemy enm = (Enemy)((Component)hp.parent).GetComponent(typeof(Enemy));
			this.StartCoroutine_Auto(enm.ReduceHealth(enm.enmHealth, hited, ray, 1));
			Transform text = (Transform)Instantiate(this.labelPrefab, new Vector3(0.5f, 0.5f, 1f), Quaternion.identity);
			this.headShot++;
		}
		else if (((Component)hited.transform).gameObject.tag == "blocker" || ((Component)hited.transform).gameObject.tag == "building")
		{
			Transform eff = (Transform)Instantiate(this.bulletHitEffect, hited.point, this.bulletHitEffect.localRotation);
			Transform hole = (Transform)Instantiate(this.holeEffect, hited.point, Quaternion.FromToRotation(Vector3.up, hited.normal));
			((Component)hole).GetComponent<Renderer>().material = this.wallHoleMaterial;
			this.GetComponent<AudioSource>().PlayOneShot(this.sound_wall);
			// The bullet hole decal is aligned to the surface normal and removed after 2.5 s.
			UnityEngine.Object.Destroy(((Component)hole).gameObject, 2.5f);
		}
		else if (((Component)hited.transform).gameObject.tag == "hitable" || ((Component)hited.transform).gameObject.tag == "land")
		{
			Transform eff2 = (Transform)Instantiate(this.bulletHitEffect, hited.point, this.bulletHitEffect.localRotation);
			this.GetComponent<AudioSource>().PlayOneShot(this.sound_wall);
		}
		else if (((Component)hited.transform).gameObject.tag == "iron" || ((Component)hited.transform).gameObject.tag == "streetLight" || ((Component)hited.transform).tag == "drum" || ((Component)hited.transform).tag == "bot" || ((Component)hited.transform).tag == "flyingBot_1")
		{
			// Every metal tag except flyingBot_1 gets a spark and a metal hole. A flying bot
			// instead spawns its own hitEffect, so hole4 is used only in the tag branches below
			// that exclude it.
			if (((Component)hited.transform).tag != "flyingBot_1")
			{
				Transform eff4 = (Transform)Instantiate(this.sparkEffect, hited.point, this.sparkEffect.localRotation);
				hole4 = (Transform)Instantiate(this.holeEffect, hited.point, Quaternion.FromToRotation(Vector3.up, hited.normal));
				((Component)hole4).GetComponent<Renderer>().material = this.metalHoleMaterial;
			}
			else
			{
				Transform eff44 = (Transform)Instantiate(((FlyingBots)((Component)hited.transform).GetComponent(typeof(FlyingBots))).hitEffect, hited.point, ((FlyingBots)((Component)hited.transform).GetComponent(typeof(FlyingBots))).hitEffect.localRotation);
			}
			if (((Component)hited.transform).gameObject.tag == "streetLight")
			{
				this.GetComponent<AudioSource>().PlayOneShot(this.sound_metal1);
				hole4.localScale = new Vector3(0.05f, 0.05f, 0.05f);
				UnityEngine.Object.Destroy(((Component)hole4).gameObject, 2.5f);
			}
			else if (((Component)hited.transform).tag == "drum")
			{
				this.GetComponent<AudioSource>().PlayOneShot(this.sound_metal2);
				((Blast)((Component)hited.transform.GetChild(0)).GetComponent(typeof(Blast))).ReduceHealth(hited, 1);
				UnityEngine.Object.Destroy(((Component)hole4).gameObject, 0.5f);
			}
			else if (((Component)hited.transform).tag == "iron")
			{
				this.GetComponent<AudioSource>().PlayOneShot(this.sound_metal1);
				UnityEngine.Object.Destroy(((Component)hole4).gameObject, 1.5f);
			}
			else if (((Component)hited.transform).tag == "bot")
			{
				this.GetComponent<AudioSource>().PlayOneShot(this.sound_metal2);
				this.StartCoroutine_Auto(((Bots)((Component)hited.transform).GetComponent(typeof(Bots))).ReduceHealth(1));
				UnityEngine.Object.Destroy(((Component)hole4).gameObject);
			}
			if (((Component)hited.transform).tag == "flyingBot_1")
			{
				this.GetComponent<AudioSource>().PlayOneShot(((FlyingBots)((Component)hited.transform).GetComponent(typeof(FlyingBots))).hitClip);
				((FlyingBots)((Component)hited.transform).GetComponent(typeof(FlyingBots))).ReduceHealth(1f);
			}
		}
		else if ((UnityEngine.Object)(EnemyCoverPointHealth)((Component)hited.transform).GetComponent(typeof(EnemyCoverPointHealth)) != (UnityEngine.Object)null)
		{
			((EnemyCoverPointHealth)((Component)hited.transform).GetComponent(typeof(EnemyCoverPointHealth))).ReduceCPHealth(hited, this.damageECpAmount);
		}
	}

	public virtual void PlayBlastSound()
	{
		// Random.Range with integers leaves out the upper bound, so any index of sound_Blast can
		// be chosen.
		this.GetComponent<AudioSource>().PlayOneShot(this.sound_Blast[UnityEngine.Random.Range(0, ((Array)this.sound_Blast).Length)]);
	}

	/// <summary>
	/// Called by the bullet tween when it completes, with the bullet as a parameter. The bullet is
	/// hidden at once and destroyed a second later.
	/// </summary>
	public virtual IEnumerator DestroyBullet(Transform blt)
	{
		((Component)blt).GetComponent<Renderer>().enabled = false;
		yield return new WaitForSeconds(1f);
		UnityEngine.Object.Destroy(((Component)blt).gameObject);
	}

	public virtual IEnumerator ActiveMuzzleFlash()
	{
		yield return new WaitForSeconds(0.3f);
		// If the player released in the 0.3 s stand-up window, the state is already 2 and firing
		// is not armed.
		if (this.playerStandFlag != 2)
		{
			this.shootFlag = 1;
			this.playerAnimator.SetBool("Shoot", true);
			if (playerStatus == PlayerStatus.actived)
			{
				if (muzzleFlash == MuzzleFlash.right)
				{
					this.rightMuzzleFlash.gameObject.SetActive(true);
				}
				else
				{
					this.leftMuzzleFlash.gameObject.SetActive(true);
				}
			}
		}
	}

	public virtual void ButtonPressed(Button button)
	{
		// Movement between covers is allowed only while the player is not up and aiming
		// (animationStatus 0) and the player is not deactivated. Each move sends the NavMeshAgent
		// to the chosen target and turns the gun renderer off until the player arrives.
		if (this.animationStatus == 0 && playerStatus != PlayerStatus.deActived)
		{
			this.GetComponent<AudioSource>().PlayOneShot(this.sound_button);
			if (button == Button.right)
			{
				playerStatus = PlayerStatus.plrRunning;
				this.playerGun.GetComponent<Renderer>().enabled = false;
				this.playerMoveTarget.transform.position = this.rightTarget.position;
				((Collider)this.rightTarget.GetComponent<Collider>()).enabled = true;
				this.playerAnimator.SetBool("RightButton", true);
				this.agent.SetDestination(this.playerMoveTarget.position);
				// Moving to the right-hand target switches the flash side to left, and moving left
				// switches it to right.
				muzzleFlash = MuzzleFlash.left;
			}
			else if (button == Button.left)
			{
				playerStatus = PlayerStatus.plrRunning;
				this.playerGun.GetComponent<Renderer>().enabled = false;
				this.playerMoveTarget.transform.position = this.leftTarget.position;
				((Collider)this.leftTarget.GetComponent<Collider>()).enabled = true;
				this.playerAnimator.SetBool("LeftButton", true);
				this.agent.SetDestination(this.playerMoveTarget.position);
				muzzleFlash = MuzzleFlash.right;
			}
		}
		// The pause, resume and restart buttons work regardless of the movement gate above;
		// nextLevel is ignored here.
		if (button != Button.nextLevel)
		{
			if (button == Button.btnPaused)
			{
				this.PauseAlert();
			}
			else if (button == Button.btnResume)
			{
				playerStatus = PlayerStatus.actived;
				this.DisableAlert();
				this.StartCoroutine_Auto(this.BlinkHealthImage());
			}
			else if (button == Button.btnRestart)
			{
				Application.LoadLevel(Application.loadedLevel);
			}
		}
	}

	/// <summary>
	/// Reaching a cover target switches off that target's trigger, ends the run animation and
	/// starts the camera-settle branch in Update.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter(Collider collideObj)
	{
		if (((Component)collideObj).tag == "leftTarget")
		{
			((Collider)collideObj.GetComponent<Collider>()).enabled = false;
			this.playerAnimator.SetBool("LeftButton", false);
			playerStatus = PlayerStatus.collideWithLeft;
			this.camerScriptObj.minHorizotalAngle = this.camerScriptObj.actualMinHorizotalAngle;
			this.camerScriptObj.maxHorizotalAngle = this.camerScriptObj.actualMaxHorizotalAngle;
			this.side = -1;
		}
		else if (((Component)collideObj).tag == "rightTarget")
		{
			((Collider)collideObj.GetComponent<Collider>()).enabled = false;
			this.playerAnimator.SetBool("RightButton", false);
			playerStatus = PlayerStatus.collideWithRight;
			// The right-side yaw limits are the left ones mirrored: limits of -30..60 become
			// -60..30.
			this.camerScriptObj.minHorizotalAngle = -this.camerScriptObj.actualMaxHorizotalAngle;
			this.camerScriptObj.maxHorizotalAngle = -this.camerScriptObj.actualMinHorizotalAngle;
			this.side = 1;
		}
		if (((Component)collideObj).tag == "bomb")
		{
			((Component)collideObj).tag = "0";
			this.ReduceHealth(15f);
		}
		else if (((Component)collideObj).tag == "botCollider")
		{
			((Component)collideObj).tag = "0";
			((Bots)((Component)collideObj).transform.parent.GetComponent(typeof(Bots))).destroyFlag = 1;
			((Bots)((Component)collideObj).transform.parent.GetComponent(typeof(Bots))).PlayAlertSound();
			this.StartCoroutine_Auto(((Bots)((Component)collideObj).transform.parent.GetComponent(typeof(Bots))).StartBlinking());
			((Bots)((Component)collideObj).transform.parent.GetComponent(typeof(Bots))).agent.enabled = false;
			// The bot blinks for 2 s before exploding. The collider may be destroyed in that time,
			// so it is checked for null before use.
			yield return new WaitForSeconds(2f);
			if ((UnityEngine.Object)collideObj != (UnityEngine.Object)null)
			{
				((Component)collideObj).tag = "blast";
				Transform eff = (Transform)Instantiate(this.effect, new Vector3(((Component)collideObj).transform.parent.position.x, ((Component)collideObj).transform.parent.position.y + 1f, ((Component)collideObj).transform.parent.position.z), this.effect.localRotation);
				if ((UnityEngine.Object)((Component)collideObj).transform.gameObject != (UnityEngine.Object)null)
				{
					Bots.botImageFlag = 0;
					((Bots)((Component)collideObj).transform.parent.GetComponent(typeof(Bots))).blinkFlag = 0;
					UnityEngine.Object.Destroy(((Bots)((Component)collideObj).transform.parent.GetComponent(typeof(Bots))).botAlertImage.gameObject);
					UnityEngine.Object.Destroy(((Component)collideObj).transform.parent.gameObject, 0.2f);
				}
			}
		}
	}

	public virtual void OnTriggerStay(Collider collideObj)
	{
		if (((Component)collideObj).tag == "blast")
		{
			if ((UnityEngine.Object)((Component)collideObj).transform.parent.gameObject != (UnityEngine.Object)null)
			{
				// Destroy only takes effect at the end of the frame, so the 15 damage is applied
				// in the same call.
				UnityEngine.Object.Destroy(((Component)collideObj).transform.parent.gameObject);
			}
			this.ReduceHealth(15f);
		}
	}

	public virtual void ReduceHealth(float damageAmount)
	{
		// Damage applies only while active or running, so pause, death and cover transitions
		// cannot hurt the player. With fullHealth 100, 15 damage leaves 85 and a fraction of 0.85.
		if (playerStatus == PlayerStatus.actived || playerStatus == PlayerStatus.plrRunning)
		{
			this.currentHealth -= damageAmount;
			this.healthFraction = this.currentHealth / this.fullHealth;
			if (!this.gui_bloodEffect.enabled)
			{
				this.GetComponent<AudioSource>().PlayOneShot(this.sound_headShot);
				this.gui_bloodEffect.enabled = true;
				// Random.Range(0, 5) returns 0 to 4, so the blood texture array needs at least
				// five entries.
				this.gui_bloodEffect.texture = this.bloodEffectTextureArray[UnityEngine.Random.Range(0, 5)];
			}
			this.FadeOut();
			// Below 20 % of full health, for example under 20 when full is 100, the warning image
			// starts to blink.
			if (!(this.currentHealth >= this.fullHealth * 0.2f))
			{
				this.StartCoroutine_Auto(this.BlinkHealthImage());
			}
			if (!(this.currentHealth > 0f))
			{
				this.StartCoroutine_Auto(this.PlayerDead());
				print("Call");
			}
		}
	}

	/// <summary>
	/// Spends a life to restore full health, saves the new count, and makes the player immune for
	/// one second. With no lives left the player dies.
	/// </summary>
	public virtual IEnumerator ReduceLives()
	{
		if (remainingLives > 0)
		{
			playerStatus = PlayerStatus.deActived;
			this.gui_healthAlert.enabled = false;
			remainingLives--;
			this.currentHealth = this.fullHealth;
			this.healthFraction = this.currentHealth / this.fullHealth;
			PlayerPrefs.SetInt("remainingLives", remainingLives);
			remainingLives = PlayerPrefs.GetInt("remainingLives");
			yield return new WaitForSeconds(1f);
			playerStatus = PlayerStatus.actived;
		}
		else
		{
			this.StartCoroutine_Auto(this.PlayerDead());
			print("BUY INAPP");
		}
	}

	public virtual void EndGame()
	{
		print("End");
		this.StartCoroutine_Auto(this.PlayerDead());
	}

	public virtual void displayBuyOptions()
	{
	}

	public virtual void FadeOut()
	{
		// Fades the blood overlay to transparent over one second. DeactiveBloodImg then hides it
		// and restores full alpha so the next hit shows it at full strength.
		iTween.FadeTo(this.gui_bloodEffect.gameObject, iTween.Hash("alpha", 0, "time", 1, "oncomplete", "DeactiveBloodImg", "oncompletetarget", this.gameObject));
	}

	public virtual IEnumerator BlinkHealthImage()
	{
		int count = 0;
		if (!(this.currentHealth >= this.fullHealth * 0.2f))
		{
			this.gui_healthAlert.texture = this.texture_healthAlert;
			while (true)
			{
				// Shows the image on even counts and hides it on odd ones, switching every 0.3 s.
				// The loop ends when health is back to at least 20 %, drops to 0 or below, or the
				// status leaves active and running.
				this.gui_healthAlert.enabled = count % 2 == 0;
				yield return new WaitForSeconds(0.3f);
				count++;
				if (this.currentHealth >= this.fullHealth * 0.2f || this.currentHealth <= 0f || (playerStatus != PlayerStatus.actived && playerStatus != PlayerStatus.plrRunning))
				{
					yield break;
				}
			}
		}
		else
		{
			this.gui_healthAlert.enabled = false;
		}
	}

	public virtual void DeactiveBloodImg()
	{
		this.gui_bloodEffect.enabled = false;
		Color color = this.gui_bloodEffect.color;
		color.a = 1f;
		this.gui_bloodEffect.color = color;
	}

	public virtual IEnumerator PlayerDead()
	{
		if (this.isDead == 0)
		{
			this.isDead = 1;
			this.GetComponent<AudioSource>().PlayOneShot(this.sound_playerDead);
			this.gui_healthAlert.enabled = true;
			this.gui_healthAlert.texture = this.texture_dead;
			// The live model, its capsule colliders and its agent are turned off, and a ragdoll
			// for the same character, picked with the 1-based index, takes their place and becomes
			// the look-at target.
			this.playerRenderer.gameObject.SetActive(false);
			Component[] capsuleColliders = null;
			capsuleColliders = ((Component)this.transform).GetComponents(typeof(CapsuleCollider));
			int i = 0;
			Component[] array = capsuleColliders;
			int length = ((Array)array).Length;
			while (i < length)
			{
				((CapsuleCollider)array[i]).enabled = false;
				i++;
			}
			this.agent.enabled = false;
			Camera.main.fieldOfView = this.actualCameraFOV;
			this.rightMuzzleFlash.gameObject.SetActive(false);
			this.leftMuzzleFlash.gameObject.SetActive(false);
			playerStatus = PlayerStatus.deActived;
			this.ragdollRef = (Transform)Instantiate(this.ragdoll[this.selectedPlayer - 1], this.transform.position, this.transform.localRotation);
			this.SmoothLookAtScript.target = ((PlayerRagdoll)((Component)this.ragdollRef).GetComponent(typeof(PlayerRagdoll))).target.transform;
			Monitor.backCam = false;
			yield return new WaitForSeconds(1.5f);
			this.timeTaken = (int)(Time.time - (float)this.startTime);
			// After 1.5 s the dead panel drops from y 1 to y 0 over 0.65 s. The ragdoll is then
			// removed and this level's statistics are added to the run totals.
			this.gui_DeadAlert.transform.position = new Vector3(0f, 1f, this.gui_DeadAlert.transform.position.z);
			iTween.MoveTo(this.gui_DeadAlert.gameObject, iTween.Hash("position", new Vector3(0f, 0f, this.gui_DeadAlert.transform.position.z), "easetype", iTween.EaseType.easeOutBounce, "time", 0.65f));
			Monitor.gameStatus = 23;
			yield return new WaitForSeconds(0.65f);
			UnityEngine.Object.Destroy(((Component)this.ragdollRef).gameObject);
			this.winEffect.gameObject.SetActive(false);
			totalBulletsUsed += this.bulletUsed;
			totalEnemiesKilled += EnemyManager.enemiesKilled + EnemyManager.totalBotsKilled;
			totalTimeTaken += this.timeTaken;
			totalHeadShots += this.headShot;
		}
	}

	public virtual IEnumerator ShowBotInformation(int type)
	{
		this.gui_Alert.enabled = true;
		// The box and text positions are given for a 480x320 layout and scaled to the screen. A
		// type other than 1 or 2 leaves the previous text in place.
		this.gui_Alert.pixelInset = new Rect(4 * Screen.width / 480, 205 * Screen.height / 320, 190 * Screen.width / 480, 70 * Screen.height / 320);
		this.text_Alert.lineSpacing = 1f;
		this.text_Alert.pixelOffset = new Vector2(-230 * Screen.width / 480, 113 * Screen.height / 320);
		this.text_Alert.enabled = true;
		this.text_Alert.fontSize = 14 * Screen.width / 480;
		if (type == 1)
		{
			this.text_Alert.text = "When you see a Bot\nindicator,Try to Shoot it\nOr change cover point\nWhen it start blinking";
		}
		else if (type == 2)
		{
			this.text_Alert.text = "Skywrath(bot) is  powerful \nand can harm you... \nbeaware and try to shoot \nit as quick as possible.";
		}
		yield return new WaitForSeconds(7f);
		this.text_Alert.enabled = false;
		this.gui_Alert.enabled = false;
	}

	public virtual void ShowBomb()
	{
		this.StartCoroutine_Auto(this.ShowBombGP());
	}

	public virtual IEnumerator ShowBombGP()
	{
		this.gui_bomb.enabled = true;
		yield return new WaitForSeconds(1f);
		this.gui_bomb.enabled = false;
		// The integer Range leaves out 6, so the next throw is allowed after 3, 4 or 5 whole
		// seconds.
		yield return new WaitForSeconds((float)UnityEngine.Random.Range(3, 6));
		bombThrowFlag = 1;
	}

	public virtual void ThrowbombFrom(Vector3 pos, Vector3 plrPos)
	{
		Transform bombClone = (Transform)Instantiate(this.bombPrefab, pos, this.bombPrefab.localRotation);
		// The bomb's flight runs as a coroutine on this component, aimed at plrPos.
		this.StartCoroutine_Auto(((BombThrow)((Component)bombClone).GetComponent(typeof(BombThrow))).SimulateBomb(bombClone, plrPos));
	}

	/// <summary>
	/// While the bomb alert is set (oneTimeFlag 2), forces the player down out of the aiming state,
	/// stops enemy spawning, and stores the bomber and its bomb for DeactiveIndicator. It then
	/// blinks the indicator every 0.25 s until the flag changes.
	/// </summary>
	public virtual IEnumerator ShowBomb(Transform enemy, Transform bomb)
	{
		bool g = true;
		if (oneTimeFlag == 2)
		{
			EnemyManager.spawnEnemyFlag = 0;
			this.rightBtn.gameObject.SetActive(true);
			this.playerStandFlag = 1;
			this.playerAnimator.SetBool("StandForFire", false);
			this.playerAnimator.SetBool("Shoot", false);
			((Collider)this.transform.GetComponent<Collider>()).enabled = false;
			this.fired = false;
			this.animationStatus = 0;
			this.shootFlag = 0;
			this.leftMuzzleFlash.gameObject.SetActive(false);
			this.rightMuzzleFlash.gameObject.SetActive(false);
			if (this.rightBtn.enabled == g)
			{
				this.gui_indicator.pixelInset = new Rect(320 * Screen.width / 480, 140 * Screen.height / 320, 100 * Screen.width / 480, 40 * Screen.height / 320);
				this.gui_indicator.enabled = true;
			}
			iTween.MoveTo(this.camerScriptObj.fovCube.gameObject, iTween.Hash("position", new Vector3(0f, 0f, this.actualCameraFOV), "easeType", iTween.EaseType.linear, "time", 0.25f));
			this.gui_bomb.enabled = true;
			this.bomberEnemy = enemy;
			this.bombPrefab1 = bomb;
			playerStatus = PlayerStatus.noStatus;
			Monitor.alertStatus = 8;
			int i = 1;
			while (true)
			{
				this.gui_indicator.enabled = i % 2 == 0;
				i++;
				yield return new WaitForSeconds(0.25f);
				if (oneTimeFlag != 2)
				{
					yield break;
				}
			}
		}
	}

	/// <summary>
	/// Ends the bomb alert. It resumes spawning, re-enables the bomber's animator and colliders,
	/// throws the stored bomb at the player's current position, and gives the bomber a 10 to 19
	/// second stand timer.
	/// </summary>
	public virtual void DeactiveIndicator()
	{
		Monitor.alertStatus = -8;
		EnemyManager.spawnEnemyFlag = 1;
		this.gui_bomb.enabled = false;
		((Component)((Enemy)((Component)this.bomberEnemy).GetComponent(typeof(Enemy))).bomb).GetComponent<Renderer>().enabled = false;
		this.gui_indicator.enabled = false;
		this.gui_Alert.enabled = false;
		this.text_Alert.enabled = false;
		((Animator)((Component)this.bomberEnemy).GetComponent(typeof(Animator))).enabled = true;
		Component[] array = null;
		array = ((Component)this.bomberEnemy).GetComponents(typeof(CapsuleCollider));
		int i = 0;
		Component[] array2 = array;
		int length = ((Array)array2).Length;
		while (i < length)
		{
			((CapsuleCollider)array2[i]).enabled = true;
			i++;
		}
		this.StartCoroutine_Auto(((BombThrow)((Component)this.bombPrefab1).GetComponent(typeof(BombThrow))).SimulateBomb(this.bombPrefab1, GamePlay.player.position));
		this.StartCoroutine_Auto(((Enemy)((Component)this.bomberEnemy).GetComponent(typeof(Enemy))).SitIdle(this.bomberEnemy));
		((Enemy)((Component)this.bomberEnemy).GetComponent(typeof(Enemy))).timeBetweenStand = UnityEngine.Random.Range(10, 20);
		((Enemy)((Component)this.bomberEnemy).GetComponent(typeof(Enemy))).enmStandTimer = 0;
		bombThrowFlag = 1;
	}

	public virtual void PauseAlert()
	{
		playerStatus = PlayerStatus.paused;
		this.gui_PauseAlert.gameObject.SetActive(true);
		this.backgroundMusic.Pause();
		this.text_Alert.enabled = true;
		this.text_Alert.fontSize = 22 * Screen.width / 480;
		this.text_Alert.pixelOffset = new Vector2(10 * Screen.width / 480, 55 * Screen.height / 320);
		this.text_Alert.lineSpacing = 1.2f;
		this.text_Alert.text = "Game\nPaused!!!";
		this.gui_blackBg.enabled = true;
		this.gui_PauseAlert.transform.position = new Vector3(0f, 1f, this.gui_PauseAlert.transform.position.z);
		// The pause panel drops in at normal speed, and only its completion callback sets
		// timeScale to 0. Freezing earlier would stop the tween partway.
		iTween.MoveTo(this.gui_PauseAlert.gameObject, iTween.Hash("position", new Vector3(0f, 0f, this.gui_PauseAlert.transform.position.z), "easetype", iTween.EaseType.easeOutBounce, "time", 0.55f, "oncomplete", "TimeScaleZero", "onCompleteTarget", this.gameObject));
		this.text_Alert.transform.position = new Vector3(this.text_Alert.transform.position.x, this.text_Alert.transform.position.y + 1f, this.text_Alert.transform.position.z);
		iTween.MoveTo(this.text_Alert.gameObject, iTween.Hash("position", new Vector3(this.text_Alert.transform.position.x, 0.5f, this.text_Alert.transform.position.z), "easetype", iTween.EaseType.easeOutBounce, "time", 0.55f));
	}

	public virtual void TimeScaleZero()
	{
		Time.timeScale = 0f;
	}

	public virtual void DisableAlert()
	{
		bool flag = true;
		// Time is restored first so that stopping the running tweens below keeps TimeScaleZero
		// from firing after the game resumes.
		Time.timeScale = 1f;
		if (this.gui_PauseAlert.gameObject.GetComponent(typeof(iTween)) != (UnityEngine.Object)null && ((iTween)this.gui_PauseAlert.gameObject.GetComponent(typeof(iTween))).isRunning == flag)
		{
			iTween.Stop(this.gui_PauseAlert.gameObject);
			iTween.Stop(this.text_Alert.transform.gameObject);
		}
		if (this.gui_DeadAlert.gameObject.GetComponent(typeof(iTween)) != (UnityEngine.Object)null && ((iTween)this.gui_DeadAlert.gameObject.GetComponent(typeof(iTween))).isRunning == flag)
		{
			iTween.Stop(this.gui_DeadAlert.gameObject);
		}
		this.gui_PauseAlert.gameObject.SetActive(false);
		this.backgroundMusic.Play();
		this.gui_DeadAlert.gameObject.SetActive(false);
		this.text_Alert.enabled = false;
		this.gui_blackBg.enabled = false;
		this.gui_healthAlert.enabled = false;
		this.deactiveDeadAlert();
	}

	public virtual void deactiveDeadAlert()
	{
	}

	/// <summary>
	/// currentPlayer is 1-based. It activates that entry of playersArray, hides the rest, and
	/// points the avatar, muzzle flashes, spawn points and gun at the matching array entries. Both
	/// flash fields and both spawn-point fields are set from the same entry.
	/// </summary>
	public virtual void ChangePlayer(int currentPlayer)
	{
		this.selectedPlayer = currentPlayer;
		for (int i = 0; i < ((Array)this.playersArray).Length; i++)
		{
			((Component)this.playersArray[i]).gameObject.SetActive(false);
		}
		GamePlay.player = this.playersArray[this.selectedPlayer - 1];
		((Component)GamePlay.player).gameObject.SetActive(true);
		((Animator)((Component)this.transform).GetComponent(typeof(Animator))).avatar = this.avatarsArray[this.selectedPlayer - 1];
		this.leftMuzzleFlash = this.muzzleFlashArray[this.selectedPlayer - 1];
		this.rightMuzzleFlash = this.muzzleFlashArray[this.selectedPlayer - 1];
		this.leftSpawnPoint = this.spawnPointsArray[this.selectedPlayer - 1];
		this.rightSpawnPoint = this.spawnPointsArray[this.selectedPlayer - 1];
		this.playerGun = this.gunsArray[this.selectedPlayer - 1];
		// The first child of the chosen player is taken as the renderer object that PlayerDead
		// hides.
		this.playerRenderer = GamePlay.player.GetChild(0);
	}

	public virtual void Main()
	{
	}
}
