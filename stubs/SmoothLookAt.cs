// Replacement of the standard SmoothLookAt camera script (outside code), written from its callers.
using UnityEngine;

/// <summary>Each LateUpdate turns its own transform smoothly toward the target; nothing without one.</summary>
[System.Serializable]
public class SmoothLookAt : MonoBehaviour
{
	public Transform target;
	public float damping = 6;

	public virtual void LateUpdate()
	{
		if (target == null || target.position == transform.position) return;
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.position - transform.position), Time.deltaTime * damping);
	}
}
