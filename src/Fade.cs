/*
 * Fades a sprite's alpha down to a static target after the static play call, then back up to 1. A
 * shared state moves from 1 (fading out) to 0 (fading in) to 2 (idle).
 */
using UnityEngine;

public class Fade : MonoBehaviour {
	public Color color1;
	public Color color2;
	public int speed;
	public int repeat;
	private static int effectState;
	public static float amount;
	private SpriteRenderer sprite;


	// Use this for initialization
	void Start () {
		effectState = 2;
		sprite = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		if (effectState == 1) {
			// With speed 2, fading from 1 to 0.7 takes about 0.15 seconds.
			if(sprite.color.a > amount)
				sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, sprite.color.a - Time.deltaTime * speed);
			else
				effectState = 0;

		}
		else if(effectState == 0)
		{
			if(sprite.color.a < 1)
				sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, sprite.color.a + Time.deltaTime * speed);
			else{
				effectState = 2;
				
			}
		}

	}
	public static void play(float amount2){
		amount = amount2;
		effectState = 1;// 1 fade; 2 idle
	}
}
