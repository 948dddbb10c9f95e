using UnityEngine;
using Welrotec.Core.Display;

/// <summary>
/// The level clock: allTime is a full bar, and timeSpeed seconds drain each second while it runs.
/// </summary>
public class GameTimer : DisplayObjectContainer
{
	private float leftTime = 0f;
	private float timeSpeed = 1f;
	private float allTime = 0f;
	private bool started = false;
	private bool paused = false;
	
	public void init()
	{
		reinit();
	}
	
	public void reinit()
	{
		started = false;
		leftTime = 0f;
	}
	
	public void start(float startTime,float timeSpeed,float allTime)
	{
		leftTime = startTime;
		this.timeSpeed = timeSpeed;
		this.allTime = allTime;
		started = true;
		paused = false;
	}
	
	public void pause()
	{
		paused = true;
	}
	
	public void unPause()
	{
		paused = false;
	}
	
	/// <summary>
	/// Stops the clock for good, with no time-out.
	/// </summary>
	public void stopTime()
	{
		started = false;
	}
	
	public void addTime(float t)
	{
		leftTime = System.Math.Min(leftTime + t,allTime);
	}
	
	public void subTime(float t)
	{
		leftTime = System.Math.Max(leftTime - t,0f);
	}
	
	public int getLefTime()
	{
		return (int)leftTime;
	}
	
	public int getStarNum()
	{
		if(leftTime > allTime * 2 / 3)
		{
			return 3;
		}
		if(leftTime > allTime / 3)
		{
			return 2;
		}
		return 1;
	}
	
	public void TimerPerToZero()
	{
		leftTime = 0f;
	}
	
	void Update()
	{
		if(started && !paused)
		{
			leftTime -= timeSpeed * Time.deltaTime;
			if(leftTime <= 0f)
			{
				leftTime = 0f;
				started = false;
				FindObjectOfType<MainPage>().timeOutHandle();
			}
		}
	}
}
