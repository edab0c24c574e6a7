/*
 * Animates one pooled block and takes part in the field's cluster search. Each move first changes
 * an integer target cell and sets the busy flag. A coroutine then steps the drawn position toward
 * that cell each frame, snaps to it and clears the flag, which the field polls to know when all
 * motion has ended. The link methods flood-fill same-colored neighbors into clusters. Removal then
 * spreads along the link flags, shows a sprite for the joined sides and returns the block to its
 * pool.
 */
using UnityEngine;
using System.Collections;

//--------------------------------------------------------------
public class GameBlockController : MonoBehaviour
{
	//----------------------------------------------------------
	static readonly Color[] itsColorTable = {
		new Color(0.0f, 0.53333f, 1.0f),
		new Color(1.0f, 0.0f, 0.0f),
		new Color(0.93333f, 0.93333f, 0.93333f),
		new Color(0.2f, 0.2f, 0.2f),
		new Color(1.0f, 0.8f, 0.0f),
	};
	
	//----------------------------------------------------------
	static readonly Vector2	itsBlockSize = new Vector2(1.0f, 1.0f);
	
	/// <summary>
	/// Speeds are in cells per second, scaled by Time.deltaTime; itsRemoveDelay is how long, in
	/// seconds, a matched block stays shown before removal.
	/// </summary>
	static readonly float	itsLiftSpeed = 4.0f;
	static readonly float	itsRestSpeed = 1.0f;
	static readonly float	itsFallSpeed = 15.0f;
	static readonly float	itsSkidSpeed = 12.0f;
	static readonly float	itsRemoveDelay = 0.2f;

	//----------------------------------------------------------
	Transform		itsTransform;
	
	SpriteRenderer	itsBlockRenderer;
	SpriteRenderer	itsColorRenderer;
	
	GameBlockPool	itsOwner;
	int				itsBlockId;
	
	int				itsColor;
	
	/// <summary>
	/// Target is the whole-number cell a move ends on; current is the drawn position, which lags it
	/// during a move or sits 0.1 below it on rows under zero.
	/// </summary>
	Vector3Int		itsBasePosition;
	Vector3Int		itsTargetPosition;
	Vector3			itsCurrentPosition;
	
	Sprite[]		itsSprites;
	
	/// <summary>
	/// Slots follow the field's order, 0 up, 1 right, 2 down, 3 left, so (d + 2) % 4 is the
	/// opposite side; a link flag marks a same-colored neighbor.
	/// </summary>
	GameBlockController[] itsNeighbor = new GameBlockController[4];
	bool[]		itsLinkFlag = new bool[4];
	
	/// <summary>
	/// -1 means not yet reached by a fill; the size is only kept on the block that started its
	/// cluster.
	/// </summary>
	int				itsClusterId;
	int				itsClusterSize;
	
	bool			itsActiveFlag;
	bool			itsBusyFlag;
	
	//----------------------------------------------------------
	public void Setup(GameBlockPool theOwner, int theId)
	{
		itsOwner = theOwner;
		itsBlockId = theId;
		
		// Parks each idle block at its own spot, x equal to its id, five rows under row zero.
		itsBasePosition = new Vector3Int(itsBlockId, -5, 0);
		itsCurrentPosition = itsBasePosition;
		
		itsTransform = transform;
		itsTransform.localPosition = itsCurrentPosition;
		
		itsSprites = GameSpriteProvider.GetBlockTable();

		itsBlockRenderer = GetComponent<SpriteRenderer>();
		SetSprite(0);

		itsColorRenderer = itsTransform.Find("BlockColor").GetComponent<SpriteRenderer>();
		itsColorRenderer.sprite = GameSpriteProvider.GetColor();
		itsColorRenderer.size = itsBlockSize;
	}
	
	//----------------------------------------------------------
	void SetSprite(int theIndex)
	{
		itsBlockRenderer.sprite = itsSprites[theIndex];
		itsBlockRenderer.size = itsBlockSize;
	}
	
	//----------------------------------------------------------
	public void Lift()
	{
		itsBusyFlag = true;
		
		itsTargetPosition.y++;
		StartCoroutine("LiftSequence");
	}
	
	IEnumerator LiftSequence()
	{
		float	theTargetY = itsTargetPosition.y;
		float	theCurrentY = itsCurrentPosition.y;
		
		while(theCurrentY < theTargetY)
		{
			yield return null;
			theCurrentY += itsLiftSpeed * Time.deltaTime;
			itsCurrentPosition.y = theCurrentY;
			
			itsTransform.localPosition = itsCurrentPosition;
		}
		
		itsCurrentPosition = itsTargetPosition;
		itsTransform.localPosition = itsCurrentPosition;
		
		// Still under row zero, so the block sinks 0.1 at the slower rest speed. Example: placed
		// at -2 (drawn at -2.1), Lift rises to -1 in about 0.28 s, then sinks to about -1.1.
		if(theTargetY < 0.0f)
		{
			yield return null;
			theTargetY -= 0.1f;
			
			while(theTargetY < theCurrentY)
			{
				yield return null;
				theCurrentY -= itsRestSpeed * Time.deltaTime;
				itsCurrentPosition.y = theCurrentY;
				
				itsTransform.localPosition = itsCurrentPosition;
			}
		}

		itsBusyFlag = false;
	}
	
	//----------------------------------------------------------
	public void PreLift()
	{
		// Leaves the target as it is, so the block only rises out of the 0.1 offset of rows under
		// zero; at row zero or above it does not move.
		itsBusyFlag = true;
		StartCoroutine("PreLiftSequence");
	}
	
	IEnumerator PreLiftSequence()
	{
		float	theTargetY = itsTargetPosition.y;
		float	theCurrentY = itsCurrentPosition.y;
		
		while(theCurrentY < theTargetY)
		{
			yield return null;
			theCurrentY += itsLiftSpeed * Time.deltaTime;
			itsCurrentPosition.y = theCurrentY;
			
			itsTransform.localPosition = itsCurrentPosition;
		}
		
		itsCurrentPosition = itsTargetPosition;
		itsTransform.localPosition = itsCurrentPosition;

		itsBusyFlag = false;
	}

	//----------------------------------------------------------
	public void Fall(int theDistance)
	{
		itsBusyFlag = true;
		
		// The caller passes the gap down to the landing row; the coroutine snaps to the exact cell
		// at the end.
		itsTargetPosition.y -= theDistance;
		StartCoroutine("FallSequence");
	}
	
	IEnumerator FallSequence()
	{
		float	theTargetY = itsTargetPosition.y;
		float	theCurrentY = itsCurrentPosition.y;
		
		while(theTargetY < theCurrentY)
		{
			yield return null;
			theCurrentY -= itsFallSpeed * Time.deltaTime;
			itsCurrentPosition.y = theCurrentY;
			
			itsTransform.localPosition = itsCurrentPosition;
		}
		
		itsCurrentPosition = itsTargetPosition;
		itsTransform.localPosition = itsCurrentPosition;

		itsBusyFlag = false;
	}
	
	//----------------------------------------------------------
	public void SkidLeft()
	{
		itsBusyFlag = true;
		
		itsTargetPosition.x--;
		StartCoroutine("SkidLeftSequence");
	}
	
	IEnumerator SkidLeftSequence()
	{
		float	theTargetX = itsTargetPosition.x;
		float	theCurrentX = itsCurrentPosition.x;

		while(theTargetX < theCurrentX)
		{
			yield return null;
			theCurrentX -= itsSkidSpeed * Time.deltaTime;
			itsCurrentPosition.x = theCurrentX;
			
			itsTransform.localPosition = itsCurrentPosition;
		}
		
		itsCurrentPosition = itsTargetPosition;
		// The snap set a whole-number cell, so a block skidding along a row under zero gets its
		// 0.1 offset back.
		if(itsCurrentPosition.y < 0.0f)
		{
			itsCurrentPosition.y -= 0.1f;
		}
		itsTransform.localPosition = itsCurrentPosition;

		itsBusyFlag = false;
	}
	
	//----------------------------------------------------------
	public void SkidRight()
	{
		itsBusyFlag = true;
		
		itsTargetPosition.x++;
		StartCoroutine("SkidRightSequence");
	}
	
	IEnumerator SkidRightSequence()
	{
		float	theTargetX = itsTargetPosition.x;
		float	theCurrentX = itsCurrentPosition.x;

		while(theCurrentX < theTargetX)
		{
			yield return null;
			theCurrentX += itsSkidSpeed * Time.deltaTime;
			itsCurrentPosition.x = theCurrentX;
			
			itsTransform.localPosition = itsCurrentPosition;
		}
		
		itsCurrentPosition = itsTargetPosition;
		if(itsCurrentPosition.y < 0.0f)
		{
			itsCurrentPosition.y -= 0.1f;
		}
		itsTransform.localPosition = itsCurrentPosition;

		itsBusyFlag = false;
	}

	//----------------------------------------------------------
	public void PlaceBlock(int thePosX, int thePosY, int theColor)
	{
		itsColor = theColor;
		// The table has five entries, so colors run 0 to 4.
		itsColorRenderer.color = itsColorTable[itsColor];

		// Clears a joined-sides sprite left from this block's last removal.
		SetSprite(0);
		
		itsTargetPosition = new Vector3Int(thePosX, thePosY, 0);
		itsCurrentPosition = new Vector3(
				thePosX,
				(thePosY < 0) ? thePosY - 0.1f : thePosY,
				0.0f);
		
		itsTransform.localPosition = itsCurrentPosition;
		
		itsActiveFlag = true;
	}
	
	//----------------------------------------------------------
	public void RemoveBlock()
	{
		// Busy is left as it is; RemoveSequence clears it a frame later.
		itsTargetPosition = itsBasePosition;
		itsCurrentPosition = itsTargetPosition;
		
		itsTransform.localPosition = itsCurrentPosition;
		
		itsOwner.BlockRemoved(itsBlockId);
		
		itsActiveFlag = false;
	}
	
	//----------------------------------------------------------
	public void LinkTestReset(GameBlockController[] theNeighbor)
	{
		// Must run on every field block before any LinkTestMain, because the fill treats cluster
		// id -1 as unvisited.
		for(int i=0; i<4; i++)
		{
			itsNeighbor[i] = theNeighbor[i];
			itsLinkFlag[i] = false;
		}
		
		itsClusterId = -1;
		itsClusterSize = 0;
	}
	
	//----------------------------------------------------------
	public void LinkTestMain()
	{
		if(itsClusterId < 0)
		{
			itsClusterId = itsBlockId;
			itsClusterSize = 1;
			
			int	i;
			int	theSize;
			
			for(i=0; i<4; i++)
			{
				if(itsNeighbor[i])
				{
					// Gets -1 for another color, 0 for a same-colored block already claimed, or
					// the count of blocks newly claimed through that side; only -1 leaves the side
					// unlinked.
					theSize = itsNeighbor[i].LinkTestSub(i, itsColor, itsClusterId);
					
					if(0 <= theSize)
					{
						itsLinkFlag[i] = true;
						itsClusterSize += theSize;
					}
					else
					{
						itsLinkFlag[i] = false;
					}
				}
				else
				{
					itsLinkFlag[i] = false;
				}
			}
		}
	}
	
	//----------------------------------------------------------
	int LinkTestSub(int theDirection, int theColor, int theCluster)
	{
		int	theSize = -1;
		
		if(theColor == itsColor)
		{
			// Already claimed: the side is linked but not counted again, which ends the recursion
			// where a cluster loops.
			if(0 <= itsClusterId)
			{
				theSize = 0;
			}
			else
			{
				theSize = 1;
				
				itsClusterId = theCluster;
				
				int	i;
				int	theRecSize;
				
				for(i=0; i<4; i++)
				{
					// The side facing the caller is linked without calling back into it; when this
					// block is reached by a move right (1), that side is left (3).
					if(i == (theDirection + 2) % 4)
					{
						itsLinkFlag[i] = true;
					}
					else if(itsNeighbor[i])
					{
						theRecSize = itsNeighbor[i].LinkTestSub(i, itsColor, theCluster);
						
						if(0 <= theRecSize)
						{
							itsLinkFlag[i] = true;
							theSize += theRecSize;
						}
						else
						{
							itsLinkFlag[i] = false;
						}
					}
					else
					{
						itsLinkFlag[i] = false;
					}
				}
			}
		}
		
		return	theSize;
	}
	
	//----------------------------------------------------------
	public int LinkRemoveMain()
	{
		int	theSize = 0;
		
		// Only the block that started the fill holds the cluster size; clusters of four or more
		// are removed, and smaller ones give 0.
		if((itsBlockId == itsClusterId) && (4 <= itsClusterSize))
		{
			theSize = itsClusterSize;
			
			itsBusyFlag = true;
			StartCoroutine("RemoveSequence");
			
			for(int i=0; i<4; i++)
			{
				if(itsLinkFlag[i])
				{
					itsNeighbor[i].LinkRemoveSub(i, itsClusterId);
				}
			}
		}
		
		return	theSize;
	}
		
	//----------------------------------------------------------
	void LinkRemoveSub(int theDirection, int theCluster)
	{
		// Busy doubles as a visited mark, so a block reached again by another path, the starting
		// block included, is not removed twice.
		if((theCluster == itsClusterId) && !itsBusyFlag)
		{
			itsBusyFlag = true;
			StartCoroutine("RemoveSequence");
			
			for(int i=0; i<4; i++)
			{
				if((i != (theDirection + 2) % 4) && itsLinkFlag[i])
				{
					itsNeighbor[i].LinkRemoveSub(i, theCluster);
				}
			}
		}
	}
	
	//----------------------------------------------------------
	IEnumerator RemoveSequence()
	{
		yield return null;
		
		int	theIndex = 0;
		
		// Packs the link flags into a four-bit index from 0 to 15, bit i for side i. Example: up
		// (0) and left (3) linked gives 1 + 8 = 9.
		for(int i=3; 0<=i; i--)
		{
			theIndex *= 2;
			if(itsLinkFlag[i])
			{
				theIndex += 1;
			}
		}
		
		SetSprite(theIndex);
		
		yield return new WaitForSeconds(itsRemoveDelay);
		
		RemoveBlock();
		
		yield return null;
		itsBusyFlag = false;
	}

	//----------------------------------------------------------
	public bool RefActive()
	{
		return	itsActiveFlag;
	}
	
	//----------------------------------------------------------
	public bool RefBusy()
	{
		return	itsBusyFlag;
	}
}
