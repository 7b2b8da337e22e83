using UnityEngine;

/// <summary>
/// Plays the sound of GameManager's current sound state. Music plays on the AudioSource on this
/// object (PlayerController eases its volume down while the player runs), effects and the
/// running sound on two more sources made here.
/// </summary>
public class SoundManager : SingeltonBase<SoundManager>
{
	// One clip per GameManager.SoundState, in the enum's order.
	public AudioClip[] sounds;
	// Prey sounds by id (the numbers the animal scripts pass and the TYPE*PREYSOUND ids).
	public AudioClip[] preySounds;
	// The name of the last clip played, for the host to show.
	public string lastSound = "";

	private AudioSource musicSource;
	private AudioSource soundSource;
	private AudioSource runSource;

	void Start ()
	{
		InitSources ();
	}

	void InitSources ()
	{
		if (musicSource != null) {
			return;
		}
		musicSource = GetComponent<AudioSource> ();
		if (musicSource == null) {
			musicSource = gameObject.AddComponent<AudioSource> ();
		}
		musicSource.loop = true;
		musicSource.volume = 0.5f;
		soundSource = gameObject.AddComponent<AudioSource> ();
		runSource = gameObject.AddComponent<AudioSource> ();
		runSource.loop = true;
	}

	/// <summary>
	/// Applies the player's music and sound settings and starts the music.
	/// </summary>
	public void setMusicAndSound ()
	{
		InitSources ();
		musicSource.mute = !UserPrefs.isMusic;
		soundSource.mute = !UserPrefs.isSound;
		runSource.mute = !UserPrefs.isSound;
		if (!musicSource.isPlaying) {
			musicSource.Play ();
		}
	}

	public void PlaySound ()
	{
		InitSources ();
		GameManager.SoundState state = SingeltonBase<GameManager>.Instance.GetSoundState ();
		switch (state) {
		case GameManager.SoundState.MUTESOUND:
			soundSource.mute = true;
			runSource.mute = true;
			break;
		case GameManager.SoundState.UNMUTESOUND:
			soundSource.mute = !UserPrefs.isSound;
			runSource.mute = !UserPrefs.isSound;
			break;
		case GameManager.SoundState.MUTEMUSIC:
			musicSource.mute = true;
			break;
		case GameManager.SoundState.UNMUTEMUSIC:
			musicSource.mute = !UserPrefs.isMusic;
			break;
		case GameManager.SoundState.RUNNING:
			playRunningSound ();
			break;
		case GameManager.SoundState.MUTERUNNING:
			runSource.Stop ();
			break;
		case GameManager.SoundState.NONE:
			break;
		default:
			PlayClip (sounds, (int)state);
			break;
		}
	}

	public void PlayPreySound (int id)
	{
		InitSources ();
		PlayClip (preySounds, id);
	}

	/// <summary>
	/// Starts the running sound unless it is already playing; MUTERUNNING stops it.
	/// </summary>
	public void playRunningSound ()
	{
		InitSources ();
		if (!runSource.isPlaying) {
			if (sounds != null && (int)GameManager.SoundState.RUNNING < sounds.Length) {
				runSource.clip = sounds [(int)GameManager.SoundState.RUNNING];
				lastSound = runSource.clip.name;
			}
			runSource.Play ();
		}
	}

	void PlayClip (AudioClip[] clips, int index)
	{
		if (clips != null && index >= 0 && index < clips.Length && clips [index] != null) {
			soundSource.PlayOneShot (clips [index]);
			lastSound = clips [index].name;
		}
	}
}
