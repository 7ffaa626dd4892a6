using UnityEngine;

/// <summary>An enemy's or flying bot's bullet: it hurts the player when it meets the player's collider.</summary>
[System.Serializable]
public class EnemyBullet : MonoBehaviour
{
	public float damage = 5;
	public float lifeTime = 3;

	public virtual void Start()
	{
		Destroy(gameObject, lifeTime);
	}

	// GamePlay enables the player's collider only while the player stands to fire, so a crouched
	// player is not hit.
	public virtual void OnTriggerEnter(Collider other)
	{
		if (GamePlay.@delegate == null || other != GamePlay.@delegate.GetComponent<Collider>())
			return;
		GamePlay.@delegate.ReduceHealth(damage);
		GamePlay.@delegate.audioSource.PlayOneShot(GamePlay.@delegate.sound_PlayerHited);
		Destroy(gameObject);
	}
}
