using System.Collections;
using UnityEngine;
using Welrotec.Core.Display;
using Welrotec.Core.Events;
using Welrotec.Core.Fonts;
using Welrotec.Core.Loader;

public class LevelCompleteWin : DisplayObjectContainer
{
	public void init(int level,int timeScore,int score,int best,int star)
	{
		// This assumes one Stage in the scene. The text comes from its "Font" prefab.
		ImageText text = FindObjectOfType<Stage>().GetInstantiateObject("Font") as ImageText;
		addChild(text,false);
		text.Init("font1","Level " + level + " complete! Time bonus " + timeScore + ", score " + score + ", best " + best + ", stars " + star,new Hashtable());
		
		// It is named "NextButton" so that a click by that name reaches it.
		SimpleButton next = new GameObject("NextButton").AddComponent<SimpleButton>();
		addChild(next,false);
		next.addEventListener(MouseEvent.MOUSE_UP,NextHandle);
	}
	
	void NextHandle()
	{
		FindObjectOfType<MainPage>().LevelComplete_Out();
	}
}
