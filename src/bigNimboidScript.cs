/*
 * Keeps its parent facing the player while the player stays in this trigger, and pushes the player
 * away: a small fixed push when shielding, otherwise one that grows as the gap shrinks.
 */
using UnityEngine;
[System.Serializable]

public class bigNimboidScript : MonoBehaviour {
	public playerscript ps;
	// Use this for initialization
	void Start () {
		ps = (playerscript) GameObject.Find("player").GetComponent(typeof(playerscript));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerStay2D(Collider2D trig) {

		if (trig.name == "player") {
			float dx = trig.transform.position.x - transform.position.x;

			Vector3 parentScale = transform.parent.localScale;
			parentScale.x = (dx > 0 ? -1 : 1) * Mathf.Abs(transform.parent.localScale.x);
			transform.parent.localScale = parentScale;

			if (ps.isShielding) {
				Vector2 forceDir = new Vector2(Mathf.Sign (dx), 0);
				trig.rigidbody2D.AddForce(20 * forceDir);
			} else if (dx != 0) {
				// The push points away from this object and scales with 1/dx, so dx 0.5 gives a
				// force of 1000 and dx 2 gives 250; the dx != 0 check prevents dividing by zero.
				Vector2 forceDir = new Vector2(1/dx, 0);
				trig.rigidbody2D.AddForce(500 * forceDir);
			}

		}

	}
}
