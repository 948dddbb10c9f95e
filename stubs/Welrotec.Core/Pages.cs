// Stand-in for the pages, windows and stage of the maker's framework Welrotec.Core (Component,
// Loader), rebuilt only as far as this project calls them. The level-select and menu pages are not
// in this project: the stage only records which page would be shown.
using System.Collections;
using UnityEngine;
using Welrotec.Core.Display;
using Welrotec.Core.Fonts;
using Welrotec.Core.Loader;

namespace Welrotec.Core.Component
{
	public class PageInterface : DisplayObjectContainer
	{
		public Stage stage;
		public bool init = false;
		public string PageName;

		public void OnInit(int PAGE_INDEX)
		{
		}

		public void OnShow(Hashtable Para)
		{
		}

		/// <summary>
		/// Shows the text as a child of the page for about 2 s.
		/// </summary>
		public void ShowTip(string font,string text,Hashtable para)
		{
			ImageText tip = stage.GetInstantiateObject("Font") as ImageText;
			addChild(tip,false);
			tip.Init(font,text,para);
			tip.Invoke("Dispose",2f);
		}
	}

	public class WindowsBase : DisplayObjectContainer
	{
		public int windowId;

		public static void RemoveWindow(int id)
		{
			foreach(UnityEngine.Component component in UnityEngine.Component.live.ToArray())
			{
				WindowsBase window = component as WindowsBase;
				if(window != null && window.windowId == id)
				{
					window.Dispose();
				}
			}
		}
	}
}

namespace Welrotec.Core.Loader
{
	public class Stage : MonoBehaviour
	{
		/// <summary>The prefabs that the scene registers, found by their names.</summary>
		public UnityEngine.Component[] Prefabs;
		public int PageIndex { get; private set; }
		private Welrotec.Core.Component.PageInterface page;

		public UnityEngine.Object GetInstantiateObject(string name)
		{
			foreach(UnityEngine.Component prefab in Prefabs)
			{
				if(prefab.name == name)
				{
					return Instantiate(prefab);
				}
			}
			return null;
		}

		public Stage GetObject()
		{
			return this;
		}

		public void ShowPage(Welrotec.Core.Component.PageInterface page,int index,Hashtable para)
		{
			this.page = page;
			PageIndex = index;
			page.stage = this;
			page.SendMessage("OnInit",index);
			page.SendMessage("OnShow",para);
		}

		/// <summary>
		/// Destroys the shown page's GameObject, whose OnDestroy disposes the page, and records the page
		/// now shown.
		/// </summary>
		public void BackToPage(int index)
		{
			if(page != null)
			{
				Destroy(page.gameObject);
				page = null;
			}
			PageIndex = index;
		}
	}
}
