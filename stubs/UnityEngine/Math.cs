/* stand-in for the Unity engine: not Unity, only the members that the game and its player call */
using System;

namespace UnityEngine
{
	/// <summary>
	/// float maths
	/// </summary>
	public static class Mathf
	{
		public static int Clamp(int theValue, int theMin, int theMax)
		{
			// Math.Clamp throws when theMin is greater than theMax, unlike Unity's Mathf.Clamp,
			// which only compares and does not throw.
			return Math.Clamp(theValue, theMin, theMax);
		}

		public static float Clamp01(float theValue)
		{
			return Math.Clamp(theValue, 0.0f, 1.0f);
		}

		public static int RoundToInt(float theValue)
		{
			return (int)Math.Round(theValue);
		}

		public static float Log(float theValue, float theBase)
		{
			return (float)Math.Log(theValue, theBase);
		}

		public static float Pow(float theValue, float thePower)
		{
			return (float)Math.Pow(theValue, thePower);
		}
	};



	/// <summary>
	/// the engine's random numbers
	/// </summary>
	public static class Random
	{
		static System.Random itsRandom = new System.Random();

		/// <summary>
		/// seeds the generator
		/// </summary>
		public static void InitState(int theSeed)
		{
			// System.Random is not the generator Unity uses, so a seed here gives other numbers
			// than the same seed in Unity.
			itsRandom = new System.Random(theSeed);
		}

		/// <summary>
		/// an int from theMin to theMax, theMax excluded
		/// </summary>
		public static int Range(int theMin, int theMax)
		{
			return itsRandom.Next(theMin, theMax);
		}
	};



	public struct Vector2
	{
		public float x, y;

		public Vector2(float theX, float theY)
		{
			x = theX;
			y = theY;
		}

		public static implicit operator Vector2(Vector3 theVector)
		{
			return new Vector2(theVector.x, theVector.y);
		}
	};



	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float theX, float theY, float theZ)
		{
			x = theX;
			y = theY;
			z = theZ;
		}

		public static Vector3 operator +(Vector3 theLeft, Vector3 theRight)
		{
			return new Vector3(theLeft.x + theRight.x, theLeft.y + theRight.y, theLeft.z + theRight.z);
		}
	};



	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4(float theX, float theY, float theZ, float theW)
		{
			x = theX;
			y = theY;
			z = theZ;
			w = theW;
		}
	};



	public struct Vector3Int
	{
		public int x, y, z;

		public Vector3Int(int theX, int theY, int theZ)
		{
			x = theX;
			y = theY;
			z = theZ;
		}

		public static implicit operator Vector3(Vector3Int theVector)
		{
			return new Vector3(theVector.x, theVector.y, theVector.z);
		}
	};



	public struct Color
	{
		public float r, g, b, a;

		public Color(float theR, float theG, float theB, float theA = 1.0f)
		{
			r = theR;
			g = theG;
			b = theB;
			a = theA;
		}
	};



	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float theX, float theY, float theWidth, float theHeight)
		{
			x = theX;
			y = theY;
			width = theWidth;
			height = theHeight;
		}
	};
};
