using UnityEngine;

/// <summary>
/// Static copies let other scripts play clips without finding this component.
/// </summary>
public class SoundList : MonoBehaviour {
	public AudioClip moan;
	public AudioClip stab;
	public AudioClip point;
	public AudioClip witch;
	public AudioClip ambiance;
	public AudioClip[] soil;

	//we pass value from every audioClip() to static class to preserve effieciency of the game
	public static AudioClip moanS;
	public static AudioClip stabS;
	public static AudioClip pointS;
	public static AudioClip witchS;
	public static AudioClip ambianceS;
	public static AudioClip[] soilS;

	// Use this for initialization
	void Start () {
		// The statics stay null until this Start runs, so earlier Play calls get no clip.
		soilS = soil;
		moanS = moan;
		stabS = stab;
		pointS = point;
		witchS = witch;
		ambianceS = ambiance;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
