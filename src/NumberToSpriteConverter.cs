using UnityEngine;

/// <summary>
/// Lays out an int as child digit sprites centred on this object; the index into sprites0To9 is the
/// digit itself.
/// </summary>
public class NumberToSpriteConverter : MonoBehaviour {
	public GameObject[] sprites0To9;
	private float[] widthsOfSprites;
	public float scaleFactor;

	public float fixedGapBetweenNumbers;

	public int number;
	public Color color;
	// Use this for initialization
	void Start () {
		// widthsOfSprites is only filled here, so numberToSprite needs this Start to have run
		// before it is called.
		widthsOfSprites = new float[sprites0To9.Length];

		//set color
		for (int i = 0; i < sprites0To9.Length; i++) {
			sprites0To9[i].GetComponent<SpriteRenderer>().color = color;
		}

		for (int i = 0; i < sprites0To9.Length; i++) {
			// Converts texture pixels to world units at 100 pixels per unit. For example, a 40 px
			// texture with scaleFactor 2 gives 0.8.
			widthsOfSprites[i] = (sprites0To9[i].GetComponent<SpriteRenderer>().sprite.texture.width * scaleFactor) / 100;
		}
		numberToSprite (number);
	}
	public void numberToSprite(int number){
		// Old digits are removed first so repeated calls replace the number instead of stacking
		// it.
		foreach (Transform child in transform) { // find existing children
			Destroy (child.gameObject);
		}

		//get every symbols in one array
		char[] symbolsChar = number.ToString ().ToCharArray();
		int[] symbols = new int[symbolsChar.Length];
		for (int i = 0; i < symbolsChar.Length; i++) {
			symbols[i] = (int)char.GetNumericValue(symbolsChar[i]);
		}


		//find total width
		float totalWidth = 0;
		for (int i = 0; i < symbols.Length; i++) {
			totalWidth += widthsOfSprites [symbols [i]];
		}
		//add gap
		totalWidth += (symbols.Length - 1) * fixedGapBetweenNumbers;


		//move all the numbers to the left by half
		totalWidth = -totalWidth / 2;

		//when we create the number we set the
		//position to the middle of the object
		//so we move half width to the right
		totalWidth += widthsOfSprites [symbols [0]] / 2;


		// Each step moves from one digit's centre to the next: half of each width plus the gap.
		// With widths 1 and 0.5 and gap 0.1, the total is 1.6, so the first centre is -0.3 and the
		// second is 0.55.
		for (int i = 0; i < symbols.Length; i++) {
			//create the object
			GameObject sprite = (GameObject)Instantiate (sprites0To9 [symbols [i]], transform.position, Quaternion.identity);

			//set as a child object
			sprite.transform.parent = transform;

			//set the local position
			sprite.transform.localPosition = new Vector3 (totalWidth, 0, 0);

			//scale the object
			sprite.transform.localScale = new Vector3 (scaleFactor, scaleFactor);

			//if character is not the last then add its width
			if (i + 1 != symbols.Length) {
				//add width of current character and gap
				totalWidth += fixedGapBetweenNumbers + widthsOfSprites [symbols [i]] / 2 + widthsOfSprites [symbols [i+1]] / 2;
			}
			
		}
	}
	
	
}
