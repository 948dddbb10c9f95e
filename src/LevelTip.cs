using System.Collections;
using Welrotec.Core.Display;
using Welrotec.Core.Fonts;
using Welrotec.Core.Loader;

/// <summary>
/// Shows the level number for 2 s, then lets the page start the level.
/// </summary>
public class LevelTip : DisplayObjectContainer
{
	public void init(int level)
	{
		ImageText text = FindObjectOfType<Stage>().GetInstantiateObject("Font") as ImageText;
		addChild(text,false);
		text.Init("font1","Level " + level,new Hashtable());
		Invoke("Close",2f);
	}
	
	void Close()
	{
		FindObjectOfType<MainPage>().handleCloseLevelTip();
	}
}
