using UnityEngine;
using UnityEngine.UI;




/// <summary>
/// \~japanese スライダー画像設定クラス
/// </summary>
public class SliderImageSetup : MonoBehaviour
{
	/// <summary>
	/// \~japanese 初期設定を行う
	///（ロードした直後、ゲームが始まる前に実行されます）
	/// </summary>
	void Start()
	{
		/* sets sprite */
		transform.Find("Handle Slide Area").Find("Handle").GetComponent<Image>().sprite =
				GameSpriteProvider.GetKnob();


		/* because finished */
		Destroy(this);
	}
};
