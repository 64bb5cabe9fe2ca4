using UnityEngine;
using System.Collections;
using Zenratia;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using System;

/// <summary>
/// The player: idle hover, bounce, dive on tap, death on barrier. Score and combo are static so
/// Point, Barrier and ProgressBar can change them.
/// </summary>
public class Movement : MonoBehaviour {

	//humm movement
	public float speed;
	public float jumpPower;
	//this is a collection of images this player can use
	public Sprite[] sprites;

	//this is the tile that spawns when u hit a tile
	public GameObject brokenTile;

	private bool initialized;
	private bool isUp;

	public GameObject witch;

	/// <summary>
	/// 0 means waiting and 1 means running. It only lets initialize run once per switch of
	/// MenuManager.gameState to 1.
	/// </summary>
	private int gameState = 0;
	private double timer;
	public static int combo;
	public static int score;

	public GameObject scoreObj;
	public GameObject comboObj;

	public static NumberToSpriteConverter scoreLbl;
	public static NumberToSpriteConverter comboLbl;
	public GameObject nearMissObj;

	public ProgressBar progressBar;


	public void initialize(){
		//play the witch sound
		SoundManager.Instance.Play (SoundList.witchS);
		
		witch.transform.parent = null;
		// Started by name, so the coroutine method must keep this exact name.
		StartCoroutine ("witchFlyAway");

		//turn on the gravity and the movement
		rigidbody2D.gravityScale = 3;
		initialized = true;
		//turn on the generation
		Camera.main.GetComponent<Generation> ().isObstacleGenerationOn = true;

		//turn on the trail
		GetComponent<TrailRenderer> ().enabled = true;
	}
	// Use this for initialization
	void Start () {

		// Activated before Authenticate so Social calls go through the Play Games platform.
		PlayGamesPlatform.Activate ();

		//sign in
		Social.localUser.Authenticate ((bool success) => {
			// handle success or failure
			return;
		});


		//start ambiance
		AudioSource ambiance =  SoundManager.Instance.Play (SoundList.ambianceS);
		ambiance.loop = true;
		ambiance.volume = .05f;

		//find a gameobject that contains numbers to display score
		//find their scrips as well
		scoreLbl = scoreObj.GetComponent<NumberToSpriteConverter> ();
		comboLbl = comboObj.GetComponent<NumberToSpriteConverter> ();

		//startup speed
		rigidbody2D.velocity = new Vector2 (speed, 0);
		//load broken tile
		brokenTile = Resources.Load ("Environment/Prefabs/tile_broken") as GameObject;

		//all important variables are set to 0
		combo = 0;
		score = 0;

		// Labels are redrawn after the statics reset so they show 0.
		scoreLbl.number = score;
		scoreLbl.numberToSprite(scoreLbl.number);

		comboLbl.number = combo;
		comboLbl.numberToSprite(comboLbl.number);
	}
	
	// Update is called once per frame
	void Update () {
		if(gameState == 0 && MenuManager.gameState == 1)
		{
			gameState = 1;
			initialize ();
		}

		if (initialized) {				
			//dont stop moving forward
			rigidbody2D.velocity = new Vector2(speed,rigidbody2D.velocity.y);

			//this is called when screen tapped

			if(Input.GetMouseButtonDown(0))
			{
				//apply a jump and change sprite
				rigidbody2D.velocity = new Vector2(speed,-50);
				GetComponent<SpriteRenderer> ().sprite = sprites[0];
			}

			//depending on velocity displays right sprite
			if(rigidbody2D.velocity.y > 15)
			{
				if(rigidbody2D.velocity.y < 20)
				{
					GetComponent<SpriteRenderer> ().sprite = sprites[0];
				}
			}
			// Values of exactly 12, 5, -5 or -12, or outside ±25, match no band and keep the
			// previous sprite.
			if(rigidbody2D.velocity.y >12 && rigidbody2D.velocity.y <25)
			{
				GetComponent<SpriteRenderer> ().sprite = sprites[0];
			}
			else if(rigidbody2D.velocity.y <12 && rigidbody2D.velocity.y > 5)
			{
				GetComponent<SpriteRenderer> ().sprite = sprites[1];
			}
			else if(rigidbody2D.velocity.y < 5 && rigidbody2D.velocity.y > -5)
			{
				GetComponent<SpriteRenderer> ().sprite = sprites[2];
			}
			else if(rigidbody2D.velocity.y < -5 && rigidbody2D.velocity.y > -12)
			{
				GetComponent<SpriteRenderer> ().sprite = sprites[3];
			}
			else if(rigidbody2D.velocity.y < -12 && rigidbody2D.velocity.y > -25)
			{
				GetComponent<SpriteRenderer> ().sprite = sprites[4];
			}

			//if the guy is bellow the screen, this is failsafe
			if(transform.position.y < -5.2)
			{
				rigidbody2D.velocity = new Vector2(speed,jumpPower);
				//to fix the y position
				transform.position = new Vector3(transform.position.x,-5.15f,transform.position.z);
				GetComponent<SpriteRenderer> ().sprite = sprites[0];

			}	
		} else {
			//this is a blinking christ on the death scene
			if(timer < Time.time)
			{
				if(GetComponent<SpriteRenderer>().sprite == sprites[5])
				{
					GetComponent<SpriteRenderer>().sprite = sprites[6];
				}
				else{
					GetComponent<SpriteRenderer>().sprite = sprites[5];
				}

				timer = Time.time + 0.5d;
			}

		}
	}
	/// <summary>
	/// Before the run starts, the player hovers between y -1 and 1 at 1.5 units per second.
	/// </summary>
	void FixedUpdate(){
		//dungdum fly and up effect, invisble effect
		if (!initialized) {
			if (isUp) {
				if (transform.position.y < 1) {
					transform.position += new Vector3 (0, Time.deltaTime * 1.5f, 0);
				} else {
					isUp = false;
				}
			} else {
				if (transform.position.y > -1) {
					transform.position -= new Vector3 (0, Time.deltaTime * 1.5f, 0);
				} else {
					isUp = true;
				}
			}
		}
	}
	void OnCollisionEnter2D(Collision2D col){
		//collision with tile
		if (col.collider.tag == "Tile") {
			// The int Range excludes its max, giving 0 to 2, so soilS needs at least 3 clips.
			SoundManager.Instance.Play(SoundList.soilS[UnityEngine.Random.Range(0,3)]);

			//once every aprox 6ish time
			if(UnityEngine.Random.Range(0,6) == 0){
				SoundManager.Instance.Play(SoundList.moanS);				
			}


			//jump again and revert sprite
			rigidbody2D.velocity = new Vector2(speed, jumpPower);
			GetComponent<SpriteRenderer> ().sprite = sprites[0];
			//spawn broken tile
			Instantiate(brokenTile, new Vector3(transform.position.x, -5.7f, -1), Quaternion.identity);

		}
		//collision with barrier
		else if(col.collider.tag == "Barrier")
		{
			SoundManager.Instance.Play( SoundList.stabS);

			//delete the near miss object because player can collide with barrier
			//see issue 'barrier'
			Destroy (nearMissObj);

			//if player dies it has to stop moving
			GetComponent<Movement> ().enabled = false;
			//stop movement and the collisions
			rigidbody2D.isKinematic = true;
			renderer.enabled = false;

			// Stored one below combo, matching the value Barrier shows on the hit.
			PlayerPrefs.SetInt ("combo", combo - 1);
			PlayerPrefs.SetInt("score", score);

			Social.ReportScore(score, "LEADERBOARD_ID_PLACEHOLDER", (bool success) => {
				// handle success or failure
				return;
			});

			scoreLbl = scoreObj.GetComponent<NumberToSpriteConverter> ();
			comboLbl = comboObj.GetComponent<NumberToSpriteConverter> ();
			// Bests are compared against the values just saved. Missing keys read as 0, so the
			// first positive result becomes the best.
			if(PlayerPrefs.GetInt("bestscore") < PlayerPrefs.GetInt("score"))
			{
				PlayerPrefs.SetInt("bestscore",PlayerPrefs.GetInt("score"));
			}
			if(PlayerPrefs.GetInt("bestcombo") < PlayerPrefs.GetInt("combo"))
			{
				PlayerPrefs.SetInt("bestcombo",PlayerPrefs.GetInt("combo"));
			}
			//end game with delay
			StartCoroutine("endGameWithDelay",1.5f);

		}		
	}
	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.tag == "NearMiss") {
			Fade.play (0.7f);
			//get in contact with near miss collider
			//then change the position for the near miss object
			//then destory the collider

			if(nearMissObj!=null)
			{
				nearMissObj.transform.position = collider.transform.position;
				nearMissObj.particleSystem.Play();
				// Only the trigger component is removed, so the same near miss cannot count twice.
				Destroy (collider);
			}

			combo++;
			//update the combo text
			comboLbl.number = combo;
			comboLbl.numberToSprite(comboLbl.number);

			//update the progress bar and refill it
			progressBar.comboCount = combo;
			// Each near miss refills the combo drain bar.
			progressBar.slider.value= 1;
		}
	}
	//after the player has obtained Christ poistion
	//the witch has to magically fly away
	public IEnumerator witchFlyAway(){
		// Flies 15 units right and 2 up per second until y reaches 10.
		while (witch.transform.position.y < 10f)
		{
			witch.transform.position +=  new Vector3(Time.deltaTime * 15,Time.deltaTime * 2);
			yield return null;
		}
		Destroy(witch);
	}
	//menu manager can change the gamestate for the player
	//when the player collides he stops moving
	//displays Jesus and then he changes the gamestate

	public IEnumerator endGameWithDelay(float delay){
		float endTime = Time.time + delay;
		while(endTime > Time.time){
			yield return null;
		}

		gameState = 0;
		// The menu switches to state 2 only after the delay has elapsed.
		MenuManager.gameState = 2;

	}
}
