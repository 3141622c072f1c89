/*
 * Plays games to the end menu and checks its score displays, saved PlayerPrefs, platform buttons,
 * the pause panel, credits, the paged scores table with its name panel, exit confirmation and the
 * QA keys. Screen state is read from live objects: Shown finds the newest object whose renderer is
 * enabled, ClickOn clicks its bounds centre, Digits reads digit sprite names and Table reads the
 * TextMesh children of each score line. Calls to platform services are checked as lines printed
 * into Play.Printed, matched by Play.Said. Tests that change global sound or QA settings put them
 * back in finally blocks so later tests start alike.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The end menu, its platform buttons and the exit, pause, credits, scores and the QA keys.
public class MenuTests {
	// Slings the bird up rope after rope until it dies, then lets the end menu drop in.
	static void Die() {
		GameController gc = Play.Controller;
		// At most 30 jumps, stopping as soon as the state reaches GAME_OVER.
		for (int jump = 0; jump < 30 && gc.state != gc.GAME_OVER; jump++) {
			Vector3 p = Play.Bird.transform.position;
			Host.Drag(p.x, p.y, p.x, p.y - 0.5f);
			// Waits up to 0.8 s in 0.1 s steps, leaving early once the game is over.
			for (int i = 0; i < 8 && gc.state != gc.GAME_OVER; i++) Host.Wait(0.1f);
		}
		// Fails if 30 jumps never ended the game.
		Assert.Equal(gc.GAME_OVER, gc.state);
		// Two seconds lets the end menu drop into place.
		Host.Wait(2);
	}

	static void EndMenu(string platform = "web") {
		Play.Game(platform);
		Die();
	}

	// A game on the web whose PlayerPrefs hold a best, today's best and the day last played.
	static void GameWithPrefs(int best, int todaysBest, int dayLastPlayed) {
		// The prefs are set after the run starts but before the title and game load, so the game
		// reads them.
		Play.Start();
		PlayerPrefs.SetInt("highScore", best);
		PlayerPrefs.SetInt("todayHighscore", todaysBest);
		PlayerPrefs.SetInt("dayLastPlayed", dayLastPlayed);
		// The first space skips the intro and the second starts a game from the title, with the
		// same waits as Play.Title and Play.Game.
		Host.Key("space");
		Host.Wait(2);
		Host.Key("space");
		Host.Wait(3);
	}

	static GameObject Shown(string name) {
		// FindLast returns the newest match; a missing or disabled renderer rules an object out,
		// so hidden copies are skipped.
		return Engine.Live().FindLast(g => g.name == name && g.GetComponent<Renderer>() != null && g.GetComponent<Renderer>().enabled);
	}

	static void ClickOn(params string[] names) {
		foreach (string name in names) {
			GameObject go = Shown(name);
			Assert.True(go != null, name + " is not on screen");
			// Clicking the bounds centre hits the button wherever its pivot sits.
			Vector3 c = go.GetComponent<Renderer>().bounds.center;
			Host.Click(c.x, c.y);
		}
	}

	// The digits a score display shows, read from its digit sprites.
	static string Digits(string name) {
		string shown = "";
		// Children are read in order, so digit sprites named with 1 then 2 give "12".
		foreach (Transform digit in Engine.Live().FindLast(g => g.name == name).transform) {
			Sprite s = digit.GetComponent<SpriteRenderer>().sprite;
			// A null sprite becomes an empty name and fails the match; only the single digit after
			// the prefix is kept.
			Match m = Regex.Match(s == null ? "" : s.name, @"^digit_(?:small_|large_|anim)(\d)");
			if (m.Success) shown += m.Groups[1].Value;
		}
		return shown;
	}

	// The scores table as shown: one "rank name score" string per line, top first.
	static List<string> Table() {
		List<string> lines = new List<string>();
		foreach (GameObject line in Engine.Live()) {
			if (line.name != "HighScoreLine(Clone)") continue;
			// Joins the trimmed Rank, Name and Score texts with spaces, e.g. "1. " then a name
			// then a score.
			lines.Add(string.Join(" ", new[] { "Rank", "Name", "Score" }.Select(part => line.transform.Find(part).GetComponent<TextMesh>().text.Trim())));
		}
		return lines;
	}

	[Fact]
	public void EndMenuShowsScoresSavesTheBestAndSpaceStartsANewGame() {
		EndMenu();
		int score = GameController.score;
		string screen = Host.Show();
		// The main menu must have come to rest at 0, 0.
		Assert.Contains("MainMenu(Clone) [Menu] 0.00 0.00", screen);
		// On a fresh prefs file the first game's score is also the best.
		Assert.Equal(score.ToString(), Digits("ScoreDisplayMenu(Clone)"));
		Assert.Equal(score.ToString(), Digits("HighScoreDisplay(Clone)"));
		Assert.Contains("NewBestStar", screen);
		// Each button name must start a line and be followed by its tag bracket.
		foreach (string button in new[] { "play", "scores", "apple_store", "google_store", "ralnozo" }) Assert.Contains("\n" + button + " [", screen);
		Assert.Equal(score, PlayerPrefs.GetInt("highScore"));
		Assert.Equal(score, PlayerPrefs.GetInt("todayHighscore"));
		Assert.True(Play.Said("SpilGamesAPI.ScoreSubmit(" + score + ")"));
		// The first award is sent only when the score is above 4.
		Assert.Equal(score > 4, Play.Said("SpilGamesAPI.AwardSubmit(award1)"));
		// Any word-character board id is accepted before the score.
		Assert.Contains(Play.Printed, line => Regex.IsMatch(line, @"^GameServices\.SubmitScore\(\w+, " + score + @"\)$"));
		Host.Key("space");
		Host.Wait(1);
		Assert.Equal(Play.Controller.IN_GAME, Play.Controller.state);
		// The in-game display must restart at 0.
		Assert.Equal("0", Digits("ScoreDisplay"));
		// An end menu whose play button is gone starts the new game by itself.
		Die();
		// Removing the play button must still leave a way into a new game.
		Object.Destroy(Shown("play"));
		Host.Wait(1);
		Assert.Equal(Play.Controller.IN_GAME, Play.Controller.state);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TodaysBestLastsTheDayAndALowerScoreKeepsTheBestWithoutAStar() {
		// Today's best lasts only while dayLastPlayed matches this day.
		int today = TimeStamp.getDayOfYear();
		GameWithPrefs(99, 2, today);
		Assert.Contains("Today", Host.Show());
		// today % 366 + 1 is always another day, e.g. 366 gives 1 and 40 gives 41, so today's best
		// is cleared.
		GameWithPrefs(99, 2, today % 366 + 1);
		Assert.DoesNotContain("Today", Host.Show());
		Die();
		// Dying well below 99 keeps the stored best and earns no star.
		Assert.Equal("99", Digits("HighScoreDisplay(Clone)"));
		Assert.DoesNotContain("NewBestStar", Host.Show());
		Assert.Equal(99, PlayerPrefs.GetInt("highScore"));
		// Today's best is replaced by this game's score after the reset.
		Assert.Equal(GameController.score, PlayerPrefs.GetInt("todayHighscore"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CogEscapeOrBackgroundPausesAndThePanelContinuesRetriesOrGoesHome() {
		Play.Game();
		GameController gc = Play.Controller;
		Vector3 p = Play.Bird.transform.position;
		// Jumping and waiting 0.2 s leaves the bird mid-flight, so a frozen position shows the
		// pause.
		Host.Drag(p.x, p.y, p.x, p.y - 0.5f);
		Host.Wait(0.2f);
		ClickOn("Cog");
		Vector3 flying = Play.Bird.transform.position;
		Host.Wait(1);
		string paused = Host.Show();
		// With timeScale 0 the bird stays exactly where it was when the cog was clicked.
		Assert.True(gc.isPaused && Time.timeScale == 0 && Play.Bird.transform.position == flying);
		Assert.Contains("PauseMenu", paused);
		// The in-game music stops while paused.
		Assert.DoesNotContain("main (loop)", paused);
		ClickOn("cont");
		Host.Wait(1);
		Assert.True(!gc.isPaused && Time.timeScale == 1 && Play.Bird.transform.position != flying);
		Assert.Contains("main (loop)", Host.Show());
		Host.Key("escape");
		Host.Wait(1);
		// Escape during play pauses instead of asking to exit.
		Assert.True(gc.isPaused && !Play.Said("ShowExitConfirm"));
		ClickOn("retry");
		Host.Wait(1);
		Assert.True(!gc.isPaused && gc.state == gc.IN_GAME && GameController.score == 0);
		// Sending the app to the background must pause too.
		Engine.ApplicationPause(true);
		Host.Wait(1);
		Assert.True(gc.isPaused);
		ClickOn("home");
		Host.Wait(1);
		Assert.True(!gc.isPaused && gc.state == gc.START_MENU);
		Assert.Contains("TitleLogo", Host.Show());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CogOnTheTitleOpensCreditsWithTogglesLogoAndRestoreAndHomeOrCogClosesThem() {
		Play.Title("android");
		GameController gc = Play.Controller;
		ClickOn("Cog");
		Host.Wait(1);
		Assert.Equal(gc.CREDITS, gc.state);
		// Mute toggles persist, so finally unmutes both even if a check fails.
		try {
			// ClickOn clicks the names in order.
			ClickOn("music", "sfx");
			string muted = Host.Show();
			Assert.Contains("ButtonMusic_alt", muted);
			Assert.Contains("ButtonSFX_alt", muted);
			Assert.DoesNotContain("menu_music", muted);
			ClickOn("music", "sfx");
			Assert.DoesNotContain("_alt", Host.Show());
		} finally {
			if (SoundManager.getMusicMute()) SoundManager.toggleMusic();
			if (SoundManager.getSFXMute()) SoundManager.toggleSFX();
		}
		ClickOn("restore_purchase", "ralnozo");
		Assert.True(Play.Said("GameServices.RestoreInApp(): nothing bought") && Play.Said("CrossPromotion.OpenMoreRalnozo()"));
		ClickOn("home");
		Host.Wait(1.5f);
		Assert.Equal(gc.START_MENU, gc.state);
		Assert.DoesNotContain("Credits", Host.Show());
		// The cog opens the credits as well as closing them.
		ClickOn("Cog");
		Host.Wait(1.2f);
		Assert.Contains("Credits", Host.Show());
		ClickOn("Cog");
		Host.Wait(1.5f);
		Assert.Equal(gc.START_MENU, gc.state);
		Assert.DoesNotContain("Credits", Host.Show());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CogOnTheEndMenuOpensCreditsOverItsPlayButtonAndCogClosesThem() {
		EndMenu();
		GameController gc = Play.Controller;
		ClickOn("Cog");
		Host.Wait(1.2f);
		// Space while credits are open must not start a game.
		Host.Key("space");
		Assert.Equal(gc.CREDITS, gc.state);
		Assert.Contains("Credits", Host.Show());
		ClickOn("Cog");
		Host.Wait(1.5f);
		Assert.Equal(gc.GAME_OVER, gc.state);
		Assert.DoesNotContain("Credits", Host.Show());
		ClickOn("play");
		Host.Wait(0.5f);
		Assert.Equal(gc.IN_GAME, gc.state);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ScoresButtonOpensTheTableWithPagesAndTheNamePanelSendsTheBest() {
		// Eleven filler entries mean the table spreads over a second page.
		for (int i = 0; i < 11; i++) HighScore.instance.Submit("FILLER", 0, 0);
		EndMenu();
		int best = GameController.scoreHigh;
		ClickOn("scores");
		Host.Wait(0.2f);
		Assert.Equal(best.ToString(), Digits("BestScoreDisplay(Clone)"));
		// A page holds ten lines.
		Assert.Equal(10, Table().Count);
		Assert.StartsWith("1. ", Table()[0]);
		// On the first page only the next arrow shows.
		Assert.True(Shown("next_score") != null && Shown("prev_score") == null);
		ClickOn("next_score");
		Host.Wait(0.2f);
		Assert.StartsWith("11. ", Table()[0]);
		ClickOn("prev_score");
		Host.Wait(0.2f);
		Assert.StartsWith("1. ", Table()[0]);
		ClickOn("SubmitPanel(Clone)");
		// Letters are upper-cased, the digit and the space aren't taken, backspace drops the C and
		// input stops at twelve letters, giving ABDEFGHIJKLM.
		Host.Type("ab1 c");
		Host.Key("backspace");
		Host.Type("defghijklmnopq");
		// The trailing bar is the input cursor.
		Assert.Equal("ABDEFGHIJKLM", Shown("NameInput(Clone)").GetComponent<TextMesh>().text.TrimEnd('|'));
		ClickOn("submit_score");
		Host.Wait(0.2f);
		Assert.True(Play.Said("HighScore.Submit(ABDEFGHIJKLM, " + best + ", 0)"));
		Assert.Contains(Table(), line => line.EndsWith(" ABDEFGHIJKLM " + best));
		Assert.Null(Shown("SubmitPanel(Clone)"));
		ClickOn("home");
		Host.Wait(0.2f);
		Assert.Equal(Play.Controller.GAME_OVER, Play.Controller.state);
		// Home closes the table but leaves the end menu state.
		Assert.True(Table().Count == 0 && Shown("ScoresScreen(Clone)") == null);
		ClickOn("scores");
		Host.Wait(0.2f);
		// Once the best is sent the name panel stays away.
		Assert.Null(Shown("SubmitPanel(Clone)"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void NamePanelShowsForAnUnsentStoredBestAndNotOnceItIsSent() {
		// A stored best of 99 that this game won't beat is what the panel offers to send.
		GameWithPrefs(99, 0, TimeStamp.getDayOfYear());
		Die();
		ClickOn("scores");
		Host.Wait(0.2f);
		ClickOn("SubmitPanel(Clone)");
		Host.Type("zed");
		// Submit and home are clicked in one pass with no wait between.
		ClickOn("submit_score", "home");
		Assert.True(Play.Said("HighScore.Submit(ZED, 99, 0)"));
		ClickOn("scores");
		Host.Wait(0.2f);
		Assert.Null(Shown("SubmitPanel(Clone)"));
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData("web", "apple_store google_store ralnozo", "DaltavikGamesAPI.OpenAppStoreLink()|DaltavikGamesAPI.OpenGooglePlayLink()|GameAPI.Branding.getLink('ralnozo')|more Ralnozo clicked, web")]
	[InlineData("android", "remove_ads ralnozo scores achievements share google_plus google_plus", "GameServices.RemoveAdsInApp(): not paid|CrossPromotion.OpenMoreRalnozo()|ShowLeaderboard(google_leaderboard)|ShowAchievements()|SocialShareWithScreenshot(Generic, Phew!|ForceSignIn()|ForceSignOut()")]
	[InlineData("ios", "facebook twitter scores", "SocialShareWithScreenshot(Facebook, Phew!|SocialShareWithScreenshot(Twitter, Phew!|ShowLeaderboard(ios_leaderboard)")]
	public void EndMenuPlatformButtonsDoTheirActions(string platform, string buttons, string calls) {
		EndMenu(platform);
		ClickOn(buttons.Split(' '));
		foreach (string call in calls.Split('|')) Assert.True(Play.Said(call), call);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EscapeOnTheTitleOrEndMenuAsksToExitAndTheConfirmQuits() {
		Play.Title();
		// Escape on the title must make Host.Run return false and print both the exit confirm and
		// the quit.
		Assert.True(Host.Run("key escape") == false && Play.Said("GameServices.ShowExitConfirm()") && Play.Said("Application.Quit()"));
		EndMenu();
		// A new run starts with no quit requested.
		Assert.False(Engine.QuitRequested);
		Assert.False(Host.Run("key escape"));
		Assert.True(Play.Said("GameServices.ShowExitConfirm()") && Play.Said("Application.Quit()"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void QaKeysSubmitATestScoreAndTheFiveAwards() {
		Play.Title();
		// The six QA keys together send a test score of 101 and the five awards.
		foreach (string key in new[] { "a", "s", "d", "f", "g", "h" }) Host.Key(key);
		Assert.True(Play.Said("SpilGamesAPI.ScoreSubmit(101)"));
		for (int i = 1; i <= 5; i++) Assert.True(Play.Said("SpilGamesAPI.AwardSubmit(award" + i + ")"), "award" + i);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void QaKeysDoNothingWithTheQaFlagOff() {
		Play.Title();
		SpilGamesAPI.QA_DEBUG = false;
		try {
			foreach (string key in new[] { "a", "s", "d", "f", "g", "h" }) Host.Key(key);
		} finally {
			// The flag is set back on so later tests keep the QA keys.
			SpilGamesAPI.QA_DEBUG = true;
		}
		Assert.False(Play.Said("ScoreSubmit") || Play.Said("AwardSubmit"));
		Assert.Empty(Engine.Errors);
	}
}
