using UnityEngine;

public class Point : MonoBehaviour {


	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter2D(Collider2D collider){
		if (collider.tag == "Player") {
			//screen fade
			Fade.play(.2f);
			SoundManager.Instance.Play(SoundList.pointS);

			//score increments
			if(Movement.combo < 2) //+1 because if combo is 1 and point added.. combo +1 should be 2 for text displayed
				Movement.score++;
			else
				Movement.score += Movement.combo;
			Movement.scoreLbl.number = Movement.score;
			Movement.scoreLbl.numberToSprite(Movement.scoreLbl.number);

			// This object is detached before the parent is destroyed so its particles keep
			// playing.
			GameObject parent = transform.parent.gameObject;
			//animate +1 text
			transform.parent = null;
			//disable trigger
			collider2D.enabled = false;
			//animate
			//animate the effect
			//fast particle speed
			ParticleSystem pS = transform.FindChild("Effect").particleSystem;
			pS.startSpeed = 20;
			//animate the text
			transform.FindChild("Effect2").particleSystem.Play();
			pS.loop = false;
			//destroy +1 object because no need for it to be there anymore
			pS.startLifetime = .5f;

			Destroy(parent);
		}
	}
}
