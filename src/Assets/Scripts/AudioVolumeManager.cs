using UnityEngine;




/// <summary>
/// \~japanese オーディオボリューム管理クラス
/// </summary>
public class AudioVolumeManager : MonoBehaviour
{
	/* serialized */


	/// <summary>
	/// \~japanese 音量設定をプレイヤー設定に保存するキー
	/// </summary>
	[SerializeField] string itsPrefsKey;

	/// <summary>
	/// \~japanese 音量設定の初期値
	/// </summary>
	[SerializeField] int itsDefaultPosition;



	/* instance */


	/// <summary>
	/// \~japanese 現在の音量位置
	/// </summary>
	int itsCurrentPosition;




	/// <summary>
	/// \~japanese 初期設定を行う
	/// </summary>
	void Awake()
	{
		/* reads prefs */
		if(0 < itsPrefsKey.Length)
		{
			// A stored value is clamped like the default, since prefs may hold anything.
			itsCurrentPosition = Mathf.Clamp(PlayerPrefs.GetInt(itsPrefsKey, itsDefaultPosition), 0,
					1000);
		}
		else
		{
			itsCurrentPosition = Mathf.Clamp(itsDefaultPosition, 0, 1000);
		}
		SetAudioVolume(itsCurrentPosition);
	}



	/// <summary>
	/// \~japanese オーディオボリュームの設定
	/// </summary>
	/// <param name="thePosition">0-1000(リニア位置)</param>
	public void SetVolumePosition(int thePosition)
	{
		/* sets linear */
		itsCurrentPosition = Mathf.Clamp(thePosition, 0, 1000);
		SetAudioVolume(itsCurrentPosition);
	}

	/// <summary>
	/// \~japanese リニア位置から入力位置に変換する
	/// </summary>
	/// <param name="theLinearPosition">リニア位置[0.0f - 1.0f]</param>
	/// <returns>入力位置[0-1000]</returns>
	public int LinearToPosition(float theLinearPosition)
	{
		// Inverse of the curve in SetAudioVolume: a volume of 1 gives 1000, 0 gives 0 and about
		// 0.09 gives 500.
		return Mathf.RoundToInt(Mathf.Log(theLinearPosition * 100.0f + 1.0f, 101.0f) * 1000.0f);
	}

	/// <summary>
	/// \~japanese 現在のオーディオボリュームを返す
	/// </summary>
	/// <returns>音量位置[0-1000]</returns>
	public int RefVolumePosition()
	{
		return itsCurrentPosition;
	}

	/// <summary>
	/// \~japanese キーが設定されていればオーディオボリュームをプレイヤーの設定に書き込む
	/// </summary>
	public void SavePrefs()
	{
		// An empty key means the volume is never written to prefs.
		if(0 < itsPrefsKey.Length)
		{
			PlayerPrefs.SetInt(itsPrefsKey, itsCurrentPosition);
		}
	}

	/// <summary>
	/// \~japanese オーディオボリュームを設定する
	/// </summary>
	/// <param name="thePosition">0-1000</param>
	void SetAudioVolume(int thePosition)
	{
		// Position 0..1000 maps exponentially to volume as (101^(p/1000) - 1) / 100, so 0 gives 0,
		// 1000 gives 1 and 500 gives about 0.09. Clamp01 holds the ends against float rounding.
		AudioListener.volume = Mathf.Clamp01((Mathf.Pow(101.0f, thePosition * 0.001f) - 1.0f) /
				100.0f);
	}
};
