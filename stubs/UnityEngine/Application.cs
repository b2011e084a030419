// Stand-in for the Unity 4 engine (levels, saved preferences): a plain replacement written from what
// the game's scripts call.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		internal static int? pendingLevel;
		internal static bool quitRequested;

		public static int loadedLevel { get; internal set; }

		/// <summary>
		/// The load takes effect at the end of the frame; a level that was never registered is
		/// an error and nothing loads.
		/// </summary>
		public static void LoadLevel(int index)
		{
			if (!Host.scenes.ContainsKey(index))
			{
				Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingLevel = index;
		}

		public static void LoadLevel(string name)
		{
			foreach (KeyValuePair<int, string> s in Host.sceneNames)
			{
				if (s.Value == name)
				{
					LoadLevel(s.Key);
					return;
				}
			}
			Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
		}

		public static void Quit()
		{
			quitRequested = true;
		}
	}

	/// <summary>
	/// Kept in a text file, one key and value a line, so the values survive a restart.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (File.Exists(file))
					{
						foreach (string line in File.ReadAllLines(file))
						{
							string[] parts = line.Split('\t');
							if (parts.Length == 2)
								values[parts[0]] = int.Parse(parts[1]);
						}
					}
				}
				return values;
			}
		}

		internal static void Forget()
		{
			values = null;
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			int v;
			return Values.TryGetValue(key, out v) ? v : 0;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			var lines = new List<string>();
			foreach (KeyValuePair<string, int> kv in Values)
				lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(file, lines);
		}
	}
}
