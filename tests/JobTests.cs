/*
 * Plays the game end to end through Game, which drives the player with key, press, click and slide
 * commands and reads back the screen text, the field rows and the printed sounds. Each test builds
 * its own Game from a seed and optional saved records, and disposes it through using so that the
 * data folder is removed. Field rows 0 to 9 are framed by '|', and row 10 is the lift row, framed
 * by '^', where the lift shows as three letters among dots.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;




/// <summary>
/// one test a job of shared/jobs.md, played through the player's commands
/// </summary>
public class JobTests
{
	[Fact]
	public void OpeningEnablesTheControlsAndDealsTheFirstGame()
	{
		using Game theGame = new Game(2, 300, 200, 100);

		Assert.StartsWith("score 0000", theGame.itsScreen);
		Assert.Equal("0300 0200 0100 ---- ---- ---- ---- ---- ---- ----", theGame.Records);
		Assert.Contains("can press: Help Quit\nvolume 800 (0.391), can slide", theGame.itsScreen);
		// The top seven rows start empty, and the pattern on row 10 puts the first lift at the
		// left edge.
		Assert.Equal(new string[] { "|......|", "|......|", "|......|", "|......|", "|......|", "|......|", "|......|" },
				theGame.Field[0 .. 7]);
		Assert.All(theGame.Field[7 .. 10], theRow => Assert.DoesNotContain(".", theRow));
		Assert.Matches(@"^\^[A-Z]{3}\.\.\.\^$", theGame.Field[10]);

		/* the deal's last three blocks take any colour that their left and lower neighbours leave: each comes at least half its share */
		string theDealt = "";
		// Each Cancel then Submit pair is relied on to give a fresh deal. Columns 4 to 6 of row 7
		// are sampled each time, so 30 deals give 90 blocks: a share of 18 for each of the five
		// colours, and half of that is the lower bound of 9.
		for(int theDeal = 0; theDeal < 30; theDeal ++)
		{
			theGame.Do("key Cancel");
			theGame.Do("key Submit");
			theDealt += theGame.Field[7][4 .. 7];
		}
		// Splitting on a colour yields one more piece than there are occurrences of it, hence the
		// minus one.
		Assert.All("BRWKY".ToCharArray(), theColor => Assert.InRange(theDealt.Split(theColor).Length - 1, 9, 90));
	}

	[Fact]
	public void LiftRaisesTheLiftsColumnsAndBringsNewBlocks()
	{
		using Game theGame = new Game(2);
		string[] theBefore = theGame.Field;

		theGame.Do("key LiftUp");

		for(int theRow = 0; theRow < 10; theRow ++)
		{
			// Row r of the lift's columns 1 to 3 now holds what row r + 1 held, so row 9 receives
			// the three lift blocks from row 10, while columns 4 to 6 stay put.
			Assert.Equal(theBefore[theRow + 1][1 .. 4], theGame.Field[theRow][1 .. 4]);
			Assert.Equal(theBefore[theRow][4 .. 7], theGame.Field[theRow][4 .. 7]);
		}
		Assert.Matches(@"^\^[A-Z]{3}\.\.\.\^$", theGame.Field[10]);
		Assert.Contains("(sound) lift", theGame.Sounds());
	}

	[Fact]
	public void SkidMovesTheLiftOneColumnWithinTheEdges()
	{
		using Game theGame = new Game(2);
		string[] theBefore = theGame.Field;
		string theLift = theBefore[10][1 .. 4];

		// At the left edge a left skid is refused and changes nothing.
		theGame.Do("key SkidLeft");
		Assert.Equal(theBefore, theGame.Field);

		theGame.Do("key SkidRight");
		Assert.Equal("^." + theLift + "..^", theGame.Field[10]);
		// Only two more skids fit before the right edge, so the third of these three must be
		// refused.
		for(int theSkid = 0; theSkid < 3; theSkid ++)
		{
			theGame.Do("key SkidRight");
		}
		Assert.Equal("^..." + theLift + "^", theGame.Field[10]);
		// Skids touch only the lift row.
		Assert.Equal(theBefore[0 .. 10], theGame.Field[0 .. 10]);
	}

	[Fact]
	public void ClearsFallAndChainAndScoreByGeneration()
	{
		using Game theGame = new Game(201);

		theGame.Do("key LiftUp");

		/* 4 at step 1 and 4 at step 2: 1 x 1 + 1 x 2 */
		Assert.StartsWith("score 0003", theGame.itsScreen);
		// A deal holds 21 blocks, made of 18 in three full rows and 3 in the lift. A lift adds a
		// new lift of 3, and two clears of 4 remove 8.
		Assert.Equal(21 + 3 - 8, theGame.Blocks);
		for(int theColumn = 1; theColumn < 7; theColumn ++)
		{
			// Each column is read from top to bottom; dots followed only by letters means that no
			// block is left hanging above a gap.
			string theStack = string.Concat(System.Array.ConvertAll(theGame.Field[0 .. 10], theRow => theRow[theColumn]));
			Assert.Matches(@"^\.*[A-Z]*$", theStack);
		}
	}

	[Fact]
	public void DeadEndEndsTheGameAndSavesTheScoreInTheRecords()
	{
		using Game theGame = new Game(1, 2);

		theGame.PlayToDeadEnd();

		// The screen starts with "score ", so characters 6 to 9 are the four-digit score.
		string theScore = theGame.itsScreen.Substring(6, 4);
		Assert.Contains("DEAD END", theGame.itsScreen);
		Assert.DoesNotContain("...", theGame.Field[0]);
		// With seed 1 the final score ranks above the saved 2, so it takes the first place.
		Assert.StartsWith(theScore + " 0002 ----", theGame.Records);
		// Empty record slots are saved as 0.
		Assert.Equal(new int[] { int.Parse(theScore), 2, 0, 0, 0, 0, 0, 0, 0, 0 }, theGame.Saved());
		Assert.Contains("can press: Start Help Quit\n", theGame.itsScreen);
	}

	[Fact]
	public void CancelAbortsTheGameAndKeepsTheScore()
	{
		using Game theGame = new Game(1);

		theGame.Do("key LiftUp");
		theGame.Do("key Cancel");

		Assert.Contains("ABORTED", theGame.itsScreen);
		// The aborted game's score of 1 is still entered in the records.
		Assert.StartsWith("0001 ----", theGame.Records);
		Assert.Contains("can press: Start Help Quit\n", theGame.itsScreen);
		Assert.Contains("(sound) deadend", theGame.Sounds());
	}

	[Fact]
	public void StartAfterAGameCleansTheFieldAndDealsANewGame()
	{
		using Game theGame = new Game(1);
		theGame.Do("key LiftUp");
		theGame.Do("key Cancel");

		theGame.Do("press Start");

		Assert.StartsWith("score 0000", theGame.itsScreen);
		Assert.DoesNotContain("ABORTED", theGame.itsScreen);
		// This is the same count of 21 as a fresh deal: the old blocks are gone.
		Assert.Equal(21, theGame.Blocks);
		Assert.All(theGame.Field[7 .. 10], theRow => Assert.DoesNotContain(".", theRow));
		Assert.Contains("can press: Help Quit\n", theGame.itsScreen);
	}

	[Fact]
	public void CancelAfterAGameCleansTheFieldAndQuits()
	{
		using Game theGame = new Game(2);
		theGame.Do("key Cancel");

		// The first Cancel ends the game, and the second one quits.
		theGame.Do("key Cancel");

		Assert.True(theGame.itsPlayer.RefQuit());
		Assert.Equal(0, theGame.Blocks);
		// After quitting, nothing can be pressed and the slider no longer shows as slidable.
		Assert.Contains("can press:\nvolume 800 (0.391)\n", theGame.itsScreen);
	}

	[Fact]
	public void HelpPausesTurnsPagesAndCloses()
	{
		using Game theGame = new Game(2);
		string[] theBefore = theGame.Field;

		theGame.Do("press Help");
		Assert.Contains("help, page mark at 1:\nHow to play (1/4)", theGame.itsScreen);
		// While help is open, a lift key leaves the field as it was.
		theGame.Do("key LiftUp");
		Assert.Equal(theBefore, theGame.Field);

		theGame.Do("press Page3");
		Assert.Contains("help, page mark at 3:\nHow to play (3/4)", theGame.itsScreen);
		// The page being shown is left out of the page buttons.
		Assert.Contains("can press: Help Quit Page1 Page2 Page4 Close\n", theGame.itsScreen);

		theGame.Do("press Close");
		Assert.DoesNotContain("help", theGame.itsScreen);
		// After Close, the lift works again and plays its sound.
		theGame.Do("key LiftUp");
		Assert.Contains("(sound) lift", theGame.Sounds());
	}

	[Fact]
	public void VolumeFollowsTheSliderAndComesBackAtTheNextStart()
	{
		using Game theGame = new Game(2);

		theGame.Do("slide 500");
		// The expected volume is (101^0.5 − 1) / 100, which is about 10.05 − 1 = 9.05, divided by
		// 100, giving 0.0905.
		Assert.Equal((Mathf.Pow(101.0f, 0.5f) - 1.0f) / 100.0f, AudioListener.volume, 5);

		// Restart keeps the data folder, so the slider value is read back and shown rounded as
		// 0.090.
		theGame.Restart();
		Assert.Contains("volume 500 (0.090), can slide", theGame.itsScreen);
	}

	[Fact]
	public void SavedRecordsAreCheckedAtStart()
	{
		/* an entry not below the one before is dropped, and the table saved again */
		using(Game theGame = new Game(2, 300, 200, 250, 100))
		{
			// 250 is not below 200, and the 100 after it is dropped as well: only the entries
			// before the first one out of order remain.
			Assert.Equal("0300 0200 ---- ---- ---- ---- ---- ---- ---- ----", theGame.Records);
			Assert.Equal(new int[] { 300, 200, 0, 0, 0, 0, 0, 0, 0, 0 }, theGame.Saved());
		}

		/* none saved: all empty */
		using(Game theGame = new Game(2))
		{
			Assert.Equal("---- ---- ---- ---- ---- ---- ---- ---- ---- ----", theGame.Records);
			// Ten zeros are saved, and each zero shows as "----".
			Assert.Equal(new int[10], theGame.Saved());
		}
	}

	[Fact]
	public void ClicksOnTheClickFieldsLiftAndSkid()
	{
		using Game theGame = new Game(2);
		string theLift = theGame.Field[10][1 .. 4];

		// ClickFieldR acts like a right skid, and ClickFieldU acts like a lift.
		theGame.Do("click ClickFieldR");
		Assert.Equal("^." + theLift + "..^", theGame.Field[10]);

		theGame.Do("click ClickFieldU");
		Assert.Contains("(sound) lift", theGame.Sounds());
		// The count of 24 is the 21 dealt blocks plus the 3 of the new lift, with nothing cleared.
		Assert.Equal(24, theGame.Blocks);

		theGame.Do("click ClickFieldL");
		Assert.Matches(@"^\^[A-Z]{3}\.\.\.\^$", theGame.Field[10]);
	}

	[Fact]
	public void SpritesAreCutFromTheBaseTextureAndSetAndTheVersionShows()
	{
		using Game theGame = new Game(2);
		// The block hub's grandparent is the scene root that the named objects are found under.
		Transform theScene = theGame.itsPlayer.itsScene.itsBlockHub.parent.parent;
		Sprite[] theButtons = GameSpriteProvider.GetButton();
		Button theQuit = theScene.Find("Quit").GetComponent<Button>();
		theGame.Do("press Help");

		Assert.Same(GameSpriteProvider.GetBanner(), Renderer(theScene, "GameMaster"));
		Assert.Same(GameSpriteProvider.GetFrame(), Renderer(theScene, "GameField"));
		Assert.Same(GameSpriteProvider.GetLine(), Renderer(theScene.Find("GameField"), "FieldLine"));
		Assert.Same(GameSpriteProvider.GetBack(), Renderer(theScene.Find("GameField"), "FieldBack"));
		Assert.Same(GameSpriteProvider.GetPlane(), Renderer(theScene.Find("GameField"), "FieldMask"));
		Assert.Same(GameSpriteProvider.GetBlockTable()[0], Renderer(theGame.itsPlayer.itsScene.itsBlockHub, "GameBlock00"));
		Assert.Same(GameSpriteProvider.GetRim(), Renderer(theScene, "ScreenRim"));
		Assert.Same(GameSpriteProvider.GetTgBack(), Image(theScene.Find("Toggle"), "Background"));
		Assert.Same(GameSpriteProvider.GetTgCheck(), Image(theScene.Find("Toggle").Find("Background"), "Checkmark"));
		Assert.Same(GameSpriteProvider.GetText()[3], Image(theScene, "TextLabel3"));
		Assert.Same(GameSpriteProvider.GetKnob(), Image(theScene.Find("VolumeSlider").Find("Handle Slide Area"), "Handle"));
		Assert.Same(GameSpriteProvider.GetNumber(), Image(theScene.Find("ScoreManager"), "RecordDisplayPanel"));
		Assert.Same(GameSpriteProvider.GetPageMark(), theGame.itsPlayer.itsScene.itsPageMark.GetComponent<Image>().sprite);
		Assert.Same(theButtons[8], Image(theScene, "Quit"));
		// Buttons 9 to 11 give the highlighted, pressed and disabled looks of the Quit button, and
		// button 8 gives its normal look.
		Assert.Same(theButtons[9], theQuit.spriteState.highlightedSprite);
		Assert.Same(theButtons[10], theQuit.spriteState.pressedSprite);
		Assert.Same(theButtons[11], theQuit.spriteState.disabledSprite);
		// The banner and the dead-end sprite are cut from one texture.
		Assert.Same(GameSpriteProvider.GetBanner().texture, GameSpriteProvider.GetDeadEnd().texture);
		Assert.Equal("1.0.0", theScene.Find("Version").GetComponent<Text>().text);
	}

	[Fact]
	public void SoundsPlayAtTheirMoments()
	{
		using Game theGame = new Game(201);

		theGame.Do("key LiftUp");
		// A lift clears, then blocks fall one or more times, then a second clear follows as a
		// chain.
		Assert.Matches(@"^\(sound\) lift\n\(sound\) remove\n(\(sound\) fall\n)+\(sound\) remove\n", theGame.Sounds());

		theGame.PlayToDeadEnd();
		string theSounds = theGame.Sounds();
		// A refused lift sounds "oops", and the dead-end sound is the last one heard.
		Assert.Contains("(sound) oops", theSounds);
		Assert.EndsWith("(sound) deadend\n", theSounds);
	}

	/// <summary>
	/// Takes the sprite of the SpriteRenderer on the child with that name.
	/// </summary>
	static Sprite Renderer(Transform theParent, string theName)
	{
		return theParent.Find(theName).GetComponent<SpriteRenderer>().sprite;
	}

	/// <summary>
	/// Takes the sprite of the UI Image on the child with that name.
	/// </summary>
	static Sprite Image(Transform theParent, string theName)
	{
		return theParent.Find(theName).GetComponent<Image>().sprite;
	}
};
