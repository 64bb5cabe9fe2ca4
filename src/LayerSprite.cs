/*
 * Wraps a tile horizontally around the camera: once it is more than one width behind or two widths
 * ahead, it jumps three widths. This lets three tiles cycle without end.
 */
using UnityEngine;

public class LayerSprite : MonoBehaviour {

    public float width;

	void Start () 
    {
	
	}
	
	void Update () 
    {
        if (transform.position.x < Camera.main.transform.position.x - width)
        {
            transform.position = transform.position + new Vector3(width * 3, 0, 0);
        }
        else if (transform.position.x > Camera.main.transform.position.x + width * 2)
        {
            transform.position = transform.position - new Vector3(width * 3, 0, 0);
        }
	}
}
