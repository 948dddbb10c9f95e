// Stand-in for the ad service: it shows no ads, and prints what it would show.
using System;

public static class Ads
{
	public static void Show()
	{
		Console.WriteLine("[ad shown]");
	}

	public static void Hide()
	{
		Console.WriteLine("[ad hidden]");
	}

	public static void ShowMoreGames()
	{
		Console.WriteLine("[ad: more games]");
	}
}
