using UnityEngine;

/// <summary>
/// Fiery cross obstacle. On a player hit, it picks one of four impact frames from the contact side
/// and then flickers.
/// </summary>
public class Barrier : MonoBehaviour {

	//basically this is a randomly moving fiery cross.

	public Sprite[] sprites;
	private bool isAnimating;
	private int index;
	private float animationSpeed;
	private float animationRewindSpeed;
	private float lastAnimated;



	// Use this for initialization
	void Start () {
		animationRewindSpeed = 0.2f;
	}
	
	// Update is called once per frame
	void Update () {
		// index is the impact frame and index+1 its alternate. The alternate shows every 1 or 2 s
		// (int Range), and the frame reverts to index 0.2 s later.
		if (isAnimating) {
						if(lastAnimated + animationRewindSpeed < Time.time)
						{
							GetComponent<SpriteRenderer>().sprite = sprites[index];				
						}//end of rewinding sprites
						if(lastAnimated + animationSpeed < Time.time)
						{
							GetComponent<SpriteRenderer>().sprite = sprites[index + 1];				
							lastAnimated = Time.time;
							animationSpeed = UnityEngine.Random.Range(1,3);
						}
				}		
	}
	void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.collider.tag == "Player") {
			//collision detected
			//prev combo because he will immediately take away one from this combo..

			Movement.comboLbl.number = Movement.combo - 1;
			Movement.comboLbl.numberToSprite(Movement.comboLbl.number);

			//point of contact
			Vector3 p = coll.contacts[0].point;
			//display blood effect here, after throwing away the animation frame
			double angle = degreeBetween2Points(p,transform.position);

			// Atan2 yields -180 to 180. This shifts it into 0 to 360 for the quadrant step.
			if(angle < 0)
			{
				angle += 360f;
			}

			//3 left
			//1 bottom
			//0 right
			//2 top
			//angle is the movment at which player hit this position..

			index =(int)angle / 90 * 2;

			GetComponent<SpriteRenderer>().sprite = sprites[index];

			//death effect panel, to zoom out
			GameObject effect = GameObject.Find("DeathEffect");
			//set as child
			effect.transform.parent = transform;

			//adjust position

			//right
			if(index == 0) 
			{
				effect.transform.localPosition = new Vector3(-.5f,-.3f,-5);
			}
			//bottom
			else if(index == 2)
			{
				effect.transform.localPosition = new Vector3(.6f,-.5f,-5);
			}
			//left
			else if(index == 4)
			{
				effect.transform.localPosition = new Vector3(.9f,.9f,-5);
			}
			//top
			else if(index == 6)
			{
				effect.transform.localPosition = new Vector3(-.4f,.7f,-5);
			}
			//start animating
			isAnimating = true;

		}
	}
	//calculates the angle at which 2 points are at

	private double degreeBetween2Points(Vector3 p1, Vector3 p2){
		// This is the direction from the contact point toward the barrier centre.
		float dX = p2.x - p1.x;
		float dY = p2.y - p1.y;


		return Mathf.Atan2(dY, dX) * 180.0d / Mathf.PI;
	}

}
