using UnityEngine;
using UnityEngine.UI;




/// <summary>
/// \~japanese テキスト表示スプライト設定クラス
/// 
///	モニター画像のボックスに対して、スプライトを設定する。
///	スプライトの大きさとモニター画像のボックスの大きさは同じであること
/// </summary>
public class TextSpriteSetup : MonoBehaviour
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
		/* sets sprite */
		GetComponent<Image>().sprite = GameSpriteProvider.GetText()[itsSpriteIndex];
	}
};
