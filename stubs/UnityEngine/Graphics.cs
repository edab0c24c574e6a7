/* stand-in for the Unity engine: not Unity, only the members that the game and its player call; nothing is drawn */

namespace UnityEngine
{
	public class Texture2D : Object
	{
		public int width, height;

		public Texture2D(int theWidth, int theHeight)
		{
			width = theWidth;
			height = theHeight;
		}
	};



	public enum SpriteMeshType
	{
		FullRect,
		Tight,
	};



	/// <summary>
	/// a rectangle cut from a texture
	/// </summary>
	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;

		public static Sprite Create(Texture2D theTexture, Rect theRect, Vector2 thePivot, float thePixelsPerUnit,
				uint theExtrude, SpriteMeshType theMeshType, Vector4 theBorder = default(Vector4))
		{
			return new Sprite { texture = theTexture, rect = theRect };
		}
	};



	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Vector2 size;
		public Color color = new Color(1.0f, 1.0f, 1.0f);
	};



	public class TextAsset : Object
	{
		public string text { get; }

		public TextAsset(string theText)
		{
			text = theText;
		}
	};



	/// <summary>
	/// an orthographic camera on a screen of pixelWidth x pixelHeight
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5.0f;
		public int pixelWidth = 1280;
		public int pixelHeight = 720;

		/// <summary>
		/// the first enabled camera of an active object
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach(Component theComponent in PlayerLoop.itsComponents)
				{
					if((theComponent is Camera theCamera) && theCamera.enabled && theCamera.gameObject.activeInHierarchy)
					{
						return theCamera;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// world units a pixel
		/// </summary>
		float unitsPerPixel => 2.0f * orthographicSize / pixelHeight;

		public Vector3 ScreenToWorldPoint(Vector3 thePosition)
		{
			Vector3 theCenter = transform.position;

			return new Vector3(theCenter.x + (thePosition.x - pixelWidth * 0.5f) * unitsPerPixel,
					theCenter.y + (thePosition.y - pixelHeight * 0.5f) * unitsPerPixel, theCenter.z + thePosition.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 thePosition)
		{
			Vector3 theCenter = transform.position;

			return new Vector3((thePosition.x - theCenter.x) / unitsPerPixel + pixelWidth * 0.5f,
					(thePosition.y - theCenter.y) / unitsPerPixel + pixelHeight * 0.5f, thePosition.z - theCenter.z);
		}
	};



	public class Collider2D : Behaviour
	{
	};



	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1.0f, 1.0f);
		public Vector2 offset;
	};



	public static class Physics2D
	{
		/// <summary>
		/// the enabled collider of an active object whose box holds the point; of several, the one of lowest world z
		/// </summary>
		public static Collider2D OverlapPoint(Vector2 thePoint)
		{
			BoxCollider2D theFound = null;

			foreach(Component theComponent in PlayerLoop.itsComponents)
			{
				if((theComponent is BoxCollider2D theBox) && theBox && theBox.enabled && theBox.gameObject.activeInHierarchy)
				{
					Vector3 theCenter = theBox.transform.position;

					if((System.Math.Abs(thePoint.x - theCenter.x - theBox.offset.x) <= theBox.size.x * 0.5f) &&
							(System.Math.Abs(thePoint.y - theCenter.y - theBox.offset.y) <= theBox.size.y * 0.5f) &&
							((theFound == null) || (theCenter.z < theFound.transform.position.z)))
					{
						theFound = theBox;
					}
				}
			}
			return theFound;
		}
	};
};
