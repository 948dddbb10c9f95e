using UnityEngine;

/// <summary>
/// Stored stars and scores (PlayerPrefs), and the calls to the ad service.
/// </summary>
public class GameData
{
	public static bool IsDebug = false;
	private static GameData instance;
	public int scoreMode_Index = 0;
	
	public static GameData getInstance()
	{
		if(instance == null)
		{
			instance = new GameData();
		}
		return instance;
	}
	
	/// <summary>
	/// The time, in seconds, at which free gems were last earned; 0 for none.
	/// </summary>
	public int earn_gem
	{
		set
		{
			PlayerPrefs.SetInt("earn_gem",value);
		}
		get
		{
			return PlayerPrefs.GetInt("earn_gem",0);
		}
	}
	
	public void ShowAd()
	{
		Ads.Show();
	}
	
	public void HideAd()
	{
		Ads.Hide();
	}
	
	public void ShowMoreGame()
	{
		Ads.ShowMoreGames();
	}
	
	/// <summary>
	/// Keeps the better star and the better score of each level.
	/// </summary>
	public void SaveLeveStarAndScore(int level,int star,int score)
	{
		if(star > PlayerPrefs.GetInt("star" + level,0))
		{
			PlayerPrefs.SetInt("star" + level,star);
		}
		if(score > getScoreOflevel(level))
		{
			PlayerPrefs.SetInt("score" + level,score);
		}
	}
	
	public int getScoreOflevel(int level)
	{
		return PlayerPrefs.GetInt("score" + level,0);
	}
	
	public int getHighScore(int index)
	{
		return PlayerPrefs.GetInt("highScore" + index,0);
	}
	
	/// <summary>
	/// Keeps the better score of a mode (GameOverWin stores the infinite mode's).
	/// </summary>
	public void SaveHighScore(int index,int score)
	{
		if(score > getHighScore(index))
		{
			PlayerPrefs.SetInt("highScore" + index,score);
		}
	}
}
