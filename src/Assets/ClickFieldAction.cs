/*
 * Turns a click from the MouseClickReceiver on the same object into a parameterless callback and
 * ignores which mouse button was pressed.
 */
using UnityEngine;

//--------------------------------------------------------------
public class ClickFieldAction : MonoBehaviour
{
	//----------------------------------------------------------
	System.Action itsMouseClickSignal;

	//----------------------------------------------------------
	void Start()
	{
		GetComponent<MouseClickReceiver>().SetDelegate(OnReceiverClick);
	}

	//----------------------------------------------------------
	public void SetDelegate(System.Action theMouseClickSignal)
	{
		// Must be set before the first click arrives, since OnReceiverClick invokes it without a
		// check.
		itsMouseClickSignal = theMouseClickSignal;
	}
	
	//----------------------------------------------------------
	void OnReceiverClick(int theButton)
	{
		itsMouseClickSignal();
	}
}
