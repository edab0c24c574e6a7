/* stand-in for the Unity engine: not Unity, only the members that the game and its player call */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>
		/// folder of the user's data
		/// </summary>
		static string itsDataPath = Path.Combine(Environment.GetFolderPath(
				Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d",
				"BlockPuzzle");

		/// <summary>
		/// folder of the user's data, made when missing; the host or a test may point it elsewhere
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(itsDataPath);
				return itsDataPath;
			}
			// Unity's persistentDataPath is read-only; this stub lets it be set.
			set => itsDataPath = value;
		}

		/// <summary>
		/// the game's version: the version of the game's scripts, Assembly-CSharp
		/// </summary>
		public static string version
		{
			get
			{
				// Unity reads the version from the player settings; this stub reads it from the
				// loaded Assembly-CSharp.
				foreach(Assembly theAssembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					if(theAssembly.GetName().Name == "Assembly-CSharp")
					{
						return theAssembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;
					}
				}
				return "";
			}
		}

		/// <summary>
		/// a built player, not the editor
		/// </summary>
		public static bool isEditor => false;

		/// <summary>
		/// raised by Quit: the host ends its loop
		/// </summary>
		public static event Action quitting;

		public static void Quit()
		{
			quitting?.Invoke();
		}
	};



	/// <summary>
	/// settings kept in a file in persistentDataPath
	/// </summary>
	public static class PlayerPrefs
	{
		static string filePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		/// <summary>
		/// the saved settings, a key and a value a line
		/// </summary>
		static Dictionary<string, int> Read()
		{
			Dictionary<string, int> theValues = new Dictionary<string, int>();

			if(File.Exists(filePath))
			{
				foreach(string theLine in File.ReadAllLines(filePath))
				{
					string[] theParts = theLine.Split('\t');
					theValues[theParts[0]] = int.Parse(theParts[1]);
				}
			}
			return theValues;
		}

		public static int GetInt(string theKey, int theDefaultValue)
		{
			return Read().TryGetValue(theKey, out int theValue) ? theValue : theDefaultValue;
		}

		public static void SetInt(string theKey, int theValue)
		{
			Dictionary<string, int> theValues = Read();
			List<string> theLines = new List<string>();

			theValues[theKey] = theValue;
			foreach(KeyValuePair<string, int> thePair in theValues)
			{
				theLines.Add(thePair.Key + "\t" + thePair.Value);
			}
			File.WriteAllLines(filePath, theLines);
		}
	};
};
