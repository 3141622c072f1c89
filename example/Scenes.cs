// The host's scenes: builds the intro and "Game" scenes, and every prefab that the scripts instantiate,
// from blank placeholder sprites (a name and a size in world units), with the tags, names, links and
// sprite arrays that the code looks up.
using UnityEngine;

/// <summary>
/// Build compares the scene name against these two; Host.Start loads INTRO first.
/// </summary>
public static class Scenes {
	public const string INTRO = "Intro";
	public const string GAME = "Game";

	// Called by the engine stand-in when a scene loads; what it builds wakes together afterwards.
	public static void Build(string name) {
		// Any other scene name builds nothing at all.
		if (name == INTRO) {
			buildIntro();
		} else if (name == GAME) {
			buildGame();
		}
	}

	//-------------------------------------------
	// helpers
	//-------------------------------------------

	static Sprite[] frames(string name, int count, float w, float h) {
		// Frames are named name_0 to name_(count-1), all the same size; frames("intro", 69, ...)
		// gives intro_0 to intro_68. Callers read s[0], so count must be at least 1.
		Sprite[] s = new Sprite[count];
		for (int i = 0; i < count; i++) {
			s[i] = new Sprite(name + "_" + i, w, h);
		}
		return s;
	}

	// An object showing a sprite, tagged.
	static GameObject sprite(string name, string tag, Sprite s) {
		// The SpriteRenderer is the Renderer that Host.Show finds; Show prints the sprite's name,
		// or "-" when the sprite is null.
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.AddComponent<SpriteRenderer>().sprite = s;
		return go;
	}

	static GameObject sprite(string name, float w, float h) {
		return sprite(name, "Untagged", new Sprite(name, w, h));
	}

	static GameObject sprite(string name, string tag, float w, float h) {
		return sprite(name, tag, new Sprite(name, w, h));
	}

	// A trigger box the size of the sprite already shown.
	static GameObject trigger(GameObject go) {
		// No size is set here. Every caller passes in an object just made by sprite(...), so a
		// renderer with a sprite is already on it.
		go.AddComponent<BoxCollider2D>().isTrigger = true;
		return go;
	}

	// An unseen trigger box.
	static GameObject box(string name, string tag, float w, float h) {
		// There is no renderer, so Host.Show never lists the box. The size has to be set by hand
		// because there is no sprite to match.
		GameObject go = new GameObject(name);
		go.tag = tag;
		BoxCollider2D b = go.AddComponent<BoxCollider2D>();
		b.size = new Vector2(w, h);
		b.isTrigger = true;
		return go;
	}

	/// <summary>
	/// Every prefab field is set from what this returns, not from the object it was given.
	/// </summary>
	static GameObject prefab(GameObject go) {
		return Engine.Prefab(go);
	}

	static void child(GameObject parent, GameObject c, float x, float y) {
		// Passing false keeps the child's own local values rather than its world position; the
		// next line then places it relative to the parent.
		c.transform.SetParent(parent.transform, false);
		c.transform.localPosition = new Vector3(x, y, 0);
	}

	/// <summary>
	/// A TextMesh with no Renderer would be skipped by Host.Show. The MeshRenderer lets Show print
	/// the text in quotes.
	/// </summary>
	static GameObject text(string name, string s) {
		GameObject go = new GameObject(name);
		go.AddComponent<TextMesh>().text = s;
		go.AddComponent<MeshRenderer>();
		return go;
	}

	/// <summary>
	/// The button gets four sprites of one size. button("ButtonYes") gives ButtonYes (shown now,
	/// and used as up_sprite), ButtonYes_over, ButtonYes_alt and ButtonYes_alt_over, each 0.4 by
	/// 0.2.
	/// </summary>
	static GameObject button<T>(string name, float w, float h) where T : BasicButton {
		GameObject go = sprite(name, w, h);
		T b = go.AddComponent<T>();
		b.up_sprite = go.GetComponent<SpriteRenderer>().sprite;
		b.over_sprite = new Sprite(name + "_over", w, h);
		b.alt_up_sprite = new Sprite(name + "_alt", w, h);
		b.alt_over_sprite = new Sprite(name + "_alt_over", w, h);
		return prefab(go);
	}

	static GameObject button(string name) {
		// The default button size is 0.4 by 0.2 world units.
		return button<BasicButton>(name, 0.4f, 0.2f);
	}

	// A prefab that plays its frames once and goes.
	static GameObject oneShot(string name, int count, float w, float h) {
		// The object first shows frame 0, and the same array is handed to BasicAnim.
		Sprite[] s = frames(name, count, w, h);
		GameObject go = sprite(name, "Untagged", s[0]);
		BasicAnim a = go.AddComponent<BasicAnim>();
		a.sprites = s;
		a.oneShot = true;
		return prefab(go);
	}

	static GameObject transition() {
		// The height of 3.8 is a little over the 3.74 units that the camera's orthographic size of
		// 1.87 shows (2 × 1.87).
		GameObject go = sprite("Transition", 2.2f, 3.8f);
		go.AddComponent<Transition>();
		return prefab(go);
	}

	static GameObject camera() {
		// The MainCamera tag is what lets Camera.main find it, and Host.pointTo depends on that to
		// turn world clicks into screen points.
		GameObject go = new GameObject("Main Camera");
		go.tag = "MainCamera";
		go.AddComponent<Camera>().orthographicSize = 1.87f;
		// At z -10 the camera sits in front of all the scene objects, which are at z 0.
		go.transform.position = new Vector3(0, 0, -10);
		return go;
	}

	//-------------------------------------------
	// intro
	//-------------------------------------------

	static void buildIntro() {
		// The camera is built first, so Camera.main already exists before any input reaches the
		// scene.
		camera();
		Sprite[] s = frames("intro", 69, 2f, 1.2f);
		GameObject intro = sprite("RalnozoIntro", "Untagged", s[0]);
		RalnozoIntroControl ic = intro.AddComponent<RalnozoIntroControl>();
		ic.sprites = s;
		// Each call makes a separate transition prefab, so the intro and the game scene do not
		// share one.
		ic.transitionPF = transition();
	}

	//-------------------------------------------
	// game
	//-------------------------------------------

	static void buildGame() {
		// CameraControl records its start position in Start, so it settles back to (0, 0, -10).
		camera().AddComponent<CameraControl>();

		GameObject ad = sprite("PopUpAd", 2f, 3f);
		// With the renderer off, Host.Show leaves the ad out until a script turns the renderer on.
		ad.GetComponent<SpriteRenderer>().enabled = false;

		// This one digit prefab is shared by the in-game score, the main menu and the scores
		// screen.
		GameObject digit = digitPrefab();

		// Before the GameController, so its digits exist when the controller's Start shows the score.
		GameObject score = new GameObject("ScoreDisplay");
		// The "Score" tag is the handle scripts can use to look the display up.
		score.tag = "Score";
		ScoreDisplayController sdc = score.AddComponent<ScoreDisplayController>();
		sdc.digitPF = digit;
		sdc.useLargeFont = true;

		GameObject cog = sprite("Cog", "Cog", 0.25f, 0.25f);
		CogControl cc = cog.AddComponent<CogControl>();
		// The up sprite is taken from the renderer, so the cog starts out showing it. The over
		// sprite has the same 0.25 size.
		cc.up_sprite = cog.GetComponent<SpriteRenderer>().sprite;
		cc.over_sprite = new Sprite("Cog_over", 0.25f, 0.25f);

		GameObject master = new GameObject("GameController");
		// ChaserControl finds the controller with FindWithTag("GameController"). The scripts added
		// below all sit on this one object.
		master.tag = "GameController";
		GameController gc = master.AddComponent<GameController>();
		Generator gen = master.AddComponent<Generator>();
		master.AddComponent<PlayerInput>();
		master.AddComponent<SoundManager>();
		master.AddComponent<AdapterManager>();

		gc.popUpAd = ad;
		gc.transitionPF = transition();
		gc.titleScreenPF = titlePrefab();
		gc.mainMenuPF = menuPrefab(digit);
		gc.pausePF = pausePrefab();
		gc.creditsPF = creditsPrefab();
		gc.scoresPF = scoresPrefab(digit);
		gc.continueMenuPF = continuePrefab();
		gc.luckyBugIconPF = particle<PopOff>("LuckyBugIcon", "Untagged", 0.2f, 0.2f);
		// The barrier is an unseen trigger box, 0.2 wide and 1 tall, so it never shows up in
		// Host.Show.
		gc.barrierPF = prefab(box("Barrier", "Untagged", 0.2f, 1f));
		gc.birdPF = birdPrefab();
		// PlayerControl has no renderer, so it never shows up in Host.Show; only its arch prefab
		// does.
		GameObject pc = new GameObject("PlayerControl");
		pc.AddComponent<PlayerControl>().DisplayUIPF = archPrefab();
		gc.playerControlPF = prefab(pc);
		gc.ropePF = ropePrefab();

		// Generator prefabs are filled in after the controller's, all within the same Build call.
		fillGenerator(gen);
	}

	static GameObject digitPrefab() {
		// The digit carries 10 small and 10 large glyphs, plus ten animated fonts of 6 frames
		// each, one for each digit.
		GameObject go = sprite("Digit", 0.1f, 0.14f);
		NumberFrame nf = go.AddComponent<NumberFrame>();
		nf.smallFont = frames("digit_small", 10, 0.1f, 0.14f);
		nf.largeFont = frames("digit_large", 10, 0.16f, 0.22f);
		nf.animFont_0 = frames("digit_anim0", 6, 0.12f, 0.17f);
		nf.animFont_1 = frames("digit_anim1", 6, 0.12f, 0.17f);
		nf.animFont_2 = frames("digit_anim2", 6, 0.12f, 0.17f);
		nf.animFont_3 = frames("digit_anim3", 6, 0.12f, 0.17f);
		nf.animFont_4 = frames("digit_anim4", 6, 0.12f, 0.17f);
		nf.animFont_5 = frames("digit_anim5", 6, 0.12f, 0.17f);
		nf.animFont_6 = frames("digit_anim6", 6, 0.12f, 0.17f);
		nf.animFont_7 = frames("digit_anim7", 6, 0.12f, 0.17f);
		nf.animFont_8 = frames("digit_anim8", 6, 0.12f, 0.17f);
		nf.animFont_9 = frames("digit_anim9", 6, 0.12f, 0.17f);
		return prefab(go);
	}

	static GameObject titlePrefab() {
		// The title screen itself has no renderer; only the pieces it spawns can appear in
		// Host.Show.
		GameObject go = new GameObject("TitleScreen");
		TitleMenu tm = go.AddComponent<TitleMenu>();
		GameObject copyright = sprite("Copyright", 1.5f, 0.08f);
		copyright.AddComponent<FadeControl>();
		tm.copyrightPF = prefab(copyright);
		GameObject logo = sprite("TitleLogo", 1.8f, 1.2f);
		logo.AddComponent<TitleSliderControl>();
		tm.logoPF = prefab(logo);
		tm.touchPF = prefab(sprite("TouchToPlay", 0.8f, 0.12f));
		// The four licensing buttons differ only in name, tag and size; the tag is what sets each
		// one apart.
		tm.licensingIOSPF = licensing("ButtonLicensingIOS", "licensingIOS", 0.5f, 0.15f);
		tm.licensingGooglePlayPF = licensing("ButtonLicensingGooglePlay", "licensingGooglePlay", 0.5f, 0.15f);
		tm.licensingPlayMoreGamesPF = licensing("ButtonLicensingPlayMoreGames", "licensingPlayMoreGames", 0.5f, 0.15f);
		tm.licensingLogoPF = licensing("ButtonLicensingLogo", "licensingLogo", 0.4f, 0.4f);
		tm.btnGooglePlusPF = googlePlus();
		return prefab(go);
	}

	static GameObject licensing(string name, string tag, float w, float h) {
		GameObject go = button<BasicButton>(name, w, h);
		// The tag is set on the object that button<T> returned, which is the one the field stores.
		go.tag = tag;
		return go;
	}

	static GameObject googlePlus() {
		GameObject go = button<BasicButton>("ButtonGooglePlus", 0.25f, 0.25f);
		go.tag = "GooglePlus";
		return go;
	}

	static GameObject menuPrefab(GameObject digit) {
		// The main menu is tagged "Menu" and is 2 by 2.5 units.
		GameObject go = sprite("MainMenu", "Menu", 2f, 2.5f);
		MenuControl mc = go.AddComponent<MenuControl>();
		GameObject logo = sprite("MenuLogo", 1.8f, 1.2f);
		logo.AddComponent<LogoSlider>();
		mc.logoPF = prefab(logo);
		GameObject play = button<ButtonAnimated>("ButtonPlayAgain", 0.6f, 0.3f);
		// There are six clicked frames, the same size as the button, for ButtonAnimated to play.
		play.GetComponent<ButtonAnimated>().clickedSprites = frames("ButtonPlayAgain_clicked", 6, 0.6f, 0.3f);
		mc.playBtnPF = play;
		// The current score uses the animated display; the high score uses ScoreDisplayMenu. Both
		// take the shared digit.
		mc.scoreDisplayPF = animatedScore(digit);
		mc.highScoreDisplayPF = menuScore("HighScoreDisplay", digit);
		mc.newScorePF = prefab(sprite("NewBestStar", 0.25f, 0.25f));
		mc.btnFacebookPF = button<BasicButton>("ButtonFacebook", 0.25f, 0.25f);
		mc.btnTwitterPF = button<BasicButton>("ButtonTwitter", 0.25f, 0.25f);
		mc.btnSharePF = button<BasicButton>("ButtonShare", 0.25f, 0.25f);
		mc.btnGooglePlusPF = googlePlus();
		mc.removeAdsPF = button("ButtonRemoveAds");
		mc.moreRalnozoPF = button("ButtonMoreRalnozo");
		mc.availMobileBtnPF = button<AvailMobile>("ButtonAvailMobile", 1f, 0.25f);
		mc.appStoreApplePF = button<BasicButton>("ButtonAppStore", 0.25f, 0.25f);
		mc.appStoreGooglePF = button<BasicButton>("ButtonGooglePlay", 0.25f, 0.25f);
		mc.scoreBtnPF = button<BasicButton>("ButtonScores", 0.25f, 0.25f);
		mc.achievementsBtnPF = button<BasicButton>("ButtonAchievements", 0.25f, 0.25f);
		mc.freeIconPF = prefab(sprite("FreeIcon", 0.3f, 0.3f));
		mc.bestPF = prefab(sprite("BestLabel", 0.4f, 0.12f));
		return prefab(go);
	}

	static GameObject animatedScore(GameObject digit) {
		GameObject go = sprite("ScoreDisplayMenu", 0.5f, 0.1f);
		go.AddComponent<AnimatedScoreDisplay>().digitPF = digit;
		return prefab(go);
	}

	static GameObject menuScore(string name, GameObject digit) {
		GameObject go = sprite(name, 0.4f, 0.1f);
		go.AddComponent<ScoreDisplayMenu>().digitPF = digit;
		return prefab(go);
	}

	static GameObject pausePrefab() {
		GameObject go = sprite("PauseMenu", "Untagged", 1.8f, 1f);
		PauseControl p = go.AddComponent<PauseControl>();
		// Each button here is built as its own prefab, so the home button in pause, credits and
		// scores is a separate copy each time.
		p.homePF = button<BasicButton>("ButtonHome", 0.3f, 0.3f);
		p.homeGooglePF = button<BasicButton>("ButtonHomeGoogle", 0.3f, 0.3f);
		p.nextPF = button<BasicButton>("ButtonContinue", 0.3f, 0.3f);
		p.retryPF = button<BasicButton>("ButtonRetry", 0.3f, 0.3f);
		return prefab(go);
	}

	static GameObject creditsPrefab() {
		GameObject go = sprite("Credits", "Untagged", 2f, 3f);
		CreditsControl c = go.AddComponent<CreditsControl>();
		c.sfxBtnPF = button<BasicButton>("ButtonSFX", 0.25f, 0.25f);
		c.musicBtnPF = button<BasicButton>("ButtonMusic", 0.25f, 0.25f);
		c.homeBtnPF = button<BasicButton>("ButtonHome", 0.3f, 0.3f);
		c.logoBtnPF = button<BasicButton>("ButtonRalnozo", 0.8f, 0.4f);
		c.restoreBtnPF = button("ButtonRestore");
		return prefab(go);
	}

	static GameObject scoresPrefab(GameObject digit) {
		// The scores screen carries the "HighScoreTable" tag.
		GameObject go = sprite("ScoresScreen", "HighScoreTable", 2f, 3f);
		ScoresScreen s = go.AddComponent<ScoresScreen>();
		s.homeBtnPF = button<BasicButton>("ButtonHome", 0.3f, 0.3f);
		s.nextScorePF = button<BasicButton>("ButtonNextScores", 0.2f, 0.2f);
		s.prevScorePF = button<BasicButton>("ButtonPrevScores", 0.2f, 0.2f);
		s.scoreDisplayPF = animatedScore(digit);
		s.scoreBestDisplayPF = menuScore("BestScoreDisplay", digit);

		// A table row holds three empty text children at x -0.8, -0.5 and 0.6 relative to the row;
		// the row itself has no renderer.
		GameObject line = new GameObject("HighScoreLine");
		line.AddComponent<HighScoreLine>();
		child(line, text("Rank", ""), -0.8f, 0);
		child(line, text("Name", ""), -0.5f, 0);
		child(line, text("Score", ""), 0.6f, 0);
		s.highScoreLinePF = prefab(line);

		// The submit panel gets a trigger box the size of its 1.6 by 0.3 sprite.
		GameObject submit = trigger(sprite("SubmitPanel", 1.6f, 0.3f));
		SubmitController sc = submit.AddComponent<SubmitController>();
		sc.submitBtnPF = button("ButtonSubmit");
		GameObject input = text("NameInput", "");
		// The name field is a TextMesh with a MeshRenderer from text(...), plus
		// SortingLayerExposer.
		input.AddComponent<SortingLayerExposer>();
		sc.inputTxtPF = prefab(input);
		s.submitScorePF = prefab(submit);
		return prefab(go);
	}

	static GameObject continuePrefab() {
		GameObject go = sprite("ContinueMenu", "Untagged", 1.8f, 1.6f);
		ContinueMenuControl c = go.AddComponent<ContinueMenuControl>();
		// The message shows frame 0 of three, and ContinueMess is given all three.
		Sprite[] s = frames("continue_message", 3, 1.5f, 0.5f);
		GameObject mess = sprite("ContinueMessage", "Untagged", s[0]);
		mess.AddComponent<ContinueMess>().sprites = s;
		c.ContinueMessPF = prefab(mess);
		c.YesButtonPF = button("ButtonYes");
		c.YesAdButtonPF = button("ButtonYesAd");
		c.NoButtonPF = button("ButtonNo");
		return prefab(go);
	}

	static GameObject birdPrefab() {
		Sprite[] fly = frames("bird_fly_up", 8, 0.35f, 0.45f);
		// The "PlayerBird" tag is what ChaserControl's OnTriggerEnter2D checks for; the trigger
		// box takes the size of the first fly-up frame.
		GameObject go = trigger(sprite("PlayerBird", "PlayerBird", fly[0]));
		BirdControl b = go.AddComponent<BirdControl>();
		// The two feather prefabs are built apart but share the "Feather" tag and size.
		b.feather1PF = particle<FeatherParticle>("Feather1", "Feather", 0.08f, 0.04f);
		b.feather2PF = particle<FeatherParticle>("Feather2", "Feather", 0.08f, 0.04f);
		// Fly-back keeps its frame index into the next state, so no array is shorter than flyUpSprites.
		b.idleSprites = frames("bird_idle", 8, 0.35f, 0.45f);
		// Shake has 42 frames and peck has 16, so neither is shorter than the 8 fly-up frames.
		b.idleShakeSprites = frames("bird_idle_shake", 42, 0.35f, 0.45f);
		b.idlePeckSprites = frames("bird_idle_peck", 16, 0.35f, 0.45f);
		b.eatingSprites = frames("bird_eat", 8, 0.35f, 0.45f);
		b.peckOnRopeSprites = frames("bird_peck_rope", 8, 0.35f, 0.45f);
		b.deadSprites = frames("bird_dead", 8, 0.35f, 0.45f);
		b.dropSprites = frames("bird_drop", 8, 0.35f, 0.45f);
		b.flyUpSprites = fly;
		b.flyDownSprites = frames("bird_fly_down", 8, 0.35f, 0.45f);
		b.flyTransitionSprites = frames("bird_up_to_down", 8, 0.35f, 0.45f);
		b.readyToFlySprites = frames("bird_ready", 8, 0.35f, 0.45f);
		b.takeoffSprites = frames("bird_takeoff", 8, 0.35f, 0.45f);
		b.landSprites = frames("bird_land", 8, 0.35f, 0.45f);
		b.boostSprites = frames("bird_boost", 8, 0.35f, 0.45f);
		return prefab(go);
	}

	static GameObject archPrefab() {
		GameObject go = sprite("DirectionArch", 0.3f, 0.3f);
		go.AddComponent<DirectionArchDisplay>().WhiteDotPF = prefab(sprite("WhiteDot", 0.03f, 0.03f));
		return prefab(go);
	}

	static GameObject ropePrefab() {
		// The rope is a 2.2 by 0.03 trigger tagged "Rope", and RopeDisplay sits on it.
		GameObject go = trigger(sprite("Rope", "Rope", 2.2f, 0.03f));
		RopeDisplay r = go.AddComponent<RopeDisplay>();
		// There are three branch frames, with and without leaves, each the full 2.2 width of the
		// rope.
		r.halfBranches = frames("half_branch", 3, 2.2f, 0.15f);
		r.halfBranchWithoutLeaves = frames("half_branch_bare", 3, 2.2f, 0.15f);
		return prefab(go);
	}

	// A single-sprite prefab carrying one script.
	static GameObject particle<T>(string name, string tag, float w, float h) where T : Component {
		// The sprite is made before the script is added, so the script finds its renderer already
		// there.
		GameObject go = sprite(name, tag, w, h);
		go.AddComponent<T>();
		return prefab(go);
	}

	static GameObject plain(string name, string tag, float w, float h) {
		// This makes a sprite-only prefab with no script.
		return prefab(sprite(name, tag, w, h));
	}

	// A sprite with a trigger box and the script that handles the bird's touch; not yet a prefab.
	static GameObject touchable<T>(string name, string tag, float w, float h) where T : Component {
		GameObject go = trigger(sprite(name, tag, w, h));
		go.AddComponent<T>();
		return go;
	}

	static GameObject fly(string name, bool horizontal) {
		// The two flies share size, tag and script; only the horizontal flag set next sets them
		// apart.
		GameObject go = touchable<FlyControl>(name, "Fly", 0.12f, 0.12f);
		go.GetComponent<FlyControl>().horizontal = horizontal;
		return prefab(go);
	}

	static GameObject[] foliage(string name, float w) {
		// There are three groups, named name0, name1 and name2, each 3.8 tall and tagged
		// "Foliage".
		GameObject[] groups = new GameObject[3];
		for (int i = 0; i < groups.Length; i++) {
			GameObject go = sprite(name + i, "Foliage", w, 3.8f);
			go.AddComponent<FoliageGroup>();
			groups[i] = prefab(go);
		}
		return groups;
	}

	static void fillGenerator(Generator g) {
		// The string tie carries the "Rope" tag, the same as the rope itself.
		GameObject tie = sprite("StringTie", "Rope", 0.1f, 0.15f);
		tie.AddComponent<StringTie>().sprites = frames("string_tie", 3, 0.1f, 0.15f);
		g.stringTiePF = prefab(tie);

		// Like the other touchables, the spider's script is already on it, so GetComponent finds
		// it.
		GameObject spider = touchable<SpiderCrawl>("Spider", "Spider", 0.12f, 0.12f);
		SpiderCrawl sc = spider.GetComponent<SpiderCrawl>();
		sc.crawlSprites = frames("spider_crawl", 6, 0.12f, 0.12f);
		sc.turnSprites = frames("spider_turn", 4, 0.12f, 0.12f);
		sc.idleSprites = frames("spider_idle", 4, 0.12f, 0.12f);
		g.SpiderPF = prefab(spider);

		GameObject peek = sprite("EmaciatedPeek", 0.5f, 0.5f);
		peek.AddComponent<BirdPeekAnim>().sprites = frames("emaciated_peek", 10, 0.5f, 0.5f);
		g.EmaciatedPeekPF = prefab(peek);

		GameObject walker = touchable<EmaciateBird>("EmaciatedBird", "EmaciatedBird", 0.3f, 0.5f);
		EmaciateBird eb = walker.GetComponent<EmaciateBird>();
		eb.walkSprites = frames("emaciated_walk", 8, 0.3f, 0.5f);
		eb.attackSprites = frames("emaciated_attack", 6, 0.3f, 0.5f);
		eb.deathSprites = frames("emaciated_death", 4, 0.3f, 0.5f);
		eb.idleSprites = frames("emaciated_idle", 6, 0.3f, 0.5f);
		g.EmaciatedBirdPF = prefab(walker);

		GameObject flyer = touchable<EmaciatedFlyer>("EmaciatedFlyer", "Enemy", 0.5f, 0.4f);
		EmaciatedFlyer ef = flyer.GetComponent<EmaciatedFlyer>();
		ef.flySprites = frames("flyer_fly", 6, 0.5f, 0.4f);
		ef.turnSprites = frames("flyer_turn", 4, 0.5f, 0.4f);
		ef.deadSprites = frames("flyer_dead", 4, 0.5f, 0.4f);
		g.EmaciatedFlyerPF = prefab(flyer);

		GameObject fatty = touchable<FattyControl>("EmaciatedFatty", "Fatty", 0.7f, 0.7f);
		FattyControl fc = fatty.GetComponent<FattyControl>();
		fc.idleSprites = frames("fatty_idle", 6, 0.7f, 0.7f);
		fc.squirmSprites = frames("fatty_squirm", 6, 0.7f, 0.7f);
		fc.deadSprites = frames("fatty_dead", 4, 0.7f, 0.7f);
		g.EmaciatedFattyPF = prefab(fatty);

		// The chaser is tagged "Crawler", the tag ChaserControl passes to BirdControl.contactWith.
		// Its 0.4 by 0.5 size matches the ±0.2 sides and the -0.25 bottom that ChaserControl sets
		// in Awake.
		GameObject chaser = touchable<ChaserControl>("EmaciatedChaser", "Crawler", 0.4f, 0.5f);
		ChaserControl ch = chaser.GetComponent<ChaserControl>();
		// ChaserControl shows index 0 as soon as it changes state, so each of these four arrays
		// must have at least one frame.
		ch.idleSprites = frames("chaser_idle", 4, 0.4f, 0.5f);
		ch.runSprites = frames("chaser_run", 6, 0.4f, 0.5f);
		ch.jumpSprites = frames("chaser_jump", 4, 0.4f, 0.5f);
		ch.deadSprites = frames("chaser_dead", 4, 0.4f, 0.5f);
		g.EmaciatedChaserPF = prefab(chaser);

		GameObject flyby = touchable<EmaciatedFlyFast>("EmaciatedFlyby", "EmaciatedFlyby", 0.5f, 0.4f);
		EmaciatedFlyFast ff = flyby.GetComponent<EmaciatedFlyFast>();
		ff.flySprites = frames("flyby_fly", 6, 0.5f, 0.4f);
		ff.peekSprites = frames("flyby_peek", 28, 0.5f, 0.4f);
		ff.deadSprites = frames("flyby_dead", 4, 0.5f, 0.4f);
		g.EmaciatedFlybyPF = prefab(flyby);

		// The family has no collider and is tagged "Foliage".
		GameObject family = sprite("Family", "Foliage", 0.6f, 0.8f);
		FamilyControl fam = family.AddComponent<FamilyControl>();
		fam.boyWaitSprites = frames("boy_wait", 6, 0.6f, 0.8f);
		fam.boyThrowSprites = frames("boy_throw", 6, 0.6f, 0.8f);
		fam.boyRunSprites = frames("boy_run", 6, 0.6f, 0.8f);
		fam.boyIdleSprites = frames("boy_idle", 6, 0.6f, 0.8f);
		fam.girlWaitSprites = frames("girl_wait", 6, 0.6f, 0.8f);
		fam.girlThrowSprites = frames("girl_throw", 6, 0.6f, 0.8f);
		fam.girlRunSprites = frames("girl_run", 6, 0.6f, 0.8f);
		fam.girlIdleSprites = frames("girl_idle", 6, 0.6f, 0.8f);
		fam.boyGirlPlaySprites = frames("boy_girl_play", 6, 0.6f, 0.8f);
		g.FamilyPF = prefab(family);

		GameObject rubbish = touchable<RubbishObstical>("Rubbish", "Rubbish", 0.2f, 0.2f);
		rubbish.GetComponent<RubbishObstical>().sprites = frames("rubbish", 4, 0.2f, 0.2f);
		g.RubbishPF = prefab(rubbish);

		GameObject alert = sprite("Alert", 0.3f, 0.3f);
		alert.AddComponent<AlertAnim>().sprites = frames("alert", 4, 0.3f, 0.3f);
		g.AlertPF = prefab(alert);

		g.FoliageBackGroups = foliage("FoliageBack", 0.5f);
		g.FoliageBackLightGroups = foliage("FoliageBackLight", 0.5f);
		g.FoliageFrontGroups = foliage("FoliageFront", 0.4f);

		// The cage background is full-screen in size and carries Paralax.
		g.CageBGPF = particle<Paralax>("CageBG", "Foliage", 2.2f, 3.8f);

		// The death line is an unseen trigger, 4 wide, tagged "DeathLine", with DeathLine on it.
		GameObject death = box("DeathLine", "DeathLine", 4f, 0.2f);
		death.AddComponent<DeathLine>();
		g.DeathLinePF = prefab(death);

		g.MadBirdBackPF = plain("MadBirdBack", "Untagged", 0.4f, 0.4f);
		g.MadBirdMid1PF = plain("MadBirdMid1", "Untagged", 0.4f, 0.4f);
		g.MadBirdMid2PF = plain("MadBirdMid2", "Untagged", 0.4f, 0.4f);

		// The hit and gauge-star effects play their 6 frames once through BasicAnim.
		g.HitAnimPF = oneShot("HitAnim", 6, 0.3f, 0.3f);
		g.StarSmallAnimPF = particle<StarFalling>("StarSmall", "Untagged", 0.08f, 0.08f);
		g.StarMedAnimPF = particle<StarFalling>("StarMed", "Untagged", 0.12f, 0.12f);
		g.StarToGageAnimPF = particle<StarToGageAnim>("StarToGage", "Untagged", 0.1f, 0.1f);
		g.GageStarAnimPF = oneShot("GageStarAnim", 6, 0.15f, 0.15f);
		// The speed lines cover the full 2.2 by 3.8 screen size, with four frames handed to
		// BoostDisplay.
		GameObject lines = sprite("BoostSpeedlines", 2.2f, 3.8f);
		lines.AddComponent<BoostDisplay>().sprites = frames("boost_speedlines", 4, 2.2f, 3.8f);
		g.BoostSpeedlinesAnimPF = prefab(lines);

		// Sparkle and falling-star particles share ParticleFallFade and differ only in name and
		// tag.
		g.Sparkle1PF = particle<ParticleFallFade>("Sparkle1", "Sparkle", 0.05f, 0.05f);
		g.Sparkle2PF = particle<ParticleFallFade>("Sparkle2", "Sparkle", 0.05f, 0.05f);
		g.FallingStarParticle1PF = particle<ParticleFallFade>("FallingStar1", "FallingStar", 0.05f, 0.05f);
		g.FallingStarParticle2PF = particle<ParticleFallFade>("FallingStar2", "FallingStar", 0.05f, 0.05f);
		g.FlyWingPF = particle<FeatherParticle>("FlyWing", "Feather", 0.05f, 0.03f);
		g.SpiderLeg1PF = particle<SpiderLegParticle>("SpiderLeg1", "Untagged", 0.06f, 0.02f);
		g.SpiderLeg2PF = particle<SpiderLegParticle>("SpiderLeg2", "Untagged", 0.06f, 0.02f);
		g.SpiderLeg3PF = particle<SpiderLegParticle>("SpiderLeg3", "Untagged", 0.06f, 0.02f);
		g.LeafParticle1PF = particle<FeatherParticle>("Leaf1", "Feather", 0.08f, 0.05f);
		g.LeafParticle2PF = particle<FeatherParticle>("Leaf2", "Feather", 0.08f, 0.05f);
		g.LeafParticle3PF = particle<FeatherParticle>("Leaf3", "Feather", 0.08f, 0.05f);
		g.FadingStar1PF = particle<FadeOut>("FadingStar1", "Untagged", 0.05f, 0.05f);
		g.FadingStar2PF = particle<FadeOut>("FadingStar2", "Untagged", 0.05f, 0.05f);

		// FlyHori gets horizontal set to true and FlyStatic gets false.
		g.FlyHoriPF = fly("FlyHori", true);
		g.FlyStaticPF = fly("FlyStatic", false);

		GameObject worm = touchable<WormCrawl>("Worm", "Worm", 0.15f, 0.08f);
		WormCrawl wc = worm.GetComponent<WormCrawl>();
		wc.crawlSprites = frames("worm_crawl", 6, 0.15f, 0.08f);
		wc.shockSprites = frames("worm_shock", 6, 0.15f, 0.08f);
		wc.waitSprites = frames("worm_wait", 4, 0.15f, 0.08f);
		wc.fidgitSprites = frames("worm_fidgit", 6, 0.15f, 0.08f);
		wc.hangFidgetSprites = frames("worm_hang_fidget", 6, 0.15f, 0.08f);
		g.WormCrawlerPF = prefab(worm);

		GameObject gage = sprite("BugMeter", "Gage", 0.2f, 1f);
		BugMeterControl bm = gage.AddComponent<BugMeterControl>();
		// The meter's three sprite sets each have 4 frames of the same 0.2 by 1 size.
		bm.normSprites = frames("meter", 4, 0.2f, 1f);
		bm.nearlyFull1Sprites = frames("meter_nearly_full1", 4, 0.2f, 1f);
		bm.nearlyFull2Sprites = frames("meter_nearly_full2", 4, 0.2f, 1f);
		bm.EmptyAnimPF = oneShot("MeterEmptyAnim", 6, 0.2f, 0.8f);
		GameObject cell = sprite("MeterCell", 0.07f, 0.07f);
		cell.AddComponent<MeterCell>().sprites = frames("meter_cell", 4, 0.07f, 0.07f);
		bm.CellPF = prefab(cell);
		g.BugGagePF = prefab(gage);

		GameObject fairy = touchable<FairyControl>("Fairy", "Fairy", 0.2f, 0.2f);
		// The fairy's imprint is a FadeOut particle of the fairy's own size.
		fairy.GetComponent<FairyControl>().FairyImprintPF = particle<FadeOut>("FairyImprint", "Untagged", 0.2f, 0.2f);
		g.FairyPF = prefab(fairy);

		GameObject tut = sprite("Tutorial", "Tutorial", 0.8f, 0.4f);
		// The tutorial shows frame "Tutorial" at first, and TutorialControl is given eight frames.
		tut.AddComponent<TutorialControl>().sprites = frames("tutorial", 8, 0.8f, 0.4f);
		g.TutorialPF = prefab(tut);

		// The four best and today markers share the "Bestline" tag and are plain sprites with no
		// script.
		g.BestRightPF = plain("BestRight", "Bestline", 0.4f, 0.15f);
		g.BestLeftPF = plain("BestLeft", "Bestline", 0.4f, 0.15f);
		g.TodayRightPF = plain("TodayRight", "Bestline", 0.4f, 0.15f);
		g.TodayLeftPF = plain("TodayLeft", "Bestline", 0.4f, 0.15f);
	}
}
