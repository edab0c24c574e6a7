using UnityEngine;
using UnityEngine.UI;




/// <summary>
/// \~japanese ページマーク画像設定クラス
/// </summary>
public class PageMarkSetup : MonoBehaviour
{
	/// <summary>
	/// \~japanese 初期設定を行う
	///（ロードした直後、ゲームが始まる前に実行されます）
	/// </summary>
	void Start()
	{
		/* sets sprite */
		GetComponent<Image>().sprite = GameSpriteProvider.GetPageMark();


		/* because finished */
		Destroy(this);
	}
};
