/*
 * A parallax layer that follows the camera on x but lags by movementSlowFactor times the camera's
 * travel since Start. A factor of 0 locks it to the camera, and 1 leaves it fixed in the world.
 */
using UnityEngine;

public class Layer : MonoBehaviour {

    public float depth;
    public float movementSlowFactor;

    Vector3 startingPosition;

	void Start () 
    {
        startingPosition = Camera.main.transform.position;
	}
	
	public virtual void Update () 
    {
        float offsetXPosition = Camera.main.transform.position.x - startingPosition.x;
        // For example, if the camera moves from 0 to 10 with a factor of 0.5, the offset is 10 and
        // the layer sits at 5.
        float newXPosition = Camera.main.transform.position.x - offsetXPosition * movementSlowFactor;
        transform.position = new Vector3(newXPosition, gameObject.transform.position.y, gameObject.transform.position.z);
	}

    /// <summary>
    /// Sets local z to depth. The subclasses shown override this without calling it.
    /// </summary>
    public virtual void initialize()
    {
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, 
                                                         gameObject.transform.localPosition.y,
                                                         depth);
    }
}
