/*
 * Base behaviour for the content inside a scroll window. It tracks the current tab index, keeps
 * the navigation buttons' highlight in step with that index, and raises events for tab changes,
 * closing and the end of the open animation. Subclasses fill a tab by overriding
 * initContentForTab, which InitTab calls before updating the navigation and raising OnTabChanged.
 * ChangeTab only records the index and raises OnTabShouldBeChanged, so a later ShowTab with the
 * same index does nothing and a listener must call InitTab to build the content. ChangeWindow
 * closes this window and, once its right roll finishes closing, pushes the named window on the top
 * layer after half a second.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ScrollWindowContent : MonoBehaviour
{
	public event ScrollWindowTabChangedEventHandler OnTabChanged;
	public event ScrollWindowTabChangedEventHandler OnStartClosing;
	public event ScrollWindowTabChangedEventHandler OnWindowOpenComplete;
	public event ScrollWindowTabChangedEventHandler OnTabShouldBeChanged;

	public ScrollWindowNavigation navigation;

	/// <summary>
	/// -1 means no tab has been shown yet, so the first ShowTab(0) from Start passes the inequality
	/// check.
	/// </summary>
	private int _tabIndex = -1;
	public int tabIndex
	{
		get
		{
			return _tabIndex;
		}
	}

	[HideInInspector]
	public BaseMap map;

	[HideInInspector]
	public ScrollWindow scrollWindow;

	protected object windowData;

	protected void Start ()
	{
		ShowTab(0);
	}

	public void SetActiveNavigation(bool active)
	{
		navigation.gameObject.SetActive(active);
	}

	public void WindowOpenComplete()
	{
		ResetHighlightingByTab();

		if(OnWindowOpenComplete != null)
			OnWindowOpenComplete(this);
	}

	public void SetData(object windowData)
	{
		this.windowData = windowData;
	}

	public void ShowTab(int tabIndex)
	{
		// An equal index is a no-op, so repeated calls don't rebuild the tab.
		if(_tabIndex != tabIndex)
		{
			_tabIndex = tabIndex;

			InitTab();
		}
	}

	public void StartClosing()
	{
		if(OnStartClosing != null)
			OnStartClosing(this);
	}

	private void ResetHighlightingByTab()
	{
		if(navigation != null)
		{
			for(int i = 0; i < navigation.buttons.Length; i++)
			{
				// This compares the button's index field, not its array position, so buttons
				// removed by DisableButtons don't shift which button lights up.
				navigation.buttons[i].SetHighlighted(navigation.buttons[i].index == _tabIndex);
			}
		}
	}

	public void ChangeTab(int tabIndex)
	{
		if(_tabIndex != tabIndex)
		{
			_tabIndex = tabIndex;

			// The highlight moves at once, while the content stays on the old tab until something
			// calls InitTab.
			ResetHighlightingByTab();

			if(OnTabShouldBeChanged != null)
				OnTabShouldBeChanged(this);
		}
	}

	public void InitTab()
	{
		initContentForTab(_tabIndex);

		// navigation is optional, and a window without one still gets its content and events.
		if(navigation != null)
			navigation.selectedButtonIdx = _tabIndex;

		if(OnTabChanged != null)
			OnTabChanged(this);
	}

	private IEnumerator ChangeWindowRoutine(string windowName, float delay)
	{
		yield return new WaitForSeconds(delay);

		// The content component is looked up by the same name string, so windowName must also be
		// the type name of the ScrollWindowContent subclass on the new window's content.
		ScrollWindow hScrollWindow = App.instance.windowManager.PushScrollWindow(windowName, WindowLayer.Top);
		ScrollWindowContent navClass = hScrollWindow.content.GetComponent(windowName) as ScrollWindowContent;
        // This passes on the map and links the new window back to its own content and navigation.
        navClass.map = map;
        navClass.scrollWindow = hScrollWindow;
        hScrollWindow.SetNavigation(navClass.navigation);
	}

	protected void ChangeWindow(string windowName)
	{
		scrollWindow.Close(true);

		scrollWindow.rightRoll.OnCloseComplete += (WindowRoll roll) =>
		{
			// The coroutine runs on App.instance rather than on this object, so the wait can go on
			// after this window is gone.
			App.instance.StartCoroutine(ChangeWindowRoutine(windowName, 0.5f));
		};
	}

	protected virtual void initContentForTab(int tabIndex)
	{
	}
}
