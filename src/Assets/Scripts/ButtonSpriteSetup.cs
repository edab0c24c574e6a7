using UnityEngine;




/// <summary>
/// \~japanese ボタンスプライト設定クラス
/// 
///	モニター画像のボタンに対して、スプライトを設定する。
///	スプライトの大きさとモニター画像のボタンの大きさは同じであること
///	スプライト設定に加えてモニター画像のIDが違うため、ボタンIDとスプライト配列の添え字は対応しない
/// </summary>
public class ButtonSpriteSetup : MonoBehaviour
{
	/* serialized */

	/// <summary>
	/// \~japanese スプライト設定テーブル添え字
	/// </summary>
	[SerializeField] int itsSpriteIndex = 0;





	/// <summary>
	/// \~japanese 初期設定を行う
	///（ロードした直後、ゲームが始まる前に実行されます）
	/// </summary>
	void Start()
	{
		/* set sprite */
		UiSpriteUtil.SetupButtonS(transform, GameSpriteProvider.GetButton(), itsSpriteIndex);


		/* because finished */
		Destroy(this);
	}
};
