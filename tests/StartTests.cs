/*
 * Walks through the intro, title and first moves of a game and checks scenes, on-screen pieces,
 * playing sounds, link buttons, the idle achievement and how game counts are saved. Helpers find
 * the newest live object by name, click its renderer centre, sling the bird straight up and open
 * the pause panel with escape; Playing cuts Host.Show down to the part from "playing:" on, which
 * lists sounds.
 */
using UnityEngine;
using Xunit;

// The intro, the title, a first jump, sound and achievements.
public class StartTests {
	static GameObject Named(string name) {
		return Engine.Live().FindLast(g => g.name == name);
	}

	static void ClickOn(string name) {
		Vector3 c = Named(name).GetComponent<Renderer>().bounds.center;
		Host.Click(c.x, c.y);
	}

	static void Jump() {
		Vector3 p = Play.Bird.transform.position;
		Host.Drag(p.x, p.y, p.x, p.y - 0.5f);
		Host.Wait(1.5f);
	}

	static void Pause(string button) {
		Host.Key("escape");
		Host.Wait(1);
		ClickOn(button);
		Host.Wait(2);
	}

	// Slings the bird straight up rope after rope until something kills it.
	static void Die() {
		GameController gc = Play.Controller;
		// Up to 40 jumps while the game is still running.
		for (int i = 0; i < 40 && gc.state == gc.IN_GAME; i++) Jump();
		Assert.Equal(gc.GAME_OVER, gc.state);
	}

	static string Playing() {
		string shown = Host.Show();
		// Expects the "playing:" marker in the output.
		return shown.Substring(shown.IndexOf("playing:"));
	}

	[Fact]
	public void IntroPlaysItsFramesAndSoundsThenLoadsTheGame() {
		Play.Start();
		// The intro starts on its first frame.
		Assert.Contains("RalnozoIntro [Untagged] 0.00 0.00 intro_0", Host.Show());
		Host.Wait(1);
		string shown = Host.Show();
		Assert.DoesNotContain("intro_0", shown);
		Assert.Contains("playing: stretch", shown);
		// After one second the intro is still running; by 5.5 s the game scene has loaded.
		Assert.Equal("Intro", Engine.SceneName);
		Host.Wait(4.5f);
		Assert.Equal("Game", Engine.SceneName);
		Assert.Contains("TitleLogo", Host.Show());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AClickOrSpaceSkipsTheIntro() {
		Play.Start();
		// A click skips the intro with no wait at all.
		Host.Click(0, 0);
		Assert.Equal("Game", Engine.SceneName);
		Play.Start();
		Host.Key("space");
		Assert.Equal("Game", Engine.SceneName);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TitleShowsItsPiecesWithMusicAndATapStartsAGame() {
		Play.Title();
		string shown = Host.Show();
		foreach (string piece in new[] { "TitleLogo", "Copyright", "TouchToPlay", "ButtonLicensingIOS", "ButtonLicensingGooglePlay", "ButtonLicensingPlayMoreGames", "ButtonLicensingLogo" }) Assert.Contains(piece, shown);
		Assert.Contains("menu_music (loop)", Playing());
		Host.Click(0.5f, 0.6f);
		Host.Wait(3);
		shown = Host.Show();
		Assert.DoesNotContain("TitleLogo", shown);
		Assert.DoesNotContain("TouchToPlay", shown);
		Assert.Contains("PlayerBird", shown);
		// Starting a game fades the title music to zero volume.
		Assert.True(Named("Music Sound Object").GetComponent<AudioSource>().volume <= 0);
		Assert.Equal(Play.Controller.IN_GAME, Play.Controller.state);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ALicensingButtonOpensItsLinkInsteadOfStarting() {
		Play.Title();
		ClickOn("ButtonLicensingIOS");
		ClickOn("ButtonLicensingGooglePlay");
		ClickOn("ButtonLicensingPlayMoreGames");
		Host.Wait(1);
		Assert.True(Play.Said("DaltavikGamesAPI.OpenAppStoreLink()"));
		Assert.True(Play.Said("DaltavikGamesAPI.OpenGooglePlayLink()"));
		Assert.True(Play.Said("DaltavikGamesAPI.ShowDaltavikMoreGames()"));
		Assert.Contains("TitleLogo", Host.Show());
		// Link buttons leave the title in place.
		Assert.Equal(Play.Controller.START_MENU, Play.Controller.state);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AJumpFromThePerchToAHigherRopeShowsScoreOne() {
		Play.Game();
		string shown = Host.Show();
		foreach (string piece in new[] { "CageBG", "Rope(Clone) [Rope]", "BugMeter", "Tutorial", "Family" }) Assert.Contains(piece, shown);
		// The bird must show an idle sprite at any position.
		Assert.Matches(@"PlayerBird\(Clone\) \[PlayerBird\] \S+ \S+ bird_idle_", shown);
		Assert.Contains("digit_large_0", shown);
		Jump();
		Assert.Contains("digit_large_1", Host.Show());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SoundTogglesMuteAndUnmuteMusicAndEffects() {
		Play.Title();
		Assert.Contains("menu_music (loop), birds_ambiance (loop)", Playing());
		try {
			ClickOn("Cog");
			Host.Wait(1);
			ClickOn("music");
			ClickOn("sfx");
			// With both muted nothing plays.
			Assert.Equal("playing: -", Playing().Trim());
			Assert.Matches(@"\nmusic \[Untagged\] \S+ \S+ ButtonMusic_alt", Host.Show());
			ClickOn("sfx");
			Assert.Contains("birds_ambiance (loop)", Playing());
			ClickOn("music");
			Assert.Contains("menu_music (loop)", Playing());
			ClickOn("Cog");
			Host.Wait(1);
			Host.Key("space");
			Host.Wait(3);
			Jump();
			Assert.Contains("main (loop)", Playing());
		} finally {
			if (SoundManager.getMusicMute()) SoundManager.toggleMusic();
			if (SoundManager.getSFXMute()) SoundManager.toggleSFX();
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AMinuteAtScoreZeroUnlocksItsAchievement() {
		Play.Game();
		// The unlock comes between 53 and 59 seconds without scoring.
		Host.Wait(53);
		Assert.False(Play.Said("UnlockAchievement(waitaminute)"));
		Host.Wait(6);
		Assert.True(Play.Said("GameServices.UnlockAchievement(waitaminute)"));
		Assert.Equal(1, SaveData.isAchievementUnlocked(Achievements.id_waitaminute));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GameOverSavesTheGameCountsAndQuitOrRetryDropsThem() {
		Play.Game();
		Jump();
		// Going home from the pause drops the first jump's counts.
		Pause("home");
		Host.Key("space");
		Host.Wait(3);
		Die();
		int first = GameController.score;
		// The totals hold exactly the counts of the game that reached GAME_OVER.
		Assert.Equal(first, SaveData.getAchievementScore("total_ropes"));
		Host.Wait(2);
		Host.Key("space");
		Host.Wait(3);
		Jump();
		Pause("retry");
		Jump();
		string screen = Host.Show();
		// Splitting by a name into two parts means exactly one Family and one CageBG remain after
		// the retry.
		Assert.True(screen.Split("Family(Clone)").Length == 2 && screen.Split("CageBG(Clone)").Length == 2, screen);
		Die();
		// The retried game's counts are dropped, leaving the two finished games.
		Assert.Equal(first + GameController.score, SaveData.getAchievementScore("total_ropes"));
		Assert.Empty(Engine.Errors);
	}
}
