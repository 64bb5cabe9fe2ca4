/*
 * Moves this object to a random height within heightFrom to heightTo when a 2D collision involves
 * a collider carrying the configured tag. Its x and z are kept.
 */
using UnityEngine;

public class CollisionPreventer : MonoBehaviour {

    public float heightFrom;
    public float heightTo;
    public string tag;

	void Start () 
    {
	
	}
	
	void Update () 
    {
	
	}

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == tag)
        {
            float newHeight = Random.Range(heightFrom, heightTo);
            transform.position = new Vector3(transform.position.x, newHeight, transform.position.z);
        }
    }
}
