/*
 * A parallax layer built from three copies of one sprite placed side by side. Each copy's
 * LayerSprite gets the sprite width so the copies wrap around the camera. Start is empty, so the
 * sprites are set only when initialize is called.
 */
using UnityEngine;

public class SingleSpriteRepeat : Layer {

    public GameObject obj1,obj2,obj3;
    public Sprite sprite;

	void Start () 
    {
	
	}
	
	void Update () 
    {
        base.Update();
	}

    public override void initialize()
    {
        obj1.GetComponent<SpriteRenderer>().sprite = sprite;
        obj2.GetComponent<SpriteRenderer>().sprite = sprite;
        obj3.GetComponent<SpriteRenderer>().sprite = sprite;

        if (sprite != null)
        {
            // width is negative for a positive scale, so with scale 1 and sprite width 4, obj1
            // lands at +4 and obj3 at -4. The LayerSprites all get 4.
            float width = obj1.transform.localScale.x * -sprite.bounds.size.x;
            obj1.transform.localPosition = new Vector3(-width, 0, 0);
            obj2.transform.localPosition = Vector3.zero;
            obj3.transform.localPosition = new Vector3(width, 0, 0);
            obj1.GetComponent<LayerSprite>().width = Mathf.Abs(width);
            obj2.GetComponent<LayerSprite>().width = Mathf.Abs(width);
            obj3.GetComponent<LayerSprite>().width = Mathf.Abs(width);
        }
    }
}
