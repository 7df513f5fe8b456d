/*
 * Tests the level-object scripts: the big nimboid trigger, the small monster's patrol and the
 * flood. Each test sends those scripts their messages directly, with no frame loop, and then reads
 * back scale, position, the player's total force or whether the object is active.
 */
using UnityEngine;
using Xunit;
using static Host;
using static UnityEngine.KeyCode;

public class LevelObjectTests {
	/// <summary>
	/// The parent is scaled to 3 so a turn shows up as a sign flip on it. Only the trigger child
	/// gets Start.
	/// </summary>
	static (GameObject, GameObject) BigNimboid () {
		Player<playerscript>();
		GameObject parent = Thing("big nimboid");
		parent.transform.localScale = new Vector3(3, 1, 1);
		GameObject trigger = Thing("big nimboid trigger");
		trigger.transform.parent = parent.transform;
		trigger.AddComponent<bigNimboidScript>();
		trigger.SendMessage("Start");
		return (parent, trigger);
	}

	static void Stay (GameObject trigger, float x) {
		player.transform.position = new Vector3(x, 0, 0);
		trigger.SendMessage("OnTriggerStay2D", player.GetComponent<Collider2D>());
	}

	static float Push () {
		return player.GetComponent<Rigidbody2D>().totalForce.x;
	}

	[Fact]
	public void BigNimboidTurnsAndPushes () {
		(GameObject parent, GameObject trigger) = BigNimboid();
		Stay(trigger, 2);
		Assert.Equal(-3, parent.transform.localScale.x);
		// The stub's AddForce only adds up, so each Push reads the running total.
		Assert.Equal(250, Push());
		Frame(D);
		Frame(S);
		Stay(trigger, -4);
		Assert.Equal(3, parent.transform.localScale.x);
		// The total falls from 250 to 230, so the shielded push from the left added -20.
		Assert.Equal(230, Push());
	}

	[Fact]
	public void BigNimboidAtZeroDx () {
		(GameObject parent, GameObject trigger) = BigNimboid();
		Stay(trigger, 0);
		Assert.Equal(0, Push());
		Frame(D);
		Frame(S);
		Stay(trigger, 0);
		// With dx 0 and no shield, nothing is pushed. The shielded push still adds 20.
		Assert.Equal(20, Push());
	}

	[Fact]
	public void SmallMonsterTurnsAtBothEnds () {
		smallMonsterscript monster = Thing("nimboid").AddComponent<smallMonsterscript>();
		monster.speed = 0.5;
		monster.range = 2;
		// With speed 0.5 and range 2, the patrol reaches 1, turns (scale flips to 1), walks back
		// to 0 and turns again.
		float[] xs = { 0.5f, 1, 0.5f, 0, 0.5f };
		float[] scales = { -1, -1, 1, 1, -1 };
		for (int i = 0; i < 5; i++) {
			monster.gameObject.SendMessage("FixedUpdate");
			Assert.Equal((xs[i], scales[i]), (monster.transform.position.x, monster.transform.localScale.x));
		}
	}

	[Fact]
	public void Flood () {
		floodscript flood = Thing("flood").AddComponent<floodscript>();
		flood.gameObject.SendMessage("Start");
		Assert.False(flood.gameObject.activeSelf);
		flood.flood();
		Assert.True(flood.gameObject.activeSelf);
	}
}
