/*
 * Single-instance sound player: Awake stores the most recently awakened component as Instance and
 * reads the saved sound setting. Clips are looked up by name in the inspector-set array and played
 * as one-shots on the attached AudioSource. While enabled, the component listens for sound on/off
 * events to update its flag.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
    protected AudioSource source;
    private static SoundManager _instance;
	
    protected bool isEnabled = true;
    public SoundItem[] sounds;

    public static SoundManager Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake() {
        _instance = this;
        source = GetComponent<AudioSource>();

        isEnabled = DataManager.Instance.isSoundEnabled;
    }

    /// <summary>
    /// A linear name lookup takes the first match, and an unknown name yields a null clip, which
    /// plays nothing.
    /// </summary>
    public void Play(string name, float volume = 1) {
        if (isEnabled == false) {
            return;
        }

        Play(GetSound(name), volume);
    }

    public void Play(AudioClip audio, float volume = 1) {
        if (!isEnabled || audio == null) {
            return;
        }
		
        source.PlayOneShot(audio, volume);
    }
	
	public AudioClip GetSound(string name)
    {
        foreach (SoundItem item in sounds)
        {
            if (item.name == name)
                return item.sound;
        }

        return null;
    }

    private void OnSoundStatusChanged(bool enabled) {
        isEnabled = enabled;
    }	
	
	#region events
	private void OnEnable() {
		
		RegisterEvents();
	}

	private void OnDisable() {
		
		UnregisterEvents();
	}

	private void OnDestroy() {
		
		// Removing a handler that OnDisable already removed has no effect on a C# event.
		UnregisterEvents();
	}
	
	protected virtual void RegisterEvents() {
		EventManager.OnSoundStatusChanged += OnSoundStatusChanged;
	}

	protected virtual void UnregisterEvents() {
		EventManager.OnSoundStatusChanged -= OnSoundStatusChanged;
	}
	#endregion
	
	[System.Serializable] public struct SoundItem
    {
        public string name;
        public AudioClip sound;
	}
}
