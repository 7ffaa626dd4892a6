using UnityEngine;

/// <summary>Plays the menu music outside the levels and the purchase sound.</summary>
[System.Serializable]
public class MusicPlayingScript : MonoBehaviour
{
	[System.NonSerialized]
	static public MusicPlayingScript @delegate;
	// "game" while a level plays (GamePlay.Awake sets it); the menu music plays otherwise.
	[System.NonSerialized]
	static public string targetMusicFlag = "menu";

	public AudioClip menuMusic;
	public AudioClip cashSound;
	private AudioSource audioSource;

	public virtual void Awake()
	{
		@delegate = this;
		audioSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		audioSource.loop = true;
		audioSource.clip = menuMusic;
	}

	public virtual void Start()
	{
		if (targetMusicFlag != "game")
			audioSource.Play();
	}

	public virtual void playCashSound()
	{
		audioSource.PlayOneShot(cashSound);
	}

	public virtual void OnDestroy()
	{
		// The flag belongs to the scene that set it; the next scene starts from the menu music.
		targetMusicFlag = "menu";
	}
}
