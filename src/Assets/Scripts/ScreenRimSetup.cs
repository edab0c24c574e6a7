using UnityEngine;




/// <summary>
/// \~japanese 縁画像設定クラス
/// </summary>
public class ScreenRimSetup : MonoBehaviour
{
	/// <summary>
	/// \~japanese 初期設定を行う
	///（ロードした直後、ゲームが始まる前に実行されます）
	/// </summary>
	void Start()
	{
		/* setup sprite */
		SpriteRenderer theRenderer = GetComponent<SpriteRenderer>();
		theRenderer.sprite = GameSpriteProvider.GetRim();
		// With a sliced draw mode, the rim's 9-pixel borders stay unscaled at 12 x 12 units.
		theRenderer.size = new Vector2(12, 12);


		/* because finished */
		Destroy(this);
	}
};
