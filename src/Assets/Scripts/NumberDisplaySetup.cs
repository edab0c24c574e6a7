/*
 * Gives the shared digit sprite table to the score display and ten record displays, found by child
 * name under this object, at Start. It then destroys this component so the work runs once.
 */
using UnityEngine;




/// <summary>
/// \~japanese 数値ディスプレイスプライト設定クラス
///	ディスプレイごとに設定系統が違う為、スプライトの設定はパレントオブジェクトに
///	設定する
/// </summary>
public class NumberDisplaySetup : MonoBehaviour
{
	/// <summary>
	/// \~japanese 初期設定を行う
	///（ロードした直後、ゲームが始まる前に実行されます）
	/// </summary>
	void Start()
	{
		/* setup work */
		Transform theTransform = transform;
		// The record displays sit under RecordDisplayPanel, while the score display is a direct
		// child. If a child name is missing, Find returns null and the following GetComponent call
		// throws.
		Transform theRecord = theTransform.Find("RecordDisplayPanel");
		// Every display gets the same array, which GameSpriteProvider fills in its Awake. Unity
		// runs that before any Start of objects loaded with it.
		Sprite[] theDigits = GameSpriteProvider.GetDigit();


		/* sets sprites */
		theTransform.Find("ScoreDisplayPanel").GetComponent<NumberDisplay>().SetDigitSprites(
				theDigits);
		// The ten record displays are named RecordDisplay0 to RecordDisplay9, and these names must
		// match the children exactly.
		theRecord.Find("RecordDisplay0").GetComponent<NumberDisplay>().SetDigitSprites(
				theDigits);
		theRecord.Find("RecordDisplay1").GetComponent<NumberDisplay>().SetDigitSprites(
				theDigits);
		theRecord.Find("RecordDisplay2").GetComponent<NumberDisplay>().SetDigitSprites(
				theDigits);
		theRecord.Find("RecordDisplay3").GetComponent<NumberDisplay>().SetDigitSprites(
				theDigits);
		theRecord.Find("RecordDisplay4").GetComponent<NumberDisplay>().SetDigitSprites(
				theDigits);
		theRecord.Find("RecordDisplay5").GetComponent<NumberDisplay>().SetDigitSprites(
				theDigits);
		theRecord.Find("RecordDisplay6").GetComponent<NumberDisplay>().SetDigitSprites(
				theDigits);
		theRecord.Find("RecordDisplay7").GetComponent<NumberDisplay>().SetDigitSprites(
				theDigits);
		theRecord.Find("RecordDisplay8").GetComponent<NumberDisplay>().SetDigitSprites(
				theDigits);
		theRecord.Find("RecordDisplay9").GetComponent<NumberDisplay>().SetDigitSprites(
				theDigits);


		/* because finished */
		Destroy(this);
	}
};
