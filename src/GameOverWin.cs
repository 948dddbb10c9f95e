using System.Collections;
using UnityEngine;
using Welrotec.Core.Display;
using Welrotec.Core.Events;
using Welrotec.Core.Fonts;
using Welrotec.Core.Loader;

/// <summary>
/// The game-over window. In the infinite mode it stores the page's score as that mode's best.
/// </summary>
public class GameOverWin : DisplayObjectContainer
{
	public void init(int level)
	{
		MainPage page = FindObjectOfType<MainPage>();
		if(GameConfig.GameMode == GameConfig.InfiniteMode)
		{
			GameData.getInstance().SaveHighScore(GameData.getInstance().scoreMode_Index,page.score);
		}
		ImageText text = FindObjectOfType<Stage>().GetInstantiateObject("Font") as ImageText;
		addChild(text,false);
		text.Init("font1","Game over at level " + level,new Hashtable());
		
		SimpleButton ok = new GameObject("OkButton").AddComponent<SimpleButton>();
		addChild(ok,false);
		ok.addEventListener(MouseEvent.MOUSE_UP,page.GameOverWin_out);
	}
}
