/*
 * Builds a selectable list of friends who can receive a gift and sends gifts to the ones picked.
 * It creates one item per server friend marked gift-available whose user data the profile can
 * find, and parents each item under the scroll content. Each selection change rebuilds the
 * selected list and updates the send and "all" buttons. While the tab is enabled, any profile
 * field change destroys and rebuilds the items. GetSocialApi must be called before the send button
 * is used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GiftsTab : ScrollWindowContentWithArrows, ISocialTab
{
	[SerializeField] private SocialFriendItem friendItemPrefab;
	[SerializeField] private AllButton allButton;
	[SerializeField] private Button sendButton;

	private SocialApi socialApi;
	/// <summary>
	/// Page size: with more than this many friends, scrolling is turned on and the arrows track
	/// pages.
	/// </summary>
	private const int friendsPerPage = 6;
	private List<SocialFriendItem> friendList = new List<SocialFriendItem>();
	private List<SocialFriendItem> selectedFriendsList = new List<SocialFriendItem>();

	/// <summary>
	/// Subscribes only while enabled, so a hidden tab does not rebuild its items on profile
	/// changes.
	/// </summary>
	private void OnEnable()
	{
        base.OnEnable();
        Profile.instance.socialProfile.OnProfileFieldChange += OnProfileFieldChange;
    }

	private void OnDisable()
	{
        base.OnDisable();
        Profile.instance.socialProfile.OnProfileFieldChange -= OnProfileFieldChange;
    }

	new private void Start ()
	{
	    base.Start();

        allButton.SetState(false);
        SetFacebookFriends();
	}

	public void GetSocialApi(SocialApi socApi)
	{
		socialApi = socApi;
	}

	public void SetActive(bool isActive)
	{
		gameObject.SetActive (isActive);
	}

	public void OnSendButtonClicked()
	{
		// Copies the user data of the selected items, in list order, into the array passed to
		// sendGiftsToUsers.
		var fbUserData = new BasicUserData[selectedFriendsList.Count];
		for (int i = 0; i < selectedFriendsList.Count; i++)
			fbUserData[i] = selectedFriendsList[i].UserData;
		socialApi.sendGiftsToUsers (fbUserData);
	}

	public void OnAllButtonClicked()
	{
		// Every item becomes selected, so the "all" button is switched off here.
		allButton.SetState (false);
		foreach (SocialFriendItem item in friendList)
			item.IsSelected = true;
	}

    protected void OnScrollValueChange()
    {
        var friendsCount = friendList.Count;
        // Page count by ceiling division, for example 13 friends gives (12 / 6) + 1 = 3; 0 friends
        // gives 1, because -1 / 6 truncates to 0.
        var maxPages = (friendsCount - 1) / friendsPerPage + 1;
        // Maps the normalized position 0..1 to pages 1..maxPages, for example 0.5 with 3 pages
        // rounds 0.5 * 2 + 1 to page 2.
        int currPage = (int)Mathf.Round((scroll.horizontalNormalizedPosition * (-1 + maxPages)) + 1);
        PageChanged(currPage, maxPages);
        HideArrowsIfScrollStops();
    }

    void SetFacebookFriends()
    {
        foreach (var serverFriend in Profile.instance.socialProfile.serverFriends)
        {
            // Friends whose gift is not available get no item.
            if (!serverFriend.IsGiftAvailable) continue;

            var fbUserData = Profile.instance.socialProfile.getFriendById(serverFriend.ID);
            // A server friend without matching user data is logged and skipped rather than shown
            // empty.
            if (fbUserData == null)
            {
                Debug.LogErrorFormat("friend data not found for id={0}", serverFriend.ID);
                continue;
            }
            SocialFriendItem friendItem;
            GameObject friendItemObject = Instantiate(friendItemPrefab.gameObject) as GameObject; 
            friendItem = friendItemObject.GetComponent<SocialFriendItem>();
            friendItem.Setup (fbUserData);
            // Each item reports selection changes here, which keeps selectedFriendsList and the
            // buttons current.
            friendItem.ChangeSelection += OnChangeSelection;
            friendItem.TransformComponent.SetParent ((Transform)scroll.content);
            // Resets the scale after reparenting so the item shows at its prefab size inside the
            // content.
            friendItem.TransformComponent.localScale = Vector3.one;
            friendList.Add(friendItem);
        }
        StartCoroutine(ScrollAfterWait());
    }

    IEnumerator ScrollAfterWait()
    {
        yield return new WaitForSeconds(0.1f);
        // Scrolling stays off when every friend fits on one page, for example 6 or fewer items.
        scroll.enabled = friendList.Count > friendsPerPage;
    }

	void OnChangeSelection ()
	{
		selectedFriendsList = friendList.FindAll(FindSelectedPredicate);
		// The "all" button stays active until every item is selected; with no items, 0 == 0 turns
		// it off.
		bool isNotSelectedAll = (selectedFriendsList.Count == friendList.Count) ? false : true;
        bool isSelected = (selectedFriendsList.Count > 0) ? true : false;
        sendButton.interactable = isSelected;
        allButton.SetState(isNotSelectedAll);
	}

	private bool FindSelectedPredicate(SocialFriendItem item)
	{
		if (item.IsSelected)
			return true;
		return false;
	}

    private void PageChanged(int page, int pages)
    {
        ChangeArrowsStatus(page, pages);
    }

    private void OnProfileFieldChange(SocialProfile profile, string fieldName, object oldValue, object newValue)
    {
        // Destroys the old items before building new ones, so the list holds no duplicates.
        RemoveOldData();
        SetFacebookFriends();
        OnChangeSelection();
    }

    private void RemoveOldData()
    {
        foreach (var item in friendList)
        {
            Destroy(item.gameObject);
        }
        foreach (var item in selectedFriendsList)
        {
            Destroy(item.gameObject);
        }
        friendList.RemoveRange(0, friendList.Count);
        selectedFriendsList.RemoveRange(0, selectedFriendsList.Count);
    }
}
