using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One per scene: the shared menu and game state, and the screens that show it (alert panels,
/// pause and loading panels, the doors and the HUD).
/// </summary>
[System.Serializable]
public class Monitor : MonoBehaviour
{
	public const int MAX_LEVEL = 40;

	[System.NonSerialized]
	static public int alertStatus;
	[System.NonSerialized]
	static public int gameStatus;
	[System.NonSerialized]
	static public bool backCam;
	[System.NonSerialized]
	static public int requiredKeys = 1;
	[System.NonSerialized]
	static public int availableKeys;
	[System.NonSerialized]
	static public string responseHeading = "";
	[System.NonSerialized]
	static public string responseDescription = "";
	// The four store packs at indices 1 to 4 (index 0 unused): lives given and price in dollars.
	[System.NonSerialized]
	static public int[] inAppGemsGiven = { 0, 5, 12, 30, 70 };
	[System.NonSerialized]
	static public float[] inAppGemsPrice = { 0, 0.99f, 1.99f, 3.99f, 7.99f };
	[System.NonSerialized]
	static public string enemiesLabel = "";
	[System.NonSerialized]
	static public string finalLabel = "";
	// Hundredths of a second.
	[System.NonSerialized]
	static public int timeTaken;
	[System.NonSerialized]
	static public int prevTimeTaken;
	[System.NonSerialized]
	static public Monitor delegateObject;

	// The alert panel at index N is shown while alertStatus is N.
	public Transform[] alertPanels = new Transform[0];
	public Text headingText;
	public Text descriptionText;
	public Transform pausePanel;
	// The result panel's labels and buttons, shown while gameStatus is 21 to 24 (won or dead).
	public Transform gameOverPanel;
	public Transform loadingPanel;
	public GUITexture topDoor;
	public GUITexture bottomDoor;
	public Text enemiesText;
	public Text livesText;
	public Transform healthBar;

	public virtual void Awake()
	{
		delegateObject = this;
	}

	public virtual void Update()
	{
		// A negative status (DeactiveIndicator sets -8) closes the alert.
		if (alertStatus < 0)
			alertStatus = 0;
		for (int i = 0; i < alertPanels.Length; i++)
			if (alertPanels[i] != null)
				alertPanels[i].gameObject.SetActive(i == alertStatus);
		if (headingText != null)
		{
			bool open = alertStatus < alertPanels.Length && alertPanels[alertStatus] != null;
			headingText.text = responseHeading;
			descriptionText.text = responseDescription;
			headingText.enabled = open;
			descriptionText.enabled = open;
		}
		if (pausePanel != null)
			pausePanel.gameObject.SetActive(gameStatus == 10);
		if (gameOverPanel != null)
			gameOverPanel.gameObject.SetActive(gameStatus >= 21 && gameStatus <= 24);
		if (enemiesText != null)
			enemiesText.text = enemiesLabel;
		if (livesText != null)
			livesText.text = "" + availableKeys;
		if (healthBar != null && GamePlay.@delegate != null)
			healthBar.localScale = new Vector3(Mathf.Clamp01(GamePlay.@delegate.healthFraction), 1, 1);
	}

	public virtual void activateLoading()
	{
		loadingPanel.gameObject.SetActive(true);
	}

	public virtual void closeDoor()
	{
		SlideDoors(0, 0);
	}

	public virtual void openDoor()
	{
		SlideDoors(1, -1);
	}

	private void SlideDoors(float topY, float bottomY)
	{
		topDoor.enabled = true;
		bottomDoor.enabled = true;
		iTween.MoveTo(topDoor.gameObject, iTween.Hash("position", new Vector3(0, topY, topDoor.transform.position.z), "easetype", iTween.EaseType.linear, "time", 0.5f));
		iTween.MoveTo(bottomDoor.gameObject, iTween.Hash("position", new Vector3(0, bottomY, bottomDoor.transform.position.z), "easetype", iTween.EaseType.linear, "time", 0.5f));
	}
}
