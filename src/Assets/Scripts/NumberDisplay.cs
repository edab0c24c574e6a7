using System.Collections;
using UnityEngine;
using UnityEngine.UI;




/// <summary>
/// \~japanese 数値ディスプレイクラス
///	子オブジェクトのイメージに一桁ずつ数字スプライトを表示する（上位桁から）
/// </summary>
public class NumberDisplay : MonoBehaviour
{
	/* instance */

	/// <summary>
	/// \~japanese 数字スプライトテーブル（0 - 9: 数字）
	/// </summary>
	Sprite[] itsDigitSprites;

	/// <summary>
	/// \~japanese 桁イメージ（上位桁から）
	/// </summary>
	Image[] itsDigits;

	/// <summary>
	/// \~japanese 点滅の間隔（秒）
	/// </summary>
	const float itsBlinkTime = 0.1f;




	/// <summary>
	/// \~japanese 初期設定を行う
	/// </summary>
	void Awake()
	{
		/* get digit images */
		itsDigits = new Image[transform.childCount];
		for(int theIndex = 0; theIndex < itsDigits.Length; theIndex ++)
		{
			itsDigits[theIndex] = transform.GetChild(theIndex).GetComponent<Image>();
		}
	}

	/// <summary>
	/// \~japanese 数字スプライトテーブルを設定する
	/// </summary>
	/// <param name="theSprites">数字スプライトテーブル</param>
	public void SetDigitSprites(Sprite[] theSprites)
	{
		itsDigitSprites = theSprites;
	}

	/// <summary>
	/// \~japanese 数値を表示する。上位桁は0で埋める
	/// </summary>
	/// <param name="theValue">数値</param>
	public void SetValue(int theValue)
	{
		/* from the lowest digit */
		for(int theIndex = itsDigits.Length - 1; 0 <= theIndex; theIndex --)
		{
			itsDigits[theIndex].sprite = itsDigitSprites[theValue % 10];
			theValue /= 10;
		}
	}

	/// <summary>
	/// \~japanese 数値を表示しない。全桁に指定のスプライトを表示する
	/// </summary>
	/// <param name="theIndex">スプライトテーブル添え字。テーブルになければ何も表示しない</param>
	public void CancelValue(int theIndex)
	{
		/* temporary variable */
		Sprite theSprite = (theIndex < itsDigitSprites.Length) ? itsDigitSprites[theIndex] : null;


		/* sets all digits */
		foreach(Image theDigit in itsDigits)
		{
			theDigit.sprite = theSprite;
		}
	}

	/// <summary>
	/// \~japanese 表示を点滅させる
	/// </summary>
	/// <param name="theCount">点滅回数</param>
	public void Blink(int theCount)
	{
		StartCoroutine(BlinkSequence(theCount));
	}

	/// <summary>
	/// \~japanese 点滅のシーケンス。最後は表示して終わる
	/// </summary>
	IEnumerator BlinkSequence(int theCount)
	{
		for(int theIndex = 0; theIndex < theCount; theIndex ++)
		{
			/* off */
			SetVisible(false);
			yield return new WaitForSeconds(itsBlinkTime);


			/* on */
			SetVisible(true);
			yield return new WaitForSeconds(itsBlinkTime);
		}
	}

	/// <summary>
	/// \~japanese 全桁の表示を切り替える
	/// </summary>
	void SetVisible(bool theValue)
	{
		foreach(Image theDigit in itsDigits)
		{
			theDigit.enabled = theValue;
		}
	}
};
