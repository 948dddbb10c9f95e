using System.Collections;
using Welrotec.Core.Component;
using Welrotec.Core.Fonts;
using Welrotec.Core.Loader;

/// <summary>
/// Window 100: the combo count, shown for about 1 s.
/// </summary>
public class ComboWin : WindowsBase
{
	public void init(int num)
	{
		windowId = 100;
		ImageText text = FindObjectOfType<Stage>().GetInstantiateObject("Font") as ImageText;
		addChild(text,false);
		text.Init("font1","Combo x" + num,new Hashtable());
		Invoke("Dispose",1f);
	}
}
