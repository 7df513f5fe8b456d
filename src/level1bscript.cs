using UnityEngine;
[System.Serializable]

public class level1bscript : MonoBehaviour {
	/// <summary>
	/// Assigned in the inspector; this script only holds the reference.
	/// </summary>
	public GameObject speechBubble;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
