/*
 * Checks the rules beneath the played jobs: the bit packing of the record bytes, where a score
 * enters the record table, the score arithmetic, the refusal of a lift, click blocking during a
 * move, and aborting in mid-move. Some tests call ScoreManager directly, and others step single
 * frames with Input.PressButton and PlayerLoop.RunFrame to stop inside a move.
 */
using UnityEngine;
using Xunit;




/// <summary>
/// the rules that the jobs rest on
/// </summary>
public class RuleTests
{
	[Fact]
	public void BitArrayPacksIntsAcrossBytes()
	{
		// The 18 bytes are 144 bits, which hold ten 14-bit fields in 140 bits.
		byte[] theBytes = new byte[18];

		BitArrayUtil.SetInt(theBytes, 14, 14, 16383);
		// Offset 126 is slot 9 × 14, the last slot. 16383 sets all 14 bits, so zero neighbours
		// show that nothing spills across the byte edges.
		BitArrayUtil.SetInt(theBytes, 126, 14, 9999);
		Assert.Equal(0, BitArrayUtil.GetInt(theBytes, 0, 14));
		Assert.Equal(16383, BitArrayUtil.GetInt(theBytes, 14, 14));
		Assert.Equal(0, BitArrayUtil.GetInt(theBytes, 28, 14));
		Assert.Equal(9999, BitArrayUtil.GetInt(theBytes, 126, 14));

		/* writing clears the bits it does not set */
		BitArrayUtil.SetInt(theBytes, 14, 14, 0x2AAA);
		Assert.Equal(0x2AAA, BitArrayUtil.GetInt(theBytes, 14, 14));
		// Both neighbours must be zero for the sum to be 0.
		Assert.Equal(0, BitArrayUtil.GetInt(theBytes, 0, 14) + BitArrayUtil.GetInt(theBytes, 28, 14));
	}

	[Fact]
	public void RecordTableTakesAScoreInItsPlace()
	{
		/* a score equal to a record changes nothing */
		using(Game theGame = new Game(2, 300, 200, 100))
		{
			// 200 ties the second record, so the table stays as it was.
			EndWith(theGame, 200);
			Assert.Equal("0300 0200 0100 ---- ", theGame.Records[0 .. 20]);

			/* a new record in the middle pushes the rest down, and is saved */
			EndWith(theGame, 250);
			Assert.Equal("0300 0250 0200 0100 ---- ", theGame.Records[0 .. 25]);
			Assert.Equal(new int[] { 300, 250, 200, 100, 0, 0, 0, 0, 0, 0 }, theGame.Saved());
		}

		/* a full table drops its last */
		using(Game theGame = new Game(2, 1000, 900, 800, 700, 600, 500, 400, 300, 200, 100))
		{
			// 150 falls between 200 and 100, so 100 drops off the end.
			EndWith(theGame, 150);
			Assert.Equal("1000 0900 0800 0700 0600 0500 0400 0300 0200 0150", theGame.Records);
		}
	}

	[Fact]
	public void ScoreCountsClusterSizeGenerationAndBonusUpTo9999()
	{
		using Game theGame = new Game(2);
		ScoreManager theScore = Manager(theGame);

		theScore.ResetGeneration();
		theScore.NewGeneration();
		theScore.CountRemove(6);
		theScore.EndGeneration();
		// In generation 1, one cluster of 6 gives 1 × (6 − 3)² = 9.
		Assert.StartsWith("score 0009", theGame.itsPlayer.Screen());

		/* two clusters in generation 2: 2 x 2^2 + 2 x 1^2, bonus 1 x 2 x 2; three blocks are no cluster */
		theScore.NewGeneration();
		theScore.CountRemove(5);
		theScore.CountRemove(4);
		theScore.CountRemove(3);
		theScore.EndGeneration();
		Assert.StartsWith("score 0023", theGame.itsPlayer.Screen());

		theScore.NewGeneration();
		theScore.CountRemove(72);
		theScore.EndGeneration();
		// In generation 3, a cluster of 72 gives 3 × 69², which is 14283, so the score is capped
		// at 9999.
		Assert.StartsWith("score 9999", theGame.itsPlayer.Screen());
	}

	[Fact]
	public void LiftIsRefusedWhenATopCellOfItsColumnsIsTaken()
	{
		using Game theGame = new Game(2);
		string[] theBefore;

		// Lifts repeat until one is refused; theBefore holds the field from before that refused
		// lift.
		do
		{
			theBefore = theGame.Field;
			theGame.Do("key LiftUp");
		}
		while( ! theGame.Sounds().Contains("(sound) oops"));

		Assert.Equal(theBefore, theGame.Field);
		// The lift never skids here, so its columns are the leftmost three, and their top cells
		// are not all free.
		Assert.DoesNotMatch(@"^\|\.\.\.", theGame.Field[0]);

		/* three free top cells remain: the game goes on */
		Assert.EndsWith("...|", theGame.Field[0]);
		Assert.DoesNotContain("DEAD END", theGame.itsScreen);
	}

	[Fact]
	public void ClickManagerBlocksTheClickFieldsWhileTheFieldIsBusy()
	{
		using Game theGame = new Game(2);
		int theClicks = 0;
		// The U click field's action is replaced by a counter so that accepted clicks can be
		// counted.
		theGame.itsPlayer.itsScene.itsClickFields["ClickFieldU"].GetComponent<ClickFieldAction>().SetDelegate(
				() => theClicks ++);

		Input.PressButton("LiftUp");
		PlayerLoop.RunFrame();
		// Two frames leave the lift still moving, so the click that follows is dropped.
		PlayerLoop.RunFrame();
		theGame.Do("click ClickFieldU");
		Assert.Equal(0, theClicks);
		// The command still finishes the lift: 21 blocks plus a new lift of 3.
		Assert.Equal(21 + 3, theGame.Blocks);

		theGame.Do("click ClickFieldU");
		Assert.Equal(1, theClicks);
	}

	[Fact]
	public void AbortDuringAMoveEndsTheGameWhenTheMoveEnds()
	{
		using Game theGame = new Game(1);

		Input.PressButton("LiftUp");
		PlayerLoop.RunFrame();
		// Quit arrives while the lift is moving, yet the game still ends as aborted with the score
		// of 1 kept.
		theGame.Do("press Quit");

		Assert.Contains("ABORTED", theGame.itsScreen);
		Assert.StartsWith("0001 ----", theGame.Records);
		Assert.Contains("can press: Start Help Quit\n", theGame.itsScreen);
	}

	/// <summary>
	/// a game that ends with theValue
	/// </summary>
	static void EndWith(Game theGame, int theValue)
	{
		ScoreManager theScore = Manager(theGame);

		theScore.GameStart();
		theScore.ResetGeneration();
		theScore.NewGeneration();
		for(int theIndex = 0; theIndex < theValue; theIndex ++)
		{
			// Each cluster of 4 in generation 1 scores 1 × (4 − 3)² = 1, so the final score equals
			// theValue.
			theScore.CountRemove(4);
		}
		theScore.GameEnd();
		theGame.Settle();
	}

	static ScoreManager Manager(Game theGame)
	{
		// ScoreManager sits on the parent of the score panel.
		return theGame.itsPlayer.itsScene.itsScorePanel.parent.GetComponent<ScoreManager>();
	}
};
