using UnityEngine;
[System.Serializable]

public class zipTriggerScript : MonoBehaviour {
	public playerscript ps;
	// Use this for initialization
	void Start () {
		// Has to sit on a child of the player object so that the parent has a playerscript.
		ps = (playerscript)transform.parent.GetComponent(typeof(playerscript));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter2D (Collider2D trig) {
		if (trig.name == "zipline") {
			ps.inZipline = true;
			ps.zipline = trig.gameObject; //get the game object containing the name zipline so we can figure out which direction to go down
		} 
	}
	void OnTriggerExit2D (Collider2D trig) {
		if (trig.name == "zipline") {
			ps.inZipline = false;
			// Leaving the zipline's trigger also drops the player off it, so Update never reads a
			// null zipline.
			ps.onZipline = false;
			ps.zipline = null;
		}
	}
}
