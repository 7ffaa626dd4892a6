using UnityEngine;

/// <summary>On an enemy's head collider: the enemy it belongs to.</summary>
[System.Serializable]
public class HeadParent : MonoBehaviour
{
	public Transform parent;
}
