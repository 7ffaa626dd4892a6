/*
 * Drives enemy waves for a level. Update advances several timers and calls whichever spawn methods
 * have their timer and cap conditions met, but only while the player is active, fewer than
 * totalEnm ground and top enemies have spawned, and spawnEnemyFlag equals 1. Ground and top
 * enemies claim a random cover point tagged "empty" and retag it "full". Bots appear at a random
 * spawn point, and flying bots are taken from a pool built in Start. Kills are reported through
 * CountEnemiesKilled, and once enough are counted Update switches the player to finishedEnm.
 */
using UnityEngine;


[System.Serializable]
public class EnemyManager : MonoBehaviour 
{
	public int level = 0;
	public Transform[] enmSpnPointArray;
	public Transform[] enemyPrefabArray;
	public Transform[] botsPrefabArray;
	public Transform[] flyingBotsArray;
	public Transform[] flyingBotsCoverPointArray;
	public Transform[] flyingBotsSpawnPointArray;
	
	public Transform[] enmCoverPtArray;
	public Transform[] topEnmCoverPtArray;
	public Transform snipperEnemy;
	
	/// <summary>
	/// Delay between ground spawns. Start sets it to 0.1 so the first ground enemy appears almost
	/// at once, and each ground spawn draws a new value.
	/// </summary>
	private float enmSpawnTime = 0;
	private float spawnTime = 0;
	private float currentTime = 0;
	private float botsCurrentTime = 0;
	private float topEnmTime = 0;
	private float topEnmSpawnTime = 0;
	private float botsSpawnTime = 0;
	private int countBomber = 0;
	/// <summary>
	/// Counts ground and top enemies spawned; spawning in Update stops once this reaches totalEnm.
	/// </summary>
	private int countSpawnEnemies = 0;
	
	[System.NonSerialized]
	static public int countSpawnedBots = 0;
	/// <summary>
	/// Number of cover points held back: the live-count limits for ground enemies and flying bots
	/// are the array length minus this value.
	/// </summary>
	private int freeCoverPoints;
	
	[System.NonSerialized]
	static public int enemiesKilled = 0;
	[System.NonSerialized]
	static public int totalBotsKilled = 0;
	
	public GUIText txt_Info;
	public int totalEnm = 0;
	[System.NonSerialized]
	static public EnemyManager @delegate;
	
	[System.NonSerialized]
	static public object spawnEnemyFlag;
	private int selectedMaterial = 0;
	[System.NonSerialized]
	static public int botFirstTimeFlag;
	[System.NonSerialized]
	static public int flybotFirstTimeFlag;
	private float fBotTimer = 0;
	private float fBotSpnTime = 0;
	
	public int maximumFlyingBots;
	public int maximumBomer;
	public int maximumBot;
	private int countSpawnedFlyBot=0;
	private int countFlyingBotsKilled=0;
	[HideInInspector]
	public int spawnFlyBots;
 public virtual void Awake()
{
	@delegate = this;
	// The int overload of Random.Range excludes its upper bound, giving a first flying-bot delay
	// of 5 to 11 seconds.
	fBotSpnTime = Random.Range(5,12);
	countBomber = 0;
	 currentTime = 0f;
	enemiesKilled = 0;
	countSpawnedBots = 0;
	countSpawnEnemies = 0;
	countSpawnedFlyBot = 0;
	totalBotsKilled =0;
	
	spawnEnemyFlag = 1;
	spawnFlyBots =1;
	// Scales an 18-point base font for a 480-pixel-wide layout using integer math; a 960-wide
	// screen gives 36, an 800-wide one gives 30.
	txt_Info.fontSize = 18 * Screen.width / 480 ;
	botsSpawnTime = Random.Range(8,15);
	// Level 1 starts with spawning off; the level 8 and level 10 flags let the bot and flying-bot
	// introductions show once.
	if(level == 1)
	{
		spawnEnemyFlag = 0;
	}
	if(level == 8)
	{
		botFirstTimeFlag = 0;
	}
	if(level == 10)
	{
		flybotFirstTimeFlag = 0;
	}
	
}
	public virtual void Start () 
	{
		enmSpawnTime = 00.1f;
		topEnmSpawnTime = Random.Range(4,7);
		countSpawnEnemies = 0;
		freeCoverPoints = 1;
		spawnTime = 0;

		// These live counters are static, so they are cleared for the new scene.
		Enemy.availableEnemy = 0;
		Enemy.topAvailableEnemy = 0;
		
		FlyingBots.countAvailableFlyBots = 0;
		
		// Places the text at 230/480 of the width and 145/320 of the height; on a 960 by 640
		// screen that is (460, 290).
		txt_Info.pixelOffset = new Vector2((float)(230 * Screen.width /480), (float)(145 * Screen.height / 320));
		
		txt_Info.text ="Enemies Killed : "+enemiesKilled+"/"+totalEnm;
		Monitor.enemiesLabel = ""+enemiesKilled+"/"+totalEnm;
		txt_Info.enabled = false;
		if(level == 5 )
		{
			GamePlay.oneTimeFlag = 0;
		}
		
		// Replaces each prefab entry with a hidden instance parked at (-500,-500,-500) and tagged
		// flyingBot_0, forming the pool that RespawnFlyingBotsEnemies draws from.
		if(maximumFlyingBots > 0 && flyingBotsArray.Length>0)
		for(int j =0;j<flyingBotsArray.Length;j++)
		{
			
			flyingBotsArray[j] = (Transform)Instantiate(flyingBotsArray[j],new Vector3(-500,-500,-500),flyingBotsArray[j].transform.localRotation);
			flyingBotsArray[j].renderer.enabled=false;
			flyingBotsArray[j].tag = "flyingBot_0";
		}
	}
	
		
	public virtual void Update () 
	{
		fBotTimer += Time.deltaTime;		
	
	// The ground, top and bot timers advance only inside this branch, so they pause while spawning
	// is off.
	if(GamePlay.playerStatus != PlayerStatus.deActived && countSpawnEnemies < totalEnm && object.Equals(spawnEnemyFlag, 1))
	{
		currentTime += Time.deltaTime;		
		topEnmTime += Time.deltaTime;		
		botsCurrentTime += Time.deltaTime;		
	
		
		if(enemyPrefabArray.Length != 0 )
		{
				// With freeCoverPoints at 1, six cover points allow at most five live ground
				// enemies.
				if((currentTime >= enmSpawnTime)&&(Enemy.availableEnemy < (enmCoverPtArray.Length-freeCoverPoints))&& enemyPrefabArray.Length != 0)
					RespawnGroundEnemies();
		
				if(Enemy.topAvailableEnemy< topEnmCoverPtArray.Length && snipperEnemy!=null && topEnmTime >= topEnmSpawnTime)
					RespawnTopEnemies();
		}
		
		if(botsPrefabArray.Length!=0 && botsCurrentTime > botsSpawnTime && countSpawnedBots <maximumBot)
			RespawnBotsEnemies();
		
		if(countSpawnedFlyBot <  maximumFlyingBots && flyingBotsArray.Length != 0 &&  fBotTimer > fBotSpnTime && FlyingBots.countAvailableFlyBots<(flyingBotsCoverPointArray.Length- freeCoverPoints) && spawnFlyBots==1)	
			RespawnFlyingBotsEnemies();
	}
	else
	 {
		// The level finishes only when the kill count has reached totalEnm and every counted
		// flying bot has also been killed.
		if(enemiesKilled>=totalEnm && GamePlay.playerStatus == PlayerStatus.actived &&  countFlyingBotsKilled == countSpawnedFlyBot)
		{
			GamePlay.playerStatus = PlayerStatus.finishedEnm;
 		}
	 }
	// This sits outside the quota branch, so flying bots keep respawning while more have spawned
	// than been killed, even after totalEnm is reached or spawnEnemyFlag is off.
	if(flyingBotsArray.Length != 0 && fBotTimer > fBotSpnTime  && FlyingBots.countAvailableFlyBots<(flyingBotsCoverPointArray.Length- freeCoverPoints) && countSpawnedFlyBot > countFlyingBotsKilled && spawnFlyBots == 1)
	{
		RespawnFlyingBotsEnemies();
		print("spawnBugFixed "+"countSpawnedFlyBot "+countSpawnedFlyBot+"countFlyingBotsKilled "+countFlyingBotsKilled);
	}

}
	
	public virtual void  RespawnGroundEnemies ()
	{
	currentTime = 0;

		int coverPtRandom ;
		int flag = 0;
		int groundFlag =0;
		int enemyIndex;
		int bomberOrEnemy;
		int spawnPointIndex = Random.Range(0,enmSpnPointArray.Length);
		enemyIndex = Random.Range(0,enemyPrefabArray.Length);
		// Prefab index 0 maps to 1 and index 1 maps to 2, the case counted against maximumBomer.
		bomberOrEnemy = enemyIndex + 1;
		
		// On level 5, before GamePlay.oneTimeFlag is set, the second prefab is forced.
		if(GamePlay.oneTimeFlag == 0 && enemyPrefabArray.Length > 1 && level == 5)
		{
			bomberOrEnemy = 2;
			enemyIndex =bomberOrEnemy-1;
		}	
		// Keeps drawing random cover points until one is tagged empty; the loop does not end while
		// none is.
		while(true)
		{
			flag = 0;
			groundFlag = 0;
			coverPtRandom = Random.Range(0,enmCoverPtArray.Length);
			if(enmCoverPtArray[coverPtRandom].tag == "empty" )
			{
				Transform enemyClone = null;
				if(bomberOrEnemy == 2)
				{
					// Once maximumBomer bombers exist, index 1 falls back to prefab 0; with a cap
					// of 2, the third bomber pick spawns prefab 0.
					if(countBomber < maximumBomer)
						countBomber ++;
					else
						enemyIndex--;
					enemyClone =(Transform)Instantiate(enemyPrefabArray[enemyIndex],enmSpnPointArray[spawnPointIndex].position,enemyPrefabArray[enemyIndex].localRotation);
				}
				else if (bomberOrEnemy == 1)
					enemyClone =(Transform)Instantiate(enemyPrefabArray[enemyIndex],enmSpnPointArray[spawnPointIndex].position,enemyPrefabArray[enemyIndex].localRotation);
				
				enmCoverPtArray[coverPtRandom].tag = "full";
				
				Enemy.availableEnemy = Enemy.availableEnemy+1;
				
				
				((Enemy)enemyClone.GetComponent(typeof(Enemy))).enemyStatus = EnemyStatus.run;
				((Enemy)enemyClone.GetComponent(typeof(Enemy))).gun.renderer.enabled = false;
				
			
				(( Enemy)enemyClone.GetComponent(typeof(Enemy))).animator.SetBool("Run", true);
				((Enemy)enemyClone.GetComponent(typeof(Enemy))).enmTargetPoint = enmCoverPtArray[coverPtRandom];
				((Enemy)enemyClone.GetComponent(typeof(Enemy))).agent.SetDestination(((Enemy)enemyClone.GetComponent(typeof(Enemy))).enmTargetPoint.position);
				
				
				currentTime = 0;
				// The float overload is inclusive, so the next delay is any value from 0.5 to 4
				// seconds.
				enmSpawnTime = Random.Range(.5f,4.0f);
				countSpawnEnemies++;
					
				// On the first type-2 enemy in level 5, further spawning stops and the enemy's
				// neck collider and all its capsule colliders are disabled.
				if(GamePlay.oneTimeFlag == 0 && ((Enemy)enemyClone.GetComponent(typeof(Enemy))).enmType == 2 && level == 5)
				{
				
					GamePlay.oneTimeFlag = 1;
				
					spawnEnemyFlag = 0;
					((Enemy)enemyClone.GetComponent(typeof(Enemy))).neckForType2.collider.enabled = false;
					Component[] capsuleColliderArray = null;
					capsuleColliderArray = enemyClone.GetComponents(typeof(CapsuleCollider));
					for(int n = 0;n<capsuleColliderArray.Length;n++)
					{
						((CapsuleCollider)capsuleColliderArray[n]).enabled = false;
					}
				}
				flag = 1;
			}
			
			if(flag != 0)
				break;
		}
	}
	
	
	/// <summary>
	/// Snipers are created directly at a random empty top cover point and start active, rather than
	/// running there.
	/// </summary>
	public virtual void  RespawnTopEnemies ()
	{
		topEnmTime = 0;
		int coverPtRandom;
		 int flag=0;
		
		while(true)
		{
			flag = 0;
			coverPtRandom = Random.Range(0,topEnmCoverPtArray.Length);
			if(topEnmCoverPtArray[coverPtRandom].tag == "empty" )
				{
					
					topEnmCoverPtArray[coverPtRandom].tag = "full";
					
					Enemy.topAvailableEnemy = Enemy.topAvailableEnemy + 1;
					Transform enemyClone;
				
					enemyClone =(Transform)Instantiate(snipperEnemy,topEnmCoverPtArray[coverPtRandom].position,snipperEnemy.transform.localRotation);
					
				
					((Enemy)enemyClone.GetComponent(typeof(Enemy))).enmTargetPoint = topEnmCoverPtArray[coverPtRandom];
					((Enemy)enemyClone.GetComponent(typeof(Enemy))).enemyStatus = EnemyStatus.actived;
					
					// The int overload gives the next top spawn in 5 to 9 seconds.
					topEnmSpawnTime = Random.Range(5,10);
				
					countSpawnEnemies++;
					flag = 1;
				}
			if(flag!=0)
			{
				break;
			}
		}
		
	}
	
	/// <summary>
	/// Bots take no cover point. Each call spawns one random bot prefab at a random spawn point and
	/// draws a new delay of 10 to 19 seconds.
	/// </summary>
	public virtual void  RespawnBotsEnemies ()
	{
		
	   if(level == 8 && botFirstTimeFlag == 0)
		{
			botFirstTimeFlag = 1;
			Bots.botImageFlag = 0;
			StartCoroutine( GamePlay.@delegate.ShowBotInformation(1));
	   }
		int randomSpawnPt = Random.Range(0,enmSpnPointArray.Length);
		int rndBot = Random.Range(0,botsPrefabArray.Length);
		
		countSpawnedBots = countSpawnedBots + 1;
		botsCurrentTime = 0f;
		botsSpawnTime = Random.Range(10,20);
		Transform botClone = (Transform)Instantiate(botsPrefabArray[rndBot],enmSpnPointArray[randomSpawnPt].position,botsPrefabArray[rndBot].localRotation);
		

	}
	
	/// <summary>
	/// Type 1 advances the enemy kill count toward totalEnm and refreshes both labels. Type 2
	/// counts a bot, type 3 counts a flying bot and frees one flying slot, and any other value is
	/// ignored.
	/// </summary>
	public virtual void  CountEnemiesKilled ( int type  )
	{
		switch(type)
		{
			case 1 :
				enemiesKilled++;
				txt_Info.text = "Enemies Killed : "+enemiesKilled+"/"+totalEnm;
				Monitor.enemiesLabel = ""+enemiesKilled+"/"+totalEnm;
				break;
			case 2:
				totalBotsKilled++;
				break;
			case 3:
				countFlyingBotsKilled++;
				FlyingBots.countAvailableFlyBots--;
				break;
		}
	}
	
	/// <summary>
	/// Activates the first pooled flying bot still tagged flyingBot_0, moves it to a random spawn
	/// point, and starts its flight to a random empty flying cover point.
	/// </summary>
	public virtual void  RespawnFlyingBotsEnemies ()
	{
		if(level == 10 && flybotFirstTimeFlag == 0)
		{
			flybotFirstTimeFlag = 1;
			StartCoroutine( GamePlay.@delegate.ShowBotInformation(2));
		}
		// This also restarts the ground-spawn timer.
		currentTime = 0;

		int coverPtRandom ;
		 int flag = 0;
		 int groundFlag =0;
		int spawnPointIndex = Random.Range(0,flyingBotsSpawnPointArray.Length);

		while(true)
		{
			flag = 0;
			groundFlag = 0;
			coverPtRandom = Random.Range(0,flyingBotsCoverPointArray.Length);
			if(flyingBotsCoverPointArray[coverPtRandom].tag == "empty" )
			{
				
				flyingBotsCoverPointArray[coverPtRandom].tag = "full";
	
				for(int k =0;k<flyingBotsArray.Length;k++)
				{
					
					// If no pooled bot is still tagged flyingBot_0, the cover point stays marked
					// full anyway.
					if(flyingBotsArray[k].tag=="flyingBot_0")
					{
						flyingBotsArray[k].tag = "flyingBot_1";
						flyingBotsArray[k].renderer.enabled=true;
						flyingBotsArray[k].position = flyingBotsSpawnPointArray[spawnPointIndex].position;
						((FlyingBots)flyingBotsArray[k].GetComponent(typeof(FlyingBots))).status = 0;
						StartCoroutine(((FlyingBots)flyingBotsArray[k].GetComponent(typeof(FlyingBots))).MoveTowardsTarget(flyingBotsCoverPointArray[coverPtRandom].transform));
						((FlyingBots)flyingBotsArray[k].GetComponent(typeof(FlyingBots))).ChangeTexture();
						break;
					}
				}
				
				fBotTimer=0;
				fBotSpnTime = Random.Range(10,15);
				flag = 1;
				// Spawns made after the kill count reaches totalEnm are not counted, so they do
				// not hold back the finishedEnm check.
				if(enemiesKilled < totalEnm)
				{
					countSpawnedFlyBot++;
					FlyingBots.countAvailableFlyBots++;
				}
			}
			if(flag != 0)
				break;
		}
	}

	public virtual void  Main ()
	{
	}

}
