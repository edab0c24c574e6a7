/* stand-in for the Unity engine: not Unity, only the members that the game and its player call */
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// the buttons and the mouse; the host presses them for the next frame
	/// </summary>
	public static class Input
	{
		/// <summary>
		/// buttons pressed for this frame
		/// </summary>
		static HashSet<string> itsButtons = new HashSet<string>();

		/// <summary>
		/// mouse button pressed for this frame, or -1
		/// </summary>
		static int itsMouseButton = -1;

		/// <summary>
		/// the mouse's place on the screen
		/// </summary>
		public static Vector3 mousePosition { get; private set; }



		/// <summary>
		/// the named button is held
		/// </summary>
		public static bool GetButton(string theName)
		{
			return itsButtons.Contains(theName);
		}

		/// <summary>
		/// the named button went down in this frame
		/// </summary>
		public static bool GetButtonDown(string theName)
		{
			return itsButtons.Contains(theName);
		}

		/// <summary>
		/// the mouse button went down in this frame
		/// </summary>
		public static bool GetMouseButtonDown(int theButton)
		{
			return itsMouseButton == theButton;
		}

		/// <summary>
		/// host: presses the named button for the next frame
		/// </summary>
		public static void PressButton(string theName)
		{
			itsButtons.Add(theName);
		}

		/// <summary>
		/// host: presses a mouse button at a screen point for the next frame
		/// </summary>
		public static void PressMouseButton(int theButton, Vector3 thePosition)
		{
			itsMouseButton = theButton;
			mousePosition = thePosition;
		}

		/// <summary>
		/// releases what was pressed
		/// </summary>
		internal static void EndFrame()
		{
			itsButtons.Clear();
			itsMouseButton = -1;
		}
	};
};
