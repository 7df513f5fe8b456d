using UnityEngine;
[System.Serializable]

public class playerscript : MonoBehaviour {

	public int speed = 10;
	public int jumpspeed = 20;
	public int zipspeed = 10;
	public bool direction = true; //true = left, false = right
	/*BASIC PLAYER STATES*/
	public bool umbrellaUp;
	public bool grounded;
	public bool onWater;
	public bool inUpdraft;
	public bool inZipline;
	public bool onZipline;
	public bool isPoking;
	public bool isShielding;
	public bool isHiding;
	public bool hitSwitch;
	/*COUNTERS*/
	public int sunbeamCounter;
	public int numSunbeams = 4;
	/*PREFABS AND OBJECTS*/
	public GameObject[] respawnPoints;
	public GameObject zipline;
	/*SPRITES*/
	public Sprite umbrDownSprite;
	public Sprite umbrUpSprite;
	public Sprite onWaterSprite;
	public Sprite pokeUpSprite;
	public Sprite pokeFwdSprite;
	public Sprite shieldSprite;
	public Sprite hideSprite;
	public Sprite sunbeam;
	/*AUDIO*/
	public AudioClip collectSound;
	public AudioClip umbOpened;
	public AudioClip umbClosed;
	public AudioClip splash;
	public AudioClip nimboid;
	/*WATER FLOOD*/
	public GameObject floodWater;
	public GameObject floodGround;
	public GameObject floodCloud;
	public GameObject floodUpdraft;
	
	// Use this for initialization
	void Start () {
		
	}
	
	
	void OnCollisionEnter2D (Collision2D coll) {
		// Opening the blockage needs exactly numSunbeams collected; a counter that has gone past
		// it never matches again.
		if (coll.gameObject.name == "blockage" && sunbeamCounter == numSunbeams) {
			Destroy (coll.gameObject);
			// Clears grounded so a jump can't be taken off the blockage that was just destroyed.
			grounded = false;
		}
	}
	
	//Something about telling if its grounded and doing stuff
	void OnCollisionStay2D (Collision2D coll) {
				
		// Only the first contact point is checked; a positive y normal means the surface is under
		// the player, so touching a wall or ceiling doesn't count as ground.
		if (coll.contacts[0].normal.y > 0) {
			grounded = true;
			if (coll.gameObject.name == "moving platform") {
				// Pulls the player a fraction of the x gap toward the platform's centre each
				// frame, so the player rides along with it instead of sliding off.
				transform.Translate(new Vector2(coll.gameObject.transform.position.x - transform.position.x, 0) * Time.deltaTime * 6);
				
			}
	    }
		
		
	}
	
	//Called every time player touches a trigger, to do stuff with the trigger!
	void OnTriggerEnter2D (Collider2D trig) {
		
		if (trig.name == "water") {
			AudioSource.PlayClipAtPoint(splash, transform.position);
			// With the umbrella up the player floats on the water; with it down the player
			// respawns, but only if respawn points are set.
			if (umbrellaUp) {
				onWater = true;
				GetComponent<SpriteRenderer>().sprite = onWaterSprite;
			}
			else if (respawnPoints.Length > 0) {
				Respawn();
			}
		}
		else if (trig.name == "level") {
			AudioSource.PlayClipAtPoint(splash, transform.position);
			Application.LoadLevel("Level1b");
		} else if (trig.name == "new level") {
			Application.LoadLevel("Level2");
		} else if (trig.name == "end") {
			Application.LoadLevel ("EndGame");
		} else if (trig.name == "sunbeam") {
			AudioSource.PlayClipAtPoint(collectSound, transform.position);
			Destroy(trig.gameObject);
			sunbeamCounter += 1;
		} else if (trig.name == "updraft") {
			inUpdraft = true;
		}  else if(isPoking && trig.name == "eventSwitch1") {
			floodWater.SetActive(true);
			floodGround.SetActive(true);
			Destroy(trig.gameObject);
		}   else if(isPoking && trig.name == "eventSwitch2") {
			floodCloud.SetActive(true);
			Destroy(trig.gameObject);
		}   
		else if(isPoking && !hitSwitch && trig.name == "eventSwitch3") {
			hitSwitch = true;
			Destroy(trig.gameObject);
		}    else if(isPoking && hitSwitch && trig.name == "eventSwitch3") {
			floodUpdraft.SetActive(true);
			Destroy(trig.gameObject);
		}  
		
		else if(trig.name == "nimboid" && !isHiding) {
			AudioSource.PlayClipAtPoint(nimboid, transform.position);
			Respawn();
		} else if(trig.name == "puddle") {
			AudioSource.PlayClipAtPoint(splash, transform.position);
			// Puddles all send the player to the object named "puddle 1", which has to exist in
			// the scene.
			this.gameObject.transform.position = GameObject.Find("puddle 1").transform.position;
		}
    }
	
	void OnTriggerExit2D (Collider2D trig) {
		if (trig.name == "water") {
			onWater = false;
			if (umbrellaUp) 
				GetComponent<SpriteRenderer>().sprite = umbrUpSprite;
			else
				GetComponent<SpriteRenderer>().sprite = umbrDownSprite;
		} else if (trig.name == "updraft") {
			inUpdraft = false;
		}
	}
	
	// Constantly running function to update and changes.
	void Update () {
			
		//When umbrelle is up, gravity should change, and you shouldn't be able to do stuff
		if (umbrellaUp) {
			// A negative gravity scale lifts the player in an updraft; the drag limits how fast
			// the rise gets.
			if (inUpdraft) {
				rigidbody2D.gravityScale = -2;
				rigidbody2D.drag = 2;
			}
			else {
			rigidbody2D.gravityScale = 2;
			rigidbody2D.drag = 5;
			}
		} else {
			rigidbody2D.gravityScale = 8;
			rigidbody2D.drag = 0;
		}

		//if ziplining, prevent velocity from drifting
		if (onZipline) {
			// Gravity and vertical velocity are zeroed so that only the zipline's direction moves
			// the player.
			rigidbody2D.gravityScale = 0;
			Vector2 velocity = rigidbody2D.velocity;
			velocity.y = 0;
			rigidbody2D.velocity = velocity;
			// Mathf.Deg2Rad is pi/180, so for example 30 degrees becomes about 0.52 radians.
			float a = Mathf.Deg2Rad*(zipline.transform.rotation.eulerAngles.z); //zipline z rotation in radians
			Vector2 move = new Vector2(Mathf.Cos(a) ,Mathf.Sin (a));
			transform.Translate (move * zipspeed * Time.deltaTime);
		}
		
		//All controls on button inputs
		if (Input.GetKey( KeyCode.UpArrow) && grounded && !onWater && !onZipline &&!isHiding) {
			
			Vector2 jumpVelocity = rigidbody2D.velocity;
			jumpVelocity.y = jumpspeed;
			rigidbody2D.velocity = jumpVelocity;
		} 
		if (Input.GetKey( KeyCode.LeftArrow) && !onZipline && !isHiding) {
			transform.Translate(new Vector2(-1, 0) * Time.deltaTime * speed);
			// direction is only flipped together with the sprite's x scale; if the two get out of
			// step, the sprite faces the wrong way.
			if (!direction) {
				Vector3 scale = transform.localScale;
				scale.x = scale.x * -1;
				transform.localScale = scale;
				direction = true;
			}
		}
		if (Input.GetKey (KeyCode.RightArrow) && !onZipline && !isHiding) {
			transform.Translate(new Vector2(1, 0) * Time.deltaTime * speed);
			if (direction) {
				Vector3 scale = transform.localScale;
				scale.x = scale.x * -1;
				transform.localScale = scale;
				direction = false;
			}
		}
		if (Input.GetKeyDown (KeyCode.D)) {
			isPoking = false;
			isShielding = false;
			isHiding = false;
			// The umbrella can't be toggled on water or on a zipline; otherwise the floating or
			// riding state would be left with the wrong sprite.
			if (!onWater && !onZipline) {
				if (umbrellaUp) {
					AudioSource.PlayClipAtPoint(umbClosed, transform.position);
					GetComponent<SpriteRenderer>().sprite = umbrDownSprite;
				} else {
					AudioSource.PlayClipAtPoint(umbOpened, transform.position);
					GetComponent<SpriteRenderer>().sprite = umbrUpSprite;
				}
				umbrellaUp = !umbrellaUp;
			}
		}
		
		if (Input.GetKeyDown (KeyCode.W) && !onWater) {
			if (umbrellaUp) {
				isHiding = true;
				GetComponent<SpriteRenderer>().sprite = hideSprite;
			}  else {
				isPoking = true;
				GetComponent<SpriteRenderer>().sprite = pokeUpSprite;
			}
		}
		
		if (Input.GetKeyDown (KeyCode.S) && !onWater) {
			if (umbrellaUp) {
				isShielding = true;
				GetComponent<SpriteRenderer>().sprite = shieldSprite;
			} else {
				isPoking = true;
				GetComponent<SpriteRenderer>().sprite = pokeFwdSprite;
			}
		}
		
		// Releasing either key ends whichever action is active, in the order poke, shield, hide.
		if (Input.GetKeyUp (KeyCode.W) || Input.GetKeyUp (KeyCode.S)) {
			if (isPoking) {
				isPoking = false;
				GetComponent<SpriteRenderer>().sprite = umbrDownSprite;
			} else if (isShielding) {
				isShielding = false;
				if (!onWater)
					GetComponent<SpriteRenderer>().sprite = umbrUpSprite;
				else
					GetComponent<SpriteRenderer>().sprite = onWaterSprite;
			} else if (isHiding) {
				isHiding = false;
				GetComponent<SpriteRenderer>().sprite = umbrUpSprite;
			}
		}
		
		if (Input.GetKeyDown (KeyCode.Z)) {
			if (!onZipline) {
				// Grabbing a zipline needs the zip trigger overlap and the umbrella down.
				if (inZipline && !umbrellaUp)
					onZipline = true;
			} else
				onZipline = false;
		}
		
		/*Reset isGrounded to false at every call of Update, so this way if player has jumped away,
		 * player isn't grounded anymore, key pt of the code
		 */
		grounded = false;	
	}
	
	/// <summary>
	/// respawnPoints has to hold at least one point, or the read of index 0 throws.
	/// </summary>
	public void Respawn () {
		isPoking = false;
		//find closest respawn point ahead of player
		Vector3 closest = respawnPoints[0].transform.position;
		for (int i = 1; i < respawnPoints.Length; i++) {
			Vector3 current = respawnPoints[i].transform.position;
			// A point ahead of the player (at or right of its x) beats one behind, and the nearer
			// of two ahead wins; with none ahead, the nearest one behind is taken.
			if (closest.x < gameObject.transform.position.x ? current.x > closest.x : current.x >= gameObject.transform.position.x && current.x < closest.x) {
				closest = respawnPoints[i].transform.position;
			}
		}
		this.gameObject.transform.position = closest;
	}
}
