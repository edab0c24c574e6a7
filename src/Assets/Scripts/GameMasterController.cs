using System.Collections;
using UnityEngine;



/// <summary>
/// \~japanese ゲームコントローラー
/// </summary>
public class GameMasterController : MonoBehaviour
{
	/// <summary>
	/// Phases run OPENING → RUN → STANDBY (after GameDeadEnd) → RUN on restart, or → ENDING → QUIT.
	/// Update handles keys only in RUN and STANDBY.
	/// </summary>
	enum enumGamePhase
	{
		INIT = 0,
		OPENING,
		STANDBY,
		RUN,
		ENDING,
		QUIT,
	};

	/* serialized */

	/// <summary>
	/// \~japanese ゲームフィールドオブジェクト参照を設定する
	/// </summary>
	public GameFieldController itsGameField;

	/// <summary>
	/// \~japanese 始めからボタン参照を設定する
	/// </summary>
	public UiButtonSwitcher itsStartButton;

	/// <summary>
	/// \~japanese 遊びかたボタン参照を設定する
	/// </summary>
	public UiButtonSwitcher itsHelpButton;

	/// <summary>
	/// \~japanese やめるボタン参照を設定する
	/// </summary>
	public UiButtonSwitcher itsQuitButton;

	/// <summary>
	/// \~japanese 遊びかた参照を設定する
	/// </summary>
	public GameObject itsHelp;

	/// <summary>
	/// \~japanese 音量設定ボタン（スライダー）オブジェクト参照を設定する
	/// </summary>
	public AudioVolumeSettingSd itsAudioVolumeSetting;


	/// <summary>
	/// \~japanese マウスディスパッチャー参照
	/// </summary>
	MouseClickDispatcher itsMouseDispatcher;

	/// <summary>
	/// \~japanese ゲームフェーズ
	/// </summary>
	enumGamePhase itsGamePhase;



	/// <summary>
	/// \~japanese スタート時
	/// </summary>
	void Start()
	{
		/* set banner sprite */
		GetComponent<SpriteRenderer>().sprite = GameSpriteProvider.GetBanner();

		itsMouseDispatcher = GetComponent<MouseClickDispatcher>();
		itsGamePhase = enumGamePhase.OPENING;

		/* opening sequence */
		StartCoroutine(OpeningSequence());
	}

	/// <summary>
	/// \~japanese 毎フレーム処理
	/// </summary>
	void Update()
	{
		if(itsGamePhase == enumGamePhase.RUN)
		{
			// Holding the "void" button suppresses Cancel. The button must be defined in the Input
			// Manager, or GetButton throws.
			if((Input.GetButtonDown("Cancel")) && ! Input.GetButton("void"))
			{
				/* quit */
				CommandQuit();
			}
		}
		else if(itsGamePhase == enumGamePhase.STANDBY)
		{
			if(Input.GetButtonDown("Submit"))
			{
				/* reload */
				if( ! Input.GetButton("void"))
				{
					// Key and button both go through CommandStart, so they share its phase guard.
					CommandStart();
				}
			}
			else if((Input.GetButtonDown("Cancel")) &&  ! Input.GetButton("void"))
			{
				/* quit */
				CommandQuit();
			}
		}
	}


	/// <summary>
	/// \~japanese 開始のシーケンス
	/// </summary>
	IEnumerator OpeningSequence()
	{
		/* delay */
		yield return new WaitForSeconds(0.5f);


		/* set enable */
		itsAudioVolumeSetting.SetOperationAvail(true);
		itsMouseDispatcher.SetActive(true);
		// The start button is not enabled here; the first game starts on its own.
		itsQuitButton.SetInteractable(true);
		itsHelpButton.SetInteractable(true);


		/* start game */
		itsGamePhase = enumGamePhase.RUN;
		itsGameField.StartGame();
	}

	/// <summary>
	/// \~japanese 始めからボタンが押されたときに呼ばれます。
	/// </summary>
	public void CommandStart()
	{
		if(itsGamePhase == enumGamePhase.STANDBY)
		{
			/* set prohibiting */
			itsStartButton.SetInteractable(false);
			// The phase becomes RUN at once, before the delayed restart, so further Submit presses
			// during the 0.3 s delay cannot start a second sequence.
			itsGamePhase = enumGamePhase.RUN;

			/* start sequence */
			StartCoroutine(GameStartSequence());
		}
	}

	/// <summary>
	/// \~japanese 始めからボタンのシーケンス
	/// </summary>
	IEnumerator GameStartSequence()
	{
		/* delay */
		yield return new WaitForSeconds(0.1f);

		/* clean field */
		itsGameField.CleanField();


		/* delay */
		yield return new WaitForSeconds(0.2f);


		/* start game */
		itsGameField.StartGame();
	}

	/// <summary>
	/// \~japanese 遊びかたボタンが押されたときに呼ばれます。
	/// </summary>
	public void CommandHelp()
	{
		// The field stays paused until HelpSequence sees the help object deactivated.
		itsGameField.PauseGame(true);
		itsHelp.SetActive(true);

		/* wait close help */
		StartCoroutine(HelpSequence());
	}

	/// <summary>
	/// \~japanese 遊びかたのシーケンス
	/// </summary>
	IEnumerator HelpSequence()
	{
		/* delay */
		yield return new WaitForSeconds(1.0f);


		/* loop: waiting close */
		while(itsHelp.activeSelf)
		{
			/* delay */
			yield return new WaitForSeconds(0.1f);
		}


		/* resume */
		itsGameField.PauseGame(false);
	}

	/// <summary>
	/// \~japanese やめるボタンが押されたときに呼ばれます。
	///	\~japanese または、[ESC]キーが押されたときに呼ばれます。
	/// </summary>
	public void CommandQuit()
	{
		/* check phase */
		if(itsGamePhase == enumGamePhase.STANDBY)
		{
			/* set prohibit */
			itsAudioVolumeSetting.SetOperationAvail(false);
			itsStartButton.SetInteractable(false);
			itsHelpButton.SetInteractable(false);
			itsQuitButton.SetInteractable(false);
			itsMouseDispatcher.SetActive(false);
			// In ENDING, Update ignores keys and a further CommandQuit only logs.
			itsGamePhase = enumGamePhase.ENDING;

			/* start sequence */
			StartCoroutine(EndingSequence());
		}
		else if(itsGamePhase == enumGamePhase.RUN)
		{
			/* wait animation and if game going on, there is game over process */
			itsGameField.AbortGame();
		}
		else
		{
			// Reached in OPENING, ENDING or QUIT, e.g. a quit during the 0.5 s opening delay.
			print("ERR");
		}
	}

	/// <summary>
	/// \~japanese 終了のシーケンス
	/// </summary>
	IEnumerator EndingSequence()
	{
		/* delay */
		yield return new WaitForSeconds(0.1f);


		/* clean field */
		itsGameField.CleanField();


		/* delay */
		yield return new WaitForSeconds(0.1f);


		/* quit or debug code */
		itsGamePhase = enumGamePhase.QUIT;


		/* check desktop or web player */
		if(Application.isEditor)
		{
			print("QUIT");
		}
		else
		{
			// Application.Quit has no effect in the editor, so the editor only prints.
			Application.Quit();
		}
	}

	/// <summary>
	/// \~japanese ゲームオーバーフェーズ開始。ゲームは終了していない
	/// </summary>
	public void GameDeadEnd()
	{
		/* play sound */
		AudioClipPlayer.PlayDeadEnd();


		/* set prohibit */
		itsStartButton.SetInteractable(true);
		// This is the only way into STANDBY, and the start button is enabled only here.
		itsGamePhase = enumGamePhase.STANDBY;
	}
};
