using UnityEngine;
using Welrotec.Core.Display;

public class Tile : DisplayObjectContainer
{
	public int Type = 0;			// the map's type + 1
	public int xIndex = 0;
	public int yIndex = 0;
	public int tWidth = 0;
	public int tHeight = 0;
	
	private bool _selected = false;
	private float sufferX;
	private float sufferY;
	private int sufferXIndex;
	private int sufferYIndex;
	
	private MainPage page
	{
		get
		{
			return FindObjectOfType<MainPage>();
		}
	}
	
	public bool Selected
	{
		set
		{
			_selected = value;
			page.tileSelectHandle(value,x,y);
		}
		get
		{
			return _selected;
		}
	}
	
	/// <summary>
	/// Type is stored one higher than the map's type, since SufferComplete writes Type - 1 back.
	/// </summary>
	public void init(int type,int xIndex,int yIndex,int tWidth,int tHeight)
	{
		Type = type + 1;
		this.xIndex = xIndex;
		this.yIndex = yIndex;
		this.tWidth = tWidth;
		this.tHeight = tHeight;
	}
	
	public void OnMouseUp()
	{
		page.selectTile(this);
	}
	
	/// <summary>
	/// Slides to a new cell. The fields change only when the tile lands, because the shuffle still
	/// reads this tile's place for its partner.
	/// </summary>
	public void SufferTo(float toX,float toY,int toXIndex,int toYIndex)
	{
		sufferX = toX;
		sufferY = toY;
		sufferXIndex = toXIndex;
		sufferYIndex = toYIndex;
		Invoke("SufferLand",0.3f);
	}
	
	void SufferLand()
	{
		x = sufferX;
		y = sufferY;
		xIndex = sufferXIndex;
		yIndex = sufferYIndex;
		name = page.FindName(xIndex,yIndex);
		page.SufferComplete(name,this);
	}
	
	/// <summary>
	/// Leaves the page's map at once, then explodes and goes after the delay.
	/// </summary>
	public void Bomb(float delay)
	{
		page.RemoveTile(name);
		Invoke("BombEnd",delay);
	}
	
	void BombEnd()
	{
		page.showExpAtPos(x,y);
		Dispose();
	}
}
