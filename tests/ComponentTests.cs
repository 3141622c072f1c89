/*
 * Plays the game through the Play and Host helpers. Each test starts a game with Play.Game(), acts
 * on the camera, feathers, death line or foliage, lets time pass with Host.Wait, checks the
 * outcome, and finally checks that Engine.Errors stayed empty.
 */
using UnityEngine;
using Xunit;

// Camera shake, feathers and fading stars, the death line, foliage.
public class ComponentTests {
	[Fact]
	public void TheCameraSettlesBackAfterAShake() {
		Play.Game();
		Transform cam = Camera.main.transform;
		Vector3 start = cam.position;
		Play.Controller.shakeScreen();
		Host.Wait(0.1f);
		Assert.NotEqual(start, cam.position);
		Host.Wait(1);
		// After a second the camera must be back within 0.001 of where it started, not just near
		// it.
		Assert.True(Vector3.Distance(start, cam.position) < 0.001f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ALeafLeavesBelowTheScreenAndAFadingStarGoesBackToItsPool() {
		Play.Game();
		Play.Controller.addLeaf(1, Vector3.zero, Vector3.one);
		Play.Controller.addFadingStar(Vector3.zero);
		GameObject leaf = Assert.Single(GameObject.FindGameObjectsWithTag("Feather"), f => f.name.StartsWith("Leaf"));
		Assert.Empty(Generator.fadingStars);
		Host.Wait(8);
		// A destroyed object compares equal to null, so this passes once the leaf has been
		// removed, while the star has been returned to Generator.fadingStars with its renderer
		// off.
		Assert.True(leaf == null);
		GameObject star = Assert.Single(Generator.fadingStars);
		Assert.False(star.GetComponent<Renderer>().enabled);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheDeathLineKillsABirdThatTouchesIt() {
		Play.Game();
		Assert.True(GameObject.FindWithTag("DeathLine").transform.position.y < Play.Controller.edgeBtm);
		GameObject.FindWithTag("DeathLine").transform.position = Play.Bird.transform.position;
		Host.Wait(0.05f);
		Assert.True(Play.Bird.GetComponent<BirdControl>().isDead);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FoliageKeepsCoveringBothWallsAsTheViewClimbs() {
		Play.Game();
		Vector3 onBird = Play.Bird.transform.localPosition;
		Generator gen = GameObject.FindWithTag("GameController").GetComponent<Generator>();
		for (int i = 0; i < 10; i++) gen.createFlyStatic(onBird, Play.Controller.GetMasterTransform());
		Host.Wait(5);
		Assert.True(GameController.score >= 8);
		foreach (float side in new[] { -1f, 1f }) {
			// For side -1 and then 1, some foliage must lie on that side of x = 0 and span
			// edgeTop, with its bounds' min.y below that edge and max.y above it.
			Assert.Contains(GameObject.FindGameObjectsWithTag("Foliage"), f => {
				Bounds b = f.GetComponent<Renderer>().bounds;
				return b.center.x * side > 0 && b.min.y < Play.Controller.edgeTop && b.max.y > Play.Controller.edgeTop;
			});
		}
		Assert.Empty(Engine.Errors);
	}
}
