/*
 * Flies a bomb along a ballistic arc to a given point as a coroutine, then sets off the blast.
 * Awake makes the helper target object that SimulateBomb moves to the aim point, and the launch
 * angle and gravity fields shape the arc. The end of the flight plays a sound, shakes the camera
 * and spawns blastEffect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BombThrow : MonoBehaviour
{

	public Transform blastEffect;
	private GameObject target;
	public float firingAngle;
	public float gravity;
	
	public Transform bombPref;
	private Transform grenade;
	
	public BombThrow ()
	{
		firingAngle = 45f;
		gravity = 9.8f;
	}
	
	
	public void Awake ()
	{
		target = new GameObject ("target");
	}
	
	
	public void Update ()
	{
	}
	
	
	public IEnumerator  SimulateBomb (Transform bomb, Vector3 plrPos)
	{
		grenade = bomb;
		target.transform.position = plrPos;

		float target_Distance = Vector3.Distance (grenade.position, target.transform.position);

		// The range formula solved for speed gives the squared launch speed, which is rooted
		// below. At 45 degrees, g 9.8 and distance 9.8 it is 96.04, so Vx and Vy come to about
		// 6.93 and the flight lasts about 1.41 s.
		float bomb_Velocity = target_Distance / (Mathf.Sin (2 * firingAngle * Mathf.Deg2Rad) / gravity);

		float Vx = Mathf.Sqrt (bomb_Velocity) * Mathf.Cos (firingAngle * Mathf.Deg2Rad);
		float Vy = Mathf.Sqrt (bomb_Velocity) * Mathf.Sin (firingAngle * Mathf.Deg2Rad);

		float flightDuration = (target_Distance > 0) ? target_Distance / Vx : 0;

		grenade.rotation = Quaternion.LookRotation (target.transform.position - grenade.position);

		float elapse_time = 0;

		while (elapse_time < flightDuration) {
		
			// Translate moves along local axes, so the LookRotation above makes forward point at
			// the target.
			grenade.Translate (0, (Vy - (gravity * elapse_time)) * Time.deltaTime, Vx * Time.deltaTime);
			elapse_time += Time.deltaTime;
			yield return null;
		
		}
		
		if (elapse_time >= flightDuration) {
			GamePlay.@delegate.PlayBlastSound ();
			iTween.ShakePosition (Camera.main.gameObject, iTween.Hash ("amount", new Vector3 (0.5f, 0.5f, 0.5f), "time", 0.5f));
			
			Transform eff = (Transform)Instantiate (blastEffect, new Vector3 (target.transform.position.x, target.transform.position.y + 0.5f, target.transform.position.z), blastEffect.localRotation);
			Destroy (target.gameObject);
			Destroy (grenade.gameObject, 0.2f);
		}
		
	}
}
