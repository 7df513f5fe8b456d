// Plays Unity's part for the scripts in src/: builds each level's objects in code (no scene is
// shipped), sends Start, then plays a fixed list of frames. In each frame it sets the keys held,
// sends FixedUpdate, then the trigger or collision message that Unity's physics would send when
// the player meets an object, then Update, and prints a line with the player's state.
using System;
using System.Collections.Generic;
using UnityEngine;

// The host's own list of objects that get Start, FixedUpdate and Update, in the order they were
// made. It is kept apart from the stub's scene, which GameObject.Find searches.
List<GameObject> objects = new List<GameObject>();
GameObject player = null;
// Reassigned for each level so that Frame can print that level's fields. It must be set before the
// first Frame.
Func<string> state = null;

// Each object gets a Collider2D so that Touch can pass it as the other party. The stub's Transform
// stores parent only as a field, so a child doesn't move with its parent.
GameObject Make (string name, float x, Transform parent = null) {
	GameObject g = new GameObject(name);
	g.transform.position = new Vector3(x, 0, 0);
	g.transform.parent = parent;
	g.AddComponent<Collider2D>();
	objects.Add(g);
	return g;
}

// Also sets the shared player field that Frame, Touch and Land use. The renderer and rigidbody are
// added before any script, so they exist when Start is sent.
GameObject Player () {
	player = Make("player", 0);
	player.AddComponent<SpriteRenderer>();
	player.AddComponent<Rigidbody2D>();
	return player;
}

GameObject Flood (string name) {
	GameObject g = Make(name, 0);
	g.AddComponent<floodscript>();
	return g;
}

void Start () {
	// The loop runs over a copy, so the list can change while messages are sent.
	foreach (GameObject g in objects.ToArray())
		g.SendMessage("Start");
}

// Keys are held for this frame only. A key held in two frames in a row counts as pressed in the
// first only. The physics action runs between FixedUpdate and Update.
void Frame (string step, Action physics, params KeyCode[] keys) {
	Input.Hold(keys);
	Time.deltaTime = 0.1f;
	foreach (GameObject g in objects.ToArray())
		g.SendMessage("FixedUpdate");
	if (physics != null)
		physics();
	foreach (GameObject g in objects.ToArray())
		g.SendMessage("Update");
	Vector3 p = player.transform.position;
	// A positive x scale prints as "left". The sprite name is the script field the stub named it
	// after, such as umbrDownSprite.
	Console.WriteLine("{0,-30} {1,-7} x {2,6:0.00} y {3,5:0.00} facing {4,-5} sprite {5,-14} {6}", step, Application.loadedLevelName,
		p.x, p.y, player.transform.localScale.x > 0 ? "left" : "right", player.GetComponent<SpriteRenderer>().sprite.name, state());
}

void Touch (GameObject g, string message, GameObject other) {
	g.SendMessage(message, other.GetComponent<Collider2D>());
}

void Land (GameObject ground) {
	// One contact whose normal points up, as from ground beneath the player.
	player.SendMessage("OnCollisionStay2D", new Collision2D { gameObject = ground, contacts = new[] { new ContactPoint2D { normal = new Vector2(0, 1) } } });
}

// Level 1
Application.LoadLevel("Level1");
playerscript ps = Player().AddComponent<playerscript>();
Rigidbody2D body = ps.rigidbody2D;
// AddComponent filled the renderer with a blank sprite named "sprite". This replaces it with the
// closed-umbrella one.
player.GetComponent<SpriteRenderer>().sprite = ps.umbrDownSprite;
ps.respawnPoints = new[] { Make("respawn 1", -5), Make("respawn 2", 10) };
ps.floodWater = Flood("flood water");
ps.floodGround = Flood("flood ground");
ps.floodCloud = Flood("flood cloud");
// Each flood object carries floodscript. The tests show Start hides it and flood() shows it.
ps.floodUpdraft = Flood("flood updraft");
GameObject zipTrigger = Make("zip trigger", 0, player.transform);
zipTrigger.AddComponent<zipTriggerScript>();
GameObject ground = Make("ground", 0);
GameObject updraft = Make("updraft", 0);
GameObject zipline = Make("zipline", 0);
zipline.transform.rotation = Quaternion.Euler(0, 0, -30);
GameObject[] sunbeams = { Make("sunbeam", 5), Make("sunbeam", 6), Make("sunbeam", 7), Make("sunbeam", 8) };
// The state line finds the blockage by this name, so it reports "gone" once the object leaves the
// scene.
GameObject blockage = Make("blockage", 9);
GameObject eventSwitch = Make("eventSwitch1", 9);
GameObject bigNimboid = Make("big nimboid", 12);
GameObject bigNimboidTrigger = Make("big nimboid trigger", 12, bigNimboid.transform);
bigNimboidTrigger.AddComponent<bigNimboidScript>();
GameObject nimboid = Make("nimboid", 15);
smallMonsterscript monster = nimboid.AddComponent<smallMonsterscript>();
// The tests show that at speed 0.5 the monster moves 0.5 per FixedUpdate and turns at the ends of
// its range.
monster.speed = 0.5;
monster.range = 4;
GameObject level = Make("level", 16);
// push is the rigidbody's summed force, which the stub never resets.
state = () => string.Format("umbrella {0,-6} gravity {1,2} vy {2,2} sunbeams {3} blockage {4,-5} push {5,3} flood {6}",
	ps.umbrellaUp ? "open" : "closed", body.gravityScale, body.velocity.y, ps.sunbeamCounter,
	GameObject.Find("blockage") == null ? "gone" : "there", body.totalForce.x, ps.floodWater.activeSelf ? "shown" : "hidden");
// Sent only once every object exists and the script's fields are set.
Start();

Frame("walk right", null, KeyCode.RightArrow);
Frame("walk right", null, KeyCode.RightArrow);
// The ground contact and the jump key come in the same frame, because the tests show grounding
// lasts one frame.
Frame("land and jump", () => Land(ground), KeyCode.UpArrow);
Frame("open umbrella", null, KeyCode.D);
Frame("enter updraft", () => Touch(player, "OnTriggerEnter2D", updraft));
Frame("leave updraft", () => Touch(player, "OnTriggerExit2D", updraft));
// D was released in the updraft frames, so this is a fresh press that closes the umbrella.
Frame("close umbrella", null, KeyCode.D);
Frame("reach zipline, grab it", () => Touch(zipTrigger, "OnTriggerEnter2D", zipline), KeyCode.Z);
Frame("ride zipline", null);
Frame("ride zipline", null);
Frame("let go of zipline", null, KeyCode.Z);
// Each lambda captures its own sunbeam, because the foreach variable is new on each pass.
foreach (GameObject sunbeam in sunbeams)
	Frame("collect sunbeam", () => Touch(player, "OnTriggerEnter2D", sunbeam));
// This Collision2D has no contacts, so its contacts field is null.
Frame("push the blockage", () => player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = blockage }));
Frame("poke", null, KeyCode.S);
// S is still held from the poke frame before, so here it is held but not newly pressed.
Frame("poke the switch", () => Touch(player, "OnTriggerEnter2D", eventSwitch), KeyCode.S);
Frame("stop poking", null);
Frame("open umbrella", null, KeyCode.D);
Frame("shield", null, KeyCode.S);
Frame("big nimboid pushes shield", () => Touch(bigNimboidTrigger, "OnTriggerStay2D", player), KeyCode.S);
Frame("stop shielding, close", null, KeyCode.D);
Frame("small nimboid hits", () => Touch(player, "OnTriggerEnter2D", nimboid));
Frame("walk into the level exit", () => Touch(player, "OnTriggerEnter2D", level), KeyCode.RightArrow);

// Level 1b
objects.Clear();
// The level 1 objects were dropped from the list and get no more messages. The player field now
// points at the new player.
playerscript1b ps1b = Player().AddComponent<playerscript1b>();
ps1b.speechBubble = Make("speech bubble", 0, player.transform);
// The level script and the player share one speech bubble.
Make("level 1b", 0).AddComponent<level1bscript>().speechBubble = ps1b.speechBubble;
GameObject levelTrigger = Make("levelTrigger", 3);
state = () => "speech bubble " + (ps1b.speechBubble.activeSelf ? "shown, facing " + (ps1b.speechBubble.transform.localScale.x > 0 ? "left" : "right") : "hidden");
Start();

Frame("walk right", null, KeyCode.RightArrow);
Frame("reach the exit", () => Touch(player, "OnTriggerEnter2D", levelTrigger));
Frame("open umbrella", null, KeyCode.D);
// The exit is touched before and after the umbrella opens, and the tests expect only the second
// touch to load Level1C.
Frame("reach the exit", () => Touch(player, "OnTriggerEnter2D", levelTrigger));
