// Stand-in for the timer, sound and event names of the maker's framework Welrotec.Core (Utils,
// Events), with the empty Protocol and ImageCore namespaces that MainPage's using lines name.
// Sound stands in for the speaker: it prints the clip id that it would play.
using System;
using UnityEngine;
using Welrotec.Core.Display;
using Welrotec.Core.Events;

namespace Welrotec.Core.Utils
{
	/// <summary>
	/// Dispatches TIMER_COMPLETE after repeatCount delays, and then no longer runs.
	/// </summary>
	public class Timer : DisplayObjectContainer
	{
		private float delay;
		private int repeatCount;
		private float endTime;
		public bool running { get; private set; }

		public void init(int type,float delay,int repeatCount)
		{
			this.delay = delay;
			this.repeatCount = repeatCount;
		}

		public void reset()
		{
			running = false;
		}

		public void start(float wait)
		{
			endTime = Time.time + wait + delay * repeatCount;
			running = true;
		}

		void Update()
		{
			if(running && Time.time >= endTime - 0.0001f)
			{
				running = false;
				dispatchEvent(TimerEvent.TIMER_COMPLETE);
			}
		}
	}

	public static class Sound
	{
		public static void PlaySound(int clip,float volume = 1f)
		{
			Console.WriteLine("[sound " + clip + "]");
		}
	}
}

namespace Welrotec.Core.Events
{
	public static class MouseEvent
	{
		public const string MOUSE_UP = "mouseUp";
	}

	public static class TimerEvent
	{
		public const string TIMER_COMPLETE = "timerComplete";
	}
}

// An empty namespace is not written into the library, so each holds one internal marker type.
namespace Welrotec.Core.Protocol
{
	internal class Marker
	{
	}
}

namespace Welrotec.Core.ImageCore
{
	internal class Marker
	{
	}
}
