/*
 * Tests the level 1 player script by holding keys for a frame, touching named objects and
 * asserting its flags, sprite, position and rigidbody. Each test builds a fresh player through the
 * host helpers. Since the stub counts a key as pressed only in the frame it becomes held, a toggle
 * such as D needs a frame without it between two presses.
 */
using UnityEngine;
using Xunit;
using static Host;
using static UnityEngine.KeyCode;

public class PlayerTests {
	/// <summary>
	/// Parents a zip trigger to the player and touches a zipline rotated by angle. It then presses
	/// Z, which grabs the zipline when the umbrella is closed.
	/// </summary>
	static GameObject GrabZipline (float angle) {
		GameObject zipTrigger = Thing("zip trigger");
		zipTrigger.transform.parent = player.transform;
		zipTrigger.AddComponent<zipTriggerScript>();
		zipTrigger.SendMessage("Start");
		GameObject zipline = Thing("zipline");
		zipline.transform.rotation = Quaternion.Euler(0, 0, angle);
		zipTrigger.SendMessage("OnTriggerEnter2D", zipline.GetComponent<Collider2D>());
		Frame(Z);
		return zipTrigger;
	}

	[Fact]
	public void Walk () {
		playerscript ps = Player<playerscript>();
		Frame(RightArrow);
		// Facing right gives direction false and scale -1.
		Assert.Equal((1f, false, -1f), (X(), ps.direction, ps.transform.localScale.x));
		Frame(LeftArrow);
		Assert.Equal((0f, true, 1f), (X(), ps.direction, ps.transform.localScale.x));
		Frame(D);
		Frame(W);
		Frame(W, LeftArrow);
		// While hiding, LeftArrow doesn't move the player.
		Assert.Equal((true, 0f), (ps.isHiding, X()));
		Frame(D);
		GrabZipline(0);
		Frame(LeftArrow);
		// On the zipline, LeftArrow leaves x unchanged.
		Assert.Equal((true, 1f), (ps.onZipline, X()));
	}

	[Fact]
	public void Jump () {
		playerscript ps = Player<playerscript>();
		GameObject ground = Thing("ground");
		Stand(ground, 1, 0);
		Frame(UpArrow);
		// Grounding from the first Stand call doesn't allow a jump, while the second does and sets
		// vy to 20.
		Assert.Equal(0, ps.rigidbody2D.velocity.y);
		Stand(ground, 0, 1);
		Frame(UpArrow);
		Assert.Equal(20, ps.rigidbody2D.velocity.y);
		ps.rigidbody2D.velocity = new Vector2(0, 0);
		Frame(D);
		Enter("water");
		Stand(ground, 0, 1);
		Frame(UpArrow);
		// After the umbrella opens and water is entered, the same grounding no longer allows a
		// jump.
		Assert.Equal(0, ps.rigidbody2D.velocity.y);
	}

	[Fact]
	public void GroundingLastsOneFrame () {
		playerscript ps = Player<playerscript>();
		Stand(Thing("ground"), 0, 1);
		Frame();
		Frame(UpArrow);
		// A contact counts for one frame only, so a jump one frame later fails.
		Assert.Equal(0, ps.rigidbody2D.velocity.y);
	}

	[Fact]
	public void MovingPlatform () {
		Player<playerscript>();
		Stand(Thing("moving platform", 10), 0, 1);
		// Standing on a moving platform carries the player to x 6, checked to three decimals.
		Assert.Equal(6, X(), 3);
	}

	[Fact]
	public void Umbrella () {
		playerscript ps = Player<playerscript>();
		Rigidbody2D body = ps.rigidbody2D;
		Frame(D);
		Frame();
		// An open umbrella gives gravity 2 and drag 5. In an updraft these become -2 and 2.
		// Closed, they are 8 and 0.
		Assert.Equal((ps.umbrUpSprite, 2f, 5f), (Sprite(), body.gravityScale, body.drag));
		GameObject updraft = Enter("updraft");
		Frame();
		Assert.Equal((-2f, 2f), (body.gravityScale, body.drag));
		Exit(updraft);
		GameObject water = Enter("water");
		Frame(D);
		// Pressing D while on water keeps the umbrella open.
		Assert.True(ps.umbrellaUp);
		Exit(water);
		Frame();
		Frame(D);
		Frame();
		Assert.Equal((ps.umbrDownSprite, 8f, 0f), (Sprite(), body.gravityScale, body.drag));
		GrabZipline(0);
		Frame(D);
		// After the zipline is grabbed, D doesn't open the umbrella.
		Assert.False(ps.umbrellaUp);
	}

	[Fact]
	public void PokeShieldHide () {
		playerscript ps = Player<playerscript>();
		Frame(W);
		// W pokes up and S pokes forward, each for one frame. With the umbrella open, S shields
		// and W hides instead.
		Assert.Equal((true, ps.pokeUpSprite), (ps.isPoking, Sprite()));
		Frame();
		Assert.Equal((false, ps.umbrDownSprite), (ps.isPoking, Sprite()));
		Frame(S);
		Assert.Equal((true, ps.pokeFwdSprite), (ps.isPoking, Sprite()));
		Frame(D);
		Frame(S);
		Assert.Equal((true, ps.shieldSprite), (ps.isShielding, Sprite()));
		Frame();
		Assert.Equal((false, ps.umbrUpSprite), (ps.isShielding, Sprite()));
		Frame(W);
		Assert.Equal((true, ps.hideSprite), (ps.isHiding, Sprite()));
		Frame();
		Assert.Equal((false, ps.umbrUpSprite), (ps.isHiding, Sprite()));
		Enter("water");
		Frame(W, S);
		// On water, W and S give neither hide nor shield.
		Assert.Equal((false, false, ps.onWaterSprite), (ps.isHiding, ps.isShielding, Sprite()));
	}

	[Fact]
	public void ReleaseEndsShieldThenHide () {
		playerscript ps = Player<playerscript>();
		Frame(D);
		Frame(W);
		Frame(W, S);
		Assert.True(ps.isHiding && ps.isShielding);
		Frame(W);
		// Releasing S ends the shield while W still holds the hide. Releasing W ends the hide.
		Assert.Equal((false, true), (ps.isShielding, ps.isHiding));
		Frame();
		Assert.False(ps.isHiding);
	}

	[Fact]
	public void Zipline () {
		playerscript ps = Player<playerscript>();
		ps.rigidbody2D.velocity = new Vector2(0, 5);
		GameObject zipTrigger = GrabZipline(30);
		Frame();
		// Riding zeroes gravity and vy. After one frame on the 30° line, x and y equal cos 30°
		// (0.866) and sin 30° (0.5).
		Assert.Equal((0f, 0f), (ps.rigidbody2D.gravityScale, ps.rigidbody2D.velocity.y));
		Assert.Equal(0.866f, X(), 3);
		Assert.Equal(0.5f, ps.transform.position.y, 3);
		Frame(Z);
		Assert.False(ps.onZipline);
		Frame();
		Frame(Z);
		zipTrigger.SendMessage("OnTriggerExit2D", ps.zipline.GetComponent<Collider2D>());
		// Leaving the trigger clears both zipline flags.
		Assert.False(ps.inZipline || ps.onZipline);
		Frame(D);
		GrabZipline(0);
		// With the umbrella open, touching a zipline sets inZipline without onZipline.
		Assert.Equal((true, false), (ps.inZipline, ps.onZipline));
	}

	[Fact]
	public void Water () {
		playerscript ps = Player<playerscript>();
		GameObject water = Enter("water");
		// With the umbrella closed and no respawn points, x stays 0.
		Assert.Equal(0, X());
		ps.respawnPoints = new[] { Thing("respawn", -5) };
		Frame(D);
		Enter("water");
		// With the umbrella open, the player floats on water and takes the water sprite. Exiting
		// puts back the open-umbrella sprite.
		Assert.Equal((true, ps.onWaterSprite), (ps.onWater, Sprite()));
		Exit(water);
		Assert.Equal((false, ps.umbrUpSprite), (ps.onWater, Sprite()));
		Frame();
		Frame(D);
		Enter("water");
		// With the umbrella closed, water respawns the player at -5.
		Assert.Equal(-5, X());
	}

	[Fact]
	public void SunbeamsOpenBlockage () {
		playerscript ps = Player<playerscript>();
		GameObject blockage = Thing("blockage");
		for (int i = 1; i <= 4; i++) {
			Hit(blockage);
			Assert.NotNull(GameObject.Find("blockage"));
			Enter("sunbeam");
			// Each sunbeam is removed and counted. The blockage stays through four hits and is
			// gone only on the fifth, after four sunbeams.
			Assert.Equal((null, i), (GameObject.Find("sunbeam"), ps.sunbeamCounter));
		}
		Hit(blockage);
		Assert.Null(GameObject.Find("blockage"));
	}

	[Fact]
	public void LevelExits () {
		Player<playerscript>();
		Enter("level");
		// The exits "level", "new level" and "end" load Level1b, Level2 and EndGame.
		Assert.Equal("Level1b", Application.loadedLevelName);
		Enter("new level");
		Assert.Equal("Level2", Application.loadedLevelName);
		Enter("end");
		Assert.Equal("EndGame", Application.loadedLevelName);
	}

	[Fact]
	public void EventSwitches () {
		playerscript ps = Player<playerscript>();
		GameObject[] floods = { ps.floodWater = Thing("w"), ps.floodGround = Thing("g"), ps.floodCloud = Thing("c"), ps.floodUpdraft = Thing("u") };
		foreach (GameObject flood in floods)
			flood.SetActive(false);
		Enter("eventSwitch1");
		// Without a poke, the switch does nothing and stays in the scene.
		Assert.Equal((false, "eventSwitch1"), (ps.floodWater.activeSelf, GameObject.Find("eventSwitch1")?.name));
		Frame(S);
		Enter("eventSwitch2");
		// A poke from S makes switch 2 show the cloud flood and removes the switch.
		Assert.Equal((true, null), (ps.floodCloud.activeSelf, GameObject.Find("eventSwitch2")));
		Enter("eventSwitch1");
		Assert.True(ps.floodWater.activeSelf && ps.floodGround.activeSelf);
		Enter("eventSwitch3");
		// Switch 1 shows both water and ground. Switch 3 shows the updraft only on its second
		// touch.
		Assert.False(ps.floodUpdraft.activeSelf);
		Enter("eventSwitch3");
		Assert.Equal((true, null), (ps.floodUpdraft.activeSelf, GameObject.Find("eventSwitch3")));
	}

	[Fact]
	public void Hazards () {
		playerscript ps = Player<playerscript>();
		ps.respawnPoints = new[] { Thing("respawn", -5) };
		Frame(D);
		Frame(W);
		Enter("nimboid");
		// With the umbrella open and W held, the nimboid doesn't respawn the player. Once the
		// umbrella is closed, it sends the player to -5. A puddle named "puddle 1" sends the
		// player to its own x of 7.
		Assert.Equal(0, X());
		Frame();
		Enter("nimboid");
		Assert.Equal(-5, X());
		Thing("puddle 1", 7);
		Enter("puddle");
		Assert.Equal(7, X());
	}

	[Fact]
	public void RespawnTakesNearestPointAheadElseNearestBehind () {
		playerscript ps = Player<playerscript>();
		ps.respawnPoints = new[] { Thing("respawn", -1), Thing("respawn", 5), Thing("respawn", 2), Thing("respawn", 9) };
		ps.Respawn();
		// From x 0, the points ahead are 5, 2 and 9, and the nearest, 2, wins. When all points are
		// behind (-8, -3, -6), the nearest behind, -3, wins.
		Assert.Equal(2, X());
		ps.respawnPoints = new[] { Thing("respawn", -8), Thing("respawn", -3), Thing("respawn", -6) };
		ps.Respawn();
		Assert.Equal(-3, X());
	}
}
