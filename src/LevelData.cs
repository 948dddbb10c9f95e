using System.Collections;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Levels from Resources/levels.txt: each level is a line "startTime timeSpeed allTime addTime"
/// followed by yNum rows of xNum cells, 1 for a tile and 0 for empty.
/// </summary>
public class LevelData
{
	public static int startLevel = 1;
	public static float errorTime = 2f;			// seconds lost for each wrong pick
	private static string[] lines;
	
	public static void init()
	{
		lines = (Resources.Load("levels") as TextAsset).text.Split(new char[]{'\r','\n'},System.StringSplitOptions.RemoveEmptyEntries);
		LevelConfig.total_level = lines.Length / (GameConfig.yNum + 1);
	}
	
	/// <summary>
	/// Classic level n, or null when there is none.
	/// </summary>
	public static Level getLevel(int n)
	{
		if(n < 1 || n > LevelConfig.total_level)
		{
			return null;
		}
		return makeLevel(n,n,string.Join("",lines,(n - 1) * (GameConfig.yNum + 1) + 1,GameConfig.yNum));
	}
	
	/// <summary>
	/// Level n with every cell filled, timed as classic level n or the last one.
	/// </summary>
	public static Level getLevelOfInfinite(int n)
	{
		return makeLevel(n,System.Math.Min(n,LevelConfig.total_level),new string('1',GameConfig.xNum * GameConfig.yNum));
	}
	
	/// <summary>
	/// The tile cells of the mask take a random order; the cells that draw 2p and 2p + 1 form a pair
	/// of type p % typeNum.
	/// </summary>
	static Level makeLevel(int n,int timeLevel,string mask)
	{
		string[] timing = lines[(timeLevel - 1) * (GameConfig.yNum + 1)].Split(' ',System.StringSplitOptions.RemoveEmptyEntries);
		Level level = new Level();
		level.levelNum = n;
		level.startTime = float.Parse(timing[0],CultureInfo.InvariantCulture);
		level.timeSpeed = float.Parse(timing[1],CultureInfo.InvariantCulture);
		level.allTime = float.Parse(timing[2],CultureInfo.InvariantCulture);
		level.addTime = float.Parse(timing[3],CultureInfo.InvariantCulture);
		
		int tileNum = mask.Split('1').Length - 1;
		ArrayList order = getRandom(tileNum,tileNum);
		int index = 0;
		level.mapData = new ArrayList();
		foreach(char cell in mask)
		{
			level.mapData.Add(cell == '1' ? (int)order[index ++] / 2 % GameConfig.typeNum : -1);
		}
		return level;
	}
	
	/// <summary>
	/// count distinct numbers from 0..n-1 in random order.
	/// </summary>
	public static ArrayList getRandom(int n,int count)
	{
		ArrayList numbers = new ArrayList();
		for(int i = 0;i < n;i ++)
		{
			numbers.Add(i);
		}
		for(int i = 0;i < count;i ++)
		{
			int j = Random.Range(i,n);
			object tmp = numbers[i];
			numbers[i] = numbers[j];
			numbers[j] = tmp;
		}
		return numbers.GetRange(0,count);
	}
}
