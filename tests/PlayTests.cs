/*
 * Each test drives a page through the Scene helpers: Play loads a hand-made level, ClickTile and
 * Click send mouse-ups, and Engine.Step moves time on. The assertions then read the page's fields,
 * the printed screen or the stored PlayerPrefs. MakeLevel gives each level a clock of 30 s out of
 * 60 and 1 s won per link, so the time arithmetic below starts from those numbers.
 */
using System.Collections;
using UnityEngine;
using Xunit;
using static Scene;

/// <summary>
/// One test for each thing the page does, through the scene that host/ builds: clicks as the host
/// sends them, and time through Engine.Step. Each test starts with no stored values and no objects
/// left from another.
/// </summary>
public class PlayTests
{
	public PlayTests()
	{
		// GameData stores bests in PlayerPrefs, so they are cleared first; otherwise a record
		// saved by one test would change the tips and scores seen by the next.
		PlayerPrefs.DeleteAll();
		Clean();
	}
	
	[Fact]
	public void OpenShowsLabelsBestAndLevelTipThenStartsTheClock()
	{
		GameData.getInstance().SaveLeveStarAndScore(2,1,50);
		MainPage page = Program.Start(GameConfig.ClassicMode,2);
		string screen = Screen(page);
		foreach(string text in new string[]{"BACK","MORE","Jewels Link Link","Score:","Level:","you Level HighScore 50","Level 2"})
		{
			Assert.Contains(text,screen);
		}
		Assert.Equal(48,TileCount(page));
		// One second in, the level tip still shows, so the click is expected not to select a tile.
		Engine.Step(1f);
		ClickTile(page,1,2);
		Assert.False(page.GetTile(page.FindName(1,2)).Selected);
		
		Engine.Step(1.1f);
		Assert.Equal(2,page.LevelNum.number);
		Assert.Equal(2,page.SearchNum.number);
		Assert.Equal(49,page.gameTimer.getLefTime());
		// "Level:" is the fixed label, so it is cut out before checking that the level tip text is
		// gone.
		Assert.DoesNotContain("Level 2",Screen(page).Replace("Level:",""));
		ClickTile(page,1,2);
		Assert.True(page.GetTile(page.FindName(1,2)).Selected);
	}
	
	[Fact]
	public void LinkingRemovesThePairScoresByComboWinsTimeAndShowsTips()
	{
		GameData.getInstance().SaveLeveStarAndScore(1,1,30);
		// The three rows give matched pairs at x 1 and x 4 in rows 1 to 3, with free columns
		// between them. The stored best of 30 is below the 60 reached after the second link.
		MainPage page = Play(GameConfig.ClassicMode,1,"0..0","1..1","2..2");
		int time = page.gameTimer.getLefTime();
		ClickTile(page,1,1);
		ClickTile(page,4,1);
		Assert.Null(page.GetTile(page.FindName(1,1)));
		Assert.Null(page.GetTile(page.FindName(4,1)));
		Assert.Equal(20,page.score);
		Assert.Equal(time + 1,page.gameTimer.getLefTime());
		Assert.Contains("clips 4",Screen(page));
		Assert.DoesNotContain("Combo",Screen(page));
		
		Engine.Step(0.6f);
		ClickTile(page,1,2);
		ClickTile(page,4,2);
		Assert.Equal(60,page.score);
		string screen = Screen(page);
		Assert.Contains("Combo x2",screen);
		// Splitting on the tip text yields one more piece than there are tips, so dropping the
		// first piece and asserting Single means the tip appears exactly once.
		Assert.Single(screen.Split("new Record")[1..]);
		Engine.Step(2.5f);
		ClickTile(page,1,3);
		ClickTile(page,4,3);
		Assert.DoesNotContain("new Record",Screen(page));
		Engine.Step(2f);
		Assert.Equal(page.score,page.ScoreNum.number);
	}
	
	[Fact]
	public void WrongPickCostsTimeAndTheSecondTileBecomesThePick()
	{
		// The centre tile (2,2) and the corner (1,4) are both type 0, but the ring of 1s walls the
		// centre in; (2,4) is type 3.
		MainPage page = Play(GameConfig.ClassicMode,1,"111","101","111","03");
		Tile center = page.GetTile(page.FindName(2,2));
		Tile corner = page.GetTile(page.FindName(1,4));
		Tile other = page.GetTile(page.FindName(2,4));
		int time = page.gameTimer.getLefTime();
		ClickTile(page,2,2);
		ClickTile(page,2,4);
		// Picking two tiles of different types costs 2 s and moves the pick to the second tile.
		Assert.Equal(time - 2,page.gameTimer.getLefTime());
		Assert.False(center.Selected);
		Assert.True(other.Selected);
		
		ClickTile(page,1,4);
		ClickTile(page,2,2);
		// The corner first replaces the pick (-2, since 3 and 0 differ), then the centre matches
		// it but has no path (-2 more), giving -6 in all.
		Assert.Equal(time - 6,page.gameTimer.getLefTime());
		Assert.True(center.Selected);
		Assert.False(corner.Selected);
		
		// Clicking the picked tile again also costs 2 s and keeps it selected without removing it.
		ClickTile(page,2,2);
		Assert.Equal(time - 8,page.gameTimer.getLefTime());
		Assert.True(center.Selected);
		Assert.NotNull(page.GetTile(page.FindName(2,2)));
	}
	
	[Fact]
	public void HintMarksALinkablePairAndWinsTimeWhileHintsLast()
	{
		Program.Start(GameConfig.ClassicMode,1);
		// During the level tip, a hint is expected to use up no charge.
		Click("HintButton");
		Assert.Equal(2,GameConfig.HINT_NUM);
		MainPage page = Play(GameConfig.ClassicMode,1,"0.1","1..0");
		ArrayList pair = page.getLink();
		int time = page.gameTimer.getLefTime();
		// While paused, a hint neither changes the clock nor uses a charge.
		Click("PausedButton");
		Click("HintButton");
		Assert.Equal(time,page.gameTimer.getLefTime());
		Click("ResumeButton");
		Click("HintButton");
		Assert.Equal(1,GameConfig.HINT_NUM);
		Assert.Equal(time + 2,page.gameTimer.getLefTime());
		foreach(ArrayList cell in pair)
		{
			Assert.True(page.GetTile(page.FindName((int)cell[0],(int)cell[1])).Selected);
		}
		Assert.Contains("stars 2",Screen(page));
		
		// This uses the last charge, so the next press must change nothing on screen or on the
		// clock.
		Click("HintButton");
		Engine.Step(1.1f);
		time = page.gameTimer.getLefTime();
		string screen = Screen(page);
		Click("HintButton");
		Assert.Equal(0,GameConfig.HINT_NUM);
		Assert.Equal(time,page.gameTimer.getLefTime());
		Assert.Equal(screen,Screen(page));
	}
	
	[Fact]
	public void NoMoveShowsTheWindowThenShufflesAndTheThirdInARowEndsTheGame()
	{
		// The two tiles are of different types, so no pair exists when the level starts.
		MainPage page = Play(GameConfig.ClassicMode,1,"0.1");
		Assert.Contains("No more moves",Screen(page));
		int time = page.gameTimer.getLefTime();
		Engine.Step(1.5f);
		Click("HintButton");
		Assert.Equal(2,GameConfig.HINT_NUM);
		Engine.Step(0.3f);
		// By now the two types have swapped places, which shows the shuffle ran, and the clock
		// stood still throughout.
		Assert.Equal(2,page.GetTile(page.FindName(1,1)).Type);
		Assert.Equal(1,page.GetTile(page.FindName(3,1)).Type);
		Assert.Contains("No more moves",Screen(page));
		Assert.DoesNotContain("Game over",Screen(page));
		Assert.Equal(time,page.gameTimer.getLefTime());
		
		Engine.Step(1.8f);
		Assert.Contains("Game over",Screen(page));
	}
	
	[Fact]
	public void PauseHidesTheBoardAndStopsTheClockThenResumesOrQuits()
	{
		MainPage page = Play(GameConfig.ClassicMode,1);
		ClickTile(page,2,3);
		Click("PausedButton");
		int time = page.gameTimer.getLefTime();
		Engine.Step(5f);
		string screen = Screen(page);
		Assert.Contains("Paused:",screen);
		// A paused board prints no tile marks, and the click after this is expected to be ignored.
		Assert.DoesNotContain("*",screen);
		Assert.Equal(time,page.gameTimer.getLefTime());
		ClickTile(page,3,3);
		Assert.False(page.GetTile(page.FindName(3,3)).Selected);
		
		Click("ResumeButton");
		Engine.Step(1f);
		Assert.Equal(time - 1,page.gameTimer.getLefTime());
		screen = Screen(page);
		Assert.DoesNotContain("Paused:",screen);
		Assert.Contains("*",screen);
		
		Click("PausedButton");
		Click("QuitButton");
		Assert.True(page.deleted);
		// Quitting leads to the level page in classic mode and to the menu in infinite mode.
		Assert.Equal(GameConfig.LEVEL_INDEX,page.stage.PageIndex);
		
		page = Play(GameConfig.InfiniteMode,1);
		Click("PausedButton");
		Click("QuitButton");
		Assert.Equal(GameConfig.MENU_INDEX,page.stage.PageIndex);
	}
	
	[Fact]
	public void ClearingTheBoardAddsTimeScoreStoresStarsAndGoesOn()
	{
		MainPage page = Play(GameConfig.ClassicMode,1,"0..0");
		ClickTile(page,1,1);
		ClickTile(page,4,1);
		Engine.Step(0.6f);
		int time = page.gameTimer.getLefTime();
		// The board bonus is the remaining whole seconds times baseAddScore, added to the 20
		// points for the link.
		Assert.Equal(20 + time * GameConfig.baseAddScore,page.score);
		Assert.Equal(page.score,GameData.getInstance().getScoreOflevel(1));
		// About 30 s of 60 are left, which falls in the middle third, so two stars are stored.
		Assert.Equal(2,PlayerPrefs.GetInt("star1",0));
		Assert.Contains("Level 1 complete! Time bonus " + time * 10 + ", score " + page.score,Screen(page));
		
		Click("NextButton");
		Engine.Step(2.1f);
		Assert.Equal(2,page.level);
		Assert.Equal(0,page.score);
		Assert.Equal(48,TileCount(page));
		
		// After the last level, Next leads to the level page rather than to another level.
		page = Play(GameConfig.ClassicMode,LevelConfig.total_level,"0..0");
		ClickTile(page,1,1);
		ClickTile(page,4,1);
		Engine.Step(0.6f);
		Click("NextButton");
		Assert.Equal(GameConfig.LEVEL_INDEX,page.stage.PageIndex);
	}
	
	[Fact]
	public void ClockRunningOutShowsGameOverAndOkGoesBack()
	{
		MainPage page = Play(GameConfig.ClassicMode,1,"0..0","1..1");
		Engine.Step(31f);
		string screen = Screen(page);
		Assert.Contains("Game over",screen);
		Assert.DoesNotContain(" 0 ",screen.Substring(screen.IndexOf("y 1")));
		ClickTile(page,1,1);
		Assert.False(page.GetTile(page.FindName(1,1)).Selected);
		Click("OkButton");
		Assert.Equal(GameConfig.LEVEL_INDEX,page.stage.PageIndex);
	}
	
	[Fact]
	public void BackShowsAnAdThenTheLevelPageOnlyWhilePlayingAndMoreShowsMoreGames()
	{
		MainPage page = Program.Start(GameConfig.ClassicMode,1);
		Click("BackButton");
		// Back pressed during the level tip leaves the page index unchanged.
		Assert.Equal(2,page.stage.PageIndex);
		Assert.Contains("[ad: more games]",Output(() => Click("MoreButton")));
		
		Engine.Step(2.1f);
		string output = Output(() => Click("BackButton"));
		Assert.Contains("[ad shown]",output);
		Assert.Equal(GameConfig.LEVEL_INDEX,page.stage.PageIndex);
		Assert.True(page.deleted);
	}
	
	[Fact]
	public void InfiniteBestIsStoredAtGameOverAndShownByTheNextGame()
	{
		MainPage page = Play(GameConfig.InfiniteMode,1);
		Assert.Equal(1,page.level);
		Assert.Equal(GameConfig.xNum * GameConfig.yNum,TileCount(page));
		ArrayList pair = page.getLink();
		foreach(ArrayList cell in pair)
		{
			ClickTile(page,(int)cell[0],(int)cell[1]);
		}
		Assert.Equal(20,page.score);
		// Seventy seconds is more than the full 60 s clock can hold, so time is sure to run out.
		Engine.Step(70f);
		Assert.Equal(20,GameData.getInstance().getHighScore(GameData.getInstance().scoreMode_Index));
		Click("OkButton");
		Assert.Equal(GameConfig.MENU_INDEX,page.stage.PageIndex);
		
		Clean();
		page = Program.Start(GameConfig.InfiniteMode,1);
		Assert.Contains("you Level HighScore 20",Screen(page));
	}
}
