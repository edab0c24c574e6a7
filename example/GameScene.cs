/*
 * Builds the game's object tree in code under one root that stays inactive while components are
 * added and their references are filled in, either through public fields or by reflection into
 * private serialized fields. The root is activated only at the end, so each component on an active
 * object wakes after its references exist. The constructor also keeps transforms, buttons, click
 * fields and the slider in public fields, which Player reads to print the screen and to turn typed
 * commands into clicks, presses and slider moves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;




/// <summary>
/// the game's scene as Unity would load it: built inactive, the references set that the inspector gives,
/// then activated
/// </summary>
public class GameScene
{
	/* what the player reads and works */

	public Transform itsBlockHub;
	public Transform itsScorePanel;
	/// <summary>
	/// Holds the ten record displays that the constructor fills, RecordDisplay0 to RecordDisplay9,
	/// in the order Player prints them.
	/// </summary>
	public Transform[] itsRecordPanels = new Transform[10];
	public GameObject itsDeadEnd;
	public GameObject itsHelp;
	public GameObject itsHelpContents;
	public Text itsHelpText;
	public Transform itsPageMark;
	public Slider itsVolumeSlider;
	/// <summary>
	/// Keyed by the name given to MakeButton: Start, Help, Quit, Page1 to Page4 and Close. A
	/// repeated name would replace the earlier entry.
	/// </summary>
	public Dictionary<string, Button> itsButtons = new Dictionary<string, Button>();
	/// <summary>
	/// Keyed by name: ClickFieldU, ClickFieldL and ClickFieldR, which the click command looks up.
	/// </summary>
	public Dictionary<string, Transform> itsClickFields = new Dictionary<string, Transform>();




	/// <summary>
	/// builds the scene and activates it: Awake and OnEnable run
	/// </summary>
	public GameScene()
	{
		GameObject theRoot = new GameObject("Scene");
		Transform theScene = theRoot.transform;

		// Deactivating first means AddComponent below wakes nothing, because no new object under
		// the root is active in the hierarchy.
		theRoot.SetActive(false);

		/* camera and art */
		Make("Main Camera", theScene, 0.0f, 0.0f, -10.0f, typeof(Camera)).GetComponent<Camera>().orthographicSize = 6.0f;
		Set(Make("GameSpriteProvider", theScene, typeof(GameSpriteProvider)).GetComponent<GameSpriteProvider>(),
				"itsBaseTexture", new Texture2D(512, 512));
		GameMasterController theMaster = Make("GameMaster", theScene, typeof(SpriteRenderer),
				typeof(GameMasterController), typeof(MouseClickDispatcher)).GetComponent<GameMasterController>();

		/* sounds */
		AudioClipPlayer theAudio = Make("AudioClipPlayer", theScene, typeof(AudioSource), typeof(AudioClipPlayer))
				.GetComponent<AudioClipPlayer>();
		// Each name yields two fields, for example "Lift" sets itsLiftClip to a clip named "lift"
		// and itsLiftVolume to 1.
		foreach(string theClip in new string[] { "Lift", "Remove", "Fall", "Oops", "DeadEnd" })
		{
			Set(theAudio, "its" + theClip + "Clip", AudioClip.Create(theClip.ToLower(), 1, 1, 44100, false));
			Set(theAudio, "its" + theClip + "Volume", 1.0f);
		}
		AudioVolumeManager theVolume = Make("AudioVolumeManager", theScene, typeof(AudioVolumeManager))
				.GetComponent<AudioVolumeManager>();
		Set(theVolume, "itsPrefsKey", "AudioVolume");
		// A position on the 0 to 1000 range that the volume slider uses below.
		Set(theVolume, "itsDefaultPosition", 800);

		/* click fields: in front of the field; the manager's own collider in front of them; before the field */
		GameObject theClickField = Make("ClickField", theScene, -2.5f, -4.5f, -2.0f, typeof(ClickFieldManager),
				typeof(BoxCollider2D));
		// The collider's centre is the object's place plus the offset: (-2.5 + 2.5, -4.5 + 4)
		// gives (0, -0.5), spanning 8 wide and 11 high.
		SetBox(theClickField, 2.5f, 4.0f, 8.0f, 11.0f);
		// ClickFieldL and ClickFieldR hang under this object, so their world positions follow its
		// local position.
		Transform theSlider = Make("ClickFieldSlider", theClickField.transform, 0.0f, 0.0f, 1.0f).transform;
		MakeClickField("ClickFieldU", theClickField.transform, 2.5f, 4.5f, 1.0f, 6.0f, 10.0f);
		MakeClickField("ClickFieldL", theSlider, -1.0f, -1.0f, 0.0f, 1.0f, 1.0f);
		// ClickField has the same local offset as GameBlockHub, so in block coordinates L sits at
		// column -1 and R at column 3, both on row -1, the lift row.
		MakeClickField("ClickFieldR", theSlider, 3.0f, -1.0f, 0.0f, 1.0f, 1.0f);

		/* the field, its blocks made from a prefab outside the scene */
		GameObject theField = Make("GameField", theScene, typeof(SpriteRenderer), typeof(GameFieldController),
				typeof(GameBlockPool));
		Make("FieldLine", theField.transform, typeof(SpriteRenderer));
		Make("FieldBack", theField.transform, typeof(SpriteRenderer));
		Make("FieldMask", theField.transform, typeof(SpriteRenderer));
		itsBlockHub = Make("GameBlockHub", theField.transform, -2.5f, -4.5f, 0.0f).transform;
		// Made at the scene root and inactive, so its components never wake. It is only handed to
		// GameBlockPool as the block to copy.
		GameObject thePrefab = new GameObject("GameBlock");
		thePrefab.SetActive(false);
		thePrefab.AddComponent<SpriteRenderer>();
		thePrefab.AddComponent<GameBlockController>();
		// Player.Field finds this child by name on each block to read its colour.
		Make("BlockColor", thePrefab.transform, typeof(SpriteRenderer));
		Set(theField.GetComponent<GameBlockPool>(), "itsBlockPrefab", thePrefab);

		/* score and records */
		GameObject theScore = Make("ScoreManager", theScene, typeof(ScoreManager), typeof(UserDataManager),
				typeof(NumberDisplaySetup));
		// Player.Digits reads the four digit images under this panel.
		itsScorePanel = MakeNumberDisplay("ScoreDisplayPanel", theScore.transform, typeof(Image), typeof(NumberFrameSetup));
		Transform theRecordPanel = Make("RecordDisplayPanel", theScore.transform, typeof(Image), typeof(NumberFrameSetup))
				.transform;
		NumberDisplay[] theRecords = new NumberDisplay[10];
		for(int theIndex = 0; theIndex < 10; theIndex ++)
		{
			itsRecordPanels[theIndex] = MakeNumberDisplay("RecordDisplay" + theIndex, theRecordPanel);
			theRecords[theIndex] = itsRecordPanels[theIndex].GetComponent<NumberDisplay>();
		}
		Set(theScore.GetComponent<ScoreManager>(), "itsScoreDisplay", itsScorePanel.GetComponent<NumberDisplay>());
		// Passes the same ten NumberDisplay components, in panel order.
		Set(theScore.GetComponent<ScoreManager>(), "itsRecordDisplay", theRecords);

		/* dead-end message */
		itsDeadEnd = Make("DeadEnd", theScene, typeof(SpriteRenderer), typeof(DeadEndAction));
		Make("DeadEndMsg", itsDeadEnd.transform, typeof(SpriteRenderer));
		// Because its own flag is off, activating the root skips this subtree, so DeadEndAction
		// does not wake at load.
		itsDeadEnd.SetActive(false);

		/* volume slider */
		GameObject theVolumeSlider = Make("VolumeSlider", theScene, typeof(Slider), typeof(AudioVolumeSettingSd),
				typeof(SliderImageSetup));
		itsVolumeSlider = theVolumeSlider.GetComponent<Slider>();
		itsVolumeSlider.maxValue = 1000.0f;
		itsVolumeSlider.wholeNumbers = true;
		// Starts unusable, so the slide command is refused until the slider is made interactable.
		itsVolumeSlider.interactable = false;
		Set(theVolumeSlider.GetComponent<AudioVolumeSettingSd>(), "itsAudioVolumeManager", theVolume);
		Make("Handle", Make("Handle Slide Area", theVolumeSlider.transform).transform, typeof(Image));

		/* buttons */
		theMaster.itsStartButton = MakeButton("Start", theScene, theMaster.CommandStart, 0);
		theMaster.itsHelpButton = MakeButton("Help", theScene, theMaster.CommandHelp, 1);
		theMaster.itsQuitButton = MakeButton("Quit", theScene, theMaster.CommandQuit, 2);

		/* help */
		itsHelp = Make("Help", theScene, typeof(HelpManager));
		HelpManager theHelp = itsHelp.GetComponent<HelpManager>();
		GameObject theHelpPanel = Make("HelpPanel", itsHelp.transform, typeof(Image));
		theHelpPanel.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		itsHelpContents = Make("HelpContents", theHelpPanel.transform);
		itsHelpText = Make("HelpText", itsHelpContents.transform, typeof(Text)).GetComponent<Text>();
		// Each help page file must exist under Assets/Texts beside the program, or
		// File.ReadAllText throws and construction stops.
		for(int theIndex = 0; theIndex < 4; theIndex ++)
		{
			// A copy per pass is needed because the for loop's variable is shared, so without it
			// every page button would call MovePage(4).
			int thePage = theIndex;
			theHelp.itsHelpText[theIndex] = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Assets",
					"Texts", "Help" + theIndex + ".txt")));
			theHelp.itsPageButton[theIndex] = MakeButton("Page" + (theIndex + 1), itsHelpContents.transform,
					() => theHelp.MovePage(thePage), -1);
		}
		theHelp.itsCloseButton = MakeButton("Close", itsHelpContents.transform, theHelp.CloseHelp, -1);
		// Starts at x = -90, which Player.Screen maps back as -90 / 60 + 1.5 = 0, plus 1, giving
		// page 1.
		itsPageMark = Make("PageMark", itsHelpContents.transform, -1.5f * 60.0f, -200.0f + 1.0f, 0.0f, typeof(Image),
				typeof(PageMarkSetup)).transform;
		theHelp.itsDisplayText = itsHelpText;
		theHelp.itsPageMark = itsPageMark;
		// Both start off, so HelpManager does not wake at load.
		itsHelpContents.SetActive(false);
		itsHelp.SetActive(false);

		/* screen dressing */
		Make("ScreenRim", theScene, typeof(SpriteRenderer), typeof(ScreenRimSetup));
		Make("Checkmark", Make("Background", Make("Toggle", theScene, typeof(ToggleImageSetup)).transform,
				typeof(Image)).transform, typeof(Image));
		for(int theIndex = 0; theIndex < 4; theIndex ++)
		{
			Set(Make("TextLabel" + theIndex, theScene, typeof(Image), typeof(TextSpriteSetup))
					.GetComponent<TextSpriteSetup>(), "itsSpriteIndex", theIndex);
		}
		Make("Version", theScene, typeof(Text), typeof(VersionDisplayAction));

		/* the master's references */
		theMaster.itsGameField = theField.GetComponent<GameFieldController>();
		theMaster.itsHelp = itsHelp;
		theMaster.itsAudioVolumeSetting = theVolumeSlider.GetComponent<AudioVolumeSettingSd>();
		GameFieldController theFieldController = theField.GetComponent<GameFieldController>();
		Set(theFieldController, "itsMasterController", theMaster);
		Set(theFieldController, "itsScoreManager", theScore.GetComponent<ScoreManager>());
		Set(theFieldController, "itsClickField", theClickField.GetComponent<ClickFieldManager>());
		Set(theFieldController, "itsDeadEndDisplay", itsDeadEnd.GetComponent<DeadEndAction>());

		/* load */
		theRoot.SetActive(true);
	}

	/// <summary>
	/// an object under a parent, with components
	/// </summary>
	static GameObject Make(string theName, Transform theParent, params Type[] theTypes)
	{
		GameObject theObject = new GameObject(theName);

		// Setting the parent first makes activeInHierarchy false under the inactive root. Added to
		// an active object, each component would wake before the caller could set its fields.
		theObject.transform.parent = theParent;
		foreach(Type theType in theTypes)
		{
			theObject.AddComponent(theType);
		}
		return theObject;
	}

	/// <summary>
	/// an object under a parent at a local position, with components
	/// </summary>
	static GameObject Make(string theName, Transform theParent, float theX, float theY, float theZ,
			params Type[] theTypes)
	{
		GameObject theObject = Make(theName, theParent, theTypes);

		theObject.transform.localPosition = new Vector3(theX, theY, theZ);
		return theObject;
	}

	/// <summary>
	/// sets a serialized field, as the inspector does
	/// </summary>
	static void Set(Component theTarget, string theField, object theValue)
	{
		// Only finds instance fields that are not public and are declared on the component's own
		// type. For any other name, GetField returns null and the call throws.
		theTarget.GetType().GetField(theField, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(theTarget,
				theValue);
	}

	static void SetBox(GameObject theObject, float theX, float theY, float theWidth, float theHeight)
	{
		BoxCollider2D theBox = theObject.GetComponent<BoxCollider2D>();

		// The offset is relative to the object's own position.
		theBox.offset = new Vector2(theX, theY);
		theBox.size = new Vector2(theWidth, theHeight);
	}

	/// <summary>
	/// a click field centred on its place, behind the manager's collider
	/// </summary>
	void MakeClickField(string theName, Transform theParent, float theX, float theY, float theZ, float theWidth,
			float theHeight)
	{
		// MouseClickDispatcher on GameMaster finds this collider under the mouse and calls
		// ReceiveClick on the MouseClickReceiver here.
		GameObject theObject = Make(theName, theParent, theX, theY, theZ, typeof(ClickFieldAction),
				typeof(MouseClickReceiver), typeof(BoxCollider2D));

		SetBox(theObject, 0.0f, 0.0f, theWidth, theHeight);
		itsClickFields[theName] = theObject.transform;
	}

	/// <summary>
	/// a number display of four digit images
	/// </summary>
	static Transform MakeNumberDisplay(string theName, Transform theParent, params Type[] theTypes)
	{
		GameObject theObject = Make(theName, theParent, theTypes);

		// Its Awake collects the child images, so it finds all four digits only because waking
		// waits until the root is activated, after the loop below has added them.
		theObject.AddComponent<NumberDisplay>();
		for(int theIndex = 0; theIndex < 4; theIndex ++)
		{
			Make("Digit" + theIndex, theObject.transform, typeof(Image));
		}
		return theObject.transform;
	}

	/// <summary>
	/// a button, not usable at first; a sprite index of 0 or more sets it up from the button table
	/// </summary>
	UiButtonSwitcher MakeButton(string theName, Transform theParent, Action theClick, int theSpriteIndex)
	{
		GameObject theObject = Make(theName, theParent, typeof(Button), typeof(Image), typeof(UiButtonSwitcher));
		Button theButton = theObject.GetComponent<Button>();

		// Every button starts unusable, and Player's press command refuses it until it becomes
		// interactable.
		theButton.interactable = false;
		theButton.onClick.AddListener(theClick);
		// The help buttons pass -1 and get no sprite setup.
		if(0 <= theSpriteIndex)
		{
			Set(theObject.AddComponent<ButtonSpriteSetup>(), "itsSpriteIndex", theSpriteIndex);
		}
		itsButtons[theName] = theButton;
		// GameMasterController keeps this switcher for Start, Help and Quit.
		return theObject.GetComponent<UiButtonSwitcher>();
	}
};
