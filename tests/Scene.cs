using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests' way into the scene that host/ builds: clicks as the host sends them, the screen as
/// it prints it, and a known level.
/// </summary>
public static class Scene
{
	/// <summary>Destroys what a page left, as leaving the scene would.</summary>
	public static void Clean()
	{
		UnityEngine.Component left;
		while((left = UnityEngine.Object.FindObjectOfType<UnityEngine.Component>()) != null)
		{
			UnityEngine.Object.Destroy(left.gameObject);
		}
	}
	
	/// <summary>
	/// A level of the given rows (y 1 down, x 1 across): a digit is a tile's type, '.' is empty.
	/// 30 s at the start, of 60, and 1 s won a link.
	/// </summary>
	public static Level MakeLevel(params string[] rows)
	{
		Level level = new Level();
		level.levelNum = 1;
		level.startTime = 30f;
		level.timeSpeed = 1f;
		level.allTime = 60f;
		level.addTime = 1f;
		level.mapData = new ArrayList();
		foreach(string row in rows)
		{
			foreach(char cell in row.PadRight(GameConfig.xNum,'.'))
			{
				level.mapData.Add(cell == '.' ? -1 : cell - '0');
			}
		}
		return level;
	}
	
	/// <summary>
	/// Starts the page at a level and, when rows are given, swaps in that level while the level tip
	/// shows, first emptying the tile map as NextLevel does; then lets the tip close.
	/// </summary>
	public static MainPage Play(int mode,int levelNum,params string[] rows)
	{
		Clean();
		MainPage page = Program.Start(mode,levelNum);
		if(rows.Length > 0)
		{
			for(int x = 1;x <= GameConfig.xNum;x ++)
			{
				for(int y = 1;y <= GameConfig.yNum;y ++)
				{
					page.RemoveTile(page.FindName(x,y));
				}
			}
			page.reset(MakeLevel(rows));
		}
		Engine.Step(2.1f);
		return page;
	}
	
	public static void Click(string name)
	{
		GameObject.Find(name).SendMessage("OnMouseUp");
	}
	
	public static void ClickTile(MainPage page,int x,int y)
	{
		Click(page.FindName(x,y));
	}
	
	/// <summary>What the host prints, and what the stand-ins print while action runs.</summary>
	public static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}
	
	public static string Screen(MainPage page)
	{
		return Output(() => Program.Print(page));
	}
	
	public static int TileCount(MainPage page)
	{
		int count = 0;
		for(int x = 1;x <= GameConfig.xNum;x ++)
		{
			for(int y = 1;y <= GameConfig.yNum;y ++)
			{
				count += page.GetTile(page.FindName(x,y)) != null ? 1 : 0;
			}
		}
		return count;
	}
}
