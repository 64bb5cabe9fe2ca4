using UnityEngine;

public class CameraStabilizer : MonoBehaviour {


	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Pins y to 0 and z to -10 every frame and leaves x free.
		transform.position = new Vector3 (transform.position.x, 0, -10);
	}
}
