/// <summary>
/// \~japanese ビット配列ユーティリティ
///	バイト配列にビット単位で整数を詰める（上位ビットから）
/// </summary>
public class BitArrayUtil
{
	/// <summary>
	/// \~japanese ビット配列から整数を読み出す
	/// </summary>
	/// <param name="theBytes">ビット配列</param>
	/// <param name="theBitOffset">先頭ビット位置</param>
	/// <param name="theBitCount">ビット数</param>
	/// <returns>整数</returns>
	public static int GetInt(byte[] theBytes, int theBitOffset, int theBitCount)
	{
		/* temporary variable */
		int theValue = 0;


		/* reads bits */
		for(int theIndex = theBitOffset; theIndex < theBitOffset + theBitCount; theIndex ++)
		{
			theValue <<= 1;
			if((theBytes[theIndex >> 3] & (0x80 >> (theIndex & 7))) != 0)
			{
				theValue |= 1;
			}
		}
		return theValue;
	}

	/// <summary>
	/// \~japanese ビット配列に整数を書き込む
	/// </summary>
	/// <param name="theBytes">ビット配列</param>
	/// <param name="theBitOffset">先頭ビット位置</param>
	/// <param name="theBitCount">ビット数</param>
	/// <param name="theValue">整数</param>
	public static void SetInt(byte[] theBytes, int theBitOffset, int theBitCount, int theValue)
	{
		/* writes bits, the last one first */
		for(int theIndex = theBitOffset + theBitCount - 1; theBitOffset <= theIndex; theIndex --)
		{
			if((theValue & 1) != 0)
			{
				theBytes[theIndex >> 3] |= (byte)(0x80 >> (theIndex & 7));
			}
			else
			{
				theBytes[theIndex >> 3] &= (byte) ~(0x80 >> (theIndex & 7));
			}
			theValue >>= 1;
		}
	}
};
