using System.IO;
using UnityEngine;




/// <summary>
/// \~japanese ユーザーデータ管理クラス
///	ユーザーストレージ（Application.persistentDataPath のファイル）にバイト列を読み書きする
/// </summary>
public class UserDataManager : MonoBehaviour
{
	/// <summary>
	/// \~japanese ユーザーデータのファイル名
	/// </summary>
	const string itsFileName = "UserData.bin";




	/// <summary>
	/// \~japanese 保存したバイト列を読み出す
	/// </summary>
	/// <returns>バイト列。保存していなければ null</returns>
	public byte[] ReadBytes()
	{
		/* temporary variable */
		string thePath = Path.Combine(Application.persistentDataPath, itsFileName);


		/* reads file */
		if(File.Exists(thePath))
		{
			return File.ReadAllBytes(thePath);
		}
		return null;
	}

	/// <summary>
	/// \~japanese バイト列を保存する
	/// </summary>
	/// <param name="theBytes">バイト列</param>
	public void WriteBytes(byte[] theBytes)
	{
		/* writes file */
		File.WriteAllBytes(Path.Combine(Application.persistentDataPath, itsFileName), theBytes);
	}
};
