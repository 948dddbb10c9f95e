// Stand-in for the display list of the maker's framework Welrotec.Core (Display, Display.Anim,
// Fonts, Particle): Flash-like containers on Unity, rebuilt only as far as this project calls them.
// The art is blank: nothing is drawn, and the host prints what is shown.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Welrotec.Core.Events;

namespace Welrotec.Core.Display
{
	public class DisplayObjectContainer : MonoBehaviour
	{
		public float x;
		public float y;
		public float rotation;
		/// <summary>A hidden container hides all that it holds.</summary>
		public bool visible = true;
		public bool deleted = false;

		private DisplayObjectContainer parent;
		private Dictionary<string,List<Action>> listeners = new Dictionary<string,List<Action>>();
		public List<DisplayObjectContainer> children { get; } = new List<DisplayObjectContainer>();

		public void addChild(DisplayObjectContainer child,bool keepPosition = false)
		{
			if(child.parent != null)
			{
				child.parent.children.Remove(child);
			}
			child.parent = this;
			children.Add(child);
		}

		/// <summary>
		/// Disposes the children first, leaves the parent, then destroys this component.
		/// </summary>
		public void Dispose()
		{
			foreach(DisplayObjectContainer child in children.ToArray())
			{
				child.Dispose();
			}
			if(parent != null)
			{
				parent.children.Remove(this);
				parent = null;
			}
			deleted = true;
			Destroy(this);
		}

		public void addEventListener(string type,Action listener)
		{
			if(!listeners.ContainsKey(type))
			{
				listeners[type] = new List<Action>();
			}
			listeners[type].Add(listener);
		}

		public void dispatchEvent(string type)
		{
			if(listeners.ContainsKey(type))
			{
				foreach(Action listener in listeners[type].ToArray())
				{
					listener();
				}
			}
		}
	}

	public class SimpleButton : DisplayObjectContainer
	{
		public void OnMouseUp()
		{
			dispatchEvent(MouseEvent.MOUSE_UP);
		}
	}

	/// <summary>
	/// Counts its frames (each frameTime engine frames long) and, when asked, disposes itself at the
	/// end. A looping clip never ends.
	/// </summary>
	public class MovieClip : DisplayObjectContainer
	{
		private int length;
		private int count;
		private bool disposeAtEnd;
		private bool loop;
		private bool playing = false;

		public void init(int frameTime,int frames,bool disposeAtEnd,bool loop)
		{
			length = frameTime * frames;
			this.disposeAtEnd = disposeAtEnd;
			this.loop = loop;
		}

		public void play()
		{
			count = 0;
			playing = true;
		}

		void Update()
		{
			if(playing && !loop && ++count >= length)
			{
				playing = false;
				if(disposeAtEnd)
				{
					Dispose();
				}
			}
		}
	}
}

namespace Welrotec.Core.Display.Anim
{
	/// <summary>
	/// The selection marker's scale pulse. It only animates art, which is blank here, so its methods
	/// draw nothing.
	/// </summary>
	public class AnimScale : Welrotec.Core.Display.DisplayObjectContainer
	{
		public void Init(Hashtable para)
		{
		}

		public void RunAnim(bool loop)
		{
		}

		public void StopAnim()
		{
		}
	}
}

namespace Welrotec.Core.Fonts
{
	public class ImageText : Welrotec.Core.Display.DisplayObjectContainer
	{
		public const int alignLeft = 0;
		public const int alignCenter = 1;
		public string text;

		public void Init(string font,string text,Hashtable para)
		{
			this.text = text;
		}
	}
}

namespace Welrotec.Core.Particle
{
	/// <summary>A burst of stars, gone after about 1 s.</summary>
	public class EffectStarRadius : Welrotec.Core.Display.DisplayObjectContainer
	{
		public void init()
		{
			Invoke("Dispose",1f);
		}
	}

	public class FireCracker : Welrotec.Core.Display.DisplayObjectContainer
	{
	}
}
