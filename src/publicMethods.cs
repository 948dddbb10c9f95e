using System;

public class publicMethods
{
	/// <summary>
	/// Free gems can be earned again once a day has passed since they were last earned.
	/// </summary>
	public static void CheckEarnTime()
	{
		if(DateTimeOffset.UtcNow.ToUnixTimeSeconds() - GameData.getInstance().earn_gem >= 24 * 60 * 60)
		{
			GameData.getInstance().earn_gem = 0;
		}
	}
}
