using UnityEngine;
using Xunit;

public class SmokeTests {
	[Fact]
	public void AJumpScoresOne() {
		Play.Game();
		Vector3 p = Play.Bird.transform.position;
		Host.Drag(p.x, p.y, p.x, p.y - 0.5f);
		Host.Wait(2);
		Assert.Equal(1, GameController.score);
		Assert.Empty(Engine.Errors);
	}
}
