/*
 * Checks rules below the screens by calling the game's static code directly: the random helper's
 * range, the sling angle maths, achievement unlocking and saving, grind totals, non-repeating
 * sound effects and the generator's pattern rows. Most tests begin with Play.Start for a fresh run
 * on its own PlayerPrefs file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The rules that the start, the play and the achievements rest on.
public class RuleTests {
	[Fact]
	public void RandomDistributionStaysInsideItsBoundsAndReachesBothEnds() {
		Play.Start();
		foreach (int n in new[] { 1, 3 }) {
			HashSet<int> drawn = new HashSet<int>();
			// 2000 draws per shape value must hit exactly -1, 0, 1 and 2, so both bounds are
			// inclusive.
			for (int i = 0; i < 2000; i++) drawn.Add(Utils.randomDistribution(-1, 2, n));
			Assert.Equal(new[] { -1, 0, 1, 2 }, drawn.OrderBy(v => v));
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void APullStraightDownAimsStraightUp() {
		// From (0.2, -1) to (0.2, -0.5) points straight up, giving 90 degrees.
		float angle = Utils.degrees(new Vector2(0.2f, -1f), new Vector2(0.2f, -0.5f));
		Assert.Equal(90f, angle, 3);
		// At 90 degrees a length of 0.8 gives (0, 0.8).
		Vector2 v = Utils.vectorFromAngle(angle, 0.8f);
		Assert.Equal(0f, v.x, 3);
		Assert.Equal(0.8f, v.y, 3);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AnAchievementUnlocksOnceAndIsKeptForTheNextRun() {
		Play.Start();
		string prefs = Path.GetTempFileName();
		// A named prefs file lets the second Host.Start reload what the first saved.
		Host.Start("web", prefs, 1);
		Achievements.achievementHandler(Achievements.id_hurdleabigbird);
		// The repeat call in the same run and the one in the next run must print no second unlock.
		Achievements.achievementHandler(Achievements.id_hurdleabigbird);
		Host.Start("web", prefs, 1);
		Achievements.achievementHandler(Achievements.id_hurdleabigbird);
		Assert.Equal(1, SaveData.isAchievementUnlocked(Achievements.id_hurdleabigbird));
		Assert.Single(Play.Printed, line => line == "GameServices.UnlockAchievement(hurdleabigbird)");
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AGamesCountsAreAddedToTheTotalsOnce() {
		Play.Start();
		Achievements.resetGrindNumbers();
		Achievements.ropeCountHandler();
		Achievements.bugCountHandler();
		Achievements.leafCountHandler();
		Achievements.saveGrindNumbers();
		// Saving twice must not add the single rope, bug and leaf a second time.
		Achievements.saveGrindNumbers();
		foreach (string total in new[] { "total_ropes", "total_bugs", "total_leaves" }) Assert.Equal(1, SaveData.getAchievementScore(total));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AnEffectAskedNotToRepeatPlaysOnceUntilItEnds() {
		Play.Start();
		for (int i = 0; i < 2; i++) {
			// The last argument asks crazy_laugh not to repeat while it plays; jump may repeat.
			SoundManager.PlaySFX(SoundManager.SFXTypes.crazy_laugh, 1f, 1f, false, true);
			SoundManager.PlaySFX(SoundManager.SFXTypes.jump, 1f, 1f, false, false);
		}
		Assert.Single(Regex.Matches(Host.Show(), "crazy_laugh"));
		Assert.Equal(2, Regex.Matches(Host.Show(), "jump").Count);
		// After 1.1 s the first laugh has ended, so a new one plays and only one shows.
		Host.Wait(1.1f);
		SoundManager.PlaySFX(SoundManager.SFXTypes.crazy_laugh, 1f, 1f, false, true);
		Assert.Single(Regex.Matches(Host.Show(), "crazy_laugh"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EveryPatternRowHasFiveKnownEntries() {
		Play.Start();
		GeneratorPatterns patterns = new GameObject("Patterns").AddComponent<GeneratorPatterns>();
		// Known codes are the values of GameController's public R_ constants plus "-" for an empty
		// cell.
		HashSet<string> known = new HashSet<string>(typeof(GameController).GetFields(BindingFlags.Public | BindingFlags.Static)
			.Where(f => f.IsLiteral && f.Name.StartsWith("R_")).Select(f => f.GetRawConstantValue().ToString())) { "-" };
		List<string> rows = new List<string>(patterns.GetStartSet()) { patterns.GetHalfObj() };
		for (int level = 1; level <= 4; level++) {
			rows.AddRange(patterns.GetChaserSet(level));
			// Forty calls per level alternate the flag, so both variants are checked.
			for (int i = 0; i < 40; i++) rows.AddRange(patterns.GetSet3(level, i % 2 == 0));
		}
		foreach (string row in rows) {
			string[] entries = row.Split(',');
			Assert.Equal(5, entries.Length);
			Assert.All(entries, e => Assert.Contains(e, known));
			// Fatties and still birds have their x scaled by 1.5, so only the middle columns keep them on screen.
			Assert.All(new[] { 0, 4 }, col => Assert.DoesNotContain(entries[col], new[] { "7", "11" }));
		}
		Assert.Empty(Engine.Errors);
	}
}
