/*
 * Collects the play field's three clickable child areas and reports their clicks as one integer
 * code to a single listener: 1 for the up area, and 2 and 3 for the left and right areas carried
 * on a slider. The slider is moved sideways to follow the lift's column. The manager's own
 * collider is switched as the interactive state changes.
 */
using UnityEngine;

//--------------------------------------------------------------
public class ClickFieldManager : MonoBehaviour
{
	//----------------------------------------------------------
	System.Action<int>		itsClickSignal;
	
	BoxCollider2D	itsCollider;

	Transform		itsSlider;
	Vector3			itsSliderPosition;

	//----------------------------------------------------------
	void Awake()
	{
		itsCollider = GetComponent<BoxCollider2D>();
	}
	
	//----------------------------------------------------------
	void Start()
	{
		Transform	theParent;
		
		ClickFieldAction	theController;
		Transform			theTransform;
		
		ClickFieldAction	theLeftController;
		ClickFieldAction	theRightController;
		
		theParent = transform;

		theTransform = theParent.Find("ClickFieldU");
		theController = theTransform.GetComponent<ClickFieldAction>();
		
		theTransform = theParent.Find("ClickFieldSlider");
		theLeftController = theTransform.Find("ClickFieldL").GetComponent<ClickFieldAction>();
		theRightController = theTransform.Find("ClickFieldR").GetComponent<ClickFieldAction>();
		
		theController.SetDelegate(OnUpClick);
		theLeftController.SetDelegate(OnLeftClick);
		theRightController.SetDelegate(OnRightClick);
		
		itsSlider = theTransform;
		// Kept so later moves change only x and leave the slider's y and z as placed in the scene.
		itsSliderPosition = itsSlider.localPosition;
	}
	
	//----------------------------------------------------------
	public void SetDelegate(System.Action<int> theClickSignal)
	{
		itsClickSignal = theClickSignal;
	}
	
	//----------------------------------------------------------
	public void SetLiftPosition(int thePosition)
	{
		// The field keeps its lift position between 0 and 3, so the slider x takes whole values in
		// that range.
		itsSliderPosition.x = thePosition;
		itsSlider.localPosition = itsSliderPosition;
	}
	
	//----------------------------------------------------------
	public void SetInteractable(bool theValue)
	{
		// The collider is on while input is off and off while input is on.
		itsCollider.enabled = !theValue;
	}
	
	//----------------------------------------------------------
	void OnUpClick()
	{
		itsClickSignal(1);
	}
	
	//----------------------------------------------------------
	void OnLeftClick()
	{
		itsClickSignal(2);
	}
	
	//----------------------------------------------------------
	void OnRightClick()
	{
		itsClickSignal(3);
	}
}
