/*
 * Animates the level map before entering a level. Start defaults selectedLevel to 1 and marks
 * every earlier node green with the completed texture. On a first visit it slides the map across
 * once; otherwise it goes straight to the marker move. Past MAX_LEVEL it instead parks the marker
 * on the last node and shows an all-clear alert. Control then chains through iTween oncomplete
 * callbacks: moveToTarget animates the marker, rotateOnce spins it, and loadGame plays the door
 * close and open and then loads scene level_<selectedLevel>.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityScript.Lang;

[System.Serializable]
public class LevelsMap : MonoBehaviour {

	
	private int selectedLevel;
	public Transform target;
	public Texture completedTexture;
	/// <summary>
	/// levels[n-1] is the node for level n.
	/// </summary>
	public Transform[] levels;
	
	public virtual void Awake(){
	}

	public virtual IEnumerator Start () {
		if(PlayerPrefs.GetInt("selectedLevel") == 0) PlayerPrefs.SetInt("selectedLevel",1);
		selectedLevel = PlayerPrefs.GetInt("selectedLevel");
		Monitor.alertStatus = 0;
		
		int i = 0;
		// The loop's step both colours a node green and advances i, so at level 4 levels[0] to
		// levels[2] are marked as completed.
		for(; i < selectedLevel-1; ((RawImage)levels[i].GetComponent(typeof(RawImage))).color = Color.green, i++)
			((RawImage)levels[i].GetComponent(typeof(RawImage))).texture = completedTexture;
		
		if(selectedLevel <= Monitor.MAX_LEVEL){ 
			// firstTime 0 makes the intro slide play once; ButtonResponder code 103 sets it back
			// to 0 after the last level.
			if(PlayerPrefs.GetInt("firstTime") == 0){
				PlayerPrefs.SetInt("firstTime",1);
				target.localScale = new Vector3(0,0,0);
				// The map starts 1.5 screen widths to the left, and the tween below slides it to
				// 1.5 widths right over 4 s.
				transform.localPosition = new Vector3(-Screen.width*1.5f, transform.localPosition.y, transform.position.z);
				print (transform.position);
			
				yield return new WaitForSeconds(0.75f);
				// Runs moveToTarget as the tween's oncomplete; SendMessage starts it as a coroutine.
				iTween.MoveTo(transform.gameObject, iTween.Hash("position",new Vector3(Screen.width*1.5f,transform.localPosition.y,transform.localPosition.z),"time",4,"easeType","easeInOutSine","oncomplete","moveToTarget","oncompletetarget",gameObject,"isLocal",true));
			}
			else
				StartCoroutine(moveToTarget());
		}
		else{
			target.localScale = new Vector3(0,0,0);
			// With every level cleared, the marker is hidden on the last node and the map is
			// shifted. For example, with Screen.width 1000 and that node at x 800, the map moves
			// to x 700; it is clamped at x 0.
			target.position = levels[levels.Length-1].position;
			if(target.position.x > Screen.width/2) transform.position = new Vector3(Screen.width - (target.position.x-Screen.width/2), transform.position.y, transform.position.z);
			if(transform.position.x < 0) transform.position = new Vector3(0, transform.position.y, transform.position.z);
			Monitor.responseHeading = "Missions Complete!!";
			Monitor.responseDescription = "You have cleared all the levels.\nMore levels are coming soon.";
			Monitor.alertStatus = 4;
		}
	}

	public virtual IEnumerator moveToTarget(){
		// From level 2 on, the marker starts at the previous node and glides to the current one in
		// 2 s. Level 1 has no previous node, so the marker appears there at scale 6 and shrinks to
		// 1.
		if(selectedLevel > 1){
			target.position = levels[selectedLevel-2].position;
			if(target.position.x > Screen.width/2)
				transform.position = new Vector3(Screen.width - (target.position.x-Screen.width*1.5f), transform.position.y, transform.position.z);
			// Keeps the map's x at or above -Screen.width.
			if(transform.position.x <= -Screen.width) transform.position = new Vector3(-Screen.width, transform.position.y, transform.position.z);
			iTween.MoveTo(target.gameObject, iTween.Hash("position",levels[selectedLevel-1].position,"time",2,"easeType","easeInOutQuad","oncomplete","rotateOnce","oncompletetarget",gameObject));
		}
		else
		{
			target.position = levels[selectedLevel-1].position;
			target.localScale = new Vector3(6,6,6);
			
			yield return new WaitForSeconds(0.1f);
			iTween.ScaleTo(target.gameObject, iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easeType","easeInSine","oncomplete","rotateOnce","oncompletetarget",gameObject));
		}
	}
	
	public virtual void rotateOnce(){
		// Counter-rotates the marker (0.5 in z) and its first child (-1 in z) over 1.2 s; only the
		// first tween calls loadGame on completion.
		iTween.RotateBy(target.gameObject, iTween.Hash("amount", new Vector3(0,0,0.5f),"easetype",iTween.EaseType.easeInOutBack , "time",1.2f,"oncomplete","loadGame","oncompletetarget",gameObject));
		iTween.RotateBy(target.GetChild(0).gameObject, iTween.Hash("amount", new Vector3(0,0,-1),"easetype",iTween.EaseType.easeInOutBack , "time",1.2f));		
	}
	
	public virtual IEnumerator loadGame(){
		// closeDoor, a 0.6 s wait and openDoor come before the scene load, for example of level_3
		// when selectedLevel is 3.
		Monitor.delegateObject.closeDoor();
		yield return new WaitForSeconds(0.6f);
		Monitor.delegateObject.openDoor();
		
		Application.LoadLevel("level_"+selectedLevel);
	}
}
