/* stand-in for the Unity engine: not Unity, only the members that the game and its player call */
using System;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// base of the engine's objects
	/// </summary>
	public class Object
	{
		/// <summary>
		/// object name
		/// </summary>
		public string name;

		/// <summary>
		/// set by Destroy
		/// </summary>
		internal bool itsDestroyed;



		/// <summary>
		/// false when null or destroyed
		/// </summary>
		public static implicit operator bool(Object theObject)
		{
			return ! ReferenceEquals(theObject, null) && ! theObject.itsDestroyed;
		}

		/// <summary>
		/// destroys the object; a component goes away from its game object
		/// </summary>
		public static void Destroy(Object theObject)
		{
			// Unity destroys at the end of the frame; this stub does so at once.
			theObject.itsDestroyed = true;
			if(theObject is Component theComponent)
			{
				theComponent.gameObject.itsComponents.Remove(theComponent);
			}
		}

		/// <summary>
		/// an active deep copy of a game object, with its components and children
		/// </summary>
		public static T Instantiate<T>(T theOriginal) where T : Object
		{
			GameObject theCopy = ((GameObject)(Object)theOriginal).Copy(null);
			// Unity keeps the original's active state; this stub always activates the copy.
			theCopy.SetActive(true);
			return (T)(Object)theCopy;
		}
	};



	/// <summary>
	/// marks a private field that the scene sets and Instantiate copies
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	};



	/// <summary>
	/// a part of a game object
	/// </summary>
	public class Component : Object
	{
		/// <summary>
		/// the game object that holds this
		/// </summary>
		public GameObject gameObject { get; internal set; }

		/// <summary>
		/// the game object's transform
		/// </summary>
		public Transform transform => gameObject.transform;

		/// <summary>
		/// a component of the same game object
		/// </summary>
		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		/// <summary>
		/// copies the public and serialized fields that its type declares
		/// </summary>
		internal void CopyFields(Component theSource)
		{
			for(Type theType = GetType(); theType != typeof(Component); theType = theType.BaseType)
			{
				foreach(FieldInfo theField in theType.GetFields(BindingFlags.Instance | BindingFlags.Public |
						BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if(theField.IsPublic || theField.IsDefined(typeof(SerializeField)))
					{
						theField.SetValue(this, theField.GetValue(theSource));
					}
				}
			}
		}
	};



	/// <summary>
	/// a component that can be switched off
	/// </summary>
	public class Behaviour : Component
	{
		/// <summary>
		/// on or off
		/// </summary>
		public bool enabled = true;
	};
};
