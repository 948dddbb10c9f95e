/*
 * These tests check the rules beneath play directly, each on a fresh page or a fresh level table.
 * They cover isLinkable paths, written as "x,y" lists, the score property, the GameTimer, and the
 * pairing in LevelData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Scene;

/// <summary>
/// The rules that play rests on: link paths, the score setter, the clock and the level data.
/// </summary>
public class RuleTests
{
	public RuleTests()
	{
		PlayerPrefs.DeleteAll();
		Clean();
	}
	
	static string Cells(ArrayList path)
	{
		// A null path stays null, so a missing link compares with Assert.Null.
		if(path == null)
		{
			return null;
		}
		List<string> cells = new List<string>();
		foreach(ArrayList cell in path)
		{
			cells.Add(cell[0] + "," + cell[1]);
		}
		return string.Join(" ",cells);
	}
	
	[Fact]
	public void IsLinkableGivesTheShortestFreePathOfAtMostThreeSegments()
	{
		MainPage page = Play(GameConfig.ClassicMode,1,"0..0");
		// The path lists only the cells between the two ends, not the ends themselves.
		Assert.Equal("2,1 3,1",Cells(page.isLinkable(1,1,4,1)));
		page.reset(MakeLevel("01",".0"));
		Assert.Equal("1,2",Cells(page.isLinkable(1,1,2,2)));
		page.reset(MakeLevel("010","222"));
		// The 1 blocks the row and the 2s fill the row below, so the path runs through row 0, just
		// outside the board.
		Assert.Equal("1,0 2,0 3,0",Cells(page.isLinkable(1,1,3,1)));
		page.reset(MakeLevel("111","101","111","0"));
		Assert.Null(page.isLinkable(2,2,1,4));
	}
	
	[Fact]
	public void ALowerScoreShowsAtOnceNotBelowZeroAndNoRecordTipWithoutAStoredBest()
	{
		MainPage page = Play(GameConfig.ClassicMode,1);
		page.score = 50;
		Engine.Step(1f);
		Assert.Equal(50,page.ScoreNum.number);
		Assert.DoesNotContain("new Record",Screen(page));
		page.score = 20;
		Assert.Equal(20,page.ScoreNum.number);
		page.score = -10;
		Assert.Equal(0,page.score);
		Assert.Equal(0,page.ScoreNum.number);
	}
	
	[Fact]
	public void GameTimerGivesStarsByThirdsCapsAddedTimeAndTimesOutOnce()
	{
		GameTimer timer = Play(GameConfig.ClassicMode,1).gameTimer;
		timer.start(41f,1f,60f);
		// With 41 of 60 s left the clock is above two thirds, 40 falls to two stars, and 20 falls
		// to one.
		Assert.Equal(3,timer.getStarNum());
		timer.subTime(1f);
		Assert.Equal(2,timer.getStarNum());
		timer.subTime(20f);
		Assert.Equal(1,timer.getStarNum());
		timer.addTime(100f);
		// Added time is capped at the level's full 60 s.
		Assert.Equal(60,timer.getLefTime());
		timer.subTime(59f);
		string output = Output(() => Engine.Step(5f));
		// Five seconds past zero, the timeout clip plays only once.
		Assert.Single(output.Split("[sound " + GameConfig.TimeoutClip + "]")[1..]);
		Assert.Equal(0,timer.getLefTime());
	}
	
	[Fact]
	public void LevelsHoldTilesInPairsOfOneTypeAndAMissingLevelPlaysLevelOne()
	{
		LevelData.init();
		List<Level> levels = new List<Level>();
		for(int n = 1;n <= LevelConfig.total_level;n ++)
		{
			levels.Add(LevelData.getLevel(n));
		}
		levels.Add(LevelData.getLevelOfInfinite(LevelConfig.total_level + 1));
		Assert.Null(LevelData.getLevel(LevelConfig.total_level + 1));
		foreach(Level level in levels)
		{
			int[] counts = new int[GameConfig.typeNum];
			foreach(int cell in level.mapData)
			{
				// A value of -1 marks an empty cell; every tile type must appear an even number of
				// times, so each tile can be paired.
				if(cell != -1)
				{
					counts[cell] ++;
				}
			}
			Assert.All(counts,count => Assert.Equal(0,count % 2));
		}
		Assert.DoesNotContain(-1,levels[levels.Count - 1].mapData.ToArray());
		
		MainPage page = Play(GameConfig.ClassicMode,9);
		Assert.Equal(1,page.level);
		Assert.Equal(24,TileCount(page));
		Assert.Equal(59,page.gameTimer.getLefTime());
	}
}
