using UnityEngine;

/// <summary>On an enemy's ragdoll: the shot that killed the enemy pushes it.</summary>
[System.Serializable]
public class Ragdoll : MonoBehaviour
{
	public Rigidbody body;
	public Rigidbody head;
	public float force = 500;

	// Pushes along the shot's direction: the head part for a head shot (hitPart 1), the body otherwise.
	public virtual void AddForceAtPoint(Ray ray, int hitPart, int enmType)
	{
		Rigidbody part = (hitPart == 1) ? head : body;
		part.AddForce(ray.direction * force);
	}
}
