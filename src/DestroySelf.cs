/*
 * Removes its own GameObject 0.3 seconds after starting, and its other members are empty.
 */
using UnityEngine;

[System.Serializable]
public class DestroySelf : MonoBehaviour
{
	public DestroySelf ()
	{
	}
	
	public void Start ()
	{
		if (transform != null)
			Destroy (transform.gameObject, 0.3f);
	}
	
	public static void DestroyHole ()
	{
	}
	
	
	public void Update ()
	{
	
	}
}
