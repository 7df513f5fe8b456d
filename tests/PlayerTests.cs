using UnityEngine;
using Xunit;
using static Host;

public class PlayerTests {
	static Sprite Sprite () {
		return player.GetComponent<SpriteRenderer>().sprite;
	}

	static GameObject GrabZipline (float angle) {
		GameObject zipTrigger = Thing("zip trigger");
		zipTrigger.transform.parent = player.transform;
		zipTrigger.AddComponent<zipTriggerScript>();
		zipTrigger.SendMessage("Start");
		GameObject zipline = Thing("zipline");
		zipline.transform.rotation = Quaternion.Euler(0, 0, angle);
		zipTrigger.SendMessage("OnTriggerEnter2D", zipline.GetComponent<Collider2D>());
		Frame(KeyCode.Z);
		return zipTrigger;
	}

	[Fact]
	public void Walk () {
		playerscript ps = Player<playerscript>();
		Frame(KeyCode.RightArrow);
		Assert.Equal(1, ps.transform.position.x, 3);
		Assert.False(ps.direction);
		Assert.Equal(-1, ps.transform.localScale.x);
		Frame(KeyCode.LeftArrow);
		Assert.Equal(0, ps.transform.position.x, 3);
		Assert.True(ps.direction);
		Assert.Equal(1, ps.transform.localScale.x);
		Frame(KeyCode.D);
		Frame(KeyCode.W);
		Frame(KeyCode.W, KeyCode.LeftArrow);
		Assert.True(ps.isHiding);
		Assert.Equal(0, ps.transform.position.x, 3);
		Frame(KeyCode.D);
		GrabZipline(0);
		Frame(KeyCode.LeftArrow);
		Assert.True(ps.onZipline);
		Assert.Equal(1, ps.transform.position.x, 3);
	}
}
