/*
 * Runs one vertically scrolling climbing game: it measures the camera's world-space edges, walls
 * them with barrier colliders, and tracks menu state, the score and the all-time and daily best
 * scores. startNewGame resets the per-game fields, queues the Generator's starter set and calls
 * ropeCreationManager, which builds rope rows upward and hands each row a set string that
 * objectCreationManager turns into spawned creatures. Every spawned object is parented to the
 * master transform, so when Update lowers that transform as the bird climbs, everything scrolls
 * together and new rows are built above the top edge. Bug collection, boosts, the fairy and its
 * continue, death, game over, pause, credits and scores are driven through public handlers that
 * change the shared fields read by the frame loop.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameController : MonoBehaviour {


	/// <summary>
	/// Prefab fields ending in PF are instantiated at runtime; where the live instance is needed
	/// later it is kept in the matching underscore field.
	/// </summary>
	public GameObject transitionPF;
	private GameObject _transition;
	public GameObject titleScreenPF;
	private GameObject _titleScreen;
	public GameObject mainMenuPF;
	public GameObject pausePF;
	public GameObject creditsPF;
    public GameObject scoresPF;
    public GameObject continueMenuPF;
    private GameObject _continueMenu;
    public GameObject luckyBugIconPF;
    private GameObject _luckyBugIcon;

    private GameObject _mainMenu;

    public GameObject popUpAd;
    public bool adDisplayed;

    private bool _startGameFlag;

    public bool isPaused;
	private float _lastTimeScale;
	private CameraControl _cc;
    private Generator _gen;

    /// <summary>
    /// Holds state while showCredits or openScores switches to an overlay, so hideCredits and
    /// hideScores can restore it.
    /// </summary>
    private int _prevState;
	/// <summary>
	/// Compared against the int codes below; Escape handling in Update, addToScore, gameOver and
	/// addMainMenu all branch on it.
	/// </summary>
	public int state;
	public int IN_GAME = 1;
	public int GAME_OVER = 2;
	public int START_MENU = 0;
	public int CREDITS = 4;
    public int SCORES = 5;



    /// <summary>
    /// Static, so the values are shared by every instance; resetVars sets score to 0 and the
    /// multiplier to 1, and init loads scoreHigh from SaveData.
    /// </summary>
    public static int scoreMultiplier;
    public static int score;
    public static int scoreHigh;
    private GameObject _scoreDisplay;
    private ScoreDisplayController _sdc;
    /// <summary>
    /// Set once per game, the first time addToScore pushes score above scoreHigh; resetVars clears
    /// it.
    /// </summary>
    public bool newHighScore;
    /// <summary>
    /// Best score for the current day of the year; init zeroes it when the stored last-played day
    /// differs from today, and gameOver raises and saves it.
    /// </summary>
    private int _todayHighScore;

    /// <summary>
    /// Used only as the first y of the rope end vectors; ropeCreationManager overwrites that y for
    /// every row it builds.
    /// </summary>
    public float startY = -0.5f;
    public float edgeRight;
    public float edgeLeft;
    public float edgeTop;
    public float edgeBtm;
    /// <summary>
    /// Equal to edgeTop minus edgeBtm; addFairy and the second foliage groups use it to place
    /// things one screen away.
    /// </summary>
    private float _screenHeight;

    public GameObject barrierPF;
    /// <summary>
    /// Left, right and top barriers, in that order, as built by setBarriers.
    /// </summary>
    public GameObject[] _barriers;

    /// <summary>
    /// Local start position of the bird under the master transform, used both when the bird is
    /// created and on each new game.
    /// </summary>
    private Vector3 _startVector = new Vector3(0,-2,0);

    public GameObject birdPF;
    private GameObject _bird;
    private BirdControl _bc;

    public GameObject playerControlPF;
    private GameObject _pc;

    public GameObject ropePF;

    /// <summary>
    /// Every rope addRope makes, in creation order; createObjectSeperates reads the last one or two
    /// entries as the ropes of the row just built.
    /// </summary>
    private List<GameObject> _ropes = new List<GameObject>();
    /// <summary>
    /// Vertical gap between rows; _ropeY is the local y of the next row to build and grows by this
    /// gap per row.
    /// </summary>
    private float _ropeSpacer = 1f;
    private float _ropeY = -1f;
    /// <summary>
    /// The play width is split into this many columns; Start sets _xSpacer to the screen width
    /// divided by it.
    /// </summary>
    private int _numCols = 5;
    private float _xSpacer;

    /// <summary>
    /// The controller's own transform; ropes, the bird and spawned objects are parented to it, and
    /// Update moves it down to scroll the world.
    /// </summary>
    private Transform _masterTransform;

    /// <summary>
    /// Current y of the master transform, zero at game start and falling as the world scrolls; a
    /// row at local y sits on screen at y plus this value.
    /// </summary>
    private float _yAdjust = 1;
    /// <summary>
    /// Local y the scroll follows: outside a boost it drops straight to the bird's y but only rises
    /// to the bird control's camera rope y; during a boost it equals the bird's y.
    /// </summary>
    private float _birdRopeY;
    private float _sameRopeTime;

    /// <summary>
    /// Scroll speed; Update adds to it while the bird is high on screen and multiplies it by 0.9
    /// every frame.
    /// </summary>
    private float _vy;


    /// <summary>
    /// Object type codes that appear as comma-separated entries in set strings;
    /// createObjectSeperates maps each to a Generator call, and codes without a branch there, such
    /// as R_SAFE, spawn nothing.
    /// </summary>
    public const int R_SAFE = 0;
    public const int R_FLY_STATIC = 1;
    public const int R_FLY_HORI = 2;
    public const int R_WORM = 3;
    public const int R_SPIDER = 4;
    public const int R_EMACIATED_WITH_WORM = 5;
    public const int R_EMACIATED_WALK = 6;
    public const int R_EMACIATED_STILL = 7;
    public const int R_EMACIATED_STILL_DOUBLE = 8;
    public const int R_EMACIATED_FLYER = 9;
    public const int R_EMACIATED_FLYER_DOUBLE = 10;
    public const int R_EMACIATED_FATTY = 11;
    public const int R_EMACIATED_CHASER = 12;
    public const int R_EMACIATED_FLYBY = 13;
    public const int R_EMACIATED_RUBBISH = 14;

    /// <summary>
    /// Raised together by an R_EMACIATED_RUBBISH entry, only when rubbishInPlay is false, and
    /// cleared by resetVars.
    /// </summary>
    public bool throwRubbish;
    public bool rubbishInPlay;
    /// <summary>
    /// Counts GenerateRubbish calls this game; the achievement fires only when the count equals
    /// exactly 100.
    /// </summary>
    private int _numRubbish;


    /// <summary>
    /// Bugs collected toward a boost, from 0 to 9; the tenth starts a boost and resets it.
    /// _boostStart is the score when the boost began.
    /// </summary>
    private int _bugCount;
    private int _boostStart;
    private int _boostDist;
    public bool boostBird;
    private int _numBoosts;

    /// <summary>
    /// When true, the next row built gets ropes at both ends and no objects; ropeCreationManager
    /// clears it after that one row.
    /// </summary>
    private bool _makeRopeSafe;
    /// <summary>
    /// Queue of set strings filled by the Generator through AddToSet; objectCreationManager takes
    /// entries from the front.
    /// </summary>
    private List<string> _sets = new List<string>();
    /// <summary>
    /// Difficulty level passed to the Generator, from 1 to 4, raised every 25 rows while not
    /// boosting.
    /// </summary>
    private int _curLevel = 1;
    /// <summary>
    /// Rows built this game; its value modulo 25 picks half-rope rows and level steps.
    /// </summary>
    private int _ropeCount;

    /// <summary>
    /// Which screen edge a row's rope hangs from; ALIGN_NONE means ropes from both edges.
    /// </summary>
    public const int ALIGN_NONE = 0;
    public const int ALIGN_LEFT = 1;
    public const int ALIGN_RIGHT = 2;
    /// <summary>
    /// Flipped by every generateNewSet call, so successive Generator requests alternate between
    /// true and false.
    /// </summary>
    private bool _ropeAltFood;
    /// <summary>
    /// Ends of the current row at the left and right screen edges; ropeCreationManager sets their y
    /// to each row before ropes and crawlers receive them.
    /// </summary>
    public Vector3 leftEndV3;
    public Vector3 rightEndV3;


    /// <summary>
    /// Limit the fairy to one per game; collecting it sets continueAvail, which playerDiedHandler
    /// spends on a continue menu.
    /// </summary>
    private bool _fairyCreated;
    private bool _fairyCollected;
    public bool continueAvail;

    public static bool debugMode;

	/// <summary>
	/// Screen edges must be measured before setBarriers, because the barriers' sizes and positions
	/// come from them.
	/// </summary>
	void Awake () {
        Application.targetFrameRate = 60;
        getScreenEdges();
        setBarriers();
        debugMode = true;
    }

    /// <summary>
    /// Stretches the side barriers to the screen height and pushes each out by half its collider
    /// width so its inner face lies on the edge; the top barrier is stretched to the screen width
    /// and raised by half its height. No bottom barrier is made.
    /// </summary>
    private void setBarriers() {
        GameObject barrierLeft = (GameObject)GameObject.Instantiate(barrierPF);
        Vector3 ls = barrierLeft.transform.localScale;
        ls.y = edgeTop - edgeBtm;
        barrierLeft.transform.localScale = ls;
        barrierLeft.transform.position = new Vector3(edgeLeft - barrierLeft.GetComponent<Collider2D>().bounds.size.x / 2f, 0f, 0f);

        GameObject barrierRight = (GameObject)GameObject.Instantiate(barrierPF);
        ls = barrierRight.transform.localScale;
        ls.y = edgeTop - edgeBtm;
        barrierRight.transform.localScale = ls;
        barrierRight.transform.position = new Vector3(edgeRight + barrierLeft.GetComponent<Collider2D>().bounds.size.x / 2f, 0, 0);

        GameObject barrierTop = (GameObject)GameObject.Instantiate(barrierPF);
        ls = barrierTop.transform.localScale;
        ls.x = edgeRight - edgeLeft;
        barrierTop.transform.localScale = ls;
        barrierTop.transform.position = new Vector3(0, edgeTop + barrierTop.GetComponent<Collider2D>().bounds.size.y / 2f, 0);

        _barriers = new GameObject[] { barrierLeft, barrierRight, barrierTop };
    }

	/// <summary>
	/// Runs after every Awake, so the edges already exist here; if the screen is 5 units wide,
	/// _xSpacer is 5 / 5 = 1.
	/// </summary>
	void Start () {
        _gen = gameObject.GetComponent<Generator>();
        _scoreDisplay = GameObject.FindWithTag("Score");
        _sdc = _scoreDisplay.GetComponent<ScoreDisplayController>();
		_cc = Camera.main.GetComponent<CameraControl>();
        _xSpacer = (edgeRight - edgeLeft) / _numCols;
        init();
	}

    /// <summary>
    /// Sets up the menu-side state once: refreshes the daily best, creates the player control,
    /// loads the all-time best, then shows the title screen in START_MENU state.
    /// </summary>
    private void init() {
        _masterTransform = gameObject.transform;

        int today = TimeStamp.getDayOfYear();
        int lastPlayed = SaveData.getLastPlayedDay();
        // A change of day restarts the daily best in memory and in save data; for example, last
        // played on day 40 and opened on day 41 gives a daily best of 0.
        if (today != lastPlayed) {
            SaveData.setDayLastPlayed(today);
            _todayHighScore = 0;
            SaveData.saveTodayHighScore(0);
            }
        else {
            _todayHighScore = SaveData.getTodayHighScore();
        }

        
        addPlayerControl();
        _startGameFlag = false;
        scoreHigh = SaveData.getHighScore(); 
        state = START_MENU;
        addTitleScreen();
        _sdc.displayInt(score);

    }

    private void addTitleScreen()
    {
        _titleScreen = GameObject.Instantiate(titleScreenPF) as GameObject;

    }

    /// <summary>
    /// Creates the transition and hands it the UI it is leaving.
    /// </summary>
    public void addTransition(BasicUI from)
    {
        _transition = (GameObject)GameObject.Instantiate(transitionPF);
        _transition.GetComponent<Transition>().setUp(from);
    }

    /// <summary>
    /// Returns the master transform to y 0 and stops the scroll, and sets _ropeY to -1 so the first
    /// row is built at local y -1; _makeRopeSafe makes that first row empty, and the set queue is
    /// emptied.
    /// </summary>
    private void resetVars() {

        Vector3 _tmpV = _masterTransform.position;
        _tmpV.y = 0f;
        _vy = 0f;
        _masterTransform.position = _tmpV;
        _yAdjust = 0f;
        _ropeY = -1f;
        score = 0;
        scoreMultiplier = 1;
        _bugCount = 0;
        _boostStart = 0;
        _boostDist = 0;

        _numBoosts = 0;
        boostBird = false;
        _makeRopeSafe = true;
        _ropeCount = 0;
        _ropeAltFood = false;
        _curLevel = 1;
        _numRubbish = 0;

        rubbishInPlay = false;
        throwRubbish = false;

        newHighScore = false;
        _sdc.resetDisplay();
        _sdc.displayInt(score);

        _sets.Clear();

        _fairyCreated = false;
        _fairyCollected = false;
        continueAvail = false;

    }

    /// <summary>
    /// Removes a game's spawned objects by tag: each object carrying one of the listed tags is
    /// destroyed, then the bug gauge, the tutorial and the Generator's death line.
    /// </summary>
    public void cleanUpGameObjects() {

        int i = 0;

        GameObject[] crawlers = GameObject.FindGameObjectsWithTag("Crawler");
        GameObject[] ropes = GameObject.FindGameObjectsWithTag("Rope");
        GameObject[] flys = GameObject.FindGameObjectsWithTag("Fly");
        GameObject[] worms = GameObject.FindGameObjectsWithTag("Worm");
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        GameObject[] emaciatedBirds = GameObject.FindGameObjectsWithTag("EmaciatedBird");
        GameObject[] emaciatedFlybys = GameObject.FindGameObjectsWithTag("EmaciatedFlyby");
        GameObject[] fattySquads = GameObject.FindGameObjectsWithTag("Fatty");
        GameObject[] spiders = GameObject.FindGameObjectsWithTag("Spider");
        GameObject[] fairys = GameObject.FindGameObjectsWithTag("Fairy");
        GameObject[] foliages = GameObject.FindGameObjectsWithTag("Foliage");
        GameObject[] feathers = GameObject.FindGameObjectsWithTag("Feather");
        GameObject[] rubbish = GameObject.FindGameObjectsWithTag("Rubbish");
        GameObject[] bestLines = GameObject.FindGameObjectsWithTag("Bestline");


        for (i = 0; i < crawlers.Length; i++) {
            if (crawlers[i] != null) {
                Destroy(crawlers[i]);
            }
        }

        for (i = 0; i < ropes.Length; i++) {
            if (ropes[i] != null) {
                Destroy(ropes[i]);
            }
        }

        for (i = 0; i < flys.Length; i++) {
            if (flys[i] != null) {
                Destroy(flys[i]);
            }
        }

        for (i = 0; i < worms.Length; i++) {
            if (worms[i] != null) {
                Destroy(worms[i]);
            }
        }

        for (i = 0; i < enemies.Length; i++) {
            if (enemies[i] != null) {
                Destroy(enemies[i]);
            }
        }

        for (i = 0; i < emaciatedBirds.Length; i++) {
            if (emaciatedBirds[i] != null) {
                Destroy(emaciatedBirds[i]);
            }
        }

        for (i = 0; i < emaciatedFlybys.Length; i++) {
            if (emaciatedFlybys[i] != null) {
                Destroy(emaciatedFlybys[i]);
            }
        }

        for (i = 0; i < fattySquads.Length; i++) {
            if (fattySquads[i] != null) {
                Destroy(fattySquads[i]);
            }
        }

        for (i = 0; i < spiders.Length; i++) {
            if (spiders[i] != null) {
                Destroy(spiders[i]);
            }
        }

        for (i = 0; i < fairys.Length; i++) {
            if (fairys != null && fairys.Length > 0) {
                if (fairys[i] != null) {
                    Destroy(fairys[i]);
                }
            }
        }

        for (i = 0; i < foliages.Length; i++) {
            if (foliages[i] != null) {
                Destroy(foliages[i]);
            }
        }

        for (i = 0; i < feathers.Length; i++) {
            if (feathers[i] != null) {
                Destroy(feathers[i]);
            }
        }

        if (rubbish != null && rubbish.Length > 0) {
            for (i = 0; i < rubbish.Length; i++) {
                if (rubbish[i] != null) {
                    Destroy(rubbish[i]);
                }
            }
        }

        if (bestLines != null && bestLines.Length > 0) {
            for (i = 0; i < bestLines.Length; i++) {
                if (bestLines[i] != null) {
                    Destroy(bestLines[i]);
                }
            }
        }


        

        // The gauge's cells are removed through BugMeterControl before the gauge object itself is
        // destroyed.
        GameObject gage = GameObject.FindGameObjectWithTag("Gage");
        if (gage != null) {
            BugMeterControl bmc = gage.GetComponent<BugMeterControl>();
            bmc.removeCells();
            Destroy(gage);
        }

        GameObject tut = GameObject.FindGameObjectWithTag("Tutorial");
        if (tut != null) {
            Destroy(tut);
        }

        _gen.removeDeathLine();
    
    }

    public GameObject getDeathLine() {
        return _gen.getDeathLine();
    }

    public Transform GetMasterTransform() {
        return _masterTransform;
    }

    /// <summary>
    /// Called once from init, placing the control at the world origin; addBird passes its
    /// PlayerControl to the bird.
    /// </summary>
    private void addPlayerControl() {
        _pc = (GameObject)GameObject.Instantiate(playerControlPF);
        _pc.transform.position = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Looks up the component on every call rather than caching it.
    /// </summary>
    public PlayerControl GetPlayerControl() {
        return _pc.GetComponent<PlayerControl>();
    }

    /// <summary>
    /// The bird is parented to the master transform so it scrolls with the ropes, and it starts at
    /// _startVector in local space.
    /// </summary>
    private void addBird() {

        _bird = (GameObject)GameObject.Instantiate(birdPF);
        _bird.transform.parent = _masterTransform;
        _bird.transform.localPosition = _startVector;
        _bc = _bird.GetComponent<BirdControl>();
        _bc.setUp(_pc.GetComponent<PlayerControl>());

    }

    public GameObject GetBird() {
        return _bird;
    }

    /// <summary>
    /// World position of the bird, or the zero vector while no bird exists.
    /// </summary>
    public Vector3 GetPlayerBirdPos() {
        Vector3 pos = new Vector3();
        if (_bird) {
            pos = _bird.transform.position;
        }
        return pos;
    }

    private void removeBirdPlayer() {
        if (_bird == null) {
            return;
        }
        
            Destroy(_bird);
      
    }

    public float GetYadjust() {
        return _yAdjust;
    }

    public float GetRopeGap() {
        return _ropeSpacer;
    }

    /// <summary>
    /// Appends to the back of the queue that objectCreationManager reads from the front.
    /// </summary>
    public void AddToSet(string str) { 
        _sets.Add(str);
    }

    /// <summary>
    /// Takes the next queued set string, or a half-rope set when special is ALIGN_LEFT or
    /// ALIGN_RIGHT, and spawns one object per comma-separated entry.
    /// </summary>
    private void objectCreationManager(int special, int id) {
        // An empty queue is refilled before anything else, even for aligned rows that use a half
        // set instead.
        if (_sets.Count <= 0) {
            generateNewSet();
        }
        string tSet = string.Empty;

        if (special == ALIGN_LEFT) {
            tSet = generateHalfSet(special);
        } else if (special == ALIGN_RIGHT) {
            tSet = generateHalfSet(special);
        } else {
            // Only full rows consume a queued set.
            tSet = _sets[0];
            _sets.RemoveAt(0);
        }

        // For example "1,-,3,-,-" spawns a static fly at slot -2 and a worm at slot 0; int.Parse
        // throws on any entry that is neither "-" nor a number.
        string[] tempArr = tSet.Split(new char[]{ ',' });

        int slot = -2;
        float tempXX = 0;
        int tempObType = -1;

        foreach (string c in tempArr) {

            if (c != "-") {
                // Slot starts at -2, so with five columns the entries map to x = -2, -1, 0, 1, 2
                // times _xSpacer, centring the row on x 0. A "-" entry skips its column but still
                // advances the slot.
                tempXX = slot * _xSpacer;
                tempObType = int.Parse(c);
                // ALIGN_NONE means the row has ropes at both ends, so the last two ropes are passed
                // on; an aligned row added only one rope.
                int numRopes = (special == ALIGN_NONE) ? 2 : 1;
                // id is the rounded y of the row, handed on so spawned creatures can be tied to
                // that row.
                createObjectSeperates(tempObType, tempXX, numRopes, id);
            }
            slot++;
        }

    }

    /// <summary>
    /// Called after ropeCreationManager has already advanced _ropeY by one gap, so _ropeY minus
    /// _ropeSpacer is the row just built: with a row at y 3, a worm spawns at y 3 on the rope, a
    /// static fly at 3.5 and a flyer at 3.7.
    /// </summary>
    private void createObjectSeperates(int obType, float xx, int numRopes, int ropeID) {

        List<GameObject> tRopes = new List<GameObject>();

        // Takes the newest ropes first; for a full row that is the right rope, then the left one,
        // because addRope is called left then right.
        for (int i = 1; i <= numRopes; i++) {
            tRopes.Add(_ropes[_ropes.Count - i]);
        }

        Vector3 ropePos = new Vector3(xx, _ropeY);

        if (obType == R_FLY_STATIC) {
            ropePos.y -= (_ropeSpacer * 0.5f);
            _gen.createFlyStatic(ropePos, _masterTransform);
        } else if (obType == R_FLY_HORI) {
            ropePos.y -= (_ropeSpacer * 0.5f);
            _gen.createFlyHori(ropePos, _masterTransform);
        } else if (obType == R_WORM) {
            // Pulls the worm's x in to three quarters of its column position.
            ropePos.x *= 0.75f;
            ropePos.y -= _ropeSpacer;
            _gen.createWormCrawler(ropePos, leftEndV3, rightEndV3, _masterTransform, tRopes, ropeID);
        } else if (obType == R_SPIDER) {
            ropePos.y -= _ropeSpacer;
            _gen.createSpiderCrawler(ropePos, leftEndV3, rightEndV3, _masterTransform, tRopes, ropeID);
        } else if (obType == R_EMACIATED_WALK) {
            ropePos.y -= _ropeSpacer;
            _gen.createEmaciatedBird(ropePos, leftEndV3, rightEndV3, _masterTransform, true, tRopes, ropeID);
        } else if (obType == R_EMACIATED_STILL) {
            // Spreads still birds outward to one and a half times their column position; the fatty
            // below does the same.
            ropePos.x *= 1.5f;
            ropePos.y -= _ropeSpacer;
            _gen.createEmaciatedBird(ropePos, leftEndV3, rightEndV3, _masterTransform, false, tRopes, ropeID);
        } else if (obType == R_EMACIATED_FLYER_DOUBLE) {
            ropePos.y -= (_ropeSpacer*0.3f);
            _gen.createEmaciatedFlyer(ropePos, _masterTransform, 2, ropeID);
        } else if (obType == R_EMACIATED_FLYER) {
            ropePos.y -= (_ropeSpacer*0.3f);
            _gen.createEmaciatedFlyer(ropePos, _masterTransform, 1, ropeID);
        } else if (obType == R_EMACIATED_FLYBY) {
            ropePos.y -= (_ropeSpacer * 0.65f);
            _gen.createEmaciatedFlyby(ropePos, _masterTransform, ropeID);
        } else if (obType == R_EMACIATED_FATTY) {
            ropePos.x *= 1.5f;
            ropePos.y -= (_ropeSpacer*0.5f);
            _gen.createEmaciatedFatty(ropePos, leftEndV3, rightEndV3, _masterTransform, tRopes, ropeID);
        } else if (obType == R_EMACIATED_CHASER) {
            ropePos.y -= (_ropeSpacer * 0.5f);
            // The chaser is the only rope creature here that is not given the row id.
            _gen.createEmaciatedChaser(ropePos, leftEndV3, rightEndV3, _masterTransform, tRopes);
        } else if (obType == R_EMACIATED_RUBBISH) {
            // Rubbish spawns nothing here; it only raises the flags, and an entry is ignored while
            // rubbish is already in play.
            if (!rubbishInPlay) {
                throwRubbish = true;
                rubbishInPlay = true;
            }
        }
    }

    /// <summary>
    /// Builds rows while the next row's on-screen y, _ropeY + _yAdjust, is below edgeTop + 0.5;
    /// with edgeTop 5 and _yAdjust -2.3, a row at _ropeY 7 (on screen 4.7) is built and the next at
    /// 8 (on screen 5.7) stops the loop.
    /// </summary>
    private void ropeCreationManager() {
        
        Vector3 ropePos = this.transform.position;
        ropePos.y = _ropeY;

        leftEndV3 = new Vector3(edgeLeft, startY, 0);
        rightEndV3 = new Vector3(edgeRight, startY, 0);

        while (_ropeY + _yAdjust < edgeTop + 0.5f) {
            
            leftEndV3.y = ropePos.y;
            rightEndV3.y = ropePos.y;
            _ropeCount++;

            // Rows 7, 15, 16 and 17 of every 25 may hang from one edge only, but never on the safe
            // row or during a boost; the alignment comes from Utils.randomDistribution(1, 2, 1).
            int ropeMod = (_ropeCount % 25);
            int ropeAlign = ALIGN_NONE;
            if (!_makeRopeSafe && !boostBird) {
              
                if (ropeMod == 7 || ropeMod == 15 || ropeMod == 16 || ropeMod == 17) {
                    ropeAlign = Utils.randomDistribution(1, 2, 1);

                }
            }

            // Rounded row y, used as the id for this row's ropes and objects.
            int tY = Mathf.RoundToInt(ropePos.y);

            if (_makeRopeSafe || ropeAlign == ALIGN_NONE) {
                addRope(leftEndV3, ropeAlign, tY);
                addRope(rightEndV3, ropeAlign, tY);
            } else if (ropeAlign == ALIGN_LEFT) {
                addRope(leftEndV3, ropeAlign, tY);
            } else if (ropeAlign == ALIGN_RIGHT) {
                addRope(rightEndV3, ropeAlign, tY);
            }

            // Marks the row whose y + 1 rounds to the all-time best, so with a best of 12 the tag
            // sits on the row at y 11; on a one-sided row it goes at the attached end, 0.1 lower,
            // otherwise on a random side.
            if (scoreHigh > 0 && Mathf.RoundToInt(ropePos.y+1) == scoreHigh) {

                Vector3 bTagV3 = ropePos;
                if (ropeAlign == ALIGN_LEFT) {
                    bTagV3.x = leftEndV3.x;
                    bTagV3.y -= 0.1f;
                } else if (ropeAlign == ALIGN_RIGHT) {
                    bTagV3.x = rightEndV3.x;
                    bTagV3.y -= 0.1f;
                } else if (Utils.randomPosOrNeg() > 0) {
                    bTagV3.x = leftEndV3.x;
                } else {
                    bTagV3.x = rightEndV3.x;
                }

                _gen.createBestTag(bTagV3, _masterTransform);

            } else if (_todayHighScore > 0 && Mathf.RoundToInt(ropePos.y + 1) == _todayHighScore) {
                Vector3 bTagV3 = ropePos;
                if (ropeAlign == ALIGN_LEFT) {
                    bTagV3.x = leftEndV3.x;
                    bTagV3.y -= 0.1f;
                } else if (ropeAlign == ALIGN_RIGHT) {
                    bTagV3.x = rightEndV3.x;
                    bTagV3.y -= 0.1f;
                } else if (Utils.randomPosOrNeg() > 0) {
                    bTagV3.x = leftEndV3.x;
                } else {
                    bTagV3.x = rightEndV3.x;
                }

                _gen.createBestTagToday(bTagV3, _masterTransform);

            } else if (ropeAlign == ALIGN_NONE) { 
                // Full rows without a tag get string ties: above 4 on the left, exactly 4 on the
                // right, exactly 3 on both, anything lower none.
                int spMod = Utils.randomDistribution(0,5,1);
                if (spMod > 4) {
                    _gen.createStringTie(leftEndV3, _masterTransform);
                } else if (spMod > 3) {
                    _gen.createStringTie(rightEndV3, _masterTransform);
                } else if (spMod == 3) {
                    _gen.createStringTie(leftEndV3, _masterTransform);
                    _gen.createStringTie(rightEndV3, _masterTransform);
                }
            } 

            // Every 25th row queues a chaser set and steps the level up, unless boosting, with the
            // level capped at 4.
            if (ropeMod == 0) {
                generateChaserSet();
                if (!boostBird) { 
                _curLevel++;
                }
                if (_curLevel > 4) {
                    _curLevel = 4;
                }
            }

            _ropeY += _ropeSpacer;
            ropePos.y = _ropeY;
            int numAdj = Utils.randomDistribution(-1, 1, 1);
            if (ropeAlign == ALIGN_LEFT) {
                if (numAdj > 0) {
                    numAdj *= -1;
                }
                if (numAdj == 0) {
                    numAdj -= 1;
                }
            } else if (ropeAlign == ALIGN_RIGHT) {
                if (numAdj < 0) {
                    numAdj *= -1;
                }
                if (numAdj == 0) {
                    numAdj += 1;
                }
            }

           

            // Objects go on every row except the safe one, whose turn instead clears the flag so
            // only a single row is left empty.
            if (!_makeRopeSafe) {
                objectCreationManager(ropeAlign, tY);
            } else {
                _makeRopeSafe = false;
            }
        }
    }

    /// <summary>
    /// Places the rope at its end point in local space, passes it both row ends, the safe flag, the
    /// alignment and the id, and records it in _ropes for createObjectSeperates to read straight
    /// after.
    /// </summary>
    private void addRope(Vector3 pos, int ropeAlign, int id) {
        GameObject tRope = (GameObject)GameObject.Instantiate(ropePF);
        tRope.transform.parent = _masterTransform;
        tRope.transform.localPosition = pos;
        tRope.GetComponent<RopeDisplay>().setUpEnds(leftEndV3, rightEndV3, _makeRopeSafe, ropeAlign, id);
        _ropes.Add(tRope);
    }

    /// <summary>
    /// Does nothing while the bird is dead; otherwise spawns rubbish at the next row's y, at x
    /// -0.5, 0 or 0.5 depending on whether the bird's local x is below -0.4, above 0.4 or between.
    /// </summary>
    public void GenerateRubbish() {

        if (_bc.isDead) {
            return;
        }

        float posX = 0;
        if (_bird.transform.localPosition.x < -0.4f) {
            posX = -0.5f;
        } else if (_bird.transform.localPosition.x > 0.4f) {
            posX = 0.5f;
        }

        _gen.createRubbish(new Vector3(posX, _ropeY), _masterTransform);
        _numRubbish++;
        
        // resetVars zeroes the counter, so the achievement needs 100 pieces of rubbish within one
        // game.
        if (_numRubbish == 100) {
            Achievements.achievementHandler(Achievements.id_garbagecollector);
        }

    }

    public void addMadBackBird(Vector3 lp, Transform pt) {
        _gen.createMadBackBird(lp,pt);
    }

    public void addMidBackBird(Vector3 lp, int type, Transform pt) {
        _gen.createMidBackBird(lp, type, pt);
    }

    /// <summary>
    /// Spawns the fairy one screen height below the bird in local space.
    /// </summary>
    private void addFairy() {
        Vector3 pos = _bird.transform.localPosition;
        pos.y -= _screenHeight;
        _gen.createFairy(pos,_masterTransform);
    }

    /// <summary>
    /// Grants one continue and shows the lucky bug icon.
    /// </summary>
    public void fairyCollected() {
        continueAvail = true;
        _fairyCollected = true;
        addLuckyBugIcon();
    }

    public bool GetFairyCollected() {
        return _fairyCollected;
    }

    public int GetCurLevel() {
        return _curLevel;
    }

	/// <summary>
	/// Viewport (1,1) maps to the top-right corner and (0,0) to the bottom-left, giving the four
	/// edges in world units for the main camera.
	/// </summary>
	private void getScreenEdges(){

		Vector3 topCorner = Camera.main.ViewportToWorldPoint (new Vector3 (1, 1, 0));
        edgeRight = topCorner.x;
        edgeTop = topCorner.y;
			
        Vector3 btmCorner = Camera.main.ViewportToWorldPoint (new Vector3 (0,0,0));	
        edgeLeft = btmCorner.x;
        edgeBtm = btmCorner.y;

        _screenHeight = edgeTop - edgeBtm;

	}

    public void createImpactAnim(Vector3 pos) {
        _gen.addHitImpact(pos);
    }

    /// <summary>
    /// resetVars runs first so the cleared queue takes the starter set before ropeCreationManager
    /// builds the first rows; the cage sits at the bottom edge and the death line one unit below
    /// it.
    /// </summary>
    public void startNewGame() {

        resetVars();
        _gen.createCage(new Vector3(0, edgeBtm), _masterTransform);

        getStartSet();
        ropeCreationManager();
        _gen.createDeathLine(new Vector3(0, edgeBtm - 1), _masterTransform);

        _gen.addBugGage();

        // create two background foliageGroups
        Vector3 tempV3 = new Vector3(edgeLeft, Utils.randomDistribution(-5, 5, 1) * 0.1f);
        Vector3 temp2V3 = new Vector3(edgeRight, Utils.randomDistribution(-5, 5, 1) * 0.1f);
        _gen.createGroupFoliage(tempV3, true);
        tempV3.y += _screenHeight;
        _gen.createGroupFoliage(tempV3, true);
        _gen.createGroupFoliage(temp2V3, true);
        temp2V3.y += _screenHeight;
        _gen.createGroupFoliage(temp2V3, true);

        _gen.createFamilyBG();

        // The bird and tutorial are created only the first time; later games reuse the bird and
        // call its init to return it to the start position.
        if (_bird == null) {
            addBird();
            _gen.addTutorial(new Vector3(0f, 0.65f, 0f));
        }

        _bc.init(_startVector);
        _sdc.displayInt(score);
        
        state = IN_GAME;
        AdsManager.instance.LoadAd();
    }
	
    /// <summary>
    /// Slides out the main menu if one exists, then starts a fresh game.
    /// </summary>
    public void startNewGameHandler() {
        AdsManager.instance.RestartPressed();
        if (_mainMenu != null) {
            _mainMenu.GetComponent<MenuControl>().slideOut();    
        }
        _startGameFlag = true;
        startNewGame();
    }
    

    private void muteWhileAdDisplayed() {
        SoundManager.stopMusic();
    }

    private void unmuteWhileAdDisplayed() {
        SoundManager.restartMusic();
    }

    private void generateChaserSet() {
        _gen.GetChaserSet(_curLevel, this);
    }

    /// <summary>
    /// Asks the Generator for the next set at the current level, then flips the food flag for the
    /// following request.
    /// </summary>
    private void generateNewSet() {
        _gen.GetNextSet(_curLevel, _ropeAltFood, this);
        _ropeAltFood = (_ropeAltFood) ? false : true;
    }

    private void getStartSet() {
        _gen.GetStarterSet(this);
    }

    /// <summary>
    /// Returns the Generator's half-row set for ALIGN_LEFT or ALIGN_RIGHT, and an empty string for
    /// any other value.
    /// </summary>
    private string generateHalfSet(int which) {
        string halfSet = string.Empty;
        if (which == ALIGN_LEFT) {
            halfSet = _gen.GetHalfRopeObj(which);
        } else if (which == ALIGN_RIGHT) {
            halfSet = _gen.GetHalfRopeObj(which);
        }
        return halfSet;
    }

	/// <summary>
	/// Drives scrolling while a living bird exists and routes the Escape key, which Unity also
	/// raises for the Android back button.
	/// </summary>
	void Update () {
        
        if (_bird && !_bc.isDead) {

            // While boosting, sparkles and a camera shake run every frame, and once score has
            // risen 8 above _boostStart the boost ends and the next row is made safe.
            if (boostBird) {
                Vector3 sparkPos = Utils.randomPointWithinEllipse(new Vector2(edgeLeft+0.13f, edgeTop-0.3f),0.1f,1);
                _gen.addSparkle(sparkPos);
                _cc.shakeX();
                _boostDist = score - _boostStart;
                if (_boostDist >= 8) {
                    _makeRopeSafe = true;
                    _boostDist = 0;
                    _boostStart = 0;
                    boostBird = false;
                }
                _birdRopeY = _bird.transform.localPosition.y;
            } else {
                if (_bird.transform.localPosition.y < _birdRopeY) {
                    _birdRopeY = _bird.transform.localPosition.y;
                } else {
                    if (_bc.GetCameraRopeY() > _birdRopeY) {
                        _birdRopeY = _bc.GetCameraRopeY();
                    }
                }
            }
                

            // totY is the bird's tracked y on screen, rounded to 2 places; above -0.75 the speed
            // grows by a quarter of totY + 0.7, so totY -0.5 adds 0.05 to _vy, and _yAdjust falls
            // by deltaTime times _vy before rows are added above.
            float totY = Utils.roundToDecimalPlace(_yAdjust + _birdRopeY,2);

            if (totY > -0.75f) {
                float diff = Utils.roundToDecimalPlace(totY + 0.7f,2);
                _vy += (diff * 0.25f);

                _yAdjust -= Time.deltaTime * _vy;


                Vector3 tempV3 = _masterTransform.position;
                tempV3.y = _yAdjust;
                _masterTransform.position = tempV3;
                ropeCreationManager();
            }
            // Damping runs even on frames that do not scroll, so the speed decays once the bird is
            // low.
            _vy *= 0.9f;

            // At 8 bugs one meter sparkle is added per frame; at 9 both conditions hold, giving
            // two per frame.
            if (_bugCount >= 8) {
                Vector3 meterSparkPos = new Vector3(edgeLeft+0.13f, edgeTop-0.2f);
                _gen.addGUISparkle(meterSparkPos);
            }

            if (_bugCount >= 9) {
                Vector3 meterSparkPos = new Vector3(edgeLeft+0.13f, edgeTop-0.2f,0);
                _gen.addGUISparkle(meterSparkPos);
            }
        }
      
        if (Input.GetKeyDown (KeyCode.Escape)) {
            
            // In menus Escape asks to exit, in credits it closes them, in game it toggles pause;
            // other states ignore it.
            if (state == START_MENU || state ==  GAME_OVER) {
				GameServices.ShowExitConfirm (); 
			} else if (state == CREDITS) {
				hideCredits();
			} else if (state == IN_GAME) {
				pauseToggle();
			}	
		}
        
	}

	void OnApplicationPause(bool pauseStatus)
	{


        // pauseStatus is not read: going to the background pauses, and on return isPaused is
        // already true, so the second call does not unpause.
        if (state == IN_GAME && !isPaused) {
            // could be returning from background, if moving in to background we don't care
            if (GameSettings.getPlatform() == GameSettings.PlatformTypes.android) {

                // android will pull up a video add AND call onApplicationPause
                //  so we need to see if the continueMenu is currently showing
                if (!ContinueMenuControl.videoDisplayed) {
                    pauseToggle();
                }
            } else {
                pauseToggle();
            }
        }
		
	}

    /// <summary>
    /// Switches to IN_GAME and fades in the score display.
    /// </summary>
    public void startGameplay() {
        state = IN_GAME;
        _sdc.fadeIn();
        _sdc.displayInt(score);
    }

    /// <summary>
    /// Ignored outside IN_GAME, so points scored on menus or after death are dropped.
    /// </summary>
    public void addToScore(int val) {

        if (state != IN_GAME) {
            return;
        }

        score += val;

        _sdc.displayInt(score);
        _sdc.scaleUpBounce();

        if (!newHighScore && score > 0 && score > scoreHigh) {
            newHighScore = true;
        }

        

        // Once score passes 20 plus a fifth of the all-time best (30 for a best of 50), each
        // scoring call outside a boost can create the single fairy when
        // Utils.randomDistribution(1, 100, 1) returns more than 85.
        if (!_fairyCreated) {
            int startScore = 20 + Mathf.FloorToInt(scoreHigh * 0.2f);
            if (!boostBird && score > startScore && Utils.randomDistribution(1,100,1) > 85) {
                _fairyCreated = true;
                addFairy();
            }
        }

        Achievements.scoreHandler(score);
        Achievements.ropeCountHandler();
    }

    /// <summary>
    /// Ignored during a boost, so bugs caught while boosting do not count toward the next one.
    /// </summary>
    public void addToBugCount() {

        if (boostBird) {
            return;
        }

        Achievements.bugCountHandler();
        _bugCount++;


		if (_bugCount == 1) {
			SoundManager.PlaySFX(SoundManager.SFXTypes.bug_collected_1, 0.7f, 1.0f, false, false);
		}else if(_bugCount == 2){
			SoundManager.PlaySFX(SoundManager.SFXTypes.bug_collected_2, 0.7f, 1.0f, false, false);
		}else if(_bugCount == 3){
			SoundManager.PlaySFX(SoundManager.SFXTypes.bug_collected_3, 0.7f, 1.0f, false, false);
		}else if(_bugCount == 4){
			SoundManager.PlaySFX(SoundManager.SFXTypes.bug_collected_4, 0.7f, 1.0f, false, false);
		}else if(_bugCount == 5){
			SoundManager.PlaySFX(SoundManager.SFXTypes.bug_collected_5, 0.7f, 1.0f, false, false);
		}else if(_bugCount == 6){
			SoundManager.PlaySFX(SoundManager.SFXTypes.bug_collected_6, 0.7f, 1.0f, false, false);
		}else if(_bugCount == 7){
			SoundManager.PlaySFX(SoundManager.SFXTypes.bug_collected_7, 0.7f, 1.0f, false, false);
		}else if(_bugCount == 8){
			SoundManager.PlaySFX(SoundManager.SFXTypes.bug_collected_8, 0.7f, 1.0f, false, false);
		}else if(_bugCount == 9){
			SoundManager.PlaySFX(SoundManager.SFXTypes.bug_collected_9, 0.7f, 1.0f, false, false);
		}

		// The tenth bug starts a boost and resets the count to 0.
		if (_bugCount >= 10) {
			SoundManager.PlaySFX(SoundManager.SFXTypes.bug_collected_10, 0.8f, 1.0f, false, false);
            _bugCount = 0;
            boostBird = true;
            _boostStart = score;
            _boostDist = 0;
            _gen.addBoostSpeedLines();
            _numBoosts++;
            Achievements.achievementHandler(Achievements.id_getoutofmyway);
            // The boost count is zeroed per game, so these achievements need the second and fifth
            // boost within one game.
            if (_numBoosts == 2) {
                Achievements.achievementHandler(Achievements.id_flytwice);
            }
            if (_numBoosts == 5) {
                Achievements.achievementHandler(Achievements.id_crazyflyer);  
            }
        }


		// The gauge animations play for every counted bug, including the tenth.
		Vector3 gageStarAnimPos = new Vector3(edgeLeft+0.13f, edgeTop-0.12f,0f);
		_gen.addGageStarAnim(gageStarAnimPos);
        _gen.addStarBurst(new Vector3(edgeLeft+0.13f, edgeTop-0.3f,0f));


		SoundManager.PlaySFX(SoundManager.SFXTypes.glug, 0.5f, 1.0f, false, false);
    }

    public int GetBugCount() {
        return _bugCount;
    }

    public void addStarAnim(Vector3 pos) {
        _gen.addStarAnim(pos);
    }

    public void addFallingSpark(Vector3 pos) {
        if (Utils.randomPosOrNeg() > 0) {
            _gen.addSparkle(pos);
        } else {
            _gen.addSparkle(pos);
            _gen.addFallingStar(pos);
        }
    }

    public void addFadingStar(Vector3 pos) {
        _gen.addFadingStar(pos);
    }

    public void addLeaf(int type, Vector3 pos, Vector3 ls) {
        _gen.addLeaf(type, pos,_masterTransform,ls);
        Achievements.leafCountHandler();
    }

    /// <summary>
    /// Stops the music and offers the continue menu if a continue was earned; otherwise goes
    /// straight to game over.
    /// </summary>
    public void playerDiedHandler() {
        SoundManager.stopMusic();

        if (continueAvail) {
            addContinueMenu();
        } else {
            gameOver();
        }
    }

    /// <summary>
    /// Moves the death line back to where startNewGame first placed it, one unit below the bottom
    /// edge.
    /// </summary>
    public void resetDeathline() {
        _gen.resetDeathlinePos(new Vector3(0, edgeBtm -1, 0));
    }

    /// <summary>
    /// Places the icon just inside the left edge, 1.25 units below the top.
    /// </summary>
    public void addLuckyBugIcon() {
        _luckyBugIcon = (GameObject)GameObject.Instantiate(luckyBugIconPF);
        _luckyBugIcon.transform.position = new Vector3(edgeLeft+ 0.125f, edgeTop -1.25f, 0);
    }

    private void removeLuckyBugIcon() {
        if (_luckyBugIcon != null) {
            _luckyBugIcon.GetComponent<PopOff>().trigger();
        }

    }

    /// <summary>
    /// Only one continue menu is made while the field refers to a live object; showing it triggers
    /// the lucky bug icon's PopOff.
    /// </summary>
    private void addContinueMenu() {

        if (_continueMenu != null) {
            return;
        }

        _continueMenu = (GameObject)GameObject.Instantiate(continueMenuPF);
        removeLuckyBugIcon();
    }

    /// <summary>
    /// Spends the continue, slides the menu out over 2 seconds, revives the bird and returns to
    /// IN_GAME.
    /// </summary>
    public void continueGame() {
        continueAvail = false;
        _continueMenu.GetComponent<ContinueMenuControl>().slideOut(2f);
        _bc.restartFromContinue();
        state = IN_GAME;

    }

	/// <summary>
	/// continueAvail is cleared before the guard, so repeated calls still remove the continue, but
	/// the rest runs only on the first call.
	/// </summary>
	public void gameOver () { 

        continueAvail = false;
        if (state == GAME_OVER) {
            return;
        }

        state = GAME_OVER;

        if (score > scoreHigh) {
            scoreHigh = score;
            SaveData.saveHighScore(score);
        }

        // Each threshold submits its award separately, so a score of 25 submits award1, award2 and
        // award3.
        if (score > 4) {
            SpilGamesAPI.instance.AwardSubmit("award1");
        }

        if (score > 9) {
            SpilGamesAPI.instance.AwardSubmit("award2");
        }

        if (score > 19) {
            SpilGamesAPI.instance.AwardSubmit("award3");
        }

        if (score > 39) {
            SpilGamesAPI.instance.AwardSubmit("award4");
        }

        if (score > 79) {
            SpilGamesAPI.instance.AwardSubmit("award5");
        }

        SpilGamesAPI.instance.ScoreSubmit(score);

        if (score > _todayHighScore) {
            _todayHighScore = score;
            SaveData.saveTodayHighScore(score);
        }

		// The web leaderboard is the default; iOS and Android pick their own.
		string tourID = GameSettings.WEB_LEADERBOARD;
		if (GameSettings.getPlatform() == GameSettings.PlatformTypes.ios) {
			tourID = GameSettings.IOS_LEADERBOARD;
		} else if (GameSettings.getPlatform() == GameSettings.PlatformTypes.android) {
			tourID = GameSettings.GOOGLE_LEADERBOARD;  
		} 

		GameServices.SubmitScore (tourID, score);

		addMainMenu();

        Achievements.saveGrindNumbers();

        // Analytics buckets include the upper bound: 25 falls in the first, 26 to 50 in the
        // second, and so on.
        if (score <= 25) {
        GameServices.TrackScreenView("Game Over - Score <= 25");
        } else if (score <= 50) {
        GameServices.TrackScreenView("Game Over - Score 25 - 50");
        } else if (score <= 75) {
        GameServices.TrackScreenView("Game Over - Score 50 - 75");
        } else if (score <= 100) {
        GameServices.TrackScreenView("Game Over - Score 75 - 100");
        } else if (score <= 150) {
        GameServices.TrackScreenView("Game Over - Score 100 - 150");
        } else if (score <= 200) {
        GameServices.TrackScreenView("Game Over - Score 150 - 200");
        } else {
        GameServices.TrackScreenView("Game Over - Score > 200");
        }
	}


	/// <summary>
	/// pauseToggle runs first to undo the pause; the bird is kept but made dormant, the title
	/// screen returns and the game's objects are removed.
	/// </summary>
	public void quitGame() {
		pauseToggle();
        Achievements.resetGrindNumbers();

        _bc.dormant = true;
        state = START_MENU;
        addTitleScreen();
       
        cleanUpGameObjects();
	}

    /// <summary>
    /// Unpauses, clears the game's fields and objects, then starts a new game through the same
    /// handler the menu uses.
    /// </summary>
    public void restartGame() {
        Achievements.resetGrindNumbers();
        state = GAME_OVER;
        pauseToggle();
        resetVars();
        cleanUpGameObjects();
        startNewGameHandler();
    }
    
    
    /// <summary>
    /// Moves into GAME_OVER if needed, clearing the score display, and makes the main menu only
    /// once; when a continue menu exists the main menu starts after 0.5 seconds.
    /// </summary>
    public void addMainMenu() {


        if (state != GAME_OVER) {
            state = GAME_OVER;
            _sdc.resetDisplay();
        }

        if (_mainMenu == null) {
            _mainMenu = (GameObject)GameObject.Instantiate(mainMenuPF);
            if (_continueMenu != null) {
                _mainMenu.GetComponent<MenuControl>().delayStart(0.5f);
            }
        }
    }
    

	private void addPauseMenu () {
		GameObject tempPauseMenu = (GameObject)GameObject.Instantiate (pausePF);
		Vector3 pos = new Vector3 (0, 0, 0);
		tempPauseMenu.transform.position = pos;
	}

    /// <summary>
    /// Clamps each axis to the screen edges; with edgeRight 2.8, an x of 3.5 becomes 2.8 and y is
    /// checked the same way.
    /// </summary>
    public Vector3 clampToScreenV3(Vector3 v3) {
        if (v3.x > edgeRight) {
            v3.x = edgeRight;
        }

        if (v3.x < edgeLeft) {
            v3.x = edgeLeft;
        }

        if (v3.y > edgeTop) {
            v3.y = edgeTop;
        }

        if (v3.y < edgeBtm) {
            v3.y = edgeBtm;
        }

        return v3;
    }

    /// <summary>
    /// Same clamping for a Vector2.
    /// </summary>
    public Vector2 clampToScreenV2(Vector2 v2) {
        if (v2.x > edgeRight) {
            v2.x = edgeRight;
        }

        if (v2.x < edgeLeft) {
            v2.x = edgeLeft;
        }

        if (v2.y > edgeTop) {
            v2.y = edgeTop;
        }

        if (v2.y < edgeBtm) {
            v2.y = edgeBtm;
        }

        return v2;
    }
    

	/// <summary>
	/// Pausing saves the current time scale before setting it to 0 and opens a pause menu;
	/// unpausing restores the saved scale.
	/// </summary>
	public void pauseToggle () {
		isPaused = (isPaused) ? false : true;
		if (isPaused) {
			_lastTimeScale = Time.timeScale;
			Time.timeScale = 0;
			addPauseMenu();
		} else {
			Time.timeScale = _lastTimeScale;
		}
	}

	/// <summary>
	/// Hides the logo and saves the current state so hideCredits can restore it.
	/// </summary>
	public void showCredits () {
        SpilGamesAPI.instance.hideLogo();
        _prevState = state;
		state = CREDITS;
		GameObject.Instantiate(creditsPF);
		
	}

	/// <summary>
	/// Restores the state saved by showCredits and shows the logo again.
	/// </summary>
	public void hideCredits () {
		state = _prevState;
        SpilGamesAPI.instance.showLogo();
	}

    /// <summary>
    /// Saves the current state for hideScores and opens the scores screen.
    /// </summary>
    public void openScores() {
        _prevState = state;
        state = SCORES;
        GameObject.Instantiate(scoresPF);
    
    }

    public void hideScores() {
        state = _prevState;
    }

    public void shakeScreen() {
        _cc.shakeCamera();
    }

    public void ExternalQuit() {
        Application.Quit();
    }
}
