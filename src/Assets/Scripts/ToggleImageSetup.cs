using UnityEngine;
using UnityEngine.UI;




/// <summary>
/// \~japanese トグル画像設定クラス
/// </summary>
public class ToggleImageSetup : MonoBehaviour
{
	/// <summary>
	/// \~japanese 初期設定を行う
	///（ロードした直後、ゲームが始まる前に実行されます）
	/// </summary>
	void Start()
	{
		/* cache work */
		Transform theTransform = transform.Find("Background");


		/* setup sprite */
		theTransform.GetComponent<Image>().sprite = GameSpriteProvider.GetTgBack();
		// Checkmark must be a direct child of Background. Find searches only direct children, so a
		// missing one throws here.
		theTransform.Find("Checkmark").GetComponent<Image>().sprite =
				GameSpriteProvider.GetTgCheck();


		/* because finished */
		Destroy(this);
	}
};
