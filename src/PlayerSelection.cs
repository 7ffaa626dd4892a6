using UnityEngine;

/// <summary>The character choice: shows only the chosen model and stores its number for the levels.</summary>
[System.Serializable]
public class PlayerSelection : MonoBehaviour
{
	[System.NonSerialized]
	static public int playerNumber;
	[System.NonSerialized]
	static public PlayerSelection @delegate;

	// The four character models, player 1 first.
	public Transform[] players;

	public virtual void Awake()
	{
		@delegate = this;
		playerNumber = PlayerPrefs.GetInt("SelectedPlayer");
		// Nothing stored yet means player 1.
		if (playerNumber == 0)
			playerNumber = 1;
	}

	public virtual void Start()
	{
		SelectedPlayer();
	}

	public virtual void SelectedPlayer()
	{
		for (int i = 0; i < players.Length; i++)
			players[i].gameObject.SetActive(i == playerNumber - 1);
		PlayerPrefs.SetInt("SelectedPlayer", playerNumber);
	}
}
