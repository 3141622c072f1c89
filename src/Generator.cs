/*
 * Builds and places the game's objects: enemies and crawlers on ropes, foliage and background
 * scenery, score tags, and short particle effects. Each one is made by instantiating a prefab
 * assigned in the inspector, usually parented under a given transform and placed at a local
 * position. Awake adds a GeneratorPatterns component, which supplies the pattern strings that the
 * Get*Set methods push into the GameController. Start reads the GameController on the same object
 * for screen edges, so methods that read _gc need Start to have run first. Sparkles, falling stars
 * and fading stars are reused from static lists when they hold objects, and new ones are
 * instantiated only when a list is empty.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;




public class Generator : MonoBehaviour {

	/// <summary>
	/// GameController on the same GameObject, set in Start; gives screen edges and the master
	/// transform that effects are parented to.
	/// </summary>
	private GameController _gc;


	/// <summary>
	/// Pattern source created in Awake, so it exists before any Start or set request that reads it.
	/// </summary>
	private GeneratorPatterns _gp;

	/// <summary>
	/// Horizontal offsets, one per slot, built in Start as multiples of slotWidth centred on zero.
	/// </summary>
	private List<float> slots = new List<float>();
	private int numSlots = 5;
	private float slotWidth;

	public GameObject stringTiePF;
	public GameObject SpiderPF;

	public GameObject EmaciatedPeekPF;
	public GameObject EmaciatedBirdPF;
	public GameObject EmaciatedFlyerPF;
	public GameObject EmaciatedFattyPF;
	public GameObject EmaciatedChaserPF;
	public GameObject EmaciatedFlybyPF;

	public GameObject FamilyPF;
	public GameObject RubbishPF;
	public GameObject AlertPF;


	public GameObject[] FoliageBackGroups;
	public GameObject[] FoliageBackLightGroups;
	public GameObject[] FoliageFrontGroups;
	
	public GameObject CageBGPF;

	public GameObject DeathLinePF;
	/// <summary>
	/// Only the most recently created death line; createDeathLine overwrites this reference each
	/// time.
	/// </summary>
	private GameObject _deathLine;

	public GameObject MadBirdBackPF;
	public GameObject MadBirdMid1PF;
	public GameObject MadBirdMid2PF;

	//effects
	public GameObject HitAnimPF;
	public GameObject StarSmallAnimPF;
	public GameObject StarMedAnimPF;
	public GameObject StarToGageAnimPF;
	public GameObject GageStarAnimPF;
	public GameObject BoostSpeedlinesAnimPF;

	public GameObject Sparkle1PF;
	public GameObject Sparkle2PF;
	public GameObject FallingStarParticle1PF;
	public GameObject FallingStarParticle2PF;
	public GameObject FlyWingPF;
	public GameObject SpiderLeg1PF;
	public GameObject SpiderLeg2PF;
	public GameObject SpiderLeg3PF;
	public GameObject LeafParticle1PF;
	public GameObject LeafParticle2PF;
	public GameObject LeafParticle3PF;
	public GameObject FadingStar1PF;
	public GameObject FadingStar2PF;
	/// <summary>
	/// Static pools shared by every Generator; the Get* helpers take objects from the front of
	/// these lists, and this class only removes from them.
	/// </summary>
	public static List<GameObject> sparkles = new List<GameObject>();
	public static List<GameObject> fallingStars = new List<GameObject>();
	public static List<GameObject> fadingStars = new List<GameObject>();
	private float _curTimeLimit;
	private float _time;

	public GameObject FlyHoriPF;
	public GameObject FlyStaticPF;
	public GameObject WormCrawlerPF;
	public GameObject BugGagePF;
	public GameObject FairyPF;
	public GameObject TutorialPF;
	public GameObject BestRightPF;
	public GameObject BestLeftPF;

	public GameObject TodayRightPF;
	public GameObject TodayLeftPF;


	private void Awake(){

		_gp = this.gameObject.AddComponent<GeneratorPatterns>();

	}

	void Start () {



		// Fetched in Start, not Awake, so the GameController's own setup has a chance to run
		// first.
		_gc = this.gameObject.GetComponent<GameController>();

		// Worked example: edgeLeft -2.5 and edgeRight 2.5 give dif 5 and slotWidth 1, and the loop
		// (i from -2 to 2) yields slots -2, -1, 0, 1, 2.
		float dif = _gc.edgeRight-_gc.edgeLeft;
		slotWidth = dif/numSlots;
		
		for(int i = -2; i < numSlots-2; i ++){
			slots.Add(i*slotWidth);
		}

	}



	//-------------------------------------------
	//add effects
	//-------------------------------------------

	public void addTutorial(Vector3 pos){
		GameObject tut = (GameObject)Instantiate(TutorialPF);
		tut.transform.position = pos;

	}

	public void addBugGage()
	{
		Instantiate(BugGagePF);

	}

	/// <summary>
	/// Chooses the right-facing tag when pos.x is positive, otherwise the left one (x of exactly 0
	/// counts as left); parenting happens before localPosition so pos is relative to mt.
	/// </summary>
	public void createBestTag(Vector3 pos, Transform mt)
	{

		GameObject bestTag;

		if(pos.x > 0)
		{
			bestTag = (GameObject)Instantiate(BestRightPF);

		}else
		{
			bestTag = (GameObject)Instantiate(BestLeftPF);
		}
		bestTag.transform.parent = mt;
		bestTag.transform.localPosition = pos;
	}
	/// <summary>
	/// Same placement rule as createBestTag, using the "today" tag prefabs.
	/// </summary>
	public void createBestTagToday(Vector3 pos, Transform mt)
	{

		GameObject bestTag;

		if(pos.x > 0)
		{
			bestTag = (GameObject)Instantiate(TodayRightPF);
			
		}else
		{
			bestTag = (GameObject)Instantiate(TodayLeftPF);
		}
		bestTag.transform.parent = mt;
		bestTag.transform.localPosition = pos;
	}
	
	
	/// <summary>
	/// Walks the set from last to first, so AddToSet receives the elements in reverse order;
	/// GetChaserSet and GetStarterSet do the same.
	/// </summary>
	public void GetNextSet(int lvl, bool withFood, GameController gc){
		string[] set = _gp.GetSet3(lvl,withFood);
		for(int i = set.Length-1; i >= 0; i--){
			string s = set[i];
			gc.AddToSet(s);
		}
	}

	public string GetHalfRopeObj(int alignType){
		return _gp.GetHalfObj();
	}

	public void GetChaserSet(int lvl, GameController gc){
		string[] set = _gp.GetChaserSet(lvl);
		for(int i = set.Length-1; i >= 0; i--){
			string s = set[i];
			gc.AddToSet(s);
		}
	}
	public void GetStarterSet(GameController gc){
		string[] set = _gp.GetStartSet();
		for(int i = set.Length-1; i >= 0; i--){
			string s = set[i];
			gc.AddToSet(s);
		}
	}

	
	//-------------------------------------------
	//add effects
	//-------------------------------------------

	public void createDeathLine(Vector3 pos, Transform mt){

		// Any earlier death line stays in the scene; only the field moves to the new one.
		_deathLine = (GameObject)Instantiate(DeathLinePF);
		_deathLine.transform.parent = mt;
		_deathLine.transform.localPosition = pos;

	}


	//move deathline
	public void resetDeathlinePos(Vector3 pos){
		// Requires createDeathLine to have run, otherwise _deathLine is null and this throws.
		_deathLine.transform.localPosition = pos;
	}

	public void removeDeathLine()
	{
		// Safe to call before any death line exists; cleanup is left to the DeathLine component.
		if(_deathLine !=  null)
		{
			_deathLine.GetComponent<DeathLine>().cleanUp();
		}
	}

	public GameObject getDeathLine()
	{
		return _deathLine;
	}

	public void createMadBackBird(Vector3 pos, Transform pt){

		GameObject b = (GameObject)Instantiate(MadBirdBackPF);
		b.transform.parent = pt;
		b.transform.localPosition = pos;
		// Objects on the right side (x > 0) are mirrored horizontally so they face inward.
		if(pos.x > 0)
		{
			b.transform.localScale = new Vector3 (-1f,1f,1f);
		}

	}

	public void createMidBackBird(Vector3 pos, int type, Transform pt){
		GameObject b;
		if(type == 1){
			b = (GameObject)Instantiate(MadBirdMid1PF);
		}else{
			b = (GameObject)Instantiate(MadBirdMid2PF);
		}
		b.transform.parent = pt;
		b.transform.localPosition = pos;
		// Random sign on x flips the mid bird left or right at random, whatever its side.
		b.transform.localScale = new Vector3 (Utils.randomPosOrNeg(), 1f, 1f);
	}

	public void createFamilyBG(){

		// Placed in world space with no parent, at a fixed height just below centre.
		Instantiate(FamilyPF, new Vector3(0,-0.745f,0), Quaternion.identity);

	}

	public void createRubbish(Vector3 pos, Transform mt){


		GameObject b = (GameObject)Instantiate(RubbishPF);
		b.transform.parent = mt;
		b.transform.localPosition = pos;

		// The alert is set in world space near the top edge, reusing the rubbish's local x as its
		// world x.
		GameObject a = (GameObject)Instantiate(AlertPF);
		Vector3 ap = pos;
		ap.y = (_gc.edgeTop-0.4f);
		a.transform.position = ap;

		// Plays the alarm sound at half volume each time rubbish appears.
		SoundManager.PlaySFX(SoundManager.SFXTypes.alarm, 0.5f,1f,false,false);
	}

	/// <summary>
	/// Spawns a matching back and front foliage pair. Groups after the first start at the top edge;
	/// the back piece is raised by half its total height, and the front piece sits one unit higher
	/// for non-first groups. Example: edgeTop 5 and totH 4 put the back at y 7 and the front at y
	/// 8.
	/// </summary>
	public void createGroupFoliage(Vector3 pos, bool isFirst){

		if(!isFirst)
		{
			pos.y = (_gc.edgeTop);
		}

		Vector3 posb = pos;
		Vector3 posf = pos;

		GameObject b;
		int v = 0;
		if(pos.x < 0)
		{
			// The bounds passed are the first and last index of the chosen array.
			v = Utils.randomDistribution(0,(FoliageBackGroups.Length-1),1);
			b = (GameObject)Instantiate(FoliageBackGroups[v]);
		}else
		{
			// Right-side groups use the light back variants and are mirrored by setting scale x to
			// -1.
			v = Utils.randomDistribution(0,(FoliageBackLightGroups.Length-1),1);
			b = (GameObject)Instantiate(FoliageBackLightGroups[v]);
			Vector3 ls = b.transform.localScale;
			ls.x = -1;
			b.transform.localScale = ls;
		}
		b.transform.position = pos;

		FoliageGroup fg = b.GetComponent<FoliageGroup>();
		// setUp must run before getTotalHeight so the group's height is known.
		fg.setUp(1, this, isFirst);

		float totH = fg.getTotalHeight();

		posb.y += totH*0.5f;
		b.transform.position = posb;


		// The same index v picks the front group, so FoliageFrontGroups must be at least as long
		// as whichever back array v came from.
		GameObject f = (GameObject)Instantiate(FoliageFrontGroups[v]);
		
		posf = posb;

		if(!isFirst)
		{
			posf.y ++;
		}
		f.transform.position = posf;


		FoliageGroup fgFront = f.GetComponent<FoliageGroup>();
		fgFront.setUp(0, this, isFirst);
		fgFront.SetHeight();
		if(pos.x > 0)
		{
			// Mirrors the front piece on the right to match its back piece.
			f.transform.localScale = new Vector3 (-1f,1f,1f);
		}


	}

	public void createCage(Vector3 pos, Transform mt){

		GameObject b = (GameObject)Instantiate(CageBGPF);
		b.transform.position = pos;
		// Placed in world space with no parent; the Paralax component is given a factor of 0.5.
		b.GetComponent<Paralax>().setParalax(0.5f);

	}

	public void createStringTie(Vector3 pos, Transform mt){

		GameObject b = (GameObject)Instantiate(stringTiePF);
		b.transform.parent = mt;
		b.transform.localPosition = pos;
		if(pos.x > 0)
		{
			b.transform.localScale = new Vector3 (-1f,1f,1f);
		}
	}


	public void createSpiderCrawler(Vector3 pos, Vector3 leftEndV3, Vector3 rightEndV3, Transform mt, List<GameObject> ropes, int ropeID){

		GameObject b = (GameObject)Instantiate(SpiderPF);
		b.transform.parent = mt;
		b.transform.localPosition = pos;
		// The crawler receives both rope ends, the rope list and its rope index; the worm crawler
		// is set up the same way.
		b.GetComponent<SpiderCrawl>().setUp( leftEndV3,  rightEndV3, ropes, ropeID);


	}
	public void createWormCrawler(Vector3 pos, Vector3 leftEndV3, Vector3 rightEndV3, Transform mt, List<GameObject> ropes, int ropeID){

		GameObject b = (GameObject)Instantiate(WormCrawlerPF);
		b.transform.parent = mt;
		b.transform.localPosition = pos;
		b.GetComponent<WormCrawl>().setUp( leftEndV3,  rightEndV3, ropes, ropeID);
		
	}

	public void createFlyHori(Vector3 pos, Transform mt)
	{
		GameObject b = (GameObject)Instantiate(FlyHoriPF);
		b.transform.parent = mt;
		b.transform.localPosition = pos;
	}

	public void createFlyStatic(Vector3 pos, Transform mt)
	{
		GameObject b = (GameObject)Instantiate(FlyStaticPF);
		b.transform.parent = mt;
		b.transform.localPosition = pos;
	}
	public void createFairy(Vector3 pos, Transform mt)
	{
		GameObject b = (GameObject)Instantiate(FairyPF);
		b.transform.parent = mt;
		b.transform.localPosition = pos;
	}

	public void createEmaciatedBird(Vector3 pos, Vector3 leftEndV3, Vector3 rightEndV3, Transform mt, bool walking, List<GameObject> ropes, int ropeID){
		
		GameObject b = (GameObject)Instantiate(EmaciatedBirdPF);
		b.transform.parent = mt;
		b.transform.localPosition = pos;

		EmaciateBird e = b.GetComponent<EmaciateBird>();
		
		// walking is passed through to the bird's setup with the rope ends and rope data.
		e.setUp(leftEndV3,  rightEndV3, walking, ropes, ropeID);


	}

	public void createEmaciatedFlyer(Vector3 pos, Transform mt, int num, int ropeID)
	{

		// Spawns num flyers in a row, each 0.5 further right; for num 2 at x 0 they sit at x 0 and
		// 0.5.
		for(int i = 0; i < num; i++)
		{
			GameObject b = (GameObject)Instantiate(EmaciatedFlyerPF);
			b.transform.parent = mt;
			b.transform.localPosition = pos;

			EmaciatedFlyer e = b.GetComponent<EmaciatedFlyer>();
			e.id = ropeID;

			// Only groups of more than one flyer get an index-based spacing setup.
			if(num > 1)
			{
				e.SetDoublieDists(i);
			}

			pos.x += 0.5f;
		}
	}
	public void createEmaciatedFlyby(Vector3 pos, Transform mt, int ropeID)
	{
		GameObject b = (GameObject)Instantiate(EmaciatedFlybyPF);
		b.transform.parent = mt;
		b.transform.localPosition = pos;
		EmaciatedFlyFast e = b.GetComponent<EmaciatedFlyFast>();
		e.id = ropeID;
	}

	public void createEmaciatedFatty(Vector3 pos, Vector3 leftEndV3, Vector3 rightEndV3, Transform mt, List<GameObject> ropes, int ropeID){
		
		GameObject b = (GameObject)Instantiate(EmaciatedFattyPF);
		b.transform.parent = mt;
		b.transform.localPosition = pos;
		
		FattyControl e = b.GetComponent<FattyControl>();
		e.SetUp(leftEndV3,  rightEndV3, ropes, ropeID);
		

	}
	/// <summary>
	/// Unlike the other rope enemies, the chaser gets no rope index.
	/// </summary>
	public void createEmaciatedChaser(Vector3 pos, Vector3 leftEndV3, Vector3 rightEndV3, Transform mt, List<GameObject> ropes){
		
		GameObject b = (GameObject)Instantiate(EmaciatedChaserPF);
		b.transform.parent = mt;
		b.transform.localPosition = pos;
		
		ChaserControl c = b.GetComponent<ChaserControl>();
		
		c.SetUp(leftEndV3,  rightEndV3, ropes);
		
		
	}

	public void createAlert(Vector3 pos, Transform mt){

		GameObject b = (GameObject)Instantiate(AlertPF);
		b.transform.parent = mt;
		b.transform.localPosition = pos;
	}



	private void Update () {

	}

	/// <summary>
	/// A random sign picks the side and the facing. +1 puts the bird at x 0.8 and y edgeBtm+0.72;
	/// -1 puts it at x -0.7 and y edgeBtm+0.54. The same sign is written to scale x.
	/// </summary>
	public  void addBirdPeek(){
		GameObject b = (GameObject)Instantiate(EmaciatedPeekPF);
		int r = Utils.randomPosOrNeg();
		float yt;
		Vector3 pos;
		
		if(r > 0)
		{
			yt = (_gc.edgeBtm+0.72f);
			pos = new Vector3(0.8f,yt,0);
		}else
		{
			yt = (_gc.edgeBtm+0.54f);
			pos = new Vector3(-0.7f,yt,0);
		}
		
		Vector3 s = b.transform.localScale;
		s.x = r;
		b.transform.localScale = s;
		b.transform.position = pos;
	}

	public void addHitImpact(Vector3 pos){
		// Hit effects are parented to the GameController's master transform, so pos is local to
		// it.
		Transform mt = _gc.GetMasterTransform();
		GameObject b = (GameObject)Instantiate(HitAnimPF);
		b.transform.parent = mt;
		b.transform.localPosition = pos;

	}

	public void addBoostSpeedLines(){

		Instantiate(BoostSpeedlinesAnimPF);
	}

	public void addStarAnim(Vector3 pos){
		GameObject s;
		if(Utils.randomPosOrNeg() > 0)
		{
			s = (GameObject)Instantiate(StarSmallAnimPF);

		}else
		{
			s = (GameObject)Instantiate(StarMedAnimPF);
		}
		s.transform.position = pos;
		// Horizontal speed is the random value scaled by 0.1, about -1 to 1, while vertical speed
		// is always -2.
		float dx = (Utils.randomDistribution(-10,10,3))*0.1f;
		float dy = -2f;
		s.GetComponent<StarFalling>().SetVels(dx,dy);
	}

	public void addStarToGageAnim(Vector3 pos){

		GameObject s = (GameObject)Instantiate(StarToGageAnimPF);
		s.transform.position = pos;

	}

	public void addGageStarAnim(Vector3 pos){

		GameObject s = (GameObject)Instantiate(GageStarAnimPF);
		s.transform.position = pos;

	}

	/// <summary>
	/// A fixed burst of 60 pooled falling stars. It matches addStarSprinkle called with num 60.
	/// </summary>
	public void addStarBurst(Vector3 pos){

		int num = 0;
		while(num < 60)
		{
			num ++;
			// Each star's velocity is the donut point returned for pos, shifted by 2 on both axes.
			Vector2 v = Utils.randomPointWithinDonut(new Vector2(pos.x, pos.y), (-3f), (3f));
			GameObject s =	GetFallingStar();
			s.GetComponent<ParticleFallFade>().setUp(pos, (v.x+2f), v.y+2f, 1.5f, true);
			s.GetComponent<ParticleFallFade>().editPhysics(0.92f, 10f);
	
		}
	}
	/// <summary>
	/// Same setup as addStarBurst, but with a caller-chosen count; num of 0 or less spawns nothing.
	/// </summary>
	public void addStarSprinkle(Vector3 pos, int num){

		int i = 0;
		while(i < num)
		{
			i ++;
			Vector2 v = Utils.randomPointWithinDonut(new Vector2(pos.x, pos.y), (-3f), (3f));
			GameObject s =	GetFallingStar();
			s.GetComponent<ParticleFallFade>().setUp(pos, (v.x+2f),v.y+2f, 1.5f, true);
			s.GetComponent<ParticleFallFade>().editPhysics(0.92f, 10f);
			
		}
	}
	
	public void addSparkle(Vector3 pos){

		GameObject s =	GetSparkle();
		// Small sideways drift (scale 0.02) and a negative vertical speed (scale -0.1) make the
		// sparkle fall.
		float dx = Utils.randomDistribution(-3,3,1)*0.02f;
		float dy = Utils.randomDistribution(3,10,1)*-0.1f;
		s.GetComponent<ParticleFallFade>().setUp(pos, dx, dy, 1f, false);
	}

	public void addGUISparkle(Vector3 pos){
		
		GameObject s =	GetSparkle();
		// The GUI sparkle uses a positive vertical speed so it rises, and its start is nudged by a
		// tenth of its velocity.
		float dx = Utils.randomDistribution(-3,3,1)*0.2f;
		float dy = Utils.randomDistribution(3,10,1)*0.1f;
		pos.x += dx*0.1f;
		pos.y += dy*0.1f;
		
		s.GetComponent<ParticleFallFade>().setUp(pos, dx, dy, 1f, false);
		// The GUI layer at order 5 draws the sparkle over the interface instead of the game scene.
		s.GetComponent<Renderer>().sortingLayerName = "GUI";
		s.GetComponent<Renderer>().sortingOrder = 5;
	}

	/// <summary>
	/// Reuses the front of the sparkle pool if it has one, else instantiates a new sparkle; random
	/// values above 5 choose the first prefab.
	/// </summary>
	GameObject GetSparkle(){
		GameObject s;
		if(sparkles.Count > 0)
		{
			s = sparkles[0];
			sparkles.RemoveAt(0);
		}else
		{
			int r = Utils.randomDistribution(0,10,1);
			if(r > 5){
				s = (GameObject)Instantiate(Sparkle1PF);
			}else
			{
				s = (GameObject)Instantiate(Sparkle2PF);
			}
		}
		return s;
	}

	public void addFallingStar(Vector3 pos){
		GameObject s =	GetFallingStar();
		float dx = Utils.randomDistribution(-3,3,1)*0.01f;
		float dy = Utils.randomDistribution(3,10,1)*-0.2f;
		// f, 0.5 to 1.0 in steps of 0.1, is the fourth setup value, passed in the same slot as 1.5
		// for bursts.
		float f = Utils.randomDistribution(5,10,1)*0.1f;

		s.GetComponent<ParticleFallFade>().setUp(pos, dx, dy, f, true);
	}
	
	/// <summary>
	/// Same pool-or-instantiate rule as GetSparkle, using the falling star pool.
	/// </summary>
	GameObject GetFallingStar(){
		GameObject s;
		if(fallingStars.Count > 0)
		{
			s = fallingStars[0];
			fallingStars.RemoveAt(0);
		}else
		{
			int r = Utils.randomDistribution(0,10,1);
			if(r > 5){
				s = (GameObject)Instantiate(FallingStarParticle1PF);
			}else
			{
				s = (GameObject)Instantiate(FallingStarParticle2PF);
			}
		}
		return s;
	}
	
	

	public void addFadingStar(Vector3 pos){

		GameObject s = GetFadingStar();
		// Jitters the start by up to 0.05 on each axis, then sets a uniform scale from 0.5 to 1.0.
		float dx = Utils.randomDistribution(-5,5,1)*0.01f;
		float dy = Utils.randomDistribution(-5,5,1)*0.01f;
		float f = Utils.randomDistribution(5,10,1)*0.1f;
		pos.x += dx;
		pos.y += dy;
		s.transform.parent = _gc.GetMasterTransform();
		s.transform.localPosition = pos;
		s.transform.localScale = new Vector3(f,f,f);

		FadeOut fd = s.GetComponent<FadeOut>();
		// Alpha is reset to 1 because the object may come back from the pool; recycle is flagged
		// before the fade starts.
		fd.SetAlpha(1f);
		fd.SetToRecycle();
		fd.StartToFade();

	}
	
	/// <summary>
	/// Same pool-or-instantiate rule, using the fading star pool.
	/// </summary>
	GameObject GetFadingStar(){
		GameObject s;
		if(fadingStars.Count > 0)
		{
			s = fadingStars[0];
			fadingStars.RemoveAt(0);
		}else
		{
			int r = Utils.randomDistribution(0,10,1);
			if(r > 5){
				s = (GameObject)Instantiate(FadingStar1PF);
			}else
			{
				s = (GameObject)Instantiate(FadingStar2PF);
			}
		}
		return s;
	}

	public void addLeaf(int type, Vector3 pos, Transform mt, Vector3 ls){

		GameObject b;
		// Type 1 and 2 choose their own prefabs; any other value falls back to the third leaf.
		if(type == 1){
			b = (GameObject)Instantiate(LeafParticle1PF);
		}else if(type == 2)
		{
			b = (GameObject)Instantiate(LeafParticle2PF);
		}else
		{
			b = (GameObject)Instantiate(LeafParticle3PF);
		}
		b.transform.parent = mt;
		b.transform.localPosition = pos;
		b.transform.localScale = ls;
		FeatherParticle fp = b.GetComponent<FeatherParticle>();
		int dr = Utils.randomPosOrNeg();
		// Random sign sets the leaf's sideways drift direction.
		fp.setDX(dr);
	}

	public void addFlyWings(Vector3 pos, int num){

		Transform mt = _gc.GetMasterTransform();

		for(int i = 0; i < num; i++)
		{
			// Each wing gets its own random vertical flip (r) and drift direction (dr) and falls
			// faster by 0.5.
			int r = Utils.randomPosOrNeg();
			int dr = Utils.randomPosOrNeg();
			GameObject b = (GameObject)Instantiate(FlyWingPF);
			b.transform.parent = mt;
			b.transform.localPosition = pos;
			Vector3 s = b.transform.localScale;
			s.y = r;
			b.transform.localScale=s;
			FeatherParticle fp = b.GetComponent<FeatherParticle>();
			fp.setDX(dr);
			fp.increaseFallSpeed(0.5f);
		}
	}

	/// <summary>
	/// Places three half-scale legs stepping down 0.05 on the right, then three mirrored ones on
	/// the left. From pos (0,0) the right legs sit at x 0.05, y 0, -0.05 and -0.1, and the left
	/// legs at x -0.05 with the same heights.
	/// </summary>
	public void addSpiderLegs(Vector3 pos){

		pos.x+=0.05f;

		GameObject b = (GameObject)Instantiate(SpiderLeg1PF);
		b.transform.parent = _gc.GetMasterTransform();
		b.transform.localPosition = pos;
		Vector3 ls = b.transform.localScale;
		ls.y = 0.5f;
		ls.x = 0.5f;
		b.transform.localScale = ls;

		pos.y-=0.05f;
		GameObject c = (GameObject)Instantiate(SpiderLeg2PF);
		c.transform.parent = _gc.GetMasterTransform();
		c.transform.localPosition = pos;
		c.transform.localScale = ls;

		pos.y-=0.05f;
		GameObject d = (GameObject)Instantiate(SpiderLeg3PF);
		d.transform.parent = _gc.GetMasterTransform();
		d.transform.localPosition = pos;
		d.transform.localScale = ls;


		// Moves back to the starting height, 0.05 left of the original x, for the mirrored set.
		pos.x-=0.1f;
		pos.y+=0.1f;

		GameObject e = (GameObject)Instantiate(SpiderLeg1PF);
		e.transform.parent = _gc.GetMasterTransform();
		e.transform.localPosition = pos;
		// Negative x scale mirrors the left-side legs; ls keeps y 0.5.
		ls.x = -0.5f;
		e.transform.localScale = ls;

		pos.y-=0.05f;
		GameObject f = (GameObject)Instantiate(SpiderLeg2PF);
		f.transform.parent = _gc.GetMasterTransform();
		f.transform.localPosition = pos;
		f.transform.localScale = ls;
		
		pos.y-=0.05f;
		GameObject g = (GameObject)Instantiate(SpiderLeg3PF);
		g.transform.parent = _gc.GetMasterTransform();
		g.transform.localPosition = pos;
		g.transform.localScale = ls;


	}


	
	
}
