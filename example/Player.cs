using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;




/// <summary>
/// the engine's part: runs the scene's frames, takes typed commands and shows the screen as a renderer would
/// </summary>
public class Player
{
	/// <summary>
	/// block colours, as the block renderers show them
	/// </summary>
	static readonly (Color, char)[] itsColorLetters = {
		(new Color(0.0f, 0.53333f, 1.0f), 'B'),
		(new Color(1.0f, 0.0f, 0.0f), 'R'),
		(new Color(0.93333f, 0.93333f, 0.93333f), 'W'),
		(new Color(0.2f, 0.2f, 0.2f), 'K'),
		(new Color(1.0f, 0.8f, 0.0f), 'Y'),
	};

	/// <summary>
	/// the loaded scene
	/// </summary>
	public GameScene itsScene;

	/// <summary>
	/// Application.Quit was called
	/// </summary>
	bool itsQuitFlag;




	/// <summary>
	/// loads the scene
	/// </summary>
	public Player()
	{
		PlayerLoop.Reset();
		Application.quitting += () => itsQuitFlag = true;
		itsScene = new GameScene();
	}

	/// <summary>
	/// the game has quit
	/// </summary>
	public bool RefQuit()
	{
		return itsQuitFlag;
	}

	/// <summary>
	/// runs one command, lets the game settle, and returns the screen
	/// </summary>
	public string Command(string theLine)
	{
		string[] theWords = theLine.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string theName = (theWords.Length < 2) ? "" : theWords[1].Trim();
		string theReply = "";

		switch((theWords.Length == 0) ? "" : theWords[0])
		{
			case "key":
				Input.PressButton(theName);
				break;
			case "click":
				if(itsScene.itsClickFields.TryGetValue(theName, out Transform theField))
				{
					Input.PressMouseButton(0, Camera.main.WorldToScreenPoint(theField.position));
				}
				else
				{
					theReply = "no click field " + theName + "\n";
				}
				break;
			case "press":
				if(itsScene.itsButtons.TryGetValue(theName, out Button theButton) && IsUsable(theButton))
				{
					theButton.onClick.Invoke();
				}
				else
				{
					theReply = theName + " can't be pressed now\n";
				}
				break;
			case "slide":
				if(IsUsable(itsScene.itsVolumeSlider) && float.TryParse(theName, out float theValue))
				{
					itsScene.itsVolumeSlider.value = theValue;
				}
				else
				{
					theReply = "the volume can't be moved now\n";
				}
				break;
			case "wait":
				RunSeconds(float.TryParse(theName, out float theSeconds) ? theSeconds : 0.0f);
				break;
			default:
				theReply = "commands: key NAME, click NAME, press NAME, slide N, wait SECONDS\n";
				break;
		}
		Settle();
		return theReply + Screen();
	}

	/// <summary>
	/// runs the frames of some seconds
	/// </summary>
	public void RunSeconds(float theSeconds)
	{
		for(int theFrame = 0; (theFrame < theSeconds / Time.deltaTime) && ! itsQuitFlag; theFrame ++)
		{
			PlayerLoop.RunFrame();
		}
	}

	/// <summary>
	/// runs frames until the screen has stood still for a second, at most a minute
	/// </summary>
	public void Settle()
	{
		string theScreen = Screen();
		int theStill = 0;

		for(int theFrame = 0; (theFrame < 3600) && (theStill < 60) && ! itsQuitFlag; theFrame ++)
		{
			PlayerLoop.RunFrame();
			string theNext = Screen();
			theStill = (theNext == theScreen) ? theStill + 1 : 0;
			theScreen = theNext;
		}
	}

	/// <summary>
	/// what the screen shows
	/// </summary>
	public string Screen()
	{
		StringBuilder theText = new StringBuilder();

		/* score and records */
		theText.Append("score ").Append(Digits(itsScene.itsScorePanel)).Append("   records");
		foreach(Transform thePanel in itsScene.itsRecordPanels)
		{
			theText.Append(' ').Append(Digits(thePanel));
		}
		theText.Append('\n');

		/* field, top row first, then the lift */
		foreach(string theRow in Field())
		{
			theText.Append(theRow).Append('\n');
		}

		/* messages */
		if(itsScene.itsDeadEnd.activeInHierarchy)
		{
			theText.Append((itsScene.itsDeadEnd.transform.Find("DeadEndMsg").GetComponent<SpriteRenderer>().sprite ==
					GameSpriteProvider.GetDeadEnd()) ? "DEAD END\n" : "ABORTED\n");
		}
		if(itsScene.itsHelpContents.activeInHierarchy)
		{
			int thePage = Mathf.RoundToInt(itsScene.itsPageMark.localPosition.x / 60.0f + 1.5f) + 1;
			theText.Append("help, page mark at ").Append(thePage).Append(":\n").Append(itsScene.itsHelpText.text);
		}

		/* controls */
		theText.Append("can press:");
		foreach(var theButton in itsScene.itsButtons)
		{
			if(IsUsable(theButton.Value))
			{
				theText.Append(' ').Append(theButton.Key);
			}
		}
		theText.Append("\nvolume ").Append(itsScene.itsVolumeSlider.value).Append(" (")
				.Append(AudioListener.volume.ToString("0.000")).Append(IsUsable(itsScene.itsVolumeSlider) ?
				"), can slide\n" : ")\n");
		if(itsQuitFlag)
		{
			theText.Append("the game has quit\n");
		}
		return theText.ToString();
	}

	/// <summary>
	/// the field's rows from the top (y 9) down to the lift (y -1): a letter a block colour, '.' for none
	/// </summary>
	public string[] Field()
	{
		char[][] theCells = new char[11][];
		string[] theRows = new string[11];

		for(int theRow = 0; theRow < 11; theRow ++)
		{
			theCells[theRow] = "......".ToCharArray();
		}
		for(int theIndex = 0; theIndex < itsScene.itsBlockHub.childCount; theIndex ++)
		{
			Transform theBlock = itsScene.itsBlockHub.GetChild(theIndex);
			int theX = Mathf.RoundToInt(theBlock.localPosition.x);
			int theY = Mathf.RoundToInt(theBlock.localPosition.y);

			if((0 <= theX) && (theX < 6) && (-1 <= theY) && (theY < 10))
			{
				Color theColor = theBlock.Find("BlockColor").GetComponent<SpriteRenderer>().color;
				theCells[9 - theY][theX] = Array.Find(itsColorLetters, theEntry => theEntry.Item1.Equals(theColor)).Item2;
			}
		}
		for(int theRow = 0; theRow < 11; theRow ++)
		{
			theRows[theRow] = ((theRow < 10) ? "|" : "^") + new string(theCells[theRow]) + ((theRow < 10) ? "|" : "^");
		}
		return theRows;
	}

	/// <summary>
	/// the digits that a number display's images show; '-' where one shows none
	/// </summary>
	static string Digits(Transform thePanel)
	{
		StringBuilder theDigits = new StringBuilder();

		for(int theIndex = 0; theIndex < thePanel.childCount; theIndex ++)
		{
			Image theImage = thePanel.GetChild(theIndex).GetComponent<Image>();
			int theDigit = Array.IndexOf(GameSpriteProvider.GetDigit(), theImage.sprite);

			theDigits.Append((theImage.enabled && (0 <= theDigit) && (theDigit < 10)) ? (char)('0' + theDigit) : '-');
		}
		return theDigits.ToString();
	}

	static bool IsUsable(Selectable theControl)
	{
		return theControl.interactable && theControl.gameObject.activeInHierarchy;
	}
};
