/*
 * A layer showing one sprite that stays locked to the camera on x, because initialize sets
 * movementSlowFactor to 0.
 */
using UnityEngine;

public class SingleSpriteStatic : Layer {

    public Sprite sprite;

	void Start () 
    {
        initialize();
    }
	
	void Update () 
    {
        base.Update();
	}

    public override void initialize()
    {
        GetComponent<SpriteRenderer>().sprite = sprite;
        movementSlowFactor = 0.0f;
    }
}
