using UnityEngine;

/// <summary>On the player's ragdolls: the point the death camera looks at.</summary>
[System.Serializable]
public class PlayerRagdoll : MonoBehaviour
{
	public Transform target;
}
