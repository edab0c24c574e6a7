using UnityEngine;
using UnityEngine.UI;




/// <summary>
/// \~japanese 数値フレームスプライト設定クラス
/// </summary>
public class NumberFrameSetup : MonoBehaviour
{
	/// <summary>
	/// \~japanese 初期設定を行う
	///（ロードした直後、ゲームが始まる前に実行されます）
	/// </summary>
	void Start()
	{
		/* sets sprite */
		GetComponent<Image>().sprite = GameSpriteProvider.GetNumber();


		/* because finished */
		Destroy(this);
	}
};
