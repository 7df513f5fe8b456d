using UnityEngine;
[System.Serializable]

public class playerscript1b : MonoBehaviour {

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
	/*COUNTERS*/
	public int sunbeamCounter;
	public int numSunbeams = 2;
	/*PREFABS AND OBJECTS*/
	public GameObject[] respawnPoints;
	public GameObject zipline;
	/*SPRITES*/
	public Sprite umbrDownSprite;
	public Sprite umbrUpSprite;
	public Sprite onWaterSprite;
	public Sprite pokeUpSprite;
	public Sprite pokeFwdSprite;
	public Sprite sunbeam;
	/*AUDIO*/
	public AudioClip collectSound;
	/*WATER FLOOD*/
	public GameObject floodWater;
	public GameObject speechBubble;
	
	// Use this for initialization
	void Start () {
		// Forces the umbrella down at scene start whatever the inspector says.
		GetComponent<SpriteRenderer>().sprite = umbrDownSprite;
		umbrellaUp = false;
	}
	
	
	void OnCollisionEnter2D (Collision2D coll) {
		// The blockage opens only when the count exactly equals numSunbeams.
		if (coll.gameObject.name == "blockage" && sunbeamCounter == numSunbeams) {
			Destroy (coll.gameObject);
			grounded = false;
		}
	}
	
	//Something about telling if its grounded and doing stuff
	void OnCollisionStay2D (Collision2D coll) {
				
		// Only the first contact point is checked; a positive y normal means ground is under the
		// player.
		if (coll.contacts[0].normal.y > 0) {
			grounded = true;
	    }
		
		
	}
	
	//Called every time player touches a trigger, to do stuff with the trigger!
	void OnTriggerEnter2D (Collider2D trig) {
		
		if (trig.name == "water") {
			if (umbrellaUp) {
				onWater = true;
				GetComponent<SpriteRenderer>().sprite = onWaterSprite;
			}
			else if (respawnPoints.Length > 0) {
				Respawn();
			}
		} else if (trig.name == "sunbeam") {
			AudioSource.PlayClipAtPoint(collectSound, transform.position);
			Destroy(trig.gameObject);
			sunbeamCounter += 1;
		} else if (trig.name == "updraft") {
			inUpdraft  = true;
		} else if (trig.name == "levelTrigger" && ! speechBubble.activeSelf) {
			Application.LoadLevel("Level1C");
		} else if (isPoking && trig.name == "eventSwitch1") {
			Destroy(trig.gameObject);
			floodWater.SetActive(true);
		} else if (trig.name == "nimboid") {
			Respawn();
		}
    }
	
	void OnTriggerExit2D (Collider2D trig) {
		if (trig.name == "water") {
			onWater = false;
			if (umbrellaUp) 
				GetComponent<SpriteRenderer>().sprite = umbrUpSprite;
			else
				GetComponent<SpriteRenderer>().sprite = umbrDownSprite;
		} else if(trig.name == "updraft") {
			inUpdraft = false;
		}
	}
	
	// Constantly running function to update and changes.
	void Update () {
			
		//When umbrelle is up, gravity should change, and you shouldn't be able to do stuff
		if (umbrellaUp) {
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
			rigidbody2D.gravityScale = 0;
			Vector2 velocity = rigidbody2D.velocity;
			velocity.y = 0;
			rigidbody2D.velocity = velocity;
			float a = Mathf.Deg2Rad*(zipline.transform.rotation.eulerAngles.z); //zipline z rotation in radians
			Vector2 move = new Vector2(Mathf.Cos(a) ,Mathf.Sin (a));
			transform.Translate (move * zipspeed * Time.deltaTime);
		}
		
		//All controls on button inputs
		if (Input.GetKey( KeyCode.UpArrow) && grounded && !onWater && !onZipline) {
			Vector2 jumpVelocity = rigidbody2D.velocity;
			jumpVelocity.y = jumpspeed;
			rigidbody2D.velocity = jumpVelocity;
		} 
		if (Input.GetKey( KeyCode.LeftArrow) && !onZipline) {
			transform.Translate(new Vector2(-1, 0) * Time.deltaTime * speed);
			if (!direction) {
				Vector3 scale = transform.localScale;
				scale.x = scale.x * -1;
				transform.localScale = scale;
				// The speech bubble's x scale is flipped as well, so it keeps its facing relative
				// to the player.
				Vector3 bubbleScale = speechBubble.transform.localScale;
				bubbleScale.x = bubbleScale.x * -1;
				speechBubble.transform.localScale = bubbleScale;
				direction = true;
			}
		}
		if (Input.GetKey (KeyCode.RightArrow) && !onZipline) {
			transform.Translate(new Vector2(1, 0) * Time.deltaTime * speed);
			if (direction) {
				Vector3 scale = transform.localScale;
				scale.x = scale.x * -1;
				transform.localScale = scale;
				Vector3 bubbleScale = speechBubble.transform.localScale;
				bubbleScale.x = bubbleScale.x * -1;
				speechBubble.transform.localScale = bubbleScale;
				direction = false;
			}
		}
		if (Input.GetKeyDown (KeyCode.D)) {
			// Any umbrella key press dismisses the speech bubble, which is what opens the level
			// trigger.
			speechBubble.SetActive(false);
			rigidbody2D.gravityScale = 2;
			rigidbody2D.drag = 5;
			isPoking = false;
			if (!onWater && !onZipline) {
				if (umbrellaUp)
					GetComponent<SpriteRenderer>().sprite = umbrDownSprite;
				else
					GetComponent<SpriteRenderer>().sprite = umbrUpSprite;
				umbrellaUp = !umbrellaUp;
			}
		}
		
		// Poking is only possible with the umbrella down.
		if (Input.GetKeyDown (KeyCode.W) && !umbrellaUp) {
			isPoking = true;
			GetComponent<SpriteRenderer>().sprite = pokeUpSprite;
		} 
		
		if (Input.GetKeyDown (KeyCode.S) && !umbrellaUp) {
			isPoking = true;
			GetComponent<SpriteRenderer>().sprite = pokeFwdSprite;
		} 
		
		if (Input.GetKeyUp (KeyCode.W) || Input.GetKeyUp (KeyCode.S)) {
			if (isPoking) {
				isPoking = false;
				GetComponent<SpriteRenderer>().sprite = umbrDownSprite;
			} 
		}
		
		if (Input.GetKeyDown (KeyCode.Z)) {
			if (!onZipline) {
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
	/// Needs at least one respawn point; takes the nearest point ahead of the player (at or right
	/// of its x), or with none ahead the nearest one behind.
	/// </summary>
	public void Respawn () {
		isPoking = false;
		//find closest respawn point ahead of player
		Vector3 closest = respawnPoints[0].transform.position;
		for (int i = 1; i < respawnPoints.Length; i++) {
			Vector3 current = respawnPoints[i].transform.position;
			if (closest.x < gameObject.transform.position.x ? current.x > closest.x : current.x >= gameObject.transform.position.x && current.x < closest.x) {
				closest = respawnPoints[i].transform.position;
			}
		}
		this.gameObject.transform.position = closest;
	}
}
