using UnityEngine;

/// <summary>
/// On child 0 of a drum: shots lower its health, and at 0 the drum explodes, killing every enemy
/// and bot within blastRange.
/// </summary>
[System.Serializable]
public class Blast : MonoBehaviour
{
	public int health = 3;
	public float blastRange = 4;
	public Transform blastEffect;

	public virtual void ReduceHealth(RaycastHit hit, int amount)
	{
		health -= amount;
		if (health <= 0)
		{
			Transform drum = transform.parent;
			Instantiate(blastEffect, drum.position, blastEffect.localRotation);
			GamePlay.@delegate.PlayBlastSound();
			iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("amount", new Vector3(0.5f, 0.5f, 0.5f), "time", 0.5f));
			foreach (Enemy enemy in FindObjectsOfType(typeof(Enemy)))
			{
				enemy.blastableFlag = (Vector3.Distance(enemy.transform.position, drum.position) <= blastRange) ? 1 : 0;
				if (enemy.blastableFlag == 1)
					enemy.BlastEnemy();
			}
			foreach (Bots bot in FindObjectsOfType(typeof(Bots)))
			{
				bot.blastableFlag = (Vector3.Distance(bot.transform.position, drum.position) <= blastRange) ? 1 : 0;
				if (bot.blastableFlag == 1)
					bot.BlastBot();
			}
			Destroy(drum.gameObject);
		}
	}
}
