using UnityEngine;

/// <summary>
/// Plays clips on a GameObject of its own, made anew when a level load has destroyed it.
/// </summary>
public class SoundManager : MonoBehaviour {

	private static SoundManager instance;

	public static SoundManager Instance {
		get {
			if (instance == null) {
				instance = new GameObject ("SoundManager").AddComponent<SoundManager> ();
			}
			return instance;
		}
	}

	//adds a source for the clip, plays it and hands it back
	public AudioSource Play (AudioClip clip) {
		AudioSource source = gameObject.AddComponent<AudioSource> ();
		source.clip = clip;
		source.Play ();
		return source;
	}
}
