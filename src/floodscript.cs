using UnityEngine;
[System.Serializable]

public class floodscript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The flood object starts hidden and stays so until flood() or SetActive(true) shows it.
		this.gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void flood() {
		this.gameObject.SetActive (true);
	}
}
