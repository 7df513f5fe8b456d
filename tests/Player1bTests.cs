/*
 * Tests the level 1b player script, from its speech bubble and level exit to movement, umbrella,
 * poking, hazards and pickups. The tests drive it through the shared host helpers and check the
 * asserted state.
 */
using UnityEngine;
using Xunit;
using static Host;
using static UnityEngine.KeyCode;

public class Player1bTests {
	static playerscript1b Player1b () {
		playerscript1b ps = Player<playerscript1b>();
		ps.speechBubble = Thing("speech bubble");
		return ps;
	}

	[Fact]
	public void SpeechBubbleAndExit () {
		playerscript1b ps = Player1b();
		Frame(RightArrow);
		// Walking right sets the bubble's scale to -1, the same sign the player takes when facing
		// right.
		Assert.Equal(-1, ps.speechBubble.transform.localScale.x);
		Enter("levelTrigger");
		Assert.Equal("Test", Application.loadedLevelName);
		// The first exit touch leaves the level as it was. Only after the umbrella opens does the
		// second touch load Level1C.
		Frame(D);
		Assert.False(ps.speechBubble.activeSelf);
		Enter("levelTrigger");
		Assert.Equal("Level1C", Application.loadedLevelName);
	}

	[Fact]
	public void Moving () {
		playerscript1b ps = Player1b();
		Rigidbody2D body = ps.rigidbody2D;
		ps.umbrellaUp = true;
		player.SendMessage("Start");
		// Start clears an umbrellaUp that was set before it.
		Assert.Equal((false, ps.umbrDownSprite), (ps.umbrellaUp, Sprite()));
		Stand(Thing("ground"), 0, 1);
		Frame(UpArrow, LeftArrow);
		Assert.Equal((20f, -1f), (body.velocity.y, X()));
		Frame(D);
		Assert.Equal((true, 2f, 5f), (ps.umbrellaUp, body.gravityScale, body.drag));
		Enter("updraft");
		Frame(S);
		// In the updraft, S leaves isPoking false.
		Assert.Equal((-2f, 2f, false), (body.gravityScale, body.drag, ps.isPoking));
		Frame(D);
		Frame(W);
		Assert.Equal((8f, 0f, true, ps.pokeUpSprite), (body.gravityScale, body.drag, ps.isPoking, Sprite()));
	}

	[Fact]
	public void HazardsAndPickups () {
		playerscript1b ps = Player1b();
		ps.respawnPoints = new[] { Thing("respawn", -5), Thing("respawn", -8) };
		ps.floodWater = Thing("flood water");
		ps.floodWater.SetActive(false);
		GameObject blockage = Thing("blockage");
		Frame(D);
		// Entering and then leaving water with the umbrella open leaves the open-umbrella sprite.
		Exit(Enter("water"));
		Assert.Equal(ps.umbrUpSprite, Sprite());
		Frame();
		Frame(D);
		Enter("water");
		// With the umbrella closed, water respawns the player at -5, not -8.
		Assert.Equal(-5, X());
		Frame(W);
		Enter("sunbeam");
		Enter("sunbeam");
		Hit(blockage);
		Assert.Null(GameObject.Find("blockage"));
		Enter("eventSwitch1");
		Assert.True(ps.floodWater.activeSelf);
		ps.transform.position = new Vector3(0, 0, 0);
		// The nimboid also respawns the player at -5.
		Enter("nimboid");
		Assert.Equal(-5, X());
	}
}
