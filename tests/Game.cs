using System;
using System.IO;
using UnityEngine;
using Xunit;

/* the stand-in's scene and time are one for the process: tests run one at a time */
[assembly: CollectionBehavior(DisableTestParallelization = true)]




/// <summary>
/// the player's scene in a fresh data folder, its random numbers seeded, the sounds caught
/// </summary>
public class Game : IDisposable
{
	public Player itsPlayer;
	/// <summary>
	/// a new folder for each game, so saved records and settings never carry over; Dispose deletes
	/// it
	/// </summary>
	public string itsDataPath = Path.Combine(Path.GetTempPath(), "BlockPuzzleTest" + Guid.NewGuid().ToString("N"));
	public string itsScreen;
	StringWriter itsOutput = new StringWriter();
	TextWriter itsConsole = Console.Out;




	/// <summary>
	/// loads the scene and runs the opening; theRecords are saved before when given
	/// </summary>
	public Game(int theSeed, params int[] theRecords)
	{
		// set before the records are written and the player is made, so both use the test folder
		Application.persistentDataPath = itsDataPath;
		if(0 < theRecords.Length)
		{
			new UserDataManager().WriteBytes(Pack(theRecords));
		}
		Console.SetOut(itsOutput);
		itsPlayer = new Player();
		// seeded before Settle runs the opening, so one seed gives the same game every time
		UnityEngine.Random.InitState(theSeed);
		Settle();
	}

	/// <summary>
	/// a new start of the program on the same data folder
	/// </summary>
	public void Restart()
	{
		itsPlayer = new Player();
		Settle();
	}

	/// <summary>
	/// runs the game until it settles and reads the screen
	/// </summary>
	public void Settle()
	{
		itsPlayer.Settle();
		itsScreen = itsPlayer.Screen();
	}

	public string Do(string theCommand)
	{
		itsScreen = itsPlayer.Command(theCommand);
		return itsScreen;
	}

	/// <summary>
	/// sounds and prints since the last call
	/// </summary>
	public string Sounds()
	{
		string theText = itsOutput.ToString();
		itsOutput.GetStringBuilder().Clear();
		return theText;
	}

	public string[] Field => itsPlayer.Field();

	/// <summary>
	/// drops free cells, walls and lift ends: "|.RB..|" counts 2
	/// </summary>
	public int Blocks => string.Concat(Field).Replace(".", "").Replace("|", "").Replace("^", "").Length;

	/// <summary>
	/// the records as the screen shows them
	/// </summary>
	public string Records => itsScreen.Substring(itsScreen.IndexOf("records") + 8, 49);

	/// <summary>
	/// the records as saved
	/// </summary>
	public int[] Saved()
	{
		byte[] theBytes = new UserDataManager().ReadBytes();
		int[] theRecords = new int[10];
		for(int theIndex = 0; theIndex < 10; theIndex ++)
		{
			theRecords[theIndex] = BitArrayUtil.GetInt(theBytes, theIndex * 14, 14);
		}
		return theRecords;
	}

	public static byte[] Pack(int[] theRecords)
	{
		// ten 14-bit records take 140 of the 144 bits; each holds 0 - 16383
		byte[] theBytes = new byte[18];
		for(int theIndex = 0; theIndex < theRecords.Length; theIndex ++)
		{
			BitArrayUtil.SetInt(theBytes, theIndex * 14, 14, theRecords[theIndex]);
		}
		return theBytes;
	}

	/// <summary>
	/// lifts where the lift is; when that is refused, skids under three free top cells; until the game ends
	/// </summary>
	public void PlayToDeadEnd()
	{
		// at most 200 turns, so a game that never ends still stops
		for(int theTurn = 0; (theTurn < 200) && ! itsScreen.Contains("DEAD END"); theTurn ++)
		{
			string[] theBefore = Field;
			Do("key LiftUp");
			if(string.Concat(theBefore) == string.Concat(Field))
			{
				// the string index less the wall is the column: "|B...BB|" gives 1
				int theTarget = Math.Min(Field[0].IndexOf("...") - 1, 3);
				int theLift = Field[10].IndexOfAny("BRWKY".ToCharArray()) - 1;
				for(int theSkid = theLift; theSkid != theTarget; theSkid += Math.Sign(theTarget - theSkid))
				{
					Do((theTarget < theSkid) ? "key SkidLeft" : "key SkidRight");
				}
			}
		}
	}

	public void Dispose()
	{
		Console.SetOut(itsConsole);
		Directory.Delete(itsDataPath, true);
	}
};
