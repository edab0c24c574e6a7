using System.Collections;
using UnityEngine;
using UnityEngine.UI;






/// <summary>
/// \~japanese ヘルプ管理クラス
/// </summary>
public class HelpManager : MonoBehaviour
{
	/* serialized */

	/// <summary>
	/// \~japanese ヘルプテキストの設定
	/// </summary>
	public TextAsset[] itsHelpText = new TextAsset[4];

	/// <summary>
	/// \~japanese ヘルプページボタンの設定
	/// </summary>
	public UiButtonSwitcher[] itsPageButton = new UiButtonSwitcher[4];

	/// <summary>
	/// \~japanese ヘルプ表示テキストの参照を設定する
	/// </summary>
	public Text itsDisplayText;

	/// <summary>
	/// \~japanese ページマーク参照
	/// </summary>
	public Transform itsPageMark;

	/// <summary>
	/// \~japanese 遊び方を閉じるボタンの参照を設定する
	/// </summary>
	public UiButtonSwitcher itsCloseButton;



	/* instance */

	/// <summary>
	/// \~japanese 読み込み済みヘルプテキスト
	/// </summary>
	string[] itsHelpString = new string[4];

	/// <summary>
	/// \~japanese カレントページ
	/// </summary>
	int itsCurrentPage = -1;

	/// <summary>
	/// \~japanese ゲーム遊びかた参照
	/// </summary>
	GameObject itsGameObject;

	/// <summary>
	/// \~japanese ゲーム遊びかたコンテンツ参照
	/// </summary>
	GameObject itsHelpContents;

	/// <summary>
	/// \~japanese 遊びかたパネル参照
	/// </summary>
	Image itsBackImage;

	/// <summary>
	/// \~japanese 遊びかたパネルの完全透過色
	/// </summary>
	Color itsBackColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);

	/// <summary>
	/// \~japanese パネルの透明度
	/// </summary>
	float itsBackAlpha;

	/// <summary>
	/// \~japanese ページマーク移動目的値
	/// </summary>
	float itsMarkTarget = -1.5f * 60.0f;

	/// <summary>
	/// \~japanese ページマークX位置格納用
	/// </summary>
	float itsMarkPosX = -1.5f * 60.0f;

	/// <summary>
	/// \~japanese ページマークの位置設定用データ
	/// </summary>
	Vector3 itsMarkPosition = new Vector3(-1.5f * 60.0f, -200.0f + 1.0f, 0.0f);




	/// <summary>
	/// \~japanese 毎フレーム処理　ページマーク移動
	/// </summary>
	void Update()
	{
		// The mark moves 16 units per frame at 60 fps, 960 units per second. Clamping to the
		// target makes the equality end the movement instead of overshooting.
		if(itsPageMark && (itsMarkPosX != itsMarkTarget))
		{
			/* delta work */
			if(itsMarkPosX < itsMarkTarget)
			{
				itsMarkPosX += 16.0f * 60.0f * Time.deltaTime;
				if(itsMarkTarget < itsMarkPosX)
				{
					/* clamps target */
					itsMarkPosX = itsMarkTarget;
				}
			}
			else
			{
				itsMarkPosX -= 16.0f * 60.0f * Time.deltaTime;
				if(itsMarkPosX < itsMarkTarget)
				{
					/* clamps target */
					itsMarkPosX = itsMarkTarget;
				}
			}


			/* sets position */
			itsMarkPosition.x = itsMarkPosX;
			itsPageMark.localPosition = itsMarkPosition;
		}
	}

	/// <summary>
	/// \~japanese ゲーム遊びかたオブジェクトのアクティブが変わるときに呼ばれる
	/// </summary>
	void OnEnable()
	{
		/* get helps */
		if( ! itsGameObject)
		{
			itsGameObject = gameObject;
		}
		// OnEnable runs on every opening, so each reference is looked up only on the first one.
		if( ! itsHelpContents)
		{
			/* get help content */
			itsHelpContents = transform.Find("HelpPanel").Find("HelpContents").gameObject;
		}
		if( ! itsBackImage)
		{
			/* get help panel image */
			itsBackImage = transform.Find("HelpPanel").GetComponent<Image>();
		}


		/* initial sequence */
		if(itsCurrentPage < 0)
		{
			/* set text */
			itsCurrentPage = 0;
			// Only on the first opening: page 0 is shown. Other pages are read on demand and
			// cached in itsHelpString.
			itsHelpString[0] = itsHelpText[0].text;
			itsDisplayText.text = itsHelpString[0];
		}

		/* fade in sequence */
		StartCoroutine("OpenHelpSequence");
	}

	/// <summary>
	/// \~japanese 遊びかたを開くシーケンス
	/// </summary>
	IEnumerator OpenHelpSequence()
	{
		/* delay */
		yield return new WaitForSeconds(0.1f);


		/* fade in start */
		float theStartTime = Time.time;
		// The fade takes 0.3 s, and 3.33 per second reaches about 1 at the end. The last frame may
		// stop short, so alpha is then set to exactly 1.
		while((Time.time - theStartTime) < 0.3f)
		{
			/* lerping alpha */
			itsBackAlpha = (Time.time - theStartTime) * 3.33f;
			itsBackColor.a = itsBackAlpha;
			itsBackImage.color = itsBackColor;
			yield return null;
		}
		/* fade-in perfect */
		itsBackAlpha = 1.0f;
		itsBackColor.a = itsBackAlpha;
		itsBackImage.color = itsBackColor;


		/* delay */
		yield return new WaitForSeconds(0.1f);


		/* allows page moving */
		for(int theIndex = 0; theIndex < 4; theIndex ++)
		{
			/* page buttons are available except current page */
			if(theIndex != itsCurrentPage)
			{
				// The current page's button stays disabled; MovePage re-enables the previous one.
				itsPageButton[theIndex].SetInteractable(true);
			}
		}


		/* allows close */
		itsCloseButton.SetInteractable(true);


		/* bring up */
		itsHelpContents.SetActive(true);
	}

	/// <summary>
	/// \~japanese 指定ページへ遷移する
	/// </summary>
	/// <param name="thePage">遷移先のページ。0-origin</param>
	public void MovePage(int thePage)
	{
		// Requires thePage in 0..3 and a page already shown by OnEnable. The mark target is
		// 60*page - 90, so pages 0..3 give -90, -30, 30, 90.
		if(thePage != itsCurrentPage)
		{
			/* gives allow from last page */
			itsPageButton[itsCurrentPage].SetInteractable(true);


			/* refer help content */
			itsCurrentPage = thePage;
			if(itsHelpString[itsCurrentPage] == null)
			{
				itsHelpString[itsCurrentPage] = itsHelpText[itsCurrentPage].text;
			}
			itsDisplayText.text = itsHelpString[itsCurrentPage];


			/* sets prohibit */
			itsPageButton[itsCurrentPage].SetInteractable(false);


			/* sets target */
			itsMarkTarget = itsCurrentPage * 60.0f - 1.5f * 60.0f;
		}
	}

	/// <summary>
	/// \~japanese 遊び方を閉じる
	/// </summary>
	public void CloseHelp()
	{
		/* fade out sequence */
		StartCoroutine("CloseHelpSequence");
	}

	/// <summary>
	/// \~japanese 遊びかたを閉じるシーケンス
	/// </summary>
	IEnumerator CloseHelpSequence()
	{
		/* next frame */
		yield return null;


		/* close content */
		itsHelpContents.SetActive(false);


		/* prohibit buttons */
		foreach(UiButtonSwitcher theButton in itsPageButton)
		{
			// This disables every page button, including the current one; OpenHelpSequence
			// re-enables all but the current page.
			theButton.SetInteractable(false);
		}
		itsCloseButton.SetInteractable(false);


		/* delay */
		yield return new WaitForSeconds(0.1f);


		/* fade out start */
		float theStartTime = Time.time;
		// Mirror of the fade-in. Alpha is forced to exactly 0 afterwards, and the object is
		// deactivated last.
		while((Time.time - theStartTime) < 0.3f)
		{
			/* lerping alpha */
			itsBackAlpha = 1.0f - (Time.time - theStartTime) * 3.33f;
			itsBackColor.a = itsBackAlpha;
			itsBackImage.color = itsBackColor;
			yield return null;
		}
		/* fade-out perfect */
		itsBackAlpha = 0.0f;
		itsBackColor.a = itsBackAlpha;
		itsBackImage.color = itsBackColor;


		/* delay */
		yield return new WaitForSeconds(0.1f);


		/* inactivate object */
		itsGameObject.SetActive(false);
	}
};
