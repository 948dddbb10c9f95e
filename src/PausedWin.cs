using System.Collections;
using UnityEngine;
using Welrotec.Core.Display;
using Welrotec.Core.Events;
using Welrotec.Core.Fonts;
using Welrotec.Core.Loader;

public class PausedWin : DisplayObjectContainer
{
	public void init(int level)
	{
		ImageText text = FindObjectOfType<Stage>().GetInstantiateObject("Font") as ImageText;
		addChild(text,false);
		text.Init("font1","Paused: level " + level,new Hashtable());
		
		// These names are the ones "click ResumeButton" and "click QuitButton" look up.
		SimpleButton resume = new GameObject("ResumeButton").AddComponent<SimpleButton>();
		addChild(resume,false);
		resume.addEventListener(MouseEvent.MOUSE_UP,ResumeHandle);
		SimpleButton quit = new GameObject("QuitButton").AddComponent<SimpleButton>();
		addChild(quit,false);
		quit.addEventListener(MouseEvent.MOUSE_UP,QuitHandle);
	}
	
	/// <summary>
	/// Both buttons call the same page method and are told apart only by "resume" or "quit".
	/// </summary>
	void ResumeHandle()
	{
		FindObjectOfType<MainPage>().PausedWin_out("resume");
	}
	
	void QuitHandle()
	{
		FindObjectOfType<MainPage>().PausedWin_out("quit");
	}
}
