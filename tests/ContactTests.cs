/*
 * Runs whole games through Play and Host and checks what follows when the bird touches things:
 * bugs it lands on are eaten and counted, ten bugs start an invincible boost, hazards made by the
 * Generator kill it, and a fairy decides which continue offer follows a death. Each test starts a
 * fresh game with Play.Game, spawns objects at the bird's local position under the master
 * transform, lets time pass with Host.Wait, then checks live objects, sprite names, printed lines
 * and GameController state. The helper properties look their objects up again on every access, so
 * they follow the new bird and controller after each restart.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The bird's contacts with bugs, hazards and the fairy, and what follows them.
public class ContactTests {
	static BirdControl Bc { get { return Play.Bird.GetComponent<BirdControl>(); } }
	static Generator Gen { get { return GameObject.FindWithTag("GameController").GetComponent<Generator>(); } }
	static Transform Master { get { return Play.Controller.GetMasterTransform(); } }
	static Vector3 OnBird { get { return Play.Bird.transform.localPosition; } }
	static GameObject Named(string name) { return Engine.Live().Find(g => g.name == name); }
	static string Sprite(GameObject go) { return go.GetComponent<SpriteRenderer>().sprite.name; }
	/// <summary>
	/// Counts lines of Host.Show that begin with the name and a space, so each live copy of a clone
	/// counts once and a longer name sharing the prefix does not.
	/// </summary>
	static int Shown(string name) { return Host.Show().Split('\n').Count(l => l.StartsWith(name + " ")); }

	// Slings the perched bird with a pull of 0.5 down (dx sideways aims it the other way), then waits.
	static void Jump(float dx, float wait = 2f) {
		Vector3 p = Play.Bird.transform.position;
		// The drag starts on the bird itself so the press lands on it.
		Host.Drag(p.x, p.y, p.x + dx, p.y - 0.5f);
		Host.Wait(wait);
	}

	static void ClickOn(string name) {
		Vector3 p = Named(name).transform.position;
		Host.Click(p.x, p.y);
	}

	// A starving flyer dropped onto the perched bird; set up on the bird's rope, so a continue clears it.
	static void KillBird() {
		Gen.createEmaciatedFlyer(OnBird, Master, 1, Bc.ropeID);
		// Two seconds lets the death play out before callers look for continue buttons.
		Host.Wait(2);
	}

	[Fact]
	public void JumpedIntoBugsAreEatenAndCountedOnTheMeterAndAWormFlinchesFromTheLandingBird() {
		Play.Game();
		// Taken before any jump; Unity's == treats a destroyed object as null, which the later
		// checks rely on.
		GameObject spider = GameObject.FindWithTag("Spider"), fly = GameObject.FindWithTag("Fly"), worm = GameObject.FindWithTag("Worm");
		float wormX = worm.transform.position.x;
		// Two jumps pulled 0.2 sideways are expected to land on the spider and the fly.
		Jump(0.2f);
		Jump(0.2f);
		Assert.True(spider == null && fly == null);
		Assert.Equal(2, Play.Controller.GetBugCount());
		Assert.Equal(2, Shown("MeterCell(Clone)"));
		// The longer wait gives the worm time to react to the third landing.
		Jump(0.2f, 2.5f);
		Assert.StartsWith("worm_crawl", Sprite(worm));
		// The worm must have moved more than 0.1 to the right; the message shows both x values on
		// failure.
		Assert.True(worm.transform.position.x > wormX + 0.1f, worm.transform.position.x + " vs " + wormX);
		// A spider whose first rope is gone walks on along the other.
		RopeDisplay rope = Bc.GetRopeDisplay();
		// The type pattern skips Rope-tagged objects without a RopeDisplay and any rope with the
		// bird's id.
		GameObject gone = GameObject.FindGameObjectsWithTag("Rope").First(r => r.GetComponent<RopeDisplay>() is RopeDisplay rd && rd.id != rope.id);
		// The spider starts at x 0.9 on the bird's height with the doomed rope first in its list.
		Gen.createSpiderCrawler(new Vector3(0.9f, OnBird.y, 0), rope.leftEndV3, rope.rightEndV3, Master, new List<GameObject> { gone, rope.gameObject }, rope.id);
		Object.Destroy(gone);
		// FindLast picks the spider just made rather than one from the starting layout.
		GameObject walker = Engine.Live().FindLast(g => g.tag == "Spider");
		Host.Wait(0.3f);
		// Moving from 0.9 to below 0.8 within 0.3 s shows it kept walking.
		Assert.True(walker.transform.localPosition.x < 0.8f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheTenthBugBoostsTheBirdThroughEnemiesToTheNextSafeRope() {
		Play.Game();
		// Ten static flies on the bird fill the meter in a single second.
		for (int i = 0; i < 10; i++) Gen.createFlyStatic(OnBird, Master);
		Host.Wait(1);
		Assert.True(Play.Controller.boostBird && Bc.invincible);
		// A flyer 0.7 above the bird, which would kill it without the boost.
		Gen.createEmaciatedFlyer(OnBird + new Vector3(0, 0.7f, 0), Master, 1, 99);
		GameObject flyer = Named("EmaciatedFlyer(Clone)");
		Host.Wait(0.3f);
		Assert.StartsWith("flyer_dead", Sprite(flyer));
		// No safe rope scores, not even the one that ends the boost.
		for (int frame = 0; frame < 180; frame++) {
			int score = GameController.score;
			Host.Wait(Engine.FrameTime);
			if (GameController.score > score) Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("Rope"), r => r.GetComponent<RopeDisplay>() is RopeDisplay rd && rd.id == Bc.ropeID && rd.isSafe);
		}
		Assert.True(GameController.score >= 8);
		Assert.False(Play.Controller.boostBird || Bc.invincible || Bc.isDead);
		Assert.True(Bc.onGround && Bc.GetRopeDisplay().isSafe);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AStarvingBirdPecksTheBirdWhichDiesDropsAndTheEndMenuFollows() {
		Play.Game();
		// Four jumps pulled to the right aim left; the fifth waits only 0.4 s so the death is
		// checked before the fall.
		for (int i = 0; i < 4; i++) Jump(-0.2f);
		Jump(-0.2f, 0.4f);
		Assert.True(Bc.isDead);
		Assert.StartsWith("bird_dead", Sprite(Play.Bird));
		Host.Wait(3);
		Assert.True(Play.Bird.transform.position.y < Play.Controller.edgeBtm);
		Assert.Equal(Play.Controller.GAME_OVER, Play.Controller.state);
		// Precision 1 lets the menu's y be within rounding of 0.
		Assert.Equal(0f, GameObject.FindWithTag("Menu").transform.position.y, 1);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FlyersFlyBysFattiesChasersAndRubbishKillOnTouch() {
		var hazards = new Dictionary<string, System.Action> {
			{ "flyer", () => Gen.createEmaciatedFlyer(OnBird, Master, 1, 99) },
			{ "fly-by", () => Gen.createEmaciatedFlyby(OnBird, Master, 99) },
			{ "fatty", () => { RopeDisplay r = Bc.GetRopeDisplay(); Gen.createEmaciatedFatty(OnBird, r.leftEndV3, r.rightEndV3, Master, new List<GameObject> { r.gameObject }, 99); } },
			{ "chaser", () => { RopeDisplay r = Bc.GetRopeDisplay(); Gen.createEmaciatedChaser(OnBird, r.leftEndV3, r.rightEndV3, Master, new List<GameObject> { r.gameObject }); } },
			{ "rubbish", () => Gen.createRubbish(OnBird, Master) },
		};
		// Each hazard gets its own fresh game so an earlier death doesn't carry over; the key
		// labels a failure.
		foreach (var hazard in hazards) {
			Play.Game();
			hazard.Value();
			Host.Wait(0.2f);
			Assert.True(Bc.isDead, hazard.Key);
			Assert.Empty(Engine.Errors);
		}
		// A fly-by that starts on the right half crosses the screen leftward.
		Play.Game();
		// Starts at x 0.6, one unit above the bird so it doesn't hit it.
		Gen.createEmaciatedFlyby(new Vector3(0.6f, OnBird.y + 1f, 0), Master, 99);
		Host.Wait(0.5f);
		// After 0.5 s its x must be below 0.5, on the left half.
		Assert.True(Named("EmaciatedFlyby(Clone)").transform.localPosition.x < 0.5f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ACollectedFairyGivesTheLuckyBugAndYesOnDeathFliesTheBirdBackIntoTheGame() {
		Play.Game();
		Gen.createFairy(OnBird, Master);
		Host.Wait(0.2f);
		// A fairy touching the bird is collected at once and leaves no Fairy-tagged object.
		Assert.Null(GameObject.FindWithTag("Fairy"));
		Assert.Equal(1, Shown("LuckyBugIcon(Clone)"));
		KillBird();
		// The No button shows the continue menu appeared instead of the end menu.
		Assert.NotNull(Named(BasicButton.CONTINUE_NO));
		ClickOn(BasicButton.CONTINUE_YES);
		Host.Wait(3);
		Assert.True(Bc.onGround && !Bc.isDead);
		Assert.Null(Named("ContinueMenu(Clone)"));
		// A straight jump after continuing must score 1.
		Jump(0);
		Assert.Equal(1, GameController.score);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void NoOnTheContinueMenuEndsTheGame() {
		Play.Game();
		Gen.createFairy(OnBird, Master);
		Host.Wait(0.2f);
		KillBird();
		ClickOn(BasicButton.CONTINUE_NO);
		Host.Wait(2);
		Assert.Equal(Play.Controller.GAME_OVER, Play.Controller.state);
		Assert.NotNull(GameObject.FindWithTag("Menu"));
		Assert.Null(Named("ContinueMenu(Clone)"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void OnlyOnMobileAFairySeenButMissedOffersAVideoAdContinue() {
		foreach (string platform in new[] { "web", "android" }) {
			Play.Game(platform);
			// Placed 0.8 to the side and 0.6 below the bird, so it is seen but not touched.
			Gen.createFairy(OnBird + new Vector3(0.8f, -0.6f, 0), Master);
			Host.Wait(0.2f);
			KillBird();
			bool mobile = platform == "android";
			// On android the ad continue appears; on web the end menu comes straight away.
			Assert.Equal(mobile, Named(BasicButton.CONTINUE_YES_AD) != null);
			Assert.Equal(!mobile, GameObject.FindWithTag("Menu") != null);
			if (mobile) {
				ClickOn(BasicButton.CONTINUE_YES_AD);
				Assert.True(Play.Said("GameServices.ShowVideoAd()"));
				Host.Wait(3);
				Assert.True(Bc.onGround && !Bc.isDead);
				Assert.Equal(Play.Controller.IN_GAME, Play.Controller.state);
			}
			Assert.Empty(Engine.Errors);
		}
	}
}
