/*
 * Pushes the player's best sea distance to a social service and requests friends' distances. Start
 * runs this only when online, the Facebook sync id is nonzero and the user is logged in. After a
 * short delay it loads friends if needed, then connects the network protocol. Once connected, it
 * authorizes the social API and sends the records a second later. OnDestroy removes the three
 * event handlers it added.
 */
using System.Security.Cryptography;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShipYardSocialRecordsUpdater : MonoBehaviour
{
	[SerializeField]
	private SocialApi socialApi;
	private NetProtocol protocol;

	void Start()
	{
		if (Reachability.isOnline()) {
			ConnectToSocialNetwork ();
		}
	}

	private void ConnectToSocialNetwork()
	{
		if (Profile.instance.socialProfile.facebookSyncId == 0 || !SocialManager.instance.IsLoggedIn) {
			return;
		}

		StartCoroutine (AuthAfterLogin ());
	}

	private IEnumerator AuthAfterLogin()
	{
		yield return new WaitForSeconds (0.5f);

		if (SocialManager.instance.IsLoggedIn && !SocialManager.instance.IsFriendsLoaded) {
			SocialManager.instance.LoadFriends ();
			// Auth waits for the friends list when it isn't loaded yet; otherwise it runs
			// immediately.
			SocialManager.instance.OnFriendsLoaded += Auth;
		} else {
			Auth ();
		}
	}

	private void Auth()
	{
		protocol = NetProtocol.instance;
		protocol.OnStatusChangedEvent += OnStatusChangedEvent;

		// When the protocol is already connected, the status event won't fire again, so the
		// handler is called directly with true.
		if (!protocol.isConnected)
			protocol.connect ();
		else
			OnStatusChangedEvent (true);

		socialApi.SocialEventHandler.OnErrorRecieved += OnErrorRecieved;
	}

	private void OnStatusChangedEvent(bool isConnected){
		// Checking authorization keeps repeated status events from reinitializing the API and
		// resending records.
		if (isConnected && !socialApi.isAuthorized) {
			socialApi.init (protocol);
			StartCoroutine (UpdateRecords ());
		}
	}

	private IEnumerator UpdateRecords()
	{
		yield return new WaitForSeconds (1f);

		// Login and authorization are checked again because either may change during the
		// one-second wait.
		if (SocialManager.instance.IsLoggedIn && socialApi.isAuthorized) {	
			socialApi.getFriendsSeadistance ();
			socialApi.updateMySeaDistance(Profile.instance.maxSeaDistance);
		} else {
			Debug.LogError ("Can't update records");
		}
	}

	private void OnErrorRecieved()
	{
		Debug.LogError ("OnErrorRecieved");
	}

	void OnDestroy()
	{
		socialApi.SocialEventHandler.OnErrorRecieved -= OnErrorRecieved;

		// protocol stays null unless Auth ran.
		if (protocol != null) {
			protocol.OnStatusChangedEvent -= OnStatusChangedEvent;
		}

		SocialManager.instance.OnFriendsLoaded -= Auth;
	}
}
