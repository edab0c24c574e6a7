using UnityEngine;




/// <summary>
/// \~japanese マウスクリック受信クラス
///	コライダーと同じオブジェクトに置き、マウスクリックディスパッチャーからボタン番号を受け取る
/// </summary>
public class MouseClickReceiver : MonoBehaviour
{
	/* instance */

	/// <summary>
	/// \~japanese クリック通知先
	/// </summary>
	System.Action<int> itsClickSignal;




	/// <summary>
	/// \~japanese クリック通知先を設定する
	/// </summary>
	/// <param name="theClickSignal">通知先。引数はマウスボタン番号</param>
	public void SetDelegate(System.Action<int> theClickSignal)
	{
		itsClickSignal = theClickSignal;
	}

	/// <summary>
	/// \~japanese クリックを受け取る
	/// </summary>
	/// <param name="theButton">マウスボタン番号</param>
	public void ReceiveClick(int theButton)
	{
		if(itsClickSignal != null)
		{
			itsClickSignal(theButton);
		}
	}
};
