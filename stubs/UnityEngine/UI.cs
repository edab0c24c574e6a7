/* stand-in for the Unity engine: not Unity, only the members that the game and its player call; nothing is drawn */
using System;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		Action itsCalls;

		public void AddListener(Action theCall)
		{
			itsCalls += theCall;
		}

		public void Invoke()
		{
			itsCalls?.Invoke();
		}
	};



	public class UnityEvent<T0>
	{
		Action<T0> itsCalls;

		public void AddListener(Action<T0> theCall)
		{
			itsCalls += theCall;
		}

		public void Invoke(T0 theValue)
		{
			itsCalls?.Invoke(theValue);
		}
	};
};



namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1.0f, 1.0f, 1.0f);
	};



	public class Text : Behaviour
	{
		public string text;
	};



	public class Selectable : Behaviour
	{
		public bool interactable = true;
	};



	public struct SpriteState
	{
		public Sprite highlightedSprite, pressedSprite, disabledSprite;
	};



	public class Button : Selectable
	{
		public SpriteState spriteState;
		public UnityEvent onClick = new UnityEvent();
	};



	public class Slider : Selectable
	{
		public float minValue = 0.0f;
		public float maxValue = 1.0f;
		public bool wholeNumbers;
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();

		float itsValue;

		/// <summary>
		/// the position, held in minValue - maxValue; a change is told to onValueChanged
		/// </summary>
		public float value
		{
			get => itsValue;
			set
			{
				float theValue = Math.Clamp(wholeNumbers ? MathF.Round(value) : value, minValue, maxValue);

				if(theValue != itsValue)
				{
					itsValue = theValue;
					onValueChanged.Invoke(itsValue);
				}
			}
		}
	};
};
