/*
 * Plays a closing-door transition on click and then loads the next level. OnMouseUpAsButton places
 * the two door textures at y 1 and -1, enables them and slides both to y 0 in 0.5 s. The bottom
 * door's tween calls NextLevel on this object when it ends.
 */
using UnityEngine;

[System.Serializable]
public class Button_NextLevel : MonoBehaviour
{
	public EnemyManager enmManagerScript;
	public GUITexture gui_topDoor;
	public GUITexture gui_buttomDoor;
	
	private int nxtLvl;
	
	
	public void Start ()
	{
	
	}
	
	
	public void Update ()
	{
		
	}
	
	public void OnMouseDown ()
	{
	
	}
	
	public void OnMouseUpAsButton ()
	{
		
		int x = -1;	
		Vector3 buttomPos = gui_buttomDoor.transform.position;
		buttomPos.y = x;
		gui_buttomDoor.transform.position = buttomPos;
		
		int z = 1;
		Vector3 topPos = gui_topDoor.transform.position;
		topPos.y = z;
		gui_topDoor.transform.position = topPos;
		
		gui_buttomDoor.enabled = true;
		gui_topDoor.enabled = true;
		
		iTween.MoveTo (gui_topDoor.gameObject, iTween.Hash ("position", new Vector3 (0, 0, gui_topDoor.transform.position.z), "easetype", iTween.EaseType.linear, "time", 0.5f));
		
		iTween.MoveTo (gui_buttomDoor.gameObject, iTween.Hash ("position", new Vector3 (0, 0, gui_buttomDoor.transform.position.z), "easetype", iTween.EaseType.linear, "time", 0.5f, "oncomplete", "NextLevel", "oncompletetarget", gameObject));
	}
	
	public void NextLevel ()
	{
		
		// The pre-increment stores the new level before loading, so level 3 loads the scene
		// level_4.
		Application.LoadLevel ("level_" + (++enmManagerScript.level));
	}
}
