using System.Collections;
using Welrotec.Core.Display;
using Welrotec.Core.Fonts;
using Welrotec.Core.Loader;

/// <summary>
/// The score won by a tile, shown at its place for about 1 s.
/// </summary>
public class PopScoreStyle : DisplayObjectContainer
{
	public void init(int score,float offX,float offY)
	{
		x += offX;
		y += offY;
		ImageText text = FindObjectOfType<Stage>().GetInstantiateObject("Font") as ImageText;
		addChild(text,false);
		text.Init("font1","+" + score,new Hashtable());
		Invoke("Dispose",1f);
	}
}
