using UnityEngine;
using UnityEngine.UI;




/// <summary>
/// \~japanese 音量設定スライダークラス
///	スライダー（0 - 1000、整数）の位置をオーディオボリューム管理クラスに渡して保存する
/// </summary>
public class AudioVolumeSettingSd : MonoBehaviour
{
	/* serialized */

	/// <summary>
	/// \~japanese オーディオボリューム管理参照を設定する
	/// </summary>
	[SerializeField] AudioVolumeManager itsAudioVolumeManager;



	/* instance */

	/// <summary>
	/// \~japanese スライダー参照
	/// </summary>
	Slider itsSlider;




	/// <summary>
	/// \~japanese 初期設定を行う
	/// </summary>
	void Awake()
	{
		itsSlider = GetComponent<Slider>();
	}

	/// <summary>
	/// \~japanese 現在の音量位置をスライダーに表示して、操作の通知を受ける
	/// </summary>
	void Start()
	{
		itsSlider.value = itsAudioVolumeManager.RefVolumePosition();
		itsSlider.onValueChanged.AddListener(OnValueChanged);
	}

	/// <summary>
	/// \~japanese スライダーの操作可否を設定する
	/// </summary>
	/// <param name="theValue">true: 操作可</param>
	public void SetOperationAvail(bool theValue)
	{
		itsSlider.interactable = theValue;
	}

	/// <summary>
	/// \~japanese スライダーが動いたときに呼ばれる
	/// </summary>
	/// <param name="theValue">スライダー位置</param>
	void OnValueChanged(float theValue)
	{
		itsAudioVolumeManager.SetVolumePosition(Mathf.RoundToInt(theValue));
		itsAudioVolumeManager.SavePrefs();
	}
};
