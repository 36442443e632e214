/*
 * Shows a window whose content panel spans the gap between two animated rolls. Start subscribes to
 * the right roll's events and the close button, then opens both rolls. Only the right roll's
 * events show or hide the content and pop the window, and it is popped once that roll finishes
 * closing.
 */
using UnityEngine;

public class HeroesWindow : MonoBehaviour 
{
	public WindowRoll leftRoll;
	public WindowRoll rightRoll;
	public WindowRollCloseButton closeButton;
	public Transform leftRollTransform;
	public Transform rightRollTransform;
	public Transform leftMarker;
	public Transform rightMarker;
	public Transform content;
	private bool shown = false;

	void Awake() 
	{
	}

	// Use this for initialization
	void Start () 
	{
		content.gameObject.SetActive(false);
		rightRoll.OnRollOutStart += OnRollOutStart;
		rightRoll.OnRollInComplete += OnRollInComplete;
		rightRoll.OnOpenComplete += OnOpenComplete;
		rightRoll.OnCloseComplete += OnCloseComplete;
		closeButton.OnPress += OnCloseButtonPress;
		
		leftRoll.Open();
		rightRoll.Open();
	}
	
	private void OnRollOutStart(WindowRoll windowRoll)
	{
		content.gameObject.SetActive(true);
	}
	
	private void OnRollInComplete(WindowRoll windowRoll)
	{
		content.gameObject.SetActive(false);
	}
	
	private void OnOpenComplete(WindowRoll windowRoll)
	{
		shown = true;
	}
	
	private void OnCloseComplete(WindowRoll windowRoll)
	{
		WindowManager.PopWindow(gameObject, "PopTypeClose");
	}
	
	public void OnCloseButtonPress(WindowRollCloseButton button)
	{
		// Presses are ignored until the open completes. Clearing shown before closing makes
		// repeated presses during the close do nothing.
		if(!shown) return;
		
		shown = false;
		leftRoll.Close();
		rightRoll.Close();
	}
	
	private void Update()
	{
		leftMarker.position = leftRollTransform.position;
		rightMarker.position = rightRollTransform.position;
		// Width is the absolute difference of the markers' local x after they copy the roll
		// positions; for example, -200 and 150 give 350.
		RectTransformUtils.SetWidth((RectTransform)content, Mathf.Abs(rightMarker.localPosition.x - leftMarker.localPosition.x));
	}
}
