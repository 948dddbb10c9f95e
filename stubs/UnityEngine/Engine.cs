// Stand-in for the Unity engine's player loop, time, random numbers, resources and PlayerPrefs.
// Engine.Step belongs to the stand-in only: it runs the frames that the Unity player would run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<(float due,Component target,string method)> invokes = new List<(float,Component,string)>();
		static int frame = 0;

		/// <summary>
		/// Advances time in frames of 1/30 s: each frame calls Update on live behaviours, then runs the
		/// Invokes that are due.
		/// </summary>
		public static void Step(float seconds)
		{
			for(int i = (int)Math.Round(seconds * 30);i > 0;i --)
			{
				frame ++;
				Time.deltaTime = 1f / 30;
				Time.time = frame / 30f;
				foreach(Component component in Component.live.ToArray())
				{
					if(component is MonoBehaviour)
					{
						component.SendMessage("Update");
					}
				}
				foreach(var call in invokes.Where(call => call.due <= Time.time + 0.0001f).ToArray())
				{
					invokes.Remove(call);
					call.target.SendMessage(call.method);
				}
			}
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min,int max)
		{
			return random.Next(min,max);
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>
		/// Reads Resources/&lt;name&gt;.txt beside the program, or returns null when there is none.
		/// </summary>
		public static Object Load(string name)
		{
			string file = Path.Combine(AppContext.BaseDirectory,"Resources",name + ".txt");
			return File.Exists(file) ? new TextAsset{text = File.ReadAllText(file)} : null;
		}
	}

	/// <summary>
	/// Keeps its values in a file beside the program, so that they last between runs.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly string file = Path.Combine(AppContext.BaseDirectory,"PlayerPrefs.txt");

		static Dictionary<string,int> Load()
		{
			Dictionary<string,int> values = new Dictionary<string,int>();
			if(File.Exists(file))
			{
				foreach(string line in File.ReadAllLines(file))
				{
					string[] pair = line.Split('=');
					values[pair[0]] = int.Parse(pair[1]);
				}
			}
			return values;
		}

		public static int GetInt(string key,int defaultValue = 0)
		{
			int value;
			return Load().TryGetValue(key,out value) ? value : defaultValue;
		}

		public static void SetInt(string key,int value)
		{
			Dictionary<string,int> values = Load();
			values[key] = value;
			File.WriteAllLines(file,values.Select(pair => pair.Key + "=" + pair.Value));
		}

		public static void DeleteAll()
		{
			File.Delete(file);
		}
	}
}
