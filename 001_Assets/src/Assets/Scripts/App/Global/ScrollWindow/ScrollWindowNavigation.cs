/*
 * Runs the row of navigation buttons for a scroll window. It forwards button presses as
 * OnButtonPress with a sound, shows buttons one by one and hides them in reverse, and can remove
 * or toggle buttons. Show and Hide stagger their work with Invoke at 0.3 second steps and share
 * the buttonIdx cursor, which each ShowButton or HideButton call moves by one. When the button at
 * position 0 finishes hiding, the whole object is deactivated and OnHideComplete is raised.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollWindowNavigation : MonoBehaviour
{
	private ScrollWindowContent scrollWindowParent;

	public event NavigationButtonEventHandler OnButtonPress;
	public event ScrollWindowNavigationEventHandler OnHideComplete;

	public GameObject[] buttonContainers;
	public NavigationButton[] buttons;
	public GameObject[] icons;

	[SerializeField]
	private GameObject additionalIcons;

	/// <summary>
	/// This is the cursor into buttons for the staggered Invoke calls; Show counts it up from 0 and
	/// Hide counts it down from the last position.
	/// </summary>
	private int buttonIdx = 0;

	private int mSelectedButtonIdx = -1;

	public int selectedButtonIdx
	{
		get
		{
			return mSelectedButtonIdx;
		}
		set
		{
			if(mSelectedButtonIdx != value)
				mSelectedButtonIdx = value;
		}
	}

	void Start()
	{
		for(int i = 0; i < buttons.Length; i++)
			buttons[i].OnPress += OnNavigationButtonPress;

		// This does nothing when additionalIcons is unassigned.
		HideAdditionalIcon();
	}

	public void ShowAdditionalIcon()
	{
		additionalIcons.SetActive(true);
	}

	public void HideAdditionalIcon()
	{
		if(additionalIcons)
			additionalIcons.SetActive(false);
	}

	public void Show()
	{
		buttonIdx = 0;

		for(int i = 0; i < buttons.Length; i++)
        {
			// Invoke calls by method name, so each ShowButton call takes the next button in order;
			// with three buttons they appear at 0, 0.3 and 0.6 seconds.
			Invoke("ShowButton", i * 0.3f);
        }

        SoundManager.instance.playEffect(SoundID.navigationPanelShow);
	}

	public void DisableButtons(int[] btnIndexes)
	{
		List<NavigationButton> bufButtons = new List<NavigationButton>();
		bufButtons.AddRange(buttons);

		for(int i = 0; i < btnIndexes.Length; i++)
		{
			// Buttons are matched by their index field, not by array position.
			NavigationButton currentButton = bufButtons.Find((NavigationButton idx) => {return idx.index == btnIndexes[i];});
			// This moves the button's last child 35 units along world forward and hides the
			// button's parent container.
			currentButton.transform.GetChild(currentButton.transform.childCount - 1).transform.position += Vector3.forward * 35f;
			currentButton.gameObject.transform.parent.gameObject.SetActive(false);
			bufButtons.Remove(currentButton);
		}

		// The array is replaced by the shorter list, so later positions and Length exclude the
		// removed buttons.
		buttons = bufButtons.ToArray();
	}

	private void ShowButton()
	{
		buttons[buttonIdx].Show();
		buttonIdx++;
	}

	public void Hide()
	{
		// CancelInvoke drops any ShowButton calls still pending, so a hide during the show
		// sequence does not interleave with it.
		CancelInvoke();
		buttonIdx = buttons.Length - 1;

		// The delays are the same i * 0.3 steps as in Show, but the cursor starts at the end, so
		// the last button hides first.
		for(int i = buttons.Length - 1; i >= 0; i--)
			Invoke("HideButton", i * 0.3f);
	}

	private void HideButton()
	{
		if(buttonIdx == 0)
			buttons[buttonIdx].OnHideComplete += OnNavigationButtonHideComplete;

		buttons[buttonIdx].Hide();
		buttonIdx--;
	}

	private void OnNavigationButtonPress(NavigationButton button)
	{
		if(OnButtonPress != null)
			OnButtonPress(button);

        SoundManager.instance.playEffect(SoundID.navigationButtonPress);
	}

	private void OnNavigationButtonHideComplete(NavigationButton button)
	{
		gameObject.SetActive(false);

		if(OnHideComplete != null)
			OnHideComplete();
	}

	public void SetButtonVisible(int buttonId, bool visible)
	{
		// Out-of-range values are ignored; buttonId is an array position, not a button's index
		// field.
		if(buttonId < 0 || buttonId >= buttons.Length)
			return;

		if(buttons[buttonId].isVisible != visible)
		{
			buttons[buttonId].isVisible = visible;

			if(buttons[buttonId].isVisible)
				buttons[buttonId].Show();
			else
				buttons[buttonId].Hide();
		}
	}
}
