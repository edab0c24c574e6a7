using UnityEngine;
using UnityEngine.UI;




/// <summary>
/// \~japanese アプリケーションバージョン表示クラス
/// </summary>
public class VersionDisplayAction : MonoBehaviour
{
	/// <summary>
	/// \~japanese 初期設定を行う
	///（ロードした直後、ゲームが始まる前に実行されます）
	/// </summary>
	void Start()
	{
		/* display version */
		GetComponent<Text>().text = Application.version;


		/* because finished */
		Destroy(this);
	}
};
