using UnityEngine;




/// <summary>
/// \~japanese ゲーム画像データを提供する
/// </summary>
public class GameSpriteProvider : MonoBehaviour
{
	/* serialized */

	/// <summary>
	/// \~japanese 設定用テクスチャー
	/// </summary>
	[SerializeField] Texture2D itsBaseTexture = null;



	/* instance */

	/// <summary>
	/// \~japanese ブロックスプライトテーブル
	/// 0 - 7(床面) 8 - 15(空中)
	/// </summary>
	Sprite[] itsBlocks = new Sprite[16];

	/// <summary>
	/// \~japanese ボタンスプライトテーブル(3x4)
	/// 番号: (0-2):ボタンX, (0-3):ボタンY
	/// </summary>
	Sprite[] itsButtons = new Sprite[12];

	/// <summary>
	/// \~japanese 数値ディスプレイスプライト設定テーブル
	/// </summary>
	Sprite[] itsDigits = new Sprite[12];

	/// <summary>
	/// \~japanese テキスト表示スプライト設定テーブル
	/// </summary>
	Sprite[] itsTexts = new Sprite[4];

	/// <summary>
	/// \~japanese 枠スプライト
	/// </summary>
	Sprite itsFrame;

	/// <summary>
	/// \~japanese 平面スプライト
	/// </summary>
	Sprite itsPlane;

	/// <summary>
	/// \~japanese 縁スプライト
	/// </summary>
	Sprite itsRim;

	/// <summary>
	/// \~japanese バースプライト
	/// </summary>
	Sprite itsLine;

	/// <summary>
	/// \~japanese 背景スプライト
	/// </summary>
	Sprite itsBack;

	/// <summary>
	/// \~japanese フレームカラー背景スプライト
	/// </summary>
	Sprite itsColor;

	/// <summary>
	/// \~japanese 数値フレームスプライト
	/// </summary>
	Sprite itsNumber;

	/// <summary>
	/// \~japanese ページマークスプライト
	/// </summary>
	Sprite itsPageMark;

	/// <summary>
	/// \~japanese トグル背景スプライト
	/// </summary>
	Sprite itsTgBack;

	/// <summary>
	/// \~japanese トグルチェックマークスプライト
	/// </summary>
	Sprite itsTgCheck;

	/// <summary>
	/// \~japanese スライダーノブスプライト
	/// </summary>
	Sprite itsKnob;

	/// <summary>
	/// \~japanese ゲームオーバースプライト
	/// </summary>
	Sprite itsDeadEnd;

	/// <summary>
	/// \~japanese ゲーム中断スプライト
	/// </summary>
	Sprite itsAbort;

	/// <summary>
	/// \~japanese バナースプライト
	/// </summary>
	Sprite itsBanner;



	/* static */

	static GameSpriteProvider itsInstance;




	/// <summary>
	/// \~japanese 初期設定を行う
	/// </summary>
	void Awake()
	{
		// Every sprite is cut from itsBaseTexture, and all rects must lie inside it. itsInstance
		// is set here, so the static getters work only after this Awake. The setup classes call
		// them from Start.
		Rect theRect;
		Vector2 theCenter = new Vector2(0.5f, 0.5f);
		Vector4 theBorder;
		int theIndex, theSubdex, theTabdex;


		/* static */
		itsInstance = this;



		/* blocks */
		theBorder = new Vector4(9, 9, 9, 9);
		// Blocks sit on a 24-pixel pitch with a 2-pixel margin. Row y=234 fills indices 0-7 and
		// row y=210 fills 8-15. Texture rects count y from the bottom.
		for(theIndex = 0; theIndex < 8; theIndex ++)
		{
			// e.g. index 3 gives x = 3*24+2 = 74. The 9-pixel borders leave a 2-pixel stretchable
			// centre in the 20-pixel cell.
			theRect = new Rect(theIndex * 24 + 2, 234, 20, 20);
			itsBlocks[theIndex] =
					Sprite.Create(itsBaseTexture, theRect, theCenter, 80.0f, 0, SpriteMeshType.Tight,
					theBorder);

			theRect = new Rect(theIndex * 24 + 2, 210, 20, 20);
			itsBlocks[theIndex + 8] =
					Sprite.Create(itsBaseTexture, theRect, theCenter, 80.0f, 0, SpriteMeshType.Tight,
					theBorder);
		}


		/* buttons (logical) */
		for(theIndex = 0; theIndex < 3; theIndex ++)
		{
			for(theSubdex = 0; theSubdex < 4; theSubdex ++)
			{
				// Table index is column*4 + row. Rows step down 64 pixels from y=194, so column 2,
				// row 3 is index 11 at rect (434, 2, 76, 60).
				theTabdex = theIndex * 4 + theSubdex;
				theRect = new Rect(theIndex * 80 + 274, 194 - theSubdex * 64, 76, 60);
				itsButtons[theTabdex] =
						Sprite.Create(itsBaseTexture, theRect, theCenter, 80.0f, 0, SpriteMeshType.Tight);
			}
		}
		/* digits */
		for(theIndex = 0; theIndex < 12; theIndex ++)
		{
			// Digits are 32x48 and touch edge to edge, so index 11 spans x 352..384.
			theRect = new Rect(theIndex * 32 , 364, 32, 48);
			itsDigits[theIndex] =
					Sprite.Create(itsBaseTexture, theRect, theCenter, 80.0f, 0, SpriteMeshType.Tight);
		}
		/* texts */
		for(theIndex = 0; theIndex < 4; theIndex ++)
		{
			// Text boxes are 124x28, stacked downward from y=482 in 32-pixel steps, so index 3
			// sits at y=386.
			theRect = new Rect(386, 482 - theIndex * 32, 124, 28);
			itsTexts[theIndex] =
					Sprite.Create(itsBaseTexture, theRect, theCenter, 80.0f, 0, SpriteMeshType.Tight);
		}


		/* single objects */
		theBorder = new Vector4(7, 7, 7, 7);
		// The frame occupies the slot after the eight blocks, x = 8*24+2 = 194. Its 7-pixel
		// borders keep the corners unscaled.
		theRect = new Rect(194, 234, 20, 20);
		itsFrame =
				Sprite.Create(itsBaseTexture, theRect, theCenter, 80.0f, 0, SpriteMeshType.Tight,
				theBorder);
		theRect = new Rect(194, 210, 20, 20);
		itsPlane =
				Sprite.Create(itsBaseTexture, theRect, theCenter, 80.0f, 0, SpriteMeshType.Tight);
		theBorder = new Vector4(9, 9, 9, 9);
		theRect = new Rect(218, 210, 20, 20);
		itsRim =
				Sprite.Create(itsBaseTexture, theRect, theCenter, 80.0f, 0, SpriteMeshType.Tight,
				theBorder);
		// Borders are left, bottom, right, top, so the bar stretches only horizontally.
		theBorder = new Vector4(4, 0, 4, 0);
		theRect = new Rect(218, 240, 20, 8);
		itsLine =
				Sprite.Create(itsBaseTexture, theRect, theCenter, 80.0f, 0, SpriteMeshType.Tight,
				theBorder);
		theRect = new Rect(242, 242, 12, 12);
		itsBack =
				Sprite.Create(itsBaseTexture, theRect, theCenter, 80.0f, 0, SpriteMeshType.Tight);
		theRect = new Rect(242, 226, 12, 12);
		itsColor =
				Sprite.Create(itsBaseTexture, theRect, theCenter, 80.0f, 0, SpriteMeshType.Tight);
		theBorder = new Vector4(5, 5, 5, 5);
		theRect = new Rect(242, 210, 12, 12);
		// The sprites used by Image components take 200 pixels per unit instead of the 80 used
		// elsewhere.
		itsNumber =
				Sprite.Create(itsBaseTexture, theRect, theCenter, 200.0f, 0, SpriteMeshType.Tight,
				theBorder);
		theRect = new Rect(2, 182, 92, 24);
		itsPageMark =
				Sprite.Create(itsBaseTexture, theRect, theCenter, 200.0f, 0, SpriteMeshType.Tight);
		theRect = new Rect(98, 182, 24, 24);
		itsTgBack =
				Sprite.Create(itsBaseTexture, theRect, theCenter, 200.0f, 0, SpriteMeshType.Tight);
		theRect = new Rect(130, 186, 16, 16);
		itsTgCheck =
				Sprite.Create(itsBaseTexture, theRect, theCenter, 200.0f, 0, SpriteMeshType.Tight);
		theRect = new Rect(198, 166, 40, 40);
		itsKnob =
				Sprite.Create(itsBaseTexture, theRect, theCenter, 200.0f, 0, SpriteMeshType.Tight);
		theRect = new Rect(2, 2, 252, 60);
		itsDeadEnd =
				Sprite.Create(itsBaseTexture, theRect, theCenter, 80.0f, 0, SpriteMeshType.Tight);
		theRect = new Rect(2, 66, 252, 60);
		itsAbort =
				Sprite.Create(itsBaseTexture, theRect, theCenter, 80.0f, 0, SpriteMeshType.Tight);
		theRect = new Rect(4, 414, 192, 96);
		itsBanner =
				Sprite.Create(itsBaseTexture, theRect, theCenter, 80.0f, 0, SpriteMeshType.Tight);
	}



	/// <summary>
	/// \~japanese ブロックスプライトテーブルを返す
	/// </summary>
	/// <returns>ブロックスプライトテーブル</returns>
	public static Sprite[] GetBlockTable()
	{
		/* return */
		return itsInstance.itsBlocks;
	}

	/// <summary>
	/// \~japanese ボタンスプライトテーブルを返す
	/// </summary>
	/// <returns>ボタンスプライトテーブル</returns>
	public static Sprite[] GetButton()
	{
		/* return */
		return itsInstance.itsButtons;
	}

	/// <summary>
	/// \~japanese 数値ディスプレイスプライト
	/// </summary>
	/// <returns>数値ディスプレイスプライト設定テーブル</returns>
	public static Sprite[] GetDigit()
	{
		/* return */
		return itsInstance.itsDigits;
	}

	/// <summary>
	/// \~japanese テキスト表示スプライト
	/// </summary>
	/// <returns>テキスト表示スプライト設定テーブル</returns>
	public static Sprite[] GetText()
	{
		/* return */
		return itsInstance.itsTexts;
	}

	/// <summary>
	/// \~japanese 枠スプライトを返す
	/// </summary>
	/// <returns>枠スプライト</returns>
	public static Sprite GetFrame()
	{
		/* return */
		return itsInstance.itsFrame;
	}

	/// <summary>
	/// \~japanese 平面スプライトを返す
	/// </summary>
	/// <returns>平面スプライト</returns>
	public static Sprite GetPlane()
	{
		/* return */
		return itsInstance.itsPlane;
	}

	/// <summary>
	/// \~japanese 縁スプライトを返す
	/// </summary>
	/// <returns>縁スプライト</returns>
	public static Sprite GetRim()
	{
		/* return */
		return itsInstance.itsRim;
	}

	/// <summary>
	/// \~japanese バースプライトを返す
	/// </summary>
	/// <returns>バースプライト</returns>
	public static Sprite GetLine()
	{
		/* return */
		return itsInstance.itsLine;
	}

	/// <summary>
	/// \~japanese 背景スプライトを返す
	/// </summary>
	/// <returns>背景スプライト</returns>
	public static Sprite GetBack()
	{
		/* return */
		return itsInstance.itsBack;
	}

	/// <summary>
	/// \~japanese フレームカラー背景スプライトを返す
	/// </summary>
	/// <returns>フレームカラー背景スプライト</returns>
	public static Sprite GetColor()
	{
		/* return */
		return itsInstance.itsColor;
	}

	/// <summary>
	/// \~japanese 数値フレームスプライトを返す
	/// </summary>
	/// <returns>数値フレームスプライト</returns>
	public static Sprite GetNumber()
	{
		/* return */
		return itsInstance.itsNumber;
	}

	/// <summary>
	/// \~japanese ページマークスプライトを返す
	/// </summary>
	/// <returns>ページマークスプライト</returns>
	public static Sprite GetPageMark()
	{
		/* return */
		return itsInstance.itsPageMark;
	}

	/// <summary>
	/// \~japanese トグル背景スプライトを返す
	/// </summary>
	/// <returns>トグル背景スプライト</returns>
	public static Sprite GetTgBack()
	{
		/* return */
		return itsInstance.itsTgBack;
	}

	/// <summary>
	/// \~japanese トグルチェックマークスプライトを返す
	/// </summary>
	/// <returns>トグルチェックマークスプライト</returns>
	public static Sprite GetTgCheck()
	{
		/* return */
		return itsInstance.itsTgCheck;
	}

	/// <summary>
	/// \~japanese スライダーノブスプライトを返す
	/// </summary>
	/// <returns>スライダーノブスプライト</returns>
	public static Sprite GetKnob()
	{
		/* return */
		return itsInstance.itsKnob;
	}

	/// <summary>
	/// \~japanese ゲームオーバースプライトを返す
	/// </summary>
	/// <returns>ゲームオーバースプライト</returns>
	public static Sprite GetDeadEnd()
	{
		/* return */
		return itsInstance.itsDeadEnd;
	}

	/// <summary>
	/// \~japanese ゲーム中断スプライトを返す
	/// </summary>
	/// <returns>ゲーム中断スプライト</returns>
	public static Sprite GetAbort()
	{
		/* return */
		return itsInstance.itsAbort;
	}

	/// <summary>
	/// \~japanese バナースプライトを返す
	/// </summary>
	/// <returns>バナースプライト</returns>
	public static Sprite GetBanner()
	{
		/* return */
		return itsInstance.itsBanner;
	}
};
