using UnityEngine;
using UnityEngine.UI;




/// <summary>
/// \~japanese UIスプライト設定ユーティリティ
/// </summary>
public class UiSpriteUtil
{
	/// <summary>
	/// \~japanese ボタンに4状態のスプライトを設定する
	///	ボタンスプライトテーブル(3x4)の添え字 theIndex * 4 から 通常、ハイライト、押下、無効 の順
	/// </summary>
	/// <param name="theTransform">ボタンのトランスフォーム</param>
	/// <param name="theSprites">ボタンスプライトテーブル</param>
	/// <param name="theIndex">ボタンX</param>
	public static void SetupButtonS(Transform theTransform, Sprite[] theSprites, int theIndex)
	{
		/* temporary variable */
		Button theButton = theTransform.GetComponent<Button>();
		SpriteState theState = theButton.spriteState;
		int theBase = theIndex * 4;


		/* sets normal sprite */
		theTransform.GetComponent<Image>().sprite = theSprites[theBase];


		/* sets state sprites */
		theState.highlightedSprite = theSprites[theBase + 1];
		theState.pressedSprite = theSprites[theBase + 2];
		theState.disabledSprite = theSprites[theBase + 3];
		theButton.spriteState = theState;
	}
};
