using UnityEngine;




/// <summary>
/// \~japanese マウスクリックディスパッチャークラス
///	マウスの下のコライダーにあるマウスクリック受信クラスへボタン番号を送る
/// </summary>
public class MouseClickDispatcher : MonoBehaviour
{
	/* instance */

	/// <summary>
	/// \~japanese 送信可否
	/// </summary>
	bool itsActiveFlag;




	/// <summary>
	/// \~japanese 送信可否を設定する
	/// </summary>
	/// <param name="theValue">true: 送信する</param>
	public void SetActive(bool theValue)
	{
		itsActiveFlag = theValue;
	}

	/// <summary>
	/// \~japanese 毎フレーム処理
	/// </summary>
	void Update()
	{
		if(itsActiveFlag)
		{
			for(int theButton = 0; theButton < 3; theButton ++)
			{
				if(Input.GetMouseButtonDown(theButton))
				{
					/* find the collider under the mouse */
					Collider2D theCollider = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
					if(theCollider)
					{
						/* dispatch */
						MouseClickReceiver theReceiver = theCollider.GetComponent<MouseClickReceiver>();
						if(theReceiver)
						{
							theReceiver.ReceiveClick(theButton);
						}
					}
				}
			}
		}
	}
};
