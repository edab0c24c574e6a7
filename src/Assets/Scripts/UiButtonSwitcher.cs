using UnityEngine;
using UnityEngine.UI;




/// <summary>
/// \~japanese UIボタンの操作可否を切り替えるクラス
///	一度もアクティブになっていないボタンにも呼ばれるため、Awake や Start に頼らない
/// </summary>
public class UiButtonSwitcher : MonoBehaviour
{
	/* instance */

	/// <summary>
	/// \~japanese ボタン参照
	/// </summary>
	Button itsButton;




	/// <summary>
	/// \~japanese ボタンの操作可否を設定する
	/// </summary>
	/// <param name="theValue">true: 操作可</param>
	public void SetInteractable(bool theValue)
	{
		/* get button */
		if( ! itsButton)
		{
			itsButton = GetComponent<Button>();
		}


		/* sets */
		itsButton.interactable = theValue;
	}
};
