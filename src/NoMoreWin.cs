using System.Collections;
using Welrotec.Core.Display;
using Welrotec.Core.Fonts;
using Welrotec.Core.Loader;

/// <summary>
/// Tells that no move is left for about 1.5 s, then lets the page shuffle.
/// </summary>
public class NoMoreWin : DisplayObjectContainer
{
	public void init()
	{
		ImageText text = FindObjectOfType<Stage>().GetInstantiateObject("Font") as ImageText;
		addChild(text,false);
		text.Init("font1","No more moves",new Hashtable());
		Invoke("Close",1.5f);
	}
	
	void Close()
	{
		FindObjectOfType<MainPage>().CloseNoMore();
	}
}
