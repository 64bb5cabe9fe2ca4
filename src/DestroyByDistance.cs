using UnityEngine;

public class DestroyByDistance : MonoBehaviour {
	//simple destorys  based on distance and player position
	public float maxDistance;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Vector2 drops z, so the camera's -10 depth does not count toward the distance.
		if (Vector2.Distance (Camera.main.transform.position, transform.position) > maxDistance) {
						Destroy (gameObject);
				}
	}
}
