/*
 * Lists friends who can be invited through a FriendsScrollWindow and sends invites to the selected
 * ones. Awake finds the SocialApi before OnEnable subscribes to its invite event. Send collects
 * the selected ids and shares an "invite" notification. Its callback tells socialApi which ids
 * were chosen. A profile field change reloads the list without friends who already have invites.
 * An added-invites event refreshes the gifts scroll window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InviteTab : MonoBehaviour, ISocialTab
{
	[SerializeField] private AllButton allButton;
	[SerializeField] private Button sendButton;
    [SerializeField] private GiftsOrDemandScrollWindow giftsScrollWindow;

	private SocialApi socialApi;
    private List<FBInvitableFriendData> friendsToInvite;
	private FriendsScrollWindow friendScrollWindow;

	private void OnEnable()
	{
        Profile.instance.socialProfile.OnProfileFieldChange += OnProfileFieldChange;
        socialApi.SocialEventHandler.OnFriendsInvitesAdded += OnFriendsInvitesAdded;
    }

	private void OnDisable()
	{
        Profile.instance.socialProfile.OnProfileFieldChange -= OnProfileFieldChange;
        socialApi.SocialEventHandler.OnFriendsInvitesAdded -= OnFriendsInvitesAdded;
	}

    private void Awake()
    {
        friendScrollWindow = GetComponentInChildren<FriendsScrollWindow>();
        // Must run before OnEnable, which uses socialApi.SocialEventHandler, so the scene needs a
        // SocialApi.
        socialApi = FindObjectOfType<SocialApi>();
    }

	private void Start ()
	{
		allButton.SetState (false);
        GetFacebookFriends();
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
        var selectedFriends = friendScrollWindow.SelectedFriendsList;
        var listIds = new string[selectedFriends.Count];
        for (int i = 0; i < selectedFriends.Count; i++)
            listIds[i] = selectedFriends[i].UserData.getId();

        Debug.LogWarning("OnSendButtonClicked");

        SharingHelper.shareAsNotification("invite", listIds,
            (postId, selectedIds) =>
        {
                // Only a callback that reports at least one selected id triggers
                // notifyAboutInvitation.
                if (selectedIds != null && selectedIds.Length > 0)
                    socialApi.notifyAboutInvitation(selectedIds);
            });
    }

	public void OnAllButtonClicked()
	{
		allButton.SetState (false);
		friendScrollWindow.SelectAllFriends ();
	}

    private void GetFacebookFriends()
    {
        friendsToInvite = Profile.instance.socialProfile.fbInvitableFriends.data;
        // Duplicate entries are filtered out before the list is shown.
        friendsToInvite = SocialStaticCommands.CheckDuplicationsInList(friendsToInvite);
        // The button callback wires the send and "all" buttons to selection changes in the scroll
        // window.
        friendScrollWindow.SetupFriends(friendsToInvite, OnChangeButtonsStatus);
    }

    private void OnChangeButtonsStatus(bool isSend, bool isAllSelected)
    {
        sendButton.interactable = isSend;
        allButton.SetState(isAllSelected);
    }

    private void OnProfileFieldChange(SocialProfile profile, string fieldName, object oldValue, object newValue)
    {
        friendsToInvite = Profile.instance.socialProfile.fbInvitableFriends.data;
        var invitedFbIDs = Profile.instance.socialProfile.FbFriendsWithInviteIDs;
        // Drops friends whose id matches one in FbFriendsWithInviteIDs, comparing the long id as a
        // string, for example 123 against "123".
        if (invitedFbIDs != null)
        {
            foreach (long id in invitedFbIDs)
                for (int i = 0; i < friendsToInvite.Count; i++)
                    if (friendsToInvite[i].id == id.ToString())
                        friendsToInvite.Remove(friendsToInvite[i]);
        }

        friendsToInvite = SocialStaticCommands.CheckDuplicationsInList(friendsToInvite);
        // Setup is passed a null callback here, unlike the first load.
        friendScrollWindow.SetupFriends(friendsToInvite, null);
    }

    private void OnFriendsInvitesAdded()
    {
        giftsScrollWindow.Update();
    }
}
