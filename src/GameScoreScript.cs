using System.Collections;
using Welrotec.Core.Display;

/// <summary>
/// A shown number that counts toward its target, a step each frame.
/// </summary>
public class GameScoreScript : DisplayObjectContainer
{
	public int number = 0;
	private int target = 0;
	private int step = 1;
	
	public void init()
	{
		setNumber(0);
	}
	
	public void TweenToNumber(int n)
	{
		target = n;
		step = 1;
	}
	
	/// <summary>
	/// Raises the target by gain, counting in steps of para["addNum"].
	/// </summary>
	public void TweenToNumber(int gain,Hashtable para)
	{
		target += gain;
		step = (int)para["addNum"];
	}
	
	public void setNumber(int n)
	{
		number = target = n;
	}
	
	public void ReInit(int n)
	{
		setNumber(n);
	}
	
	void Update()
	{
		if(number < target)
		{
			number = System.Math.Min(number + step,target);
		}
		else if(number > target)
		{
			number = System.Math.Max(number - step,target);
		}
	}
}
