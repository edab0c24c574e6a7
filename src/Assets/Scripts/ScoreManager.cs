using System.Collections;
using UnityEngine;


/// <summary>
/// \~japanese スコア管理クラス
/// 得点計算と記録の表示を行う
/// ユーザーストレージへのアクセスはユーザーデータマネージャが行う
/// </summary>
public class ScoreManager : MonoBehaviour
{
	/* serialized */

	/// <summary>
	/// \~japanese スコアディスプレイ参照。
	/// インスペクタから設定するか、シーン開始時にリソースから取得する
	/// </summary>
	[SerializeField] NumberDisplay itsScoreDisplay;

	/// <summary>
	/// \~japanese スコアディスプレイ配列参照。
	/// インスペクタから設定するか、シーン開始時にリソースから取得する
	/// </summary>
	[SerializeField] NumberDisplay[] itsRecordDisplay = new NumberDisplay[10];



	/* instance */

	/// <summary>
	/// \~japanese 記録テーブル
	///	1st - 10th
	/// </summary>
	int[] itsRecord = new int[10];

	/// <summary>
	/// \~japanese ユーザーデータマネージャ参照
	/// </summary>
	UserDataManager itsUserDataManager;

	/// <summary>
	/// \~japanese スコア消去世代
	/// </summary>
	int itsRemoveGeneration;

	/// <summary>
	/// \~japanese 同時消去個数
	/// </summary>
	int itsSimulCount;

	/// <summary>
	/// \~japanese 得点
	/// </summary>
	int itsScore;

	/// <summary>
	/// \~japanese 得点表示上限
	/// </summary>
	const int itsScoreLimit = 9999;



	/// <summary>
	/// \~japanese 初期設定を行う
	///（スクリプトインスタンスが読み込まれた時に1度だけ呼ばれます）
	/// </summary>
	void Awake()
	{
		/* sets reference */
		itsUserDataManager = GetComponent<UserDataManager>();
	}



	/// <summary>
	/// \~japanese 初期設定を行う
	///（ロードした直後のフレームで、スクリプトインスタンスの「Update」関数が呼ばれる前に呼ばれます）
	/// </summary>
	IEnumerator Start()
	{
		/* temporary variable */
		byte[] theBytes = itsUserDataManager.ReadBytes();   // returns null if undone
		// Ten records of 14 bits each take 140 bits, packed into 18 bytes. 14 bits hold up to
		// 16383, above the 9999 cap.
		bool theLoadOK = false;
		bool hasBeenDeleted = false;


		/* reads prefs */
		if((theBytes != null) && (theBytes.Length == 18))
		{
			/* loads record */
			for(int theIndex = 0; theIndex < 10; theIndex ++)
			{
				/* $$$ no crypto code $$$ */
				itsRecord[theIndex] = BitArrayUtil.GetInt(theBytes, theIndex * 14, 14);
			}
			theLoadOK = true;
		}

		// Records must strictly decrease. A non-zero entry not below its predecessor is zeroed,
		// and so is anything after a zero: 50, 50, 30 becomes 50, 0, 0.
		if(theLoadOK)
		{
			/* checks saved data */
			for(int theIndex = 1; theIndex < 10; theIndex ++)
			{
				/* check the record */
				if((0 < itsRecord[theIndex]) &&
						(itsRecord[theIndex - 1] <= itsRecord[theIndex]))
				{
					/* record's off */
					itsRecord[theIndex] = 0;
					hasBeenDeleted = true;
				}
			}
		}
		else
		{
			/* reset record */
			for(int theIndex = 0; theIndex < 10; theIndex ++)
			{
				itsRecord[theIndex] = 0;
			}
			// Missing or wrong-length data resets all records, and the cleaned table is written
			// back.
			hasBeenDeleted = true;
		}

		if(hasBeenDeleted)
		{
			/* saves adjusted record */
			SaveRecord();
		}


		/* next frame */
		yield return null;


		/* set record display */
		for(int theIndex = 0; theIndex < 10; theIndex ++)
		{
			// Zero marks an empty slot, shown by CancelValue instead of a number. Displays are
			// filled one frame later, after the scene's other Start methods.
			if(0 < itsRecord[theIndex])
			{
				itsRecordDisplay[theIndex].SetValue(itsRecord[theIndex]);
			}
			else
			{
				itsRecordDisplay[theIndex].CancelValue(99);
			}
		}


		/* clear */
		itsScoreDisplay.CancelValue(99);
	}



	/// <summary>
	/// \~japanese ゲーム開始時にリセットする
	/// </summary>
	public void GameStart()
	{
		/* reset the current score */
		itsScore = 0;
		itsScoreDisplay.SetValue(itsScore);
	}

	/// <summary>
	/// \~japanese ゲーム終了時に記録を比較して更新する
	/// </summary>
	public void GameEnd()
	{
		/* temporary variable */
		int theWork = -1;
		bool hasChanged = false;


		/* check limit */
		if(itsScoreLimit < itsScore)
		{
			// The score is capped at 9999 so it fits the 14-bit record field.
			itsScore = itsScoreLimit;
		}


		/* evaluates zero-score */
		if(0 < itsScore)
		{
			/* compares current score with records */
			for(int theIndex = 0; theIndex < 10; theIndex ++)
			{
				// The first record beaten by the score takes it. An equal record only blinks, so
				// duplicates are never inserted. Later slots shift down, and the 10th record drops
				// off. Records 90, 50, 30, 0 with score 60 become 90, 60, 50, 30.
				if(theWork < 0)
				{
					if(itsRecord[theIndex] < itsScore)
					{
						/* record up */
						theWork = itsRecord[theIndex];
						itsRecord[theIndex] = itsScore;
						itsRecordDisplay[theIndex].SetValue(itsRecord[theIndex]);
						itsRecordDisplay[theIndex].Blink(10);
						hasChanged = true;


						/* evaluates continuing 1st */
						if(theWork == 0)
						{
							// A displaced zero was an empty slot, so nothing remains to shift.
							break;
						}
					}
					else if(itsRecord[theIndex] == itsScore)
					{
						/* blinks */
						itsRecordDisplay[theIndex].Blink(10);
						break;
					}
				}
				else
				{
					/* forward record */
					int theTmp = itsRecord[theIndex];
					itsRecord[theIndex] = theWork;
					theWork = theTmp;
					itsRecordDisplay[theIndex].SetValue(itsRecord[theIndex]);


					/* evaluates continuing 1st */
					if(theWork == 0)
					{
						break;
					}
				}
			}
		}


		/* evaluates saving */
		if(hasChanged)
		{
			/* saves current record */
			SaveRecord();
		}
	}

	/// <summary>
	/// \~japanese ユーザーストレージに記録を格納する
	/// </summary>
	void SaveRecord()
	{
		/* temporary variable */
		byte[] theBytes = new byte[18];


		/* sets record */
		for(int theIndex = 0; theIndex < 10; theIndex ++)
		{
			/* $$$ no crypto code $$$ */
			BitArrayUtil.SetInt(theBytes, theIndex * 14, 14, itsRecord[theIndex]);
		}


		/* write record */
		itsUserDataManager.WriteBytes(theBytes);
	}

	/// <summary>
	/// \~japanese スコア消去世代をリセットする
	/// </summary>
	public void ResetGeneration()
	{
		// At generation 0, CountRemove and the bonus add nothing until NewGeneration runs.
		itsRemoveGeneration = 0;
	}

	/// <summary>
	/// \~japanese スコア消去世代を次へ進める
	/// </summary>
	public void NewGeneration()
	{
		/* advance generation */
		itsRemoveGeneration ++;
		// itsSimulCount counts groups of four or more in this generation. EndGeneration adds
		// (k-1)*2*generation, so 3 groups in generation 2 add 8.
		itsSimulCount = 0;
	}

	/// <summary>
	/// \~japanese 得点を加算し表示を更新する
	/// </summary>
	public void EndGeneration()
	{
		/* bonus */
		if(1 < itsSimulCount)
		{
			/* add bonus */
			itsScore +=(itsSimulCount - 1) * 2 * itsRemoveGeneration;
			if(itsScoreLimit < itsScore)
			{
				itsScore = itsScoreLimit;
			}
		}


		/* refresh display */
		itsScoreDisplay.SetValue(itsScore);
	}

	/// <summary>
	/// \~japanese 得点を加算する
	/// </summary>
	/// <param name="theValue">消去個数</param>
	public void CountRemove(int theValue)
	{
		// Only groups above 3 score, (n-3)^2 * generation: 5 removed in generation 2 give 8.
		if(3 < theValue)
		{
			/* add score */
			itsScore +=(theValue - 3) *(theValue - 3) * itsRemoveGeneration;
			if(itsScoreLimit < itsScore)
			{
				itsScore = itsScoreLimit;
			}

			/* to count additional bonus */
			itsSimulCount ++;
		}
	}
};
