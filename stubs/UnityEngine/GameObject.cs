/* stand-in for the Unity engine: not Unity, only the members that the game and its player call */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// an object of the scene: a transform and components
	/// </summary>
	public class GameObject : Object
	{
		/// <summary>
		/// components in the order they were added
		/// </summary>
		internal List<Component> itsComponents = new List<Component>();

		/// <summary>
		/// own active flag
		/// </summary>
		bool itsActiveSelf = true;

		/// <summary>
		/// the transform
		/// </summary>
		public Transform transform { get; }



		/// <summary>
		/// a new active object at the scene's root
		/// </summary>
		public GameObject(string theName)
		{
			name = theName;
			transform = new Transform();
			transform.gameObject = this;
			itsComponents.Add(transform);
		}

		/// <summary>
		/// own active flag
		/// </summary>
		public bool activeSelf => itsActiveSelf;

		/// <summary>
		/// active, and so are all its parents
		/// </summary>
		public bool activeInHierarchy => itsActiveSelf &&
				((transform.parent == null) || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// adds a component; it wakes at once when the object is active
		/// </summary>
		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// adds a component of a type
		/// </summary>
		public Component AddComponent(Type theType)
		{
			Component theComponent = (Component)Activator.CreateInstance(theType);
			theComponent.gameObject = this;
			itsComponents.Add(theComponent);
			PlayerLoop.itsComponents.Add(theComponent);

			if(activeInHierarchy && (theComponent is MonoBehaviour theBehaviour))
			{
				theBehaviour.Wake();
			}
			return theComponent;
		}

		/// <summary>
		/// the first component of a type
		/// </summary>
		public T GetComponent<T>()
		{
			foreach(Component theComponent in itsComponents)
			{
				if(theComponent is T theFound)
				{
					return theFound;
				}
			}
			return default(T);
		}

		/// <summary>
		/// sets the own active flag: Awake and OnEnable where it becomes active, coroutines stop where it goes
		/// </summary>
		public void SetActive(bool theValue)
		{
			bool theWasActive = activeInHierarchy;

			itsActiveSelf = theValue;
			if(theWasActive != activeInHierarchy)
			{
				ChangeActive(theValue);
			}
		}

		/// <summary>
		/// walks the object and its active children
		/// </summary>
		void ChangeActive(bool theValue)
		{
			foreach(Component theComponent in itsComponents.ToArray())
			{
				if(theComponent is MonoBehaviour theBehaviour)
				{
					if(theValue)
					{
						theBehaviour.Wake();
					}
					else
					{
						PlayerLoop.StopCoroutines(theBehaviour);
					}
				}
			}
			foreach(Transform theChild in transform.itsChildren.ToArray())
			{
				if(theChild.gameObject.itsActiveSelf)
				{
					theChild.gameObject.ChangeActive(theValue);
				}
			}
		}

		/// <summary>
		/// an inactive copy with the same components, fields and children
		/// </summary>
		internal GameObject Copy(Transform theParent)
		{
			GameObject theCopy = new GameObject(name);

			theCopy.itsActiveSelf = false;
			theCopy.transform.parent = theParent;
			theCopy.transform.localPosition = transform.localPosition;
			foreach(Component theComponent in itsComponents)
			{
				if( ! (theComponent is Transform))
				{
					theCopy.AddComponent(theComponent.GetType()).CopyFields(theComponent);
				}
			}
			foreach(Transform theChild in transform.itsChildren)
			{
				theChild.gameObject.Copy(theCopy.transform);
			}
			if(theParent != null)
			{
				theCopy.itsActiveSelf = itsActiveSelf;
			}
			return theCopy;
		}
	};



	/// <summary>
	/// place and parent of a game object
	/// </summary>
	public class Transform : Component
	{
		/// <summary>
		/// children in the order they came
		/// </summary>
		internal List<Transform> itsChildren = new List<Transform>();

		/// <summary>
		/// parent or null
		/// </summary>
		Transform itsParent;

		/// <summary>
		/// position relative to the parent
		/// </summary>
		public Vector3 localPosition;



		/// <summary>
		/// parent; the local position is kept
		/// </summary>
		public Transform parent
		{
			get => itsParent;
			set
			{
				itsParent?.itsChildren.Remove(this);
				itsParent = value;
				itsParent?.itsChildren.Add(this);
			}
		}

		/// <summary>
		/// world position: the parent's position plus the local position
		/// </summary>
		public Vector3 position => (itsParent == null) ? localPosition : itsParent.position + localPosition;

		/// <summary>
		/// number of children
		/// </summary>
		public int childCount => itsChildren.Count;

		/// <summary>
		/// a child by its index
		/// </summary>
		public Transform GetChild(int theIndex)
		{
			return itsChildren[theIndex];
		}

		/// <summary>
		/// a child by its name, inactive ones too
		/// </summary>
		public Transform Find(string theName)
		{
			return itsChildren.Find(theChild => theChild.gameObject.name == theName);
		}
	};
};
