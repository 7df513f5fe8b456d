// Plays Unity's part for the tests: builds the player with its components, sends Start, runs a
// frame with the keys held in it, and sends the messages that Unity's physics would send.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Host {
	public static GameObject player;

	/// <summary>
	/// Starts each test on an emptied scene, with no keys held, so the first Frame's keys count as
	/// pressed; a frame lasts 0.1 s.
	/// </summary>
	public static T Player<T> () where T : MonoBehaviour, new() {
		Application.LoadLevel("Test");
		Input.Hold();
		Time.deltaTime = 0.1f;
		player = Thing("player");
		player.AddComponent<SpriteRenderer>();
		player.AddComponent<Rigidbody2D>();
		// The script is added last, so the Start it receives already finds the SpriteRenderer and
		// Rigidbody2D.
		T script = player.AddComponent<T>();
		player.SendMessage("Start");
		return script;
	}

	/// <summary>
	/// Each object sits at height 0 and gets a Collider2D, which Enter and Exit hand to the player.
	/// </summary>
	public static GameObject Thing (string name, float x = 0) {
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, 0, 0);
		g.AddComponent<Collider2D>();
		return g;
	}

	/// <summary>
	/// A key held in the frame before and missing here counts as released.
	/// </summary>
	public static void Frame (params KeyCode[] keys) {
		Input.Hold(keys);
		player.SendMessage("Update");
	}

	public static GameObject Enter (string name) {
		GameObject g = Thing(name);
		player.SendMessage("OnTriggerEnter2D", g.GetComponent<Collider2D>());
		return g;
	}

	public static void Exit (GameObject g) {
		player.SendMessage("OnTriggerExit2D", g.GetComponent<Collider2D>());
	}

	public static void Hit (GameObject g) {
		player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = g });
	}

	/// <summary>
	/// The single contact's normal tells the script which side it touches; for example, (0, 1)
	/// means ground below the player.
	/// </summary>
	public static void Stand (GameObject ground, float normalX, float normalY) {
		player.SendMessage("OnCollisionStay2D", new Collision2D { gameObject = ground, contacts = new[] { new ContactPoint2D { normal = new Vector2(normalX, normalY) } } });
	}

	public static Sprite Sprite () {
		return player.GetComponent<SpriteRenderer>().sprite;
	}

	public static float X () {
		return player.transform.position.x;
	}
}
