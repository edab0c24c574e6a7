/* stand-in for the Unity engine: not Unity, only the members that the game and its player call */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// a script: its Awake, OnEnable, Start and Update are called by the player loop
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// script methods by type and name
		/// </summary>
		static Dictionary<(Type, string), MethodInfo> itsMethods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>
		/// Awake has run
		/// </summary>
		bool itsAwoken;

		/// <summary>
		/// Start has run
		/// </summary>
		internal bool itsStarted;



		/// <summary>
		/// writes a message
		/// </summary>
		public static void print(object theMessage)
		{
			Console.WriteLine(theMessage);
		}

		/// <summary>
		/// runs a coroutine to its first yield, then on in the frames
		/// </summary>
		public void StartCoroutine(IEnumerator theRoutine)
		{
			PlayerLoop.StartCoroutine(this, theRoutine);
		}

		/// <summary>
		/// runs the coroutine method of that name
		/// </summary>
		public void StartCoroutine(string theMethodName)
		{
			StartCoroutine((IEnumerator)Call(theMethodName));
		}

		/// <summary>
		/// enabled, not destroyed, and its object active in the hierarchy
		/// </summary>
		internal bool isRunning => enabled && ! itsDestroyed && gameObject.activeInHierarchy;

		/// <summary>
		/// Awake the first time, then OnEnable
		/// </summary>
		internal void Wake()
		{
			if( ! itsAwoken)
			{
				itsAwoken = true;
				Call("Awake");
			}
			if(enabled)
			{
				Call("OnEnable");
			}
		}

		/// <summary>
		/// calls a script method without arguments, when the script has one
		/// </summary>
		internal object Call(string theMethodName)
		{
			(Type, string) theKey = (GetType(), theMethodName);
			MethodInfo theMethod;

			if( ! itsMethods.TryGetValue(theKey, out theMethod))
			{
				theMethod = GetType().GetMethod(theMethodName, BindingFlags.Instance | BindingFlags.Public |
						BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				itsMethods[theKey] = theMethod;
			}
			return theMethod?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	};



	/// <summary>
	/// suspends a coroutine for seconds of game time
	/// </summary>
	public class WaitForSeconds
	{
		internal float itsSeconds;

		public WaitForSeconds(float theSeconds)
		{
			itsSeconds = theSeconds;
		}
	};



	/// <summary>
	/// suspends a coroutine while the predicate holds
	/// </summary>
	public class WaitWhile
	{
		internal Func<bool> itsPredicate;

		public WaitWhile(Func<bool> thePredicate)
		{
			itsPredicate = thePredicate;
		}
	};



	/// <summary>
	/// game time: a fixed step a frame
	/// </summary>
	public static class Time
	{
		/// <summary>
		/// seconds a frame
		/// </summary>
		public static float deltaTime => 1.0f / 60.0f;

		/// <summary>
		/// frames run since the scene began
		/// </summary>
		public static int frameCount { get; internal set; }

		/// <summary>
		/// seconds since the scene began
		/// </summary>
		public static float time => frameCount * deltaTime;
	};



	/// <summary>
	/// the frame loop that the host runs: Start, Update, then the coroutines
	/// </summary>
	public static class PlayerLoop
	{
		/// <summary>
		/// a running coroutine
		/// </summary>
		class Routine
		{
			public MonoBehaviour itsOwner;
			public IEnumerator itsBody;
			public float itsYieldTime;
			public int itsYieldFrame;
			public bool itsStopped;
		};

		/// <summary>
		/// components in the order they came into the scene
		/// </summary>
		internal static List<Component> itsComponents = new List<Component>();

		/// <summary>
		/// coroutines in the order they started
		/// </summary>
		static List<Routine> itsRoutines = new List<Routine>();



		/// <summary>
		/// forgets the scene and sets the time to 0, for a new scene
		/// </summary>
		public static void Reset()
		{
			itsComponents.Clear();
			itsRoutines.Clear();
			Time.frameCount = 0;
			Input.EndFrame();
		}

		/// <summary>
		/// runs one frame
		/// </summary>
		public static void RunFrame()
		{
			Time.frameCount ++;

			/* start, in the order the components came */
			for(int theIndex = 0; theIndex < itsComponents.Count; theIndex ++)
			{
				if((itsComponents[theIndex] is MonoBehaviour theBehaviour) && ! theBehaviour.itsStarted &&
						theBehaviour.isRunning)
				{
					theBehaviour.itsStarted = true;
					if(theBehaviour.Call("Start") is IEnumerator theRoutine)
					{
						theBehaviour.StartCoroutine(theRoutine);
					}
				}
			}

			/* update */
			foreach(Component theComponent in itsComponents.ToArray())
			{
				if((theComponent is MonoBehaviour theBehaviour) && theBehaviour.itsStarted && theBehaviour.isRunning)
				{
					theBehaviour.Call("Update");
				}
			}

			/* coroutines that yielded in an earlier frame */
			foreach(Routine theRoutine in itsRoutines.ToArray())
			{
				if( ! theRoutine.itsStopped && (theRoutine.itsYieldFrame < Time.frameCount) && ! IsWaiting(theRoutine))
				{
					Step(theRoutine);
				}
			}

			itsComponents.RemoveAll(theComponent => theComponent.itsDestroyed);
			Input.EndFrame();
		}

		/// <summary>
		/// starts a coroutine: it runs to its first yield at once
		/// </summary>
		internal static void StartCoroutine(MonoBehaviour theOwner, IEnumerator theBody)
		{
			Routine theRoutine = new Routine { itsOwner = theOwner, itsBody = theBody };

			itsRoutines.Add(theRoutine);
			Step(theRoutine);
		}

		/// <summary>
		/// stops the coroutines of a script
		/// </summary>
		internal static void StopCoroutines(MonoBehaviour theOwner)
		{
			foreach(Routine theRoutine in itsRoutines.FindAll(theRoutine => theRoutine.itsOwner == theOwner))
			{
				theRoutine.itsStopped = true;
				itsRoutines.Remove(theRoutine);
			}
		}

		/// <summary>
		/// what the coroutine yielded still holds it
		/// </summary>
		static bool IsWaiting(Routine theRoutine)
		{
			switch(theRoutine.itsBody.Current)
			{
				case WaitForSeconds theWait:
					return (Time.time - theRoutine.itsYieldTime) < theWait.itsSeconds;
				case WaitWhile theWait:
					return theWait.itsPredicate();
				default:
					return false;
			}
		}

		/// <summary>
		/// runs the coroutine to its next yield
		/// </summary>
		static void Step(Routine theRoutine)
		{
			if(theRoutine.itsBody.MoveNext())
			{
				theRoutine.itsYieldTime = Time.time;
				theRoutine.itsYieldFrame = Time.frameCount;
			}
			else
			{
				theRoutine.itsStopped = true;
				itsRoutines.Remove(theRoutine);
			}
		}
	};
};
