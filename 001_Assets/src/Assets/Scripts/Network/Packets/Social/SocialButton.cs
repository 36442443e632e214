/*
 * Runs the social button. It hides itself on non-mobile platforms and opens the connecting panel
 * in three cases: when friends load, one second after start if daily gifts can be shown while
 * logged in, or on a click while logged in. A click while logged out shows the start panel
 * instead.
 */
using System.Collections;
using UnityEngine;

public class SocialButton : MonoBehaviour
{
	/// <summary>
	/// When set, this skips the next connecting panel show, and ShowConnectingPanel then resets it
	/// to false.
	/// </summary>
	public static bool dontShowWindow = false;

	private void Start()
	{
		if (!FBEngine.isMobile())
		{
			base.gameObject.SetActive(value: false);
		}
		SocialManager.instance.OnFriendsLoaded += ShowConnectingPanel;
		StartCoroutine(CheckGiftsForShow());
	}

	private IEnumerator CheckGiftsForShow()
	{
		yield return new WaitForSeconds(1f);
		if (SocialDailyGiftsWindow.CanShow() && SocialManager.instance.IsLoggedIn)
		{
			SocialDailyGiftsWindow.UpdateLastGiftsDate();
			ShowConnectingPanel();
		}
	}

	public void OnButtonClicked()
	{
		// Clicks are ignored while an info panel or a scroll window is open.
		if (InfoPanelsManager.instance.IsInfoPanel)
		{
			return;
		}
		if (ScrollWindow.instance != null)
		{
			return;
		}
		if (SocialManager.instance.IsLoggedIn)
		{
			ShowConnectingPanel();
			return;
		}
		SocialStartPanel socialStartPanel = Object.FindObjectOfType<SocialStartPanel>();
		if (socialStartPanel == null)
		{
			InfoPanelsManager.instance.ShowInfoPanel("SocialStartPanel", base.gameObject.transform, false, false);
		}
	}

	private void ShowConnectingPanel()
	{
		SocialConnectingPanel socialConnectingPanel = Object.FindObjectOfType<SocialConnectingPanel>();
		if (!dontShowWindow && socialConnectingPanel == null)
		{
			InfoPanelsManager.instance.ShowInfoPanel("SocialConnectingPanel", base.gameObject.transform, false, false);
		}
		dontShowWindow = false;
	}

	public void ShowDisconnectPanel()
	{
		StartCoroutine(ShowPanelAfterDelay(0.2f));
	}

	private IEnumerator ShowPanelAfterDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		// After the delay, the connecting panel is shown first and the disconnected status is
		// reported after it.
		ShowConnectingPanel();
		SendDisconnect();
	}

	private void SendDisconnect()
	{
		NetProtocol.instance.OnStatusChangedEvent(false);
	}

	private void OnDestroy()
	{
		// Unsubscribing stops the singleton's event from calling into this destroyed button.
		SocialManager.instance.OnFriendsLoaded -= ShowConnectingPanel;
	}
}
