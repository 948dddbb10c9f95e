// Stands in for Unity's scene and player loop: builds the play page's scene in code, runs the
// frames (Engine.Step) and delivers clicks, from commands typed on standard input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Welrotec.Core.Display;
using Welrotec.Core.Display.Anim;
using Welrotec.Core.Fonts;
using Welrotec.Core.Loader;
using Welrotec.Core.Particle;

public class Program
{
	public static void Main(string[] args)
	{
		// The first argument "infinite" picks infinite mode and anything else picks classic. The
		// second is the level number, 1 when absent; int.Parse throws on a non-number.
		bool infinite = args.Length > 0 && args[0] == "infinite";
		MainPage page = Start(infinite ? GameConfig.InfiniteMode : GameConfig.ClassicMode,args.Length > 1 ? int.Parse(args[1]) : 1);
		Print(page);
		string line;
		while((line = Console.ReadLine()) != null)
		{
			// Empty entries are dropped, so repeated spaces still give two words.
			string[] words = line.Split(' ',StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 2 && words[0] == "click")
			{
				// An unknown name does nothing, and the page is still printed afterwards.
				GameObject target = GameObject.Find(words[1]);
				if(target != null)
				{
					// Delivers a click the way Unity would, as a message to the components on that
					// object.
					target.SendMessage("OnMouseUp");
				}
			}
			else if(words.Length == 2 && words[0] == "wait")
			{
				// Invariant culture, so "0.5" parses the same under any locale.
				Engine.Step(float.Parse(words[1],CultureInfo.InvariantCulture));
			}
			else
			{
				Console.WriteLine("commands: click NAME, wait SECONDS");
				// An unknown command prints the usage only and does not reprint the page.
				continue;
			}
			Print(page);
		}
	}
	
	/// <summary>
	/// Builds the scene that the Unity editor would hold: the stage with its "Font" prefab, the page
	/// with every linked field filled and its scene objects as children. Then the stage shows the
	/// page (page id 2).
	/// </summary>
	public static MainPage Start(int mode,int levelNum)
	{
		GameConfig.GameMode = mode;
		Stage stage = Make<Stage>("Stage");
		// Windows fetch this prefab with GetInstantiateObject("Font") to make their texts.
		stage.Prefabs = new UnityEngine.Component[]{Make<ImageText>("Font")};
		MainPage page = Make<MainPage>("MainPage");
		// Print walks the page's children, and each child is also found by name for clicks.
		page.BackButton = Child<SimpleButton>(page,"BackButton");
		page.BackTxt = Child<DisplayObjectContainer>(page,"BackTxt");
		page.MoreButton = Child<SimpleButton>(page,"MoreButton");
		page.MoreTxt = Child<DisplayObjectContainer>(page,"MoreTxt");
		page.TitleTxt = Child<DisplayObjectContainer>(page,"TitleTxt");
		page.ScoreTxt = Child<DisplayObjectContainer>(page,"ScoreTxt");
		page.ScoreNum = Child<GameScoreScript>(page,"ScoreNum");
		page.LevelTxt = Child<DisplayObjectContainer>(page,"LevelTxt");
		page.LevelNum = Child<GameScoreScript>(page,"LevelNum");
		page.SearchNum = Child<GameScoreScript>(page,"SearchNum");
		page.HintButton = Child<SimpleButton>(page,"HintButton");
		page.PausedButton = Child<SimpleButton>(page,"PausedButton");
		page.gameTimer = Child<GameTimer>(page,"gameTimer");
		
		// These link objects are not added to the page, so Print never counts them.
		page.FireCracker_link = Make<FireCracker>("FireCracker_link");
		page.Tile_link = Make<Tile>("Tile_link");
		page.LevelTip_link = Make<LevelTip>("LevelTip_link");
		page.PopScore_link = Make<PopScoreStyle>("PopScore_link");
		page.TileSkin_link = new MovieClip[7];
		for(int i = 0;i < page.TileSkin_link.Length;i ++)
		{
			page.TileSkin_link[i] = Make<MovieClip>("TileSkin_link" + i);
		}
		page.Bomb_link = Make<MovieClip>("Bomb_link");
		page.EffectStarRadius_link = Make<EffectStarRadius>("EffectStarRadius_link");
		page.LevelCompleteWin_link = Make<LevelCompleteWin>("LevelCompleteWin_link");
		page.GameOverWin_link = Make<GameOverWin>("GameOverWin_link");
		page.PausedWin_link = Make<PausedWin>("PausedWin_link");
		page.ComboWin_link = Make<ComboWin>("ComboWin_link");
		page.NoMoreWin_link = Make<NoMoreWin>("NoMoreWin_link");
		page.Select_Link = Make<AnimScale>("Select_Link");
		
		// The page reads the level number from this table under "LevelNum".
		Hashtable para = new Hashtable();
		para.Add("LevelNum",levelNum);
		stage.ShowPage(page,2,para);
		return page;
	}
	
	static T Make<T>(string name) where T : UnityEngine.Component
	{
		// Each component gets its own GameObject with the given name, which is the name "click"
		// looks up.
		return new GameObject(name).AddComponent<T>();
	}
	
	static T Child<T>(MainPage page,string name) where T : DisplayObjectContainer
	{
		T child = Make<T>(name);
		page.addChild(child,false);
		return child;
	}
	
	/// <summary>
	/// Prints the page id, the numbers, the visible texts and buttons, and the board as tile types by
	/// x,y (a picked or hinted tile is marked *).
	/// </summary>
	public static void Print(MainPage page)
	{
		// Once the play page is closed, its numbers and board are not printed.
		Console.WriteLine("page " + page.stage.PageIndex + (page.deleted ? " (the play page is closed)" : ""));
		if(page.deleted)
		{
			return;
		}
		Console.WriteLine("score " + page.ScoreNum.number + "  level " + page.LevelNum.number + "  hints " + page.SearchNum.number + "  seconds left " + page.gameTimer.getLefTime());
		List<string> texts = new List<string>();
		List<string> buttons = new List<string>();
		// Indexes 0 and xNum + 1 (or yNum + 1) form a ring round the grid. Only 1..xNum by 1..yNum
		// is printed.
		string[,] board = new string[GameConfig.xNum + 2,GameConfig.yNum + 2];
		int clips = 0;
		int stars = 0;
		Walk(page,texts,buttons,board,ref clips,ref stars);
		Console.WriteLine("texts: " + string.Join(" | ",texts));
		Console.WriteLine("buttons: " + string.Join(" ",buttons) + "  flash and explosion clips " + clips + "  stars " + stars);
		Console.Write("  x");
		for(int x = 1;x <= GameConfig.xNum;x ++)
		{
			Console.Write(x.ToString().PadLeft(3));
		}
		Console.WriteLine();
		for(int y = 1;y <= GameConfig.yNum;y ++)
		{
			Console.Write("y" + y.ToString().PadLeft(2));
			for(int x = 1;x <= GameConfig.xNum;x ++)
			{
				// An empty cell prints as a dot.
				Console.Write((board[x,y] ?? ".").PadLeft(3));
			}
			Console.WriteLine();
		}
		Console.WriteLine("a tile's name is MainPage.FindName(x, y): " + page.FindName(2,1) + " for x 2, y 1");
	}
	
	static void Walk(DisplayObjectContainer container,List<string> texts,List<string> buttons,string[,] board,ref int clips,ref int stars)
	{
		foreach(DisplayObjectContainer child in container.children)
		{
			// A hidden child is skipped with its whole subtree, so a hidden board shows no tiles
			// or marks.
			if(!child.visible)
			{
				continue;
			}
			// A child counts only under the first type it matches, and its children are walked
			// either way.
			if(child is ImageText)
			{
				texts.Add((child as ImageText).text);
			}
			else if(child is SimpleButton)
			{
				buttons.Add(child.name);
			}
			else if(child is MovieClip)
			{
				clips ++;
			}
			else if(child is EffectStarRadius)
			{
				stars ++;
			}
			else if(child is Tile)
			{
				Tile tile = child as Tile;
				// Stored types count from 1 and print from 0, e.g. Type 1 prints as 0.
				board[tile.xIndex,tile.yIndex] = (tile.Type - 1) + (tile.Selected ? "*" : "");
			}
			Walk(child,texts,buttons,board,ref clips,ref stars);
		}
	}
}
