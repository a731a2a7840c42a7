using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class StaticSoundManager : MonoBehaviour {
	static StaticSoundManager instance = null;
	
	public static StaticSoundManager Instance {
		get {
			return instance;
		}
	}
	
	[HideInInspector]
	public AudioSource Audio {
		get; set;
	}
	
	public bool overrideLoop = false;
	public bool destroyInstance = false;
	
	int currentSoundIndex = 0;
	
	public bool playOnAwake = true;
	[Space]
	public AudioClip[] musicLoop = new AudioClip[0];
	
	/// <summary>
	/// The first instance persists across scenes; later copies either push their playlist into it
	/// or destroy themselves.
	/// </summary>
	void Awake () {
		// destroyInstance makes this copy replace the existing player, and the new one is not kept
		// across scenes.
		if (instance != null && destroyInstance) {
			Object.Destroy(instance.gameObject);
			instance = null;
		}
		
		if ((instance != null) && (instance != this)) {  
			if (overrideLoop) {
				Instance.musicLoop = musicLoop;
				Instance.playOnAwake = playOnAwake;
				// Reset only rewinds the index; the new playlist starts after the current clip
				// ends.
				Instance.Reset();
			}
			
			Destroy (gameObject);
		}
        else {
			instance = this;
			
			if (!destroyInstance) {
				DontDestroyOnLoad(gameObject);
			}
		}
	}

	void Start () {
		Audio = GetComponent<AudioSource>();

		// loop is off, so when a clip ends Update plays the next one.
		Audio.bypassReverbZones = Audio.bypassListenerEffects = Audio.bypassEffects = true;
		Audio.loop = false;
	
		if (Audio.clip == null && musicLoop.Length == 0) {
			return;
		}
		
		if (playOnAwake) { 
			PlayCurrent();
		}
	}
	
	public void Reset () {
		currentSoundIndex = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (!Audio.isPlaying) {
			if (Audio.clip != null) {
				PlayNext();
			}
		}
	}
	
	public void PlayCurrent () {
		// With an empty musicLoop the source's own clip plays.
		if (musicLoop.Length > 0) {
			Audio.clip = musicLoop[currentSoundIndex];
		}
		Play();
	}
	
	public void PlayNext () {
		// Wraps to 0 after the last clip; 3 clips go 0,1,2,0.
		currentSoundIndex = ( currentSoundIndex + 1) % Mathf.Max(musicLoop.Length, 1);
		PlayCurrent();
	}
	
	// Stopped or paused, Update leaves the source silent until it plays again.
	public void Stop () {
		enabled = false;
		Audio.Stop();
	}
	
	public void Pause () {
		enabled = false;
		Audio.Pause();
	}
	
	public void Play () {
		enabled = true;
		Audio.Play();
	}
}
