/*
 * Runs the play field, a grid six wide and twelve high indexed x + y * 6. Rows 2 to 11 are drawn
 * at y 0 to 9, and rows 0 and 1 sit under them for the lift. Input starts one of three coroutines:
 * lift, skid left or skid right. Each sets the busy flag, moves blocks and waits until no grid
 * block is busy before letting input through again. A lift pushes its three columns up a row, then
 * repeats link test, removal and falling until no cluster of four or more remains, and ends the
 * game when no lift position is left open.
 */
using UnityEngine;
using System.Collections;

//--------------------------------------------------------------
public class GameFieldController : MonoBehaviour
{
	//----------------------------------------------------------
	GameBlockController[]	itsBlocks = new GameBlockController[72];
	
	/// <summary>
	/// The first 15 entries, three of each color 0 to 4, fill the first two starting rows after a
	/// shuffle; StartGame overwrites the three 9s before they are read.
	/// </summary>
	int[]	itsRandomTable = {
				0, 1, 2, 3, 4, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4,
				9, 9, 9
			};

	[SerializeField]	GameMasterController	itsMasterController;
	[SerializeField]	ScoreManager	itsScoreManager;
	
	GameBlockPool	itsBlockPool;
	
	[SerializeField]	ClickFieldManager	itsClickField;
	
	int		itsClickStatus;
	
	/// <summary>
	/// Leftmost of the three lift columns, from 0 to 3.
	/// </summary>
	int		itsLiftPosition;
	
	bool	itsActiveFlag;
	bool	itsBusyFlag = true;
	bool	itsPauseFlag;

	bool	itsAbortRequest;

	[SerializeField]	DeadEndAction	itsDeadEndDisplay;
	
	//----------------------------------------------------------
	void Awake()
	{	
		itsBlockPool = GetComponent<GameBlockPool>();

		for(int i=0; i<72; i++)
		{
			itsBlocks[i] = null;
		}
	}
	
	//----------------------------------------------------------
	void Start()
	{
		SpriteRenderer	theRenderer;
		
		theRenderer = GetComponent<SpriteRenderer>();
		theRenderer.sprite = GameSpriteProvider.GetFrame();
		theRenderer.size = new Vector2(6.15f, 11.25f);
		
		theRenderer = transform.Find("FieldLine").GetComponent<SpriteRenderer>();
		theRenderer.sprite = GameSpriteProvider.GetLine();
		theRenderer.size = new Vector2(6.05f, 0.2f);

		theRenderer = transform.Find("FieldBack").GetComponent<SpriteRenderer>();
		theRenderer.sprite = GameSpriteProvider.GetBack();
		theRenderer.size = new Vector2(6.0f, 11.15f);
	
		theRenderer = transform.Find("FieldMask").GetComponent<SpriteRenderer>();
		theRenderer.sprite = GameSpriteProvider.GetPlane();
		theRenderer.size = new Vector2(6.0f, 0.35f);

		itsClickField.SetDelegate(OnFieldClick);
		itsClickField.SetLiftPosition(itsLiftPosition);

		itsBusyFlag = false;
		ChangeClickStatus();
	}
	
	//----------------------------------------------------------
	void ChangeClickStatus()
	{
		itsClickField.SetInteractable(!itsBusyFlag && !itsPauseFlag && itsActiveFlag);
	}
	
	//----------------------------------------------------------
	void Update()
	{
		if(!itsPauseFlag && !itsBusyFlag && itsActiveFlag && !Input.GetButton("void"))
		{
			if((itsClickStatus == 1) || Input.GetButtonDown("LiftUp"))
			{
				bool	theResult = true;
				
				// Every block in the lift columns moves up a row, so their top-row cells must be
				// empty.
				for(int i=66 + itsLiftPosition;
							i<69 + itsLiftPosition;
							i++)
				{
					if(itsBlocks[i])
					{
						theResult = false;
					}
				}
				
				if(theResult)
				{
					itsBusyFlag = true;
					ChangeClickStatus();
					StartCoroutine(LiftUpSequence());
				}
				else
				{
					AudioClipPlayer.PlayOops();
				}
			}
			else if((itsClickStatus == 2) || Input.GetButtonDown("SkidLeft"))
			{
				if(0 < itsLiftPosition)
				{
					itsBusyFlag = true;
					ChangeClickStatus();
					StartCoroutine(SkidLeftSequence());
				}
			}
			else if((itsClickStatus == 3) || Input.GetButtonDown("SkidRight"))
			{
				if(itsLiftPosition < 3)
				{
					itsBusyFlag = true;
					ChangeClickStatus();
					StartCoroutine(SkidRightSequence());
				}
			}
		}

		// Cleared each frame, so a click that comes while the field is busy or paused is dropped.
		itsClickStatus = 0;
	}
	
	//----------------------------------------------------------
	void OnFieldClick(int theClickStatus)
	{
		itsClickStatus = theClickStatus;
	}
	
	//----------------------------------------------------------
	public void StartGame()
	{
		itsActiveFlag = true;
		itsBusyFlag = true;
		ChangeClickStatus();
		
		itsAbortRequest = false;
		
		int	i;
		int	j;
		int	x, x0;
		int	y;
		
		// Swaps each of the first 15 entries with another one. Range(0, 14) gives 0 to 13, and a
		// draw of the entry's own index is turned into 14, so every other index can be picked.
		for(i=0; i<15; i++)
		{
			j = Random.Range(0, 14);
			if(i == j) j = 14;
			x = itsRandomTable[i];
			y = itsRandomTable[j];
			itsRandomTable[i] = y;
			itsRandomTable[j] = x;
		}
		
		// Entries 15 to 17, the right half of the third starting row, get a color unlike the block
		// to the left (i - 1) and the one below (i - 6).
		for(i=15; i<18; i++)
		{
			x = itsRandomTable[i - 1];
			y = itsRandomTable[i - 6];
			
			if(x == y)
			{
				j = Random.Range(0, 4);
				if(x <= j) j += 1;
			}
			else
			{
				// Picks among the three colors left by skipping both, the lower one first.
				// Example: with left 1 and below 3, draws of 0, 1 and 2 give 0, 2 and 4.
				j = Random.Range(0, 3);
				if(y < x)
				{
					x0 = x;
					x = y;
					y = x0;
				}
				if(x <= j) j += 1;
				if(y <= j) j += 1;
			}
			
			itsRandomTable[i] = j;
		}
		
		itsScoreManager.GameStart();
		StartCoroutine(StartGameSequence());
	}
	
	//----------------------------------------------------------
	IEnumerator StartGameSequence()
	{
		yield return null;
		
		GameBlockController	theBlock;
		int	theBlockId;
		
		// Starting rows fill grid rows 2 to 4, drawn at y 0 to 2.
		for(int theIndexY=0; theIndexY<3; theIndexY++)
		{
			for(int i=0; i<6; i++)
			{
				theBlock = itsBlockPool.GetBlock();
				theBlockId = i + (theIndexY + 2) * 6;
				itsBlocks[theBlockId]= theBlock;
				theBlock.PlaceBlock(i, theIndexY, itsRandomTable[i + theIndexY * 6]);
			}
			
			yield return new WaitForSeconds(0.12f);
		}
		
		// The first three lift blocks start at -2 and are lifted into grid row 1, drawn near -1.
		for(int i=0; i<3; i++)
		{
			theBlock = itsBlockPool.GetBlock();
			theBlockId = i + itsLiftPosition + 6;
			itsBlocks[theBlockId] = theBlock;
			theBlock.PlaceBlock(i + itsLiftPosition, -2, Random.Range(0, 5));
			theBlock.Lift();
		}
			
		yield return new WaitWhile(TestBlockBusy);
		yield return null;
		
		itsBusyFlag = false;
		// Ends the game here if AbortGame came while this sequence kept the field busy.
		if(itsAbortRequest && itsActiveFlag)
		{
			itsScoreManager.GameEnd();
			itsMasterController.GameDeadEnd();
			itsActiveFlag = false;
		}
		ChangeClickStatus();
	}
	
	//----------------------------------------------------------
	IEnumerator LiftUpSequence()
	{
		// First the new row and the row 1 blocks rise out of their 0.1 offset, then the whole lift
		// columns rise one row.
		LiftUpPre();
		yield return new WaitWhile(TestBlockBusy);
		
		LiftUpBody();
		yield return new WaitWhile(TestBlockBusy);
		
		itsScoreManager.ResetGeneration();
		
		// Each pass is one chain step: link test, wait for the removal sprites, clear removed
		// cells, let the rest fall and wait for them. The first pass that removes nothing ends the
		// loop.
		while(true)
		{
			yield return new WaitForSeconds(0.05f);

			itsScoreManager.NewGeneration();
			
			if(!LiftUpLinkTest())
			{
				break;
			}
			
			itsScoreManager.EndGeneration();

			yield return new WaitWhile(TestBlockBusy);
			yield return null;

			LiftUpLinkRemove();
			
			yield return null;
			
			LiftUpFallTest();
			
			// 99 marks the first sample, which only records the count. After that, each change in
			// the number of busy blocks, as falling blocks land, plays the fall sound.
			int	theBusyCount = 99;
			while(0 < theBusyCount)
			{
				int		i;
				int		n = 0;
				for(i=6; i<72; i++)
				{
					if(itsBlocks[i] && itsBlocks[i].RefBusy()) n++;
				}
				
				if(n != theBusyCount)
				{
					if(theBusyCount < 99) AudioClipPlayer.PlayFall();
					theBusyCount = n;
				}
				
				yield return null;
			}

			yield return new WaitForSeconds(0.1f);
		}
		
		// Closes the generation opened by the last pass, which broke out before its EndGeneration.
		itsScoreManager.EndGeneration();
		
		yield return null;
		LiftUpEndTest();
		
		itsBusyFlag = false;
		if(itsAbortRequest && itsActiveFlag)
		{
			itsScoreManager.GameEnd();
			itsMasterController.GameDeadEnd();
			itsActiveFlag = false;
		}
		ChangeClickStatus();
	}
		
	//----------------------------------------------------------
	void LiftUpPre()
	{
		GameBlockController	theBlock;

		// New blocks enter grid row 0 at -2. The second loop relies on row 1 of the lift columns
		// being full, which the start sequence, skids and each lift keep true.
		for(int i=itsLiftPosition; i<itsLiftPosition + 3; i++)
		{
			theBlock = itsBlockPool.GetBlock();
			itsBlocks[i] = theBlock;
			theBlock.PlaceBlock(i, -2, Random.Range(0, 5));
			theBlock.PreLift();
		}
		
		for(int i=itsLiftPosition; i<itsLiftPosition + 3; i++)
		{
			itsBlocks[i + 6].PreLift();
		}
	}
	
	//----------------------------------------------------------
	void LiftUpBody()
	{
		int	index;
		
		// Works top down so each cell is emptied upward before the cell below moves in: row 11
		// takes row 10's block before row 10 takes row 9's.
		for(int y=11; 0<y; y--)
		{
			for(int x=itsLiftPosition; x<itsLiftPosition + 3; x++)
			{
				index = x + y * 6;
				if(itsBlocks[index - 6])
				{
					itsBlocks[index] = itsBlocks[index - 6];
					itsBlocks[index].Lift();
					itsBlocks[index - 6] = null;
				}
			}
		}
		
		AudioClipPlayer.PlayLift();
	}
	
	//----------------------------------------------------------
	bool LiftUpLinkTest()
	{
		bool	theRepeatFlag = false;
		
		GameBlockController[]	theNeighbor;
		int		theSize;
		
		// Neighbors come only from rows 2 to 11, so rows under the field never join a cluster.
		for(int y=2; y<12; y++)
		{
			for(int x=0; x<6; x++)
			{
				int	theIndex = x + y * 6;
				
				if(itsBlocks[theIndex])
				{
					theNeighbor = new GameBlockController[4];
					
					if(y < 11)
					{
						theNeighbor[0] = itsBlocks[theIndex + 6];
					}
					else
					{
						theNeighbor[0] = null;
					}
					
					if(x < 5)
					{
						theNeighbor[1] = itsBlocks[theIndex + 1];
					}
					else
					{
						theNeighbor[1] = null;
					}
					
					if(2 < y)
					{
						theNeighbor[2] = itsBlocks[theIndex - 6];
					}
					else
					{
						theNeighbor[2] = null;
					}
					
					if(0 < x)
					{
						theNeighbor[3] = itsBlocks[theIndex - 1];
					}
					else
					{
						theNeighbor[3] = null;
					}
					
					itsBlocks[theIndex].LinkTestReset(theNeighbor);
				}
			}
		}
		
		// All fills finish before any removal, since LinkRemoveMain reads the size gathered on
		// each starting block.
		for(int i=12; i<72; i++)
		{
			if(itsBlocks[i]) itsBlocks[i].LinkTestMain();
		}
		
		for(int i=12; i<72; i++)
		{
			if(itsBlocks[i])
			{
				theSize = itsBlocks[i].LinkRemoveMain();
				
				if(0 < theSize)
				{
					itsScoreManager.CountRemove(theSize);
					theRepeatFlag = true;
				}
			}
		}
		
		return	theRepeatFlag;
	}
	
	//----------------------------------------------------------
	void LiftUpLinkRemove()
	{
		for(int i=12; i<72; i++)
		{
			// Removed blocks are inactive and already back in the pool, so only their cells are
			// cleared.
			if(itsBlocks[i] && !itsBlocks[i].RefActive())
			{
				itsBlocks[i] = null;
			}
		}
		
		AudioClipPlayer.PlayRemove();
	}
	
	//----------------------------------------------------------
	void LiftUpFallTest()
	{
		for(int x=0; x<6; x++)
		{
			int	i;
			// theY is the next free row from the bottom. Example: blocks in rows 2, 5 and 6 end in
			// rows 2, 3 and 4, the upper two each falling 2.
			int	theY = 2;
			
			for(int y=2; y<12; y++)
			{
				i = x + y * 6;
				
				if(itsBlocks[i])
				{
					if(theY < y)
					{
						int	theTargetIndex = x + theY * 6;
						
						itsBlocks[theTargetIndex] = itsBlocks[i];
						itsBlocks[theTargetIndex].Fall(y - theY);
						itsBlocks[i] = null;
					}
					
					theY++;
				}
			}
		}
	}
	
	//----------------------------------------------------------
	void LiftUpEndTest()
	{
		int	theFreeCount = 0;
		
		// Play goes on only if the top row has three adjacent free cells, since each such run is
		// one of the four lift positions.
		for(int i=66;
				i<72;
				i++)
		{
			if(itsBlocks[i]) theFreeCount = 0;
			else
			{
				theFreeCount++;
				if(3 <= theFreeCount) break;
			}
		}
		
		if(theFreeCount < 3)
		{
			itsScoreManager.GameEnd();
			itsMasterController.GameDeadEnd();
			itsDeadEndDisplay.SetMessage(1);
			itsActiveFlag = false;
			ChangeClickStatus();
		}
	}
		
	//----------------------------------------------------------
	IEnumerator SkidLeftSequence()
	{
		itsLiftPosition--;
		
		// Runs left to right so each cell is read before it is overwritten. Example: moving from
		// position 2 to 1, cells 7, 8 and 9 take 8, 9 and 10, and 10 is cleared.
		for(int i=itsLiftPosition; i<itsLiftPosition+3; i++)
		{
			itsBlocks[i + 6] = itsBlocks[i + 6 + 1];
			itsBlocks[i + 6].SkidLeft();
		}
		itsBlocks[itsLiftPosition + 9] = null;

		yield return new WaitWhile(TestBlockBusy);
		yield return null;
		
		itsClickField.SetLiftPosition(itsLiftPosition);
		
		itsBusyFlag = false;
		if(itsAbortRequest && itsActiveFlag)
		{
			itsScoreManager.GameEnd();
			itsMasterController.GameDeadEnd();
			itsActiveFlag = false;
		}
		ChangeClickStatus();
	}
			
	//----------------------------------------------------------
	IEnumerator SkidRightSequence()
	{
		itsLiftPosition++;
		
		// Runs right to left for the same reason. Example: moving from 1 to 2, cells 10, 9 and 8
		// take 9, 8 and 7, and 7 is cleared.
		for(int i=itsLiftPosition + 2; itsLiftPosition<=i; i--)
		{
			itsBlocks[i + 6] = itsBlocks[i + 6 - 1];
			itsBlocks[i + 6].SkidRight();
		}
		itsBlocks[itsLiftPosition + 5] = null;

		yield return new WaitWhile(TestBlockBusy);
		yield return null;
		
		itsClickField.SetLiftPosition(itsLiftPosition);
		
		itsBusyFlag = false;
		if(itsAbortRequest && itsActiveFlag)
		{
			itsScoreManager.GameEnd();
			itsMasterController.GameDeadEnd();
			itsActiveFlag = false;
		}
		ChangeClickStatus();
	}

	//----------------------------------------------------------
	public void CleanField()
	{
		for(int i=0; i<72; i++)
		{
			if(itsBlocks[i])
			{
				itsBlocks[i].RemoveBlock();
				itsBlocks[i] = null;
			}
		}
		
		itsDeadEndDisplay.SetMessage(0);
	}
	
	//----------------------------------------------------------
	public void PauseGame(bool theValue)
	{
		itsPauseFlag = theValue;
		ChangeClickStatus();
	}
	
	//----------------------------------------------------------
	public void AbortGame()
	{
		if(itsActiveFlag)
		{
			itsAbortRequest = true;
			
			itsDeadEndDisplay.SetMessage(2);
			
			// When the field is idle the game ends now; otherwise the running sequence ends it.
			if(!itsBusyFlag)
			{
				itsScoreManager.GameEnd();
				itsMasterController.GameDeadEnd();
				itsActiveFlag = false;
				ChangeClickStatus();
			}
		}
	}

	//----------------------------------------------------------
	bool TestBlockBusy()
	{
		bool	theBusyFlag = false;
			
		for(int i=0; i<72; i++)
		{
			if(itsBlocks[i] && itsBlocks[i].RefBusy())
			{
				theBusyFlag = true;
				break;
			}
		}
		
		return	theBusyFlag;
	}
}
