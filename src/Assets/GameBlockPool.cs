/*
 * Creates 64 blocks once at Start and hands them out from a circular queue of free block ids, so
 * blocks are reused rather than created during play. GetBlock takes the id at the head, and
 * BlockRemoved appends a returned id at the tail, so ids come back out in the order they were
 * freed.
 */
using UnityEngine;

//--------------------------------------------------------------
public class GameBlockPool : MonoBehaviour
{
	//----------------------------------------------------------
	[SerializeField]	GameObject	itsBlockPrefab;
	
	//----------------------------------------------------------
	GameBlockController[]	itsBlocks = new GameBlockController[64];
	int[]					itsQueue = new int[64];
	int						itsQueueTop;
	int						itsQueueEnd;
	
	//----------------------------------------------------------
	void Start()
	{
		Transform			theParent;
		GameObject			theObject;
		GameBlockController	theController;
		
		theParent = transform.Find("GameBlockHub");
		
		for(int i=0; i<64; i++)
		{
			theObject = Instantiate(itsBlockPrefab);
			theObject.name = "GameBlock" + (i.ToString("D2"));
			theController = theObject.GetComponent<GameBlockController>();
			theController.transform.parent = theParent;
			theController.Setup(this, i);
			
			itsBlocks[i] = theController;
			itsQueue[i] = i;			
		}
	}
	
	//----------------------------------------------------------
	public GameBlockController GetBlock()
	{
		GameBlockController	theController;
		
		theController = itsBlocks[itsQueue[itsQueueTop]];
		// -1 marks a slot whose id is out on the field.
		itsQueue[itsQueueTop] = -1;
		
		itsQueueTop = (itsQueueTop + 1) % 64;
		
		return	theController;
	}
	
	//----------------------------------------------------------
	public void BlockRemoved(int theIndex)
	{
		itsQueue[itsQueueEnd] = theIndex;
		itsQueueEnd = (itsQueueEnd + 1) % 64;
	}
}
