using UnityEngine;
[System.Serializable]

public class smallMonsterscript : MonoBehaviour {
	
	public double speed;
	public bool direction = true; //true = left, false = right
	public int range; //in frames
	public int rangecounter;
	
	// Use this for initialization
	void Start () {
	}
	
	void FixedUpdate() {
		// Turns around at both ends of the counter. For example, with range 50 and a counter
		// starting at 0, it flips at once to move right and counts up to 50.
		if (rangecounter == 0 || rangecounter == range) {
			direction = !direction;
			Vector3 scale = transform.localScale;
			scale.x = scale.x * -1;
			transform.localScale = scale;
		}
		if (direction) {
			// Moves a fixed distance per physics step, so speed is measured in units per fixed
			// step.
			transform.Translate(new Vector2(-1, 0) * (float)speed); //don't need to multiply by deltaTime, FixedUpdate is called periodically
			rangecounter--;
		}
		if (!direction) {
			transform.Translate(new Vector2(1,0) * (float)speed);
			rangecounter++;
		}
	}
	
}
