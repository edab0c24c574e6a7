/* stand-in for the Unity engine: not Unity, only the members that the game and its player call; the speaker prints */
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>
		/// a named clip; its samples are not kept
		/// </summary>
		public static AudioClip Create(string theName, int theLengthSamples, int theChannels, int theFrequency,
				bool theStream)
		{
			return new AudioClip { name = theName };
		}
	};



	public class AudioSource : Behaviour
	{
		/// <summary>
		/// plays the clip: prints its name
		/// </summary>
		public void PlayOneShot(AudioClip theClip, float theVolumeScale)
		{
			Console.WriteLine("(sound) " + theClip.name);
		}
	};



	public static class AudioListener
	{
		/// <summary>
		/// master volume 0 - 1
		/// </summary>
		public static float volume = 1.0f;
	};
};
