/*
 * Runs one play session of a tile-linking puzzle: a board of typed tiles inside an empty border
 * ring, where two tiles of the same type are removed when a free path of at most three straight
 * segments joins them. OnInit builds the fixed labels, and OnShow picks the starting level and
 * calls NextLevel. NextLevel resets state and builds the board through reset and initMap, then
 * waits for handleCloseLevelTip to start the timer. Each click goes through selectTile and
 * checkAB, which use isLinkable to find a path, score it, draw it and start lightTimer;
 * doLightTimerEnd then re-enables input and ends the level once no tiles remain. After each match,
 * setHitTile asks getLink for a playable pair and keeps it as the hint, or shuffles the board
 * through reflash and SufferComplete when none exists. The board state is the flat mapData list
 * plus the name-keyed TileMap.
 */
using UnityEngine;
using System.Collections;
using Welrotec.Core.Protocol;
using Welrotec.Core.Component;
using Welrotec.Core.Loader;
using Welrotec.Core.Utils;
using Welrotec.Core.Display;
using Welrotec.Core.Fonts;
using Welrotec.Core.Events;
using Welrotec.Core.Display.Anim;
using Welrotec.Core.ImageCore;
using Welrotec.Core.Particle;

public class MainPage : PageInterface
{	
	public FireCracker FireCracker_link;
	private DisplayObjectContainer particleSprite;
	bool Show_ad = false;
	int level_ad = 0;
 
 	
	/// <summary>
	/// Stays -1 until reset assigns the current level number.
	/// </summary>
	private int _level = -1;
	/// <summary>
	/// Storing a value also tweens the on-screen level counter to it.
	/// </summary>
	public int level
	{
		set
		{
			_level = value;
			
			LevelNum.TweenToNumber(_level);
		}
		get
		{
			return _level;
		}
	}
	
	private int BeforeScore = 0;
	private int _score = 0;
	/// <summary>
	/// A value below the old one is clamped at zero and shown at once. A rise animates only the
	/// difference, passing addNum = difference / 30 but at least 5. Example: 100 to 400 tweens 300
	/// with addNum 10, while 100 to 200 tweens 100 with addNum 5, since 100 / 30 = 3. A rise past
	/// highScores also raises highScores.
	/// </summary>
	public int score
	{
		set
		{
			BeforeScore = _score;
			
			_score = value;
			if(BeforeScore > _score)
			{
				BeforeScore = _score;
				if(_score <= 0)
				{
					BeforeScore = _score = 0;
				}
				ScoreNum.setNumber(_score);
			}
			else
			{
				int addSpeed = (_score - BeforeScore) / 30;
				if(addSpeed < 5)
				{
					addSpeed = 5;
				}
				Hashtable para = new Hashtable();
				para.Add("addNum",addSpeed);
				ScoreNum.TweenToNumber(_score - BeforeScore,para);
				
				//check is have a new record
				if(_score > this.highScores)
				{
					// The record tip appears at most once until newRecord is cleared. When there
					// was no previous record (highScores 0), the flag is set without a tip, so a
					// first score is not announced.
					if(newRecord == false)
					{
						if(highScores == 0)
						{
							newRecord = true;
						}
					
						if(newRecord == false)
						{
							showNewRecord();
						}

					}
					highScores = _score;
				}
			}
		}
		get
		{
			return _score;
		}
	}
	
	/// <summary>
	/// Set once a record tip has been shown or the level had no prior record; NextLevel clears it
	/// only in classic mode.
	/// </summary>
	private bool newRecord = false;
	private int _highScores = 0;
	public int highScores
	{
		set
		{
			_highScores = value;
		}
		get
		{
			return _highScores;
		}
	}
	/// <summary>
	/// Writing sets both _isGame and can_select. Reading is true only when both are true, so it
	/// also reads false while a link animation holds can_select off.
	/// </summary>
	public bool isPlay
	{
		set
		{
			_isGame = value;
			can_select = value;
		}
		get
		{
			return _isGame && can_select;
		}
	}
	
	public SimpleButton BackButton;
	public DisplayObjectContainer BackTxt;
	public SimpleButton MoreButton;
	public DisplayObjectContainer MoreTxt;
	public DisplayObjectContainer TitleTxt;
	public DisplayObjectContainer ScoreTxt;
	public GameScoreScript ScoreNum;
	public DisplayObjectContainer LevelTxt;
	public GameScoreScript LevelNum;
	public GameScoreScript SearchNum;
	public SimpleButton HintButton;
	public SimpleButton PausedButton;
	
	public GameTimer gameTimer;
	public Tile Tile_link;
	public LevelTip LevelTip_link;
	public PopScoreStyle PopScore_link;
	public MovieClip[] TileSkin_link;
	public MovieClip Bomb_link;
	public EffectStarRadius EffectStarRadius_link;
	
	public LevelCompleteWin LevelCompleteWin_link;
	public GameOverWin GameOverWin_link;
	public PausedWin PausedWin_link;
	public ComboWin ComboWin_link;
	public NoMoreWin NoMoreWin_link;
	public AnimScale Select_Link;
	private AnimScale selectSprite;
	
	private NoMoreWin NomoreObj;
	private PausedWin PausedWin_object;
	private GameOverWin GameOverWin_Object;
	private LevelCompleteWin LevelCompleteWin_object;
	private LevelTip LevelTipObject;
	
	private Timer lightTimer;
	private DisplayObjectContainer mapSprite;
	private DisplayObjectContainer hintSprite;
	private DisplayObjectContainer scoresSprite;
	private DisplayObjectContainer bombSprite;
	private DisplayObjectContainer _linkSprite;
	
	
	/// <summary>
	/// xNum and yNum are the playable columns and rows. xLen and yLen add a one-cell empty border
	/// on each side, so mapData holds xLen * yLen cells, indexed j * xLen + i.
	/// </summary>
	int xNum = 0;
	int yNum = 0;

	int xLen = 0;
	int yLen = 0;
	int tWidth = 0;
	int tHeight = 0;
	/// <summary>
	/// combtimer is the longest gap in seconds between two matches for the combo to grow; timer
	/// holds the Time.time of the last match, and is 0 before the first.
	/// </summary>
	float combtimer = 0f;

	float timer = 0f;

	int mapWidth = 0;
	int mapHeight = 0;

	int tmpScore = 0;
	/// <summary>
	/// Counts consecutive times getLink found no playable pair; the third one ends the game in
	/// setHitTile.
	/// </summary>
	int NoMoreTimes = 0;
	// golbal status
	bool isPause = false;
	bool isGameEnd = false;
	bool isWaring = false;
	bool _hammer_in_hand = false;
	bool can_select = false;
	bool _isGame = false;
	bool _isHint = false;
	/// <summary>
	/// combConut is the current combo chain and endCount the tiles still on the board, two fewer
	/// per match. sufferNum counts tiles that have reported back during a shuffle.
	/// </summary>
	int combConut = 0;
	int endCount = 0;
	int sufferNum = 0;
	

	/// <summary>
	/// selectA and selectB are the first and second picks. hintA and hintB are the {x, y} cells of
	/// the pair last found by getLink. TileMap maps FindName names to tiles.
	/// </summary>
	Tile selectA;
	Tile selectB;
	Hashtable TileMap;
	ArrayList mapData;
	ArrayList hintA;
	ArrayList hintB;
	Level curLevel;

	/// <summary>
	/// Sets newRecord so the score setter does not repeat the tip, then shows a centred tip on the
	/// "win" layer.
	/// </summary>
	public void showNewRecord()
	{
		newRecord = true;
		Hashtable para = new Hashtable();
		para.Add("offY",-15f);
		para.Add("fontWidth",17f);
		para.Add("sortLayer","win");
		para.Add("sortId",21);
		para.Add("scale",1.1f);
		para.Add("rowWidth", 1000f);
		para.Add("align", ImageText.alignCenter);
		ShowTip("font1","Highscore,new Record!",para);
	}
	
	/// <summary>
	/// Creates the fixed labels as ImageText children of their containers, then initialises the
	/// three number displays and the game timer. The parameter tables differ only in offsets,
	/// sizes, sort order and alignment.
	/// </summary>
	public void OnInit(int PAGE_INDEX)
	{
		base.OnInit(PAGE_INDEX);
		if(GameData.getInstance().earn_gem != 0)
		{
			publicMethods.CheckEarnTime();
		}
		ImageText text1 = stage.GetInstantiateObject("Font") as ImageText;
		BackTxt.addChild(text1);
		Hashtable para1 = new Hashtable();
		para1.Add("offY",-14f);
		para1.Add("fontWidth",16f);
		para1.Add("sortLayer","GroundLayer");
		para1.Add("sortId",2);
		para1.Add("scale",0.8f); 
		para1.Add("align", ImageText.alignCenter);
		text1.Init("font1", "BACK",para1);
		
		ImageText text3 = stage.GetInstantiateObject("Font") as ImageText;
		MoreTxt.addChild(text3);
		
		Hashtable para3 = new Hashtable();
		para3.Add("offY",-14f);
		para3.Add("fontWidth",16f);
		para3.Add("sortLayer","GroundLayer");
		para3.Add("sortId",2);		
		para3.Add("scale",0.8f);
		para3.Add("align", ImageText.alignCenter);
		text3.Init("font1", "MORE",para3);
		
		ImageText text2 = stage.GetInstantiateObject("Font") as ImageText;
		TitleTxt.addChild(text2);
		
		Hashtable para2 = new Hashtable();
		para2.Add("offY",-12f);
		para2.Add("fontWidth",17f);
		para2.Add("sortLayer","GroundLayer");
		para2.Add("sortId",1);
		para2.Add("align", ImageText.alignCenter);
		text2.Init("font1", "Jewels Link Link",para2);

		ImageText text4 = stage.GetInstantiateObject("Font") as ImageText;
		ScoreTxt.addChild(text4);
		
		Hashtable para4 = new Hashtable();
		para4.Add("offY",-12f);
		para4.Add("fontWidth",17f);
		para4.Add("sortLayer","GroundLayer");
		para4.Add("sortId",1);
		para4.Add("align", ImageText.alignLeft);
		text4.Init("font1", "Score:",para4);
		
		ImageText text5 = stage.GetInstantiateObject("Font") as ImageText;
		LevelTxt.addChild(text5);
		
		Hashtable para5 = new Hashtable();
		para5.Add("offY",-12f);
		para5.Add("fontWidth",17f);
		para5.Add("sortLayer","GroundLayer");
		para5.Add("sortId",1);
		para5.Add("align", ImageText.alignLeft);
		text5.Init("font1", "Level:",para5);		

		ScoreNum.init();
		LevelNum.init();
		SearchNum.init();

		addChild(gameTimer,false);
		gameTimer.init();
	}
	
    public void OnShow(Hashtable Para)
    {
    	// The body runs only on the first show, because init stays true afterwards.
    	if(init == false)
    	{
    		PageName = "MainPage";
			init = true;
    		base.OnShow(Para);
    		// Infinite mode always starts at level 1. Other modes read LevelNum from Para, which
    		// must hold a boxed int or the cast throws.
    		if(GameConfig.GameMode == GameConfig.InfiniteMode)
    		{
    			LevelData.startLevel = 1;
    		}
    		else
    		{
    			LevelData.startLevel = (int)Para["LevelNum"];
    		}
    		
    		// Level data is loaded only when no levels are known yet.
    		if(LevelConfig.total_level == 0)
        	{
        		LevelData.init();
        	}
        	
        	// InitMainUI must run before NextLevel, because it sets the grid sizes that initMap
        	// uses and creates lightTimer.
        	InitMainUI();
			NextLevel();
			BackButton.addEventListener(MouseEvent.MOUSE_UP,BackHandle);
			MoreButton.addEventListener(MouseEvent.MOUSE_UP,MoreHandle);
			PausedButton.addEventListener(MouseEvent.MOUSE_UP,PauseHandle);
    	}  
    }
	
	//Event Handler
	public void BackHandle()
	{
		// Leaving is refused while paused, while a link animation runs, or while input is blocked.
		if(!isPause && !lightTimer.running && _isGame && can_select)
		{
			GameData.getInstance().ShowAd();
			stage.BackToPage(GameConfig.LEVEL_INDEX);
		}
	}

	public void MoreHandle()
	{
		GameData.getInstance().ShowMoreGame();
	}

	public void PauseHandle()
	{
		// The null check on PausedWin_object also stops a second pause window from opening. The
		// board is hidden while the timer is paused.
		if(!isPause && !lightTimer.running && _isGame && can_select && PausedWin_object == null)
		{
			mapSprite.visible = false;
			isPause = true;
			gameTimer.pause();
			PausedWin_object = (PausedWin)Instantiate(PausedWin_link);
			addChild(PausedWin_object,false);
			PausedWin_object.init(level);
			GameData.getInstance().ShowAd();
		}
	}
	
	public void PausedWin_out(string Type)
	{
		if(PausedWin_object != null)
		{
			PausedWin_object.Dispose();
			PausedWin_object = null;
		}
		// Only "resume" returns to play. Any other value leaves the page: to level select in
		// classic mode, otherwise to the menu.
		if(Type.Equals("resume"))
		{
			GameData.getInstance().HideAd();
			isPause = false;
			gameTimer.unPause();
			mapSprite.visible = true;
		}
		else
		{
			if(GameConfig.GameMode == GameConfig.ClassicMode)
			{
				stage.BackToPage(GameConfig.LEVEL_INDEX);
			}
			else
			{
				stage.BackToPage(GameConfig.MENU_INDEX);
			}
		}
	}
	//Event handler end
	
	//Main Function
	public void InitMainUI()
	{
		xNum = GameConfig.xNum;					//cols number
		yNum = GameConfig.yNum;					//rows number
		// Example: a 6 by 8 playable grid gives xLen 8 and yLen 10, so mapWidth is 8 tile widths.
		xLen = GameConfig.xNum + 2;			//col arrary length
		yLen = GameConfig.yNum + 2;			//row arrary length
		tWidth = GameConfig.tileWidth;			// width of Tile
		tHeight = GameConfig.tileHeigh;			// height of Tile
		combtimer = GameConfig.combtimer;
		mapWidth = tWidth * xLen;		//  width of map
		mapHeight = tHeight * yLen;	//  height of map
		
		// lightTimer times the link animation. Its TIMER_COMPLETE event lands in doLightTimerEnd,
		// which re-enables selection and may end the level.
		lightTimer = stage.GetObject().gameObject.AddComponent<Timer>();
		addChild(lightTimer,true);
		lightTimer.init(2,GameConfig.LightTime,1);
		lightTimer.addEventListener(TimerEvent.TIMER_COMPLETE,doLightTimerEnd);
		
		HintButton.addEventListener(MouseEvent.MOUSE_UP,SearchHandle);
	}
	
	public void SearchHandle()
	{
		// Needs a hint left, an active game and no pause. _isHint lets the next click remove the
		// highlight through clearHint.
		if(GameConfig.HINT_NUM > 0 && _isGame && !isPause)
		{
			Sound.PlaySound(GameConfig.HintClip);
			_isHint = true;
			CreateHint();
		}
	}
	
	/// <summary>
	/// Highlights the pair stored by the last setHitTile, decrements the hint count, and plays a
	/// star effect at mapX/mapY plus cell index times tile size for each cell. Relies on hintA and
	/// hintB having been set.
	/// </summary>
	void CreateHint()
	{
		if(GameConfig.HINT_NUM > 0)
		{
			GameConfig.HINT_NUM --;
			SearchNum.TweenToNumber(GameConfig.HINT_NUM);
		}
		
		Tile tileObj = GetTile(FindName((int)hintA[0],(int)hintA[1]));
		if(tileObj == null)
		{
			print ("=====error====CreateHint1=======");
		}
		else
		{
			tileObj.Selected = true;
		}
		EffectStarRadius fireObj = (EffectStarRadius)Instantiate(EffectStarRadius_link);
		addChild(fireObj,true);
		fireObj.x = GameConfig.mapX + (int)hintA[0] * tWidth;
		fireObj.y = GameConfig.mapY + (int)hintA[1] * tHeight;
		fireObj.init();
		
		tileObj = GetTile(FindName((int)hintB[0],(int)hintB[1]));
		if(tileObj == null)
		{
			print ("=====error====CreateHint2=======");
		}
		else
		{
			tileObj.Selected = true;
		}
		fireObj = (EffectStarRadius)Instantiate(EffectStarRadius_link);
		addChild(fireObj,true);
		fireObj.x = GameConfig.mapX + (int)hintB[0] * tWidth;
		fireObj.y = GameConfig.mapY + (int)hintB[1] * tHeight;
		fireObj.init();
		
		// Each hint also adds 2 to the game timer.
		gameTimer.addTime(2f);
	}

	void SaveLevel()
	{
		Sound.PlaySound(GameConfig.LevelclearCLip);
		gameTimer.pause();
		// The level-clear bonus is time left times baseAddScore; for example, 12 left at base 10
		// adds 120. It goes through the score setter, so it animates and may set a record.
		int timeScore = gameTimer.getLefTime() * GameConfig.baseAddScore;
		score = score + timeScore;
		tmpScore = timeScore + tmpScore; 
		int star = 0;
		// Only classic mode stores stars and score; in infinite mode, star stays 0.
		if(GameConfig.GameMode == GameConfig.ClassicMode)
		{
			star = gameTimer.getStarNum();
			GameData.getInstance().SaveLeveStarAndScore(curLevel.levelNum,star,score);
		}
		
		GameData.getInstance().ShowAd();
		LevelCompleteWin_object = (LevelCompleteWin)Instantiate(LevelCompleteWin_link);
		addChild(LevelCompleteWin_object,false);
		// The stored best for the level is read after the save above.
		LevelCompleteWin_object.init(curLevel.levelNum,timeScore,score,GameData.getInstance().getScoreOflevel(curLevel.levelNum),star);
	}
	
	/// <summary>
	/// Classic mode advances while a next level exists and otherwise returns to level select;
	/// infinite mode always advances.
	/// </summary>
	public void LevelComplete_Out()
	{
		if(LevelCompleteWin_object != null)
		{
			LevelCompleteWin_object.Dispose();
			LevelCompleteWin_object = null;
		}
		if(GameConfig.GameMode == GameConfig.ClassicMode)
		{
			if(LevelData.startLevel + 1 <= LevelConfig.total_level)
			{
				LevelData.startLevel ++;
				NextLevel();
			}
			else
			{
				stage.BackToPage(GameConfig.LEVEL_INDEX);
			}
		}
		else
		{
			
			LevelData.startLevel ++;
			NextLevel();
		}
	}
	
	/// <summary>
	/// Runs when the link animation ends. A non-null _linkSprite means a match was drawn. With no
	/// tiles left, the level is won. Otherwise, a pending time-out gets its game-over window now,
	/// because timeOutHandle defers that window while lightTimer runs.
	/// </summary>
	public void doLightTimerEnd()
	{
		can_select = true;
		if(_linkSprite != null)
		{
			_linkSprite.Dispose();
			_linkSprite = null;
			if(endCount == 0)
			{
				isPlay = false;
				SaveLevel();
			}
			else if(isGameEnd)
			{
				ShowGameOverHandle();
			}
		}
		
		// The sound id is 5 + combConut up to a combo of 5, so combos 1 to 5 give ids 6 to 10;
		// longer combos use one fixed clip.
		if(combConut <= 5)
		{
			Sound.PlaySound(5 + combConut,0.5f);
		}
		else
		{
			Sound.PlaySound(GameConfig.Bomb5Clip,0.5f);
		}
	}
	
	public void ShowGameTimeToZero()
	{
		gameTimer.TimerPerToZero();
	}
	
	/// <summary>
	/// Classic mode zeroes the score each level, while infinite mode carries it over. The board
	/// starts paused and without input until handleCloseLevelTip, and hints reset to 2 per level.
	/// </summary>
	public void NextLevel()
	{
		if(GameConfig.GameMode == GameConfig.ClassicMode)
		{
			ScoreNum.ReInit(0);
			score = 0;
			tmpScore = 0;
			newRecord = false;
		}
		
		TileMap = new Hashtable();
		NoMoreTimes = 0;
		isPause = true;
		isGameEnd = false;
		isWaring = false;
		_hammer_in_hand = false;
		GameConfig.HINT_NUM = 2;
		SearchNum.TweenToNumber(GameConfig.HINT_NUM);
		
		selectA = null;
		selectB = null;
		hintA = null;
		hintB = null;
		
		can_select = false;
		mapData = new ArrayList();
		
		// Every cell starts as -1 (empty), so initMap and pathFilter can index the full grid,
		// border included.
		for(int i = 0;i < xLen * yLen;i ++)
		{
			mapData.Add(-1);
		}
		
		
		if(GameConfig.GameMode == GameConfig.ClassicMode)
		{
			curLevel = LevelData.getLevel(LevelData.startLevel);
		}
		else
		{
			curLevel = LevelData.getLevelOfInfinite(LevelData.startLevel);
		}
		
		gameTimer.reinit();
		// reset sets level, which the classic high-score lookup below reads, so this call must
		// come first.
		reset(curLevel);
		
		if(GameConfig.GameMode == GameConfig.ClassicMode)
		{
		highScores = GameData.getInstance().getScoreOflevel(level);
		}
		else
		{
		 highScores = GameData.getInstance().getHighScore(GameData.getInstance().scoreMode_Index);
		}
		// A stored best is announced before the level tip appears.
		if(highScores > 0)
		{
			Hashtable para = new Hashtable();
			para.Add("offY",-14f);
			para.Add("fontWidth",17f);
			para.Add("sortLayer","win");
			para.Add("sortId",21);
			para.Add("rowWidth", 1000f);
			para.Add("align", ImageText.alignCenter);
			ShowTip("font1","you Level HighScore " + highScores,para);
		}
		showLevelTip();
	}
	
	/// <summary>
	/// Returns early while a tip is already open, so a tip never stacks.
	/// </summary>
	void showLevelTip()
	{
		if(LevelTipObject != null)
		{
			return;
		}
		Sound.PlaySound(GameConfig.BeginClip);
		LevelTipObject = (LevelTip)Instantiate(LevelTip_link);
		addChild(LevelTipObject,false);
		LevelTipObject.init(curLevel.levelNum);
	}
	/// <summary>
	/// Starts play: shows the board, starts the timer with the level's settings, and enables input.
	/// It then computes the first hint pair through setHitTile(0), which may already lead to a
	/// shuffle.
	/// </summary>
	public void handleCloseLevelTip()
	{
		if(LevelTipObject != null)
		{
			LevelTipObject.Dispose();
			LevelTipObject = null;
		}
		GameData.getInstance().HideAd();
		Sound.PlaySound(GameConfig.GoClip);
		showGamePlay();
		gameTimer.start(curLevel.startTime,curLevel.timeSpeed,curLevel.allTime);
		isPlay = true;
		isPause = false;
		setHitTile(0);
	}
	/// <summary>
	/// When the marker is deselected, it is parked at (-100, -100) and its animation is stopped.
	/// </summary>
	public void tileSelectHandle(bool b,float xx,float yy)
	{
		if(b)
		{
			selectSprite.RunAnim(true);
			selectSprite.x = xx;  
            selectSprite.y = yy;
		}
		else
		{
			selectSprite.StopAnim();
			selectSprite.x = -100;
            selectSprite.y = -100;
		}
	}
	/// <summary>
	/// A null level falls back to level 1. Each call disposes and recreates the selection marker
	/// and the four containers, so every level builds into fresh containers. The board ends hidden
	/// until the level tip closes.
	/// </summary>
	public void reset(Level ary_level)
	{
		_isGame = false;
		_isHint = false;
		combConut = 1;

		if(ary_level == null)
		{
			ary_level = LevelData.getLevel(1);
		}
		curLevel = ary_level;
		level = ary_level.levelNum;
		level_ad = ary_level.ad;
		
		if(selectSprite != null)
		{
			selectSprite.Dispose();
			selectSprite = null;
		}
		selectSprite = (AnimScale)Instantiate(Select_Link);
		addChild(selectSprite,true);
		selectSprite.Init(new Hashtable());
		selectSprite.x = -100;
        selectSprite.y = -100;
		
		if(mapSprite != null)
		{
			mapSprite.Dispose();
			mapSprite = null;
		}
		mapSprite = stage.GetObject().gameObject.AddComponent<DisplayObjectContainer>();
		addChild(mapSprite,true);
		mapSprite.name = "mapSprite";
		if(hintSprite != null)
		{
			hintSprite.Dispose();
			hintSprite = null;
		}
		
		hintSprite = stage.GetObject().gameObject.AddComponent<DisplayObjectContainer>();
		addChild(hintSprite,true);
		hintSprite.name = "hintSprite";
		
		if(scoresSprite != null)
		{
			scoresSprite.Dispose();
			scoresSprite = null;
		}
		scoresSprite = stage.GetObject().gameObject.AddComponent<DisplayObjectContainer>();
		addChild(scoresSprite,true);
		scoresSprite.name = "scoresSprite";
		
		if(bombSprite != null)
		{
			bombSprite.Dispose();
			bombSprite = null;
		}
		bombSprite = stage.GetObject().gameObject.AddComponent<DisplayObjectContainer>();
		addChild(bombSprite,true);
		bombSprite.name = "bombSprite";
		initMap(ary_level.mapData);		
		hideGamePlay();
		level = curLevel.levelNum;
	}
	
	/// <summary>
	/// Fills the border ring with -1 and reads level entries row by row into the inner grid; border
	/// cells consume no entries. Example: with xNum 2, xLen is 4, so entries 0, 1 and 2 land at
	/// (1,1), (2,1) and (1,2). A -1 entry, or one past the end of ary_map, leaves the cell empty.
	/// Each tile is named by FindName, stored in TileMap and counted in endCount.
	/// </summary>
	void initMap(ArrayList ary_map)
	{
		int index = 0;
		int tmpT = 0;
		int ct = 0;
		endCount = 0;
		
		for(int j = 0;j < yLen;j++)
		{
			for(index = 0;index < xLen;index++)		// x cols 
			{	
				
				if(index == 0 || j == 0 || index == xLen-1 || j == yLen - 1)		// border cells set -1
				{
					mapData[j * xLen + index] = -1;
				}
				else if(ct < ary_map.Count)
				{				
					tmpT = (int)ary_map[ct];
					if(tmpT != -1)
					{
						mapData[j * xLen + index] = tmpT; //set real row & col in mapData
						Tile tmp_mc = (Tile)Instantiate(Tile_link);
						mapSprite.addChild(tmp_mc,true);
						//init Tile value
						tmp_mc.init(tmpT,index,j,tWidth,tHeight);
						tmp_mc.x = GameConfig.mapX + index * tmp_mc.tWidth;
						tmp_mc.y = GameConfig.mapY + j * tmp_mc.tHeight;
						tmp_mc.xIndex = index;
						tmp_mc.yIndex = j;
						tmp_mc.name = FindName(index,j);

						endCount ++;
						SetTile(tmp_mc.name,tmp_mc);
					}else
					{
						mapData[j * xLen + index] = -1;
					}
					ct ++;
				}else
				{
					mapData[j * xLen + index] = -1;
				}
			}
		}
		// Matches remove tiles two at a time, so an odd count cannot be cleared; this is only
		// logged when GameData.IsDebug is set.
		if(GameData.IsDebug && endCount % 2 != 0)
		{
			print ("error fruit num=========================" + endCount);
		}
	}
	
	/// <summary>
	/// Type 1 is passed after a shuffle, and also resumes the timer when a pair exists.
	/// </summary>
	void setHitTile(int Type)
	{
		ArrayList path = getLink();
		//if not have any links show snoMore movie clip & tip
		if(path == null )
		{
			NoMoreTimes ++;
			if(NoMoreTimes > 2)
			{
				timeOutHandle();
			}
			else
			{
				showNoMoreUI();
			}
		}
		else
		{
			hintA = path[0] as ArrayList;
			hintB = path[1] as ArrayList;
			NoMoreTimes = 0;
			if(Type == 1)
			{
				isPause = false;
				gameTimer.unPause();
			}
		}
	}
	
	/// <summary>
	/// can_select drops at once and is given back only on the branches that keep input open. After
	/// a successful match, it stays off until doLightTimerEnd.
	/// </summary>
	public void selectTile(Tile target_mc)
	{
		bool has = false;
		clearHint();
		if(_isGame && can_select && !isPause && !_hammer_in_hand)
		{
			Sound.PlaySound(GameConfig.SelectgemClip);
			
			can_select = false;
			
			if(selectA == null)
			{
				can_select = true;
				selectA = target_mc;
				selectA.Selected = true;
				has = true;
			}
			else if (selectA != target_mc)
			{
				has = true;
				selectB = target_mc;
			}
			else
			{
				can_select = true;
				linkErrorHandle(new Vector3(target_mc.transform.position.x,target_mc.transform.position.y,0));
			}
			
			if(has && selectA != null && selectB != null)
			{
				// checkAB removes the pair as a side effect, so it must stay last in this
				// condition, after the type check. On failure, the second tile becomes the new
				// first pick and a time penalty applies.
				if(!(selectA != selectB && selectA.Type == selectB.Type && checkAB(selectA,selectB)))
				{
					can_select = true;
					selectA.Selected = false;
					selectA = selectB;
					selectA.Selected = true;
					selectB = null;
					linkErrorHandle(new Vector3(target_mc.transform.position.x,target_mc.transform.position.y,0));
				}
			}
		}
	}
	
	/// <summary>
	/// On success, both cells are cleared in mapData before anything else, so the later setHitTile
	/// no longer sees them. The path is then wrapped with both endpoints so drawLink can orient the
	/// end pieces.
	/// </summary>
	bool checkAB(Tile ary_tile1,Tile ary_tile2)
	{
		ArrayList path;				// the free path between the two tiles, or null
		float timep = 0;
		path = isLinkable(ary_tile1.xIndex,ary_tile1.yIndex,ary_tile2.xIndex,ary_tile2.yIndex);
		if(path != null)
		{			
			mapData[ary_tile1.yIndex*xLen + ary_tile1.xIndex] = -1;
			mapData[ary_tile2.yIndex*xLen + ary_tile2.xIndex] = -1;
			
			path.Insert(0,new ArrayList(new int[]{ary_tile1.xIndex,ary_tile1.yIndex}));
			path.Insert(path.Count,new ArrayList(new int[]{ary_tile2.xIndex,ary_tile2.yIndex}));
			
			timep = Time.time;
			// Example with combtimer 2: matches at 10.0 and 11.5 make combo 2, and a third at 14.0
			// resets it to 1.
			if(timer != 0 && timep - timer < combtimer)
			{
				combConut ++;
			}
			else
			{
				combConut = 1;	
			}
			timer = timep;
			
			ary_tile1.Selected = false;
			ary_tile2.Selected = false;
			endCount = endCount - 2;
			
			Sound.PlaySound(GameConfig.LightClip);
			
			// Each tile scores baseAddScore times the combo, so a match is worth twice that; only
			// the first call adds time.
			flyScore(GameConfig.baseAddScore*combConut,ary_tile1.x,ary_tile1.y,true);
			flyScore(GameConfig.baseAddScore*combConut,ary_tile2.x,ary_tile2.y,false);
			drawLink(ary_tile1,ary_tile2,path);
			if(combConut >= 2)
			{
				ShowComboTip(ary_tile2.x, ary_tile2.y,combConut);
			}
			
			ary_tile1.Bomb(GameConfig.LightTime);
			ary_tile2.Bomb(GameConfig.LightTime);
			selectB = null;
			selectA = null;
			clearHint();
			// The last pair only clears _isGame here; the win is handled in doLightTimerEnd once
			// the animation ends.
			if(endCount == 0)
			{
				_isGame = false;
			}
			else
			{
				setHitTile(0);
			}
			
		}
		return path != null;
	}
	/// <summary>
	/// Removes window id 100 first, then shows a combo window initialised with Num.
	/// </summary>
	void ShowComboTip(float x,float y,int Num)
	{
		WindowsBase.RemoveWindow(100);
		ComboWin win = (ComboWin)Instantiate(ComboWin_link);
		addChild(win,false);
		win.init(Num);
	}	
	
	public void flyScore(int Score,float pos_x,float pos_y,bool add)
	{
		// The time bonus is half the combo when that exceeds the level's addTime, capped at 5;
		// otherwise addTime is used. Example with addTime 1: combo 6 adds 3, combo 14 adds 5, and
		// combo 2 adds 1.
		if(add && combConut > 0 )
		{
			int timeAdd = combConut / 2;
			if(timeAdd > curLevel.addTime)
			{
				if(timeAdd > 5)
				{
					timeAdd = 5;
				}
				gameTimer.addTime(timeAdd);
			}
			else
			{
				gameTimer.addTime(curLevel.addTime);
			}
		}
			
		tmpScore = tmpScore + Score;
		PopScoreStyle popObj = (PopScoreStyle)Instantiate(PopScore_link);
		scoresSprite.addChild(popObj,true);
		popObj.x = pos_x;
		popObj.y = pos_y;
		popObj.init(Score,0,0);
		// Goes through the score setter so the counter animates; tmpScore totals the same points.
		score = _score + Score;
	}
	
	/// <summary>
	/// path holds both endpoints, so pathLen is at least 2. The start piece's angle comes from the
	/// step from path[0] to path[1]: a larger next x gives 180, a smaller one 0, a smaller next y
	/// 90, and a larger one 270. The end piece uses the step from the last cell back to the one
	/// before it.
	/// </summary>
	void drawLink(Tile tileA,Tile tileB,ArrayList path)
	{
		int angle = 0;
		int tmp_type = 0;
		int pathLen = path.Count;
		MovieClip flash;
		
		_linkSprite = stage.GetObject().gameObject.AddComponent<DisplayObjectContainer>();
		addChild(_linkSprite,true);
		
		if(Get2AryInt(path,0,0) < Get2AryInt(path,1,0))
		{
			angle = 180;
		}
		else if(Get2AryInt(path,0,0) > Get2AryInt(path,1,0))
		{
			angle = 0;
		}
		else if(Get2AryInt(path,0,1) > Get2AryInt(path,1,1))
		{
			angle = 90;
		}
		else if(Get2AryInt(path,0,1) < Get2AryInt(path,1,1))
		{
			angle = 270;
		}
		
		flash = (MovieClip)Instantiate(TileSkin_link[GameConfig.HFLASH2 - 1]);
		_linkSprite.addChild(flash,true);
		flash.init(1,3,false,true);
		flash.gameObject.renderer.sortingLayerName = "GroundLayer";
		flash.gameObject.renderer.sortingOrder = 3;
		
		flash.x = GameConfig.mapX + Get2AryInt(path,0,0) * tWidth;
		flash.y = GameConfig.mapY + Get2AryInt(path,0,1) * tHeight;
		flash.play();
		turnRotate(flash,tWidth,tHeight,angle);
		
		if(Get2AryInt(path,pathLen - 1,0) < Get2AryInt(path,pathLen - 2,0))
		{
			angle = 180;
		}
		else if(Get2AryInt(path,pathLen - 1,0) > Get2AryInt(path,pathLen - 2,0))
		{
			angle = 0;
		}
		else if(Get2AryInt(path,pathLen - 1,1) > Get2AryInt(path,pathLen - 2,1))
		{
			angle = 90;
		}
		else if(Get2AryInt(path,pathLen - 1,1) < Get2AryInt(path,pathLen - 2,1))
		{
			angle = 270;
		}
		flash = (MovieClip)Instantiate(TileSkin_link[GameConfig.HFLASH2 - 1]);
		_linkSprite.addChild(flash,true);
		flash.init(1,3,false,true);
		flash.gameObject.renderer.sortingLayerName = "GroundLayer";
		flash.gameObject.renderer.sortingOrder = 3;
		flash.x = GameConfig.mapX + Get2AryInt(path,pathLen - 1,0) * tWidth;
		flash.y = GameConfig.mapY + Get2AryInt(path,pathLen - 1,1) * tHeight;
		flash.play();
		turnRotate(flash,tWidth,tHeight,angle);
		// A middle cell gets a straight piece when both neighbours share its x or its y, and
		// otherwise one of four corner pieces. Example: prev (1,1), cur (2,1), next (2,2) passes
		// the LDFLASH test and is shifted by -22 in x and +20 in y.
		for(int i = 1;i < pathLen -1;i++)
		{
			tmp_type = 0;
			ArrayList cur = path[i] as ArrayList;
			ArrayList prev = path[i - 1] as ArrayList;
			ArrayList next = path[i + 1] as ArrayList;
			if ((int)cur[0] == (int)prev[0] && (int)cur[0] == (int)next[0])
			{
				tmp_type = GameConfig.VFLASH;
			}
			else if ((int)cur[1] == (int)prev[1] && (int)cur[1] == (int)next[1])
			{
				tmp_type = GameConfig.HFLASH;
			}
			else if (((int)prev[0] < (int)next[0] && (int)prev[1] < (int)next[1] && (int)prev[0] < (int)cur[0]) || ((int)next[0] < (int)prev[0] && (int)next[1] < (int)prev[1] && (int)next[0] < (int)cur[0]))
			{
				tmp_type = GameConfig.LDFLASH;
			}
			else if (((int)prev[0] > (int)next[0] && (int)prev[1] < (int)next[1] && (int)prev[0] > (int)cur[0]) || ((int)next[0] > (int)prev[0] && (int)next[1] < (int)prev[1] && (int)next[0] > (int)cur[0]))
			{
				tmp_type = GameConfig.RDFLASH;
			}
			else if (((int)prev[0] < (int)next[0] && (int)prev[1] > (int)next[1] && (int)cur[0] > (int)prev[0]) || ((int)next[0] < (int)prev[0] && (int)next[1] > (int)prev[1] && (int)cur[0] > (int)next[0]))
			{
				tmp_type = GameConfig.LUFLASH;
			}
			else if (((int)prev[0] > (int)next[0] && (int)prev[1] > (int)next[1] && (int)prev[0] > (int)cur[0]) || ((int)next[0] > (int)prev[0] && (int)next[1] > (int)prev[1] && (int)next[0] > (int)cur[0]))
			{
				tmp_type = GameConfig.RUFLASH;
			}
			
			flash = (MovieClip)Instantiate(TileSkin_link[tmp_type - 1]);
			_linkSprite.addChild(flash,true);
			flash.init(1,3,false,true);
			flash.gameObject.renderer.sortingLayerName = "GroundLayer";
			flash.gameObject.renderer.sortingOrder = 3;
			flash.x = GameConfig.mapX + (int)cur[0] * tWidth;
			flash.y = GameConfig.mapY + (int)cur[1] * tHeight;
			
			if (tmp_type == GameConfig.LUFLASH)
			{
				flash.x -= 22;
				flash.y -= 22;
			}
			else if (tmp_type == GameConfig.LDFLASH)
			{
				flash.x -= 22;
				flash.y += 20;
			}
			else if (tmp_type == GameConfig.RUFLASH)
			{
				flash.x += 22;
				flash.y -= 20;
			}
			else if (tmp_type == GameConfig.RDFLASH)
			{
				flash.x += 22;
				flash.y += 22;
			}
			flash.play();
		}
		
		// Restarting lightTimer schedules doLightTimerEnd, which disposes _linkSprite.
		lightTimer.reset();
		lightTimer.start(0);
	}
	
	/// <summary>
	/// Sets the rotation, then shifts the piece 24 units: +x for 180, -x for 0, +y for 270 and -y
	/// for 90.
	/// </summary>
	public void turnRotate(MovieClip flash,int width,int height,int angle)
	{
		flash.rotation = angle;
		if(angle == 180)
		{
			flash.x += 24;
		}
		else if(angle == 0)
		{
			flash.x -= 24;
		}
		else if(angle == 270)
		{
			flash.y += 24;
		}
		else if(angle == 90)
		{
			flash.y -= 24;
		}
	}
	
	/// <summary>
	/// Each wrong pick subtracts LevelData.errorTime from the timer.
	/// </summary>
	void linkErrorHandle(Vector3 pos)
	{
		gameTimer.subTime(LevelData.errorTime);
	}

	/// <summary>
	/// Does nothing unless a hint was requested. Otherwise, it deselects every selected tile in
	/// TileMap and clears _isHint.
	/// </summary>
	void clearHint()
	{
		if(!_isHint)
		{
			return;
		}
		IDictionaryEnumerator enumerator = TileMap.GetEnumerator();
		
		while(enumerator.MoveNext())
		{
			Tile TileObj = enumerator.Value as Tile;
			
       		if(TileObj != null && TileObj.Selected == true)
			{
				TileObj.Selected = false;
			}
		}
		_isHint = false;
	}
	
	/// <summary>
	/// Ends play: stops the timer, marks isGameEnd and blocks input. The game-over window waits for
	/// doLightTimerEnd while a link animation is still running.
	/// </summary>
	public void timeOutHandle()
	{
		Sound.PlaySound(GameConfig.TimeoutClip);
		gameTimer.stopTime();
		clearHint();
		isGameEnd = true;
		isPlay = false;
		if(!lightTimer.running)
		{
			ShowGameOverHandle();
		}
	}
	/// <summary>
	/// The board is hidden on every call, but the window is created only once.
	/// </summary>
	void ShowGameOverHandle()
	{
		hideGamePlay();
		if(GameOverWin_Object != null)
		{
			return;
		}
		GameData.getInstance().ShowAd();
		GameOverWin_Object = (GameOverWin)Instantiate(GameOverWin_link);
		addChild(GameOverWin_Object,false);
		GameOverWin_Object.init(curLevel.levelNum);
	}
	/// <summary>
	/// Classic mode returns to level select, other modes to the menu.
	/// </summary>
	public void GameOverWin_out()
	{
		GameOverWin_Object.Dispose();
		GameOverWin_Object = null;
		if(GameConfig.GameMode == GameConfig.ClassicMode)
		{
			stage.BackToPage(GameConfig.LEVEL_INDEX);
		}
		else
		{
			stage.BackToPage(GameConfig.MENU_INDEX);
		}
	}
	
	/// <summary>
	/// Pauses play and replaces any earlier no-more window.
	/// </summary>
	void showNoMoreUI()
	{
		Sound.PlaySound(GameConfig.NomoreClip);
		isPause = true;
		gameTimer.pause();
		if(NomoreObj != null)
		{
			NomoreObj.Dispose();
			NomoreObj = null;
		}
		NomoreObj = (NoMoreWin)Instantiate(NoMoreWin_link);
		addChild(NomoreObj,false);
		NomoreObj.init();
	}
	
	public void CloseNoMore()
	{
		if(NomoreObj != null)
		{
			NomoreObj.Dispose();
			NomoreObj = null;
		}
		reflash();
	}

	/// <summary>
	/// Shuffles the remaining tiles. It takes all tiles from TileMap and drops TileMap and mapData,
	/// so SufferComplete rebuilds them. It then permutes the tiles with LevelData.getRandom and
	/// swaps each consecutive pair's positions through SufferTo. The board stays paused until the
	/// last tile reports back.
	/// </summary>
	void reflash()
	{
		isPause = true;
		gameTimer.pause();
		ArrayList tmpAry = new ArrayList();
		
		IDictionaryEnumerator enumerator = TileMap.GetEnumerator();
		
		while(enumerator.MoveNext())
		{
       		tmpAry.Add(enumerator.Value);
		}
		
		TileMap = null;
		mapData = null;
		
		if(selectA != null)
		{
			selectA.Selected = false;
		}
		if(selectB != null)
		{
			selectB.Selected = false;
		}
		
		selectA = null;
		selectB = null;
		sufferNum = 0;
		
		ArrayList tileArry = LevelData.getRandom(tmpAry.Count,tmpAry.Count);
		ArrayList tmpArry2 = new ArrayList();
		
		for(int i  = 0;i < tileArry.Count;i ++)
		{
			tmpArry2.Add(tmpAry[(int)tileArry[i]]);
		}
		
		// Pairs consecutive entries, so the tile count must be even.
		for(int i = 0;i < tmpArry2.Count;i += 2)
		{
			Tile tmp_gem1 = tmpArry2[i] as Tile;
			Tile tmp_gem2 = tmpArry2[i + 1] as Tile;
			
			tmp_gem1.SufferTo(tmp_gem2.x,tmp_gem2.y,tmp_gem2.xIndex,tmp_gem2.yIndex);
			tmp_gem2.SufferTo(tmp_gem1.x,tmp_gem1.y,tmp_gem1.xIndex,tmp_gem1.yIndex);
		}
	}
	
	/// <summary>
	/// Recreates TileMap and an all-empty mapData on the first report after a shuffle, then records
	/// each tile at its new cell as Type - 1. Once the number of reports reaches endCount,
	/// setHitTile(1) looks for a pair and resumes the timer.
	/// </summary>
	public void SufferComplete(string Name,Tile tile)
	{
		if(TileMap == null)
		{
			TileMap = new Hashtable();
		}
		
		if(mapData == null)
		{
			mapData = new ArrayList();
			for(int i = 0;i < xLen * yLen;i ++)
			{
				mapData.Add(-1);
			}
		}
		mapData[tile.yIndex * xLen + tile.xIndex] = tile.Type - 1;
		SetTile(Name,tile);
		
		sufferNum ++;
		if(sufferNum == endCount)
		{
			setHitTile(1);
		}
	}
	
	/// <summary>
	/// Tries every type from 0 to typeNum - 1 and, within it, every pair of open cells in scan
	/// order. It returns the first linkable pair as a two-element list of {x, y} lists, or null if
	/// none is linkable. The search stops at the first hit, not at the shortest link.
	/// </summary>
	public ArrayList getLink()
	{
		ArrayList cells;
		int first = 0;
		int second = 0;
		for(int type = 0; type < GameConfig.typeNum;type ++)
		{
			cells = getTypeMap(type);// get the arylist pick the same type Tile
			if( cells != null)
			{
				for(first = 0;first < cells.Count ;first++)
				{
					second = first + 1;
					for(;second < cells.Count;second++)
					{
						ArrayList path = isLinkable(Get2AryInt(cells,first,0),Get2AryInt(cells,first,1),Get2AryInt(cells,second,0),Get2AryInt(cells,second,1));
						if(path != null)
						{
							ArrayList pair = new ArrayList();
							pair.Add(cells[first]);
							pair.Add(cells[second]);
							return pair;
						}
					}
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// Returns the shortest free path between (x1,y1) and (x2,y2), or null. Every
	/// candidate has at most three straight segments: across to a turning column or row, along it,
	/// then across to the target. The border ring of empty cells lets paths run outside the tiles.
	/// Example: A=(1,1), B=(3,1) through column 1 gives (1,1),(2,1); dropping the start cell leaves
	/// just (2,1).
	/// </summary>
	public ArrayList isLinkable(int x1,int y1,int x2,int y2) 
	{
		ArrayList tmpAry;
		ArrayList tmpAry2;
		
		tmpAry2 = new ArrayList();
		
		// paths turning through every column
		for(int i = 0; i < xLen; i++)
		{
			tmpAry = new ArrayList();
			
			AddLine(tmpAry,x1,i,y1,false);
			AddLine(tmpAry,y1,y2,i,true);
			AddLine(tmpAry,i,x2,y2,false);
			
			// For two distinct cells, the first entry is the start cell, which holds the first
			// tile and would fail pathFilter.
			tmpAry.RemoveAt(0);
			
			tmpAry2.Add(tmpAry);
		}
		
		// paths turning through every row
		for(int i = 0; i < yLen; i++)
		{
			tmpAry = new ArrayList();
			
			AddLine(tmpAry,y1,i,x1,true);
			AddLine(tmpAry,x1,x2,i,false);
			AddLine(tmpAry,i,y2,x2,true);
						
			tmpAry.RemoveAt(0);
						
			tmpAry2.Add(tmpAry);
		}
		// Only paths whose every cell is empty survive, and SortByLen puts the shortest first.
		tmpAry2 = pathFilter(tmpAry2);
		if(tmpAry2.Count > 0)
		{
			tmpAry2.Sort(new SortByLen());
			return tmpAry2[0] as ArrayList;
		}
		return null;
	}
	
	// adds the cells from "from" up to but not including "to"; fixedValue is the other coordinate
	void AddLine(ArrayList path,int from,int to,int fixedValue,bool vertical)
	{
		// Example: from 3 to 1 with vertical false and fixedValue 5 adds (3,5) and (2,5); equal
		// from and to add nothing.
		int step = from < to ? 1 : -1;
		for(int cur = from;cur != to;cur += step)
		{
			if(vertical)
			{
				path.Add(new ArrayList(new int[]{fixedValue,cur}));
			}
			else
			{
				path.Add(new ArrayList(new int[]{cur,fixedValue}));
			}
		}
	}
	
	 /// <summary>
	 /// Keeps a path only if each of its cells reads -1 in mapData, indexed x + y * xLen. Because
	 /// the border ring is -1, paths may run around the edge of the board.
	 /// </summary>
	 private ArrayList pathFilter(ArrayList paths)
	{
		int pathIndex	= 0;
		int free;
		int cellIndex;
		
		ArrayList tmpAry = new ArrayList();
		ArrayList path;
		
		while(pathIndex < paths.Count)
		{
			path = paths[pathIndex]as ArrayList;
			cellIndex = 0;
			free = 1;
			
			while(cellIndex < path.Count)
		    {
		       if((int)mapData[Get2AryInt(path,cellIndex,0) + Get2AryInt(path,cellIndex,1) * xLen] != -1)
		       {
		          free=0;
		          break;
		       }
		       cellIndex ++;
		    }
			if(free == 1) 	//the last path is effect
			{
		    	tmpAry.Add(path);
		    }
		    pathIndex ++;
		}
		return tmpAry;
	}
	
	/// <summary>
	/// Plays an explosion clip at the given position inside bombSprite, on the GroundLayer at order
	/// 3.
	/// </summary>
	public void showExpAtPos(float xx,float yy)
	{
		MovieClip bomb = (MovieClip)Instantiate(Bomb_link);
		bombSprite.addChild(bomb,true);
		bomb.init(2,5,true,false);
		bomb.x = xx;
		bomb.y = yy;
		bomb.gameObject.renderer.sortingLayerName = "GroundLayer";
		bomb.gameObject.renderer.sortingOrder = 3;
		bomb.play();
	}

	/// <summary>
	/// Cells are {x, y} lists, so colIndex 0 reads x and 1 reads y.
	/// </summary>
	public int Get2AryInt(ArrayList tmpAry,int rowIndex,int colIndex)
	{
		ArrayList tmp_Ary = tmpAry[rowIndex] as ArrayList;
		return (int)tmp_Ary[colIndex];
	}
	
	public void Set2AryInt(ArrayList tmpAry,int rowIndex,int colIndex,int value)
	{
		ArrayList tmp_Ary = tmpAry[rowIndex] as ArrayList;
		tmp_Ary[colIndex] = value;
	}
	
	/// <summary>
	/// Scans columns, then rows, and collects {x, y} for cells of Type that have an open side.
	/// Returns null rather than an empty list when none match.
	/// </summary>
	ArrayList getTypeMap(int Type)
	{
		int j = 0;
		int i = 0;
		ArrayList tmpAry = new ArrayList(); 		// index list of same type map
		for(i = 0;i < xLen;++i)
		{
			for(j = 0;j < yLen;++j)
			{
				if(GetMapXY(i,j) == Type)
				{
					if(hasOpenSide(i,j,Type))
					{
						tmpAry.Add(new ArrayList(new int[]{i,j}));
					}
				}
			}
		}
		return tmpAry.Count > 0 ? tmpAry : null;
	}
	
	/// <summary>
	/// True if any of the four neighbours is empty or of type k. It is only called for tile cells,
	/// which never lie on the border ring, so every neighbour index stays inside mapData.
	/// </summary>
	bool hasOpenSide(int i, int j, int k)
    {
    	if(GetMapXY(i,((j-1))) == -1 || GetMapXY(i,(j - 1)) == k)
    	{
    		return true;
    	}
    	if (GetMapXY(i +1,j) == -1 || GetMapXY(i + 1,j ) == k)
    	{
    		return true;
    	}
    	if (GetMapXY(i,(j+ 1)) == -1 || GetMapXY(i,(j + 1)) == k)
    	{
    		return true;
    	}
    	if (GetMapXY(i -1,j) == -1 || GetMapXY(i - 1,j ) == k)
	    {
    		return true;
    	}
    	return false;
    }

    /// <summary>
    /// Reads mapData row-major: column i, row j.
    /// </summary>
    int GetMapXY(int i,int j)
    {
    	return (int)mapData[j * xLen + i];
    }
    //Methods end
    
    // some infomation global method
    public void hideGamePlay()
    {
    	mapSprite.visible = false;
    }
    
    public void showGamePlay()
    {
    	mapSprite.visible = true;
    }
    
    /// <summary>
    /// Example: FindName(3,5) is "gamessY3X5"; FindI reads the 3 between Y and X, and FindJ reads
    /// the 5 after X.
    /// </summary>
    public string FindName(int i,int j)
    {
    	return "gamessY" + i + "X" + j;
    }
    
    public int FindI(string Name)
    {
    	int temp = Name.IndexOf("Y");
    	int temp2 = Name.IndexOf("X") - temp - 1;
    	return int.Parse(Name.Substring(temp + 1,temp2));
    }
    
    public int FindJ(string Name)
    {
    	int temp = Name.IndexOf("X");
    	return int.Parse(Name.Substring(temp + 1));
    }
    
    public Tile GetTile(string Name)
    {
    	if(TileMap.ContainsKey(Name))
    	{
    		return (Tile)TileMap[Name];
    	}
    	return null;
    }
    /// <summary>
    /// Replaces any tile already stored under the name.
    /// </summary>
    public void SetTile(string Name,Tile g)
    {
    	if(TileMap.ContainsKey(Name))
    	{
    		TileMap.Remove(Name);
    	}
    	TileMap.Add(Name,g);
    }
    
    public void RemoveTile(string Name)
    {
    	if(TileMap.ContainsKey(Name))
    	{
    		TileMap.Remove(Name);
    	}
    }
	
	/// <summary>
	/// Disposes the four board containers and drops the board, selection, hint and level
	/// references.
	/// </summary>
	public void Clear()
	{
		if(mapSprite != null)
		{
			mapSprite.Dispose();
			mapSprite = null;
		}
		if(hintSprite != null)
		{
			hintSprite.Dispose();
			hintSprite = null;
		}
		if(scoresSprite != null)
		{
			scoresSprite.Dispose();
			scoresSprite = null;
		}
		if(bombSprite != null)
		{
			bombSprite.Dispose();
			bombSprite = null;
		}
		
		selectA = null;
		selectB = null;
		TileMap = null;
		mapData = null;
		hintA = null;
		hintB = null;
		
		
		curLevel = null;
	}
	
	/// <summary>
	/// Clears board state, runs the base disposal, then destroys the GameObject.
	/// </summary>
	public new void Dispose()
	{
		Clear();
		base.Dispose();
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Calls Dispose only while deleted is false.
	/// </summary>
	void OnDestroy()
	{
		if(deleted == false)
		{
			Dispose();
		}
	}
	
	/// <summary>
	/// Orders paths by cell count, shorter first. For equal counts it returns 1, so which of two
	/// equally short paths comes first is left to the sort.
	/// </summary>
	private class SortByLen : IComparer
    {
        public SortByLen () : base()
        {	
        }

        public int Compare (object x, object y)
        {
            ArrayList tmp_ary1 = x as ArrayList;
            ArrayList tmp_ary2 = y as ArrayList;

            if (tmp_ary1.Count < tmp_ary2.Count) 
			{
				return -1;
			}
			return 1;
		}            
	}
};
