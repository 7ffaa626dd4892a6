/*
 * Drives one enemy that chases the player with a NavMesh agent, shows a screen-scaled alert icon,
 * and dies from shots or a blast. Start builds the icon and sets up the health bar. Update steers
 * the enemy or shuts it down according to GamePlay.playerStatus. ReduceHealth and BlastBot remove
 * the enemy and report the kill to EnemyManager, and the static botImageFlag, shared by every bot,
 * lets one icon show at a time until its owner dies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Bots : MonoBehaviour
{

	public Texture2D[] textureArray;
	public Transform effectPrefab;
	public Transform healthBar;
	public Transform body;
	public Transform animationObject;
	public AudioClip sound_alert;

	public int type;
	
	[HideInInspector]	
	public int destroyFlag;
	[HideInInspector]	
	public int blastableFlag;
	
	[HideInInspector]
	public NavMeshAgent agent;

	private float actualWidth;
	private float damagePerShoot;
	private RaycastHit hit;

	[System.NonSerialized]
	public static int firstTimeFlag;

	public int health;

	[HideInInspector]
	public int blinkFlag;

	
	[System.NonSerialized]
	[HideInInspector]
	public static int botImageFlag;

	[HideInInspector]
	public Transform botAlertImage;
	public Transform guiTexture_alertPrefab;

	public AudioClip alertSound;

	public Bots ()
	{
		blinkFlag = 1;
	}
	
	
	public void Awake ()
	{

	}
	
	
	public void Start ()
	{

		botAlertImage = (Transform)Instantiate (guiTexture_alertPrefab, new Vector3 (0, 0, guiTexture_alertPrefab.position.z), Quaternion.identity);
		
		// Layout is scaled from a 480 by 320 reference, so on a 960-wide screen x is 365 * 960 /
		// 480 = 730. pixelInset is a Rect struct, so it is copied, edited and assigned back.
		int x = 365 * Screen.width / 480;
		Rect pixleInst = botAlertImage.guiTexture.pixelInset;
		pixleInst.x = x;
		botAlertImage.guiTexture.pixelInset = pixleInst;
		
		int y = 260 * Screen.height / 320;
		pixleInst = botAlertImage.guiTexture.pixelInset;
		pixleInst.y = y;
		botAlertImage.guiTexture.pixelInset = pixleInst;
		
		int width = 60 * Screen.width / 480;
		pixleInst = botAlertImage.guiTexture.pixelInset;
		pixleInst.width = width;
		botAlertImage.guiTexture.pixelInset = pixleInst;


		int height = 50 * Screen.height / 320;
		pixleInst = botAlertImage.guiTexture.pixelInset;
		pixleInst.height = height;
		botAlertImage.guiTexture.pixelInset = pixleInst;

		botAlertImage.guiTexture.enabled = false;
		
		GamePlay.@delegate.audioSource.audio.PlayOneShot (alertSound);
		
		agent = (NavMeshAgent)GetComponent (typeof(NavMeshAgent));
		
		healthBar.parent.active = false;
		actualWidth = healthBar.localScale.x;
		// Each hit shrinks the bar by this fixed amount, so with width 1 and health 5 a hit
		// removes 0.2 whatever its damage.
		damagePerShoot = actualWidth / health;
		int randomTexture = Random.Range (0, textureArray.Length);

		// When EnemyManager.botFirstTimeFlag is 1, this bot gets texture 0 and sets the flag to 2,
		// so later bots pick a random texture.
		if (EnemyManager.botFirstTimeFlag != 1) {
			body.renderer.material.mainTexture = textureArray [randomTexture];
		} else {

			EnemyManager.botFirstTimeFlag = 2;
			body.renderer.material.mainTexture = textureArray [0];
		}

	}
	
	public void Update ()
	{

		bool firstTime = true;

		// Whichever bot updates first while the shared flag is 0 shows its icon and claims the
		// flag.
		if (botImageFlag == 0) {

			if (botAlertImage != null) {

				botAlertImage.guiTexture.enabled = true;
				botImageFlag = 1;
			}
		}
		
		
		if (GamePlay.playerStatus != PlayerStatus.deActived && GamePlay.playerStatus != PlayerStatus.win && destroyFlag == 0) {
			agent.SetDestination (GamePlay.player.transform.position);
		} else if (GamePlay.playerStatus == PlayerStatus.win && body.gameObject.activeSelf) {
			
			// On a win, each still-visible bot bursts, and hiding its body keeps this branch from
			// repeating before Destroy takes effect.
			Transform eff = (Transform)Instantiate (effectPrefab, new Vector3 (transform.position.x, transform.position.y + 1, transform.position.z), effectPrefab.localRotation);
			body.active = false;
			
			if (transform.gameObject != null) {
				Destroy (transform.gameObject, 0.2f);
			}
			

		} else if (GamePlay.playerStatus == PlayerStatus.deActived && agent.enabled == firstTime) {
			
			// With the agent disabled, the enabled == true test fails on later frames, so this
			// shutdown runs once.
			agent.enabled = false;
			animationObject.animation.enabled = false;
			Destroy (botAlertImage.gameObject);

		}
		
	}
	
	public void PlayAlertSound ()
	{
		GamePlay.@delegate.audioSource.audio.PlayOneShot (sound_alert);
	}
	
	public IEnumerator  ReduceHealth (int damage)
	{

		healthBar.parent.active = true;
		
		float tempWidth = healthBar.localScale.x;
		
		tempWidth -= damagePerShoot;
		
		Vector3 scale = healthBar.localScale;
		
		scale.x = tempWidth;
		
		healthBar.localScale = scale;
		
		health -= damage;
		
		if (health <= 0) {
			
			iTween.ShakePosition (Camera.main.gameObject, iTween.Hash ("amount", new Vector3 (0.25f, 0.2f, 0.2f), "time", 0.2f));
			
			healthBar.parent.active = false;
			Destroy (botAlertImage.gameObject);
			
			body.active = false;
			
			transform.collider.enabled = false;
			
			Transform eff33 = (Transform)Instantiate (effectPrefab, new Vector3 (transform.position.x, transform.position.y + 1, transform.position.z), effectPrefab.localRotation);
			
			EnemyManager.@delegate.CountEnemiesKilled (2);
			
			GamePlay.@delegate.PlayBlastSound ();
			
			// After a 0.15 s pause the shared flag goes back to 0, so another live bot shows its
			// icon on its next Update.
			yield return new WaitForSeconds(0.15f);
			
			if (transform.gameObject != null) {

				botImageFlag = 0;
			}
			
			Destroy (transform.gameObject);
			
		}
	}
	
	
	public void BlastBot ()
	{
		
		EnemyManager.@delegate.CountEnemiesKilled (2);
		
		// Keeps Update from steering the agent during the 0.1 s before destruction.
		destroyFlag = 1;
		
		if (transform.gameObject != null) {

			botImageFlag = 0;
		}

		Destroy (botAlertImage.gameObject);
		
		Destroy (transform.gameObject, 0.1f);
		
	}
	
	public IEnumerator  StartBlinking ()
	{
		int i = 0;
		while (blinkFlag != 0) {
			
			// Starts hidden at i = 0, then flips every 0.25 s until blinkFlag is set to 0.
			botAlertImage.guiTexture.enabled = i % 2 == 0 ? false : true;
			
			i++;

			yield return new WaitForSeconds (0.25f);

		}

	}

}
