using UnityEngine;







/// <summary>
/// \~japanese ゲームオーバー紙面アクション
/// </summary>
public class DeadEndAction : MonoBehaviour
{
	/* instance */

	/// <summary>
	/// \~japanese ゲームオーバー全体オブジェクト
	/// </summary>
	GameObject itsGameObject;

	/// <summary>
	/// \~japanese ゲームオーバーメッセージディスプレイ
	/// </summary>
	SpriteRenderer itsRenderer;

	/// <summary>
	/// \~japanese ゲームオーバースプライト
	/// </summary>
	Sprite itsDeadEndSprite;

	/// <summary>
	/// \~japanese ゲーム中断スプライト
	/// </summary>
	Sprite itsAbortSprite;




	/// <summary>
	/// \~japanese メッセージ表示のオフオンを行う
	/// </summary>
	/// <param name="theMessageIndex">0: off; 1: DeadEnd; other: Abort</param>
	public void SetMessage(int theMessageIndex)
	{
		/* evaluates off */
		if(0 < theMessageIndex)
		{
			/* init this */
			if(itsGameObject == null)
			{
				/* setup background */
				SpriteRenderer theRenderer = GetComponent<SpriteRenderer>();
				// itsGameObject also serves as the "set up" flag; it stays null until the first
				// non-zero call.
				itsGameObject = gameObject;
				theRenderer.sprite = GameSpriteProvider.GetColor();
				// Stretches the colour background to 6 x 1 units behind the message.
				theRenderer.size = new Vector2(6.0f, 1.0f);


				/* setup child */
				itsRenderer = transform.Find("DeadEndMsg").GetComponent<SpriteRenderer>();
			}


			/* change message sprite */
			if(theMessageIndex == 1)
			{
				// Each message sprite is fetched once and cached. ReferenceEquals tests only the
				// C# reference, not Unity's overloaded null check.
				if(ReferenceEquals(itsDeadEndSprite, null))
				{
					itsDeadEndSprite = GameSpriteProvider.GetDeadEnd();
				}
				itsRenderer.sprite = itsDeadEndSprite;
			}
			else
			{
				// Any index above 1, such as 2, shows the abort message.
				if(ReferenceEquals(itsAbortSprite, null))
				{
					itsAbortSprite = GameSpriteProvider.GetAbort();
				}
				itsRenderer.sprite = itsAbortSprite;
			}


			/* bring up */
			itsGameObject.SetActive(true);
		}
		else
		{
			/* off */
			itsGameObject.SetActive(false);
		}
	}
};
