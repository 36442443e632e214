/*
 * Keeps the player's social profile in step with Facebook. Handlers registered in OnEnable get the
 * local user's data and friend lists from FBEngine's dispatcher. The user data is copied into the
 * profile once the profile is initialized, polling each second until then, and that copy starts
 * the friend loads whose results come back through the same dispatcher. Update counts down a delay
 * and then tries one automatic login.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FacebookConnect : MonoBehaviour
{
	/// <summary>
	/// Seconds left before the automatic login attempt; Start sets it to 4.
	/// </summary>
	private float _timeToSuggestLogin;

	private FBUserData _localUserData;
	private FBFriendList _friendList = new FBFriendList();
	private FBInvitableFriendList _invitableFriendList = new FBInvitableFriendList();

	private bool _isClientInitialized;

	private SocialProfile _socialProfile;

	public FBUserData getLocalUserData()
	{
		return _localUserData;
	}

	public FBFriendList getFriendList()
	{
		return _friendList;
	}

	public FBInvitableFriendList getInvitableFriendList()
	{
		return _invitableFriendList;
	}

	private static FacebookConnect __instance;
	/// <summary>
	/// Created on first access by adding the component to App's game object.
	/// </summary>
	public static FacebookConnect instance
	{
		get
		{
			if (__instance == null)
				__instance = App.instance.gameObject.AddComponent<FacebookConnect>();
			return __instance;
		}
	}

	#region system_methods

	private void OnEnable()
	{
		FBEngine.dispatcher.addEventListener(FBEngine.FBEvents.LocalUserDataRecieved, OnLocalUserDataRecieved);
		FBEngine.dispatcher.addEventListener(FBEngine.FBEvents.FacebookFriendsLoaded, OnFriendsDataRecieved);
	}

	private void OnDisable()
	{
		FBEngine.dispatcher.removeEventListener(FBEngine.FBEvents.LocalUserDataRecieved, OnLocalUserDataRecieved);
		FBEngine.dispatcher.removeEventListener(FBEngine.FBEvents.FacebookFriendsLoaded, OnFriendsDataRecieved);
	}

	private void Start()
	{
		_timeToSuggestLogin = 4f;

		_socialProfile = Profile.instance.socialProfile;
	}

	private void Update()
	{
		if (!_isClientInitialized)
			return;

		if (Profile.instance.isInitialized() && !_socialProfile.IsGuest() && App.fbEngine.isInit())
		{
			float prevTime = _timeToSuggestLogin;
			_timeToSuggestLogin -= Time.deltaTime;

			// The product drops to zero or below only on the frame the countdown crosses zero,
			// e.g. 0.01 then -0.006, so login is tried once; afterwards both values stay negative
			// and the product stays positive.
			if (prevTime * _timeToSuggestLogin <= 0)
			{
				if (!App.fbEngine.isLoggedIn() && App.fbEngine.isAutologinNeeded())
				{
					App.fbEngine.login();
				}
			}
		}
	}

	#endregion system_methods

	private void OnLocalUserDataRecieved(CEvent e)
	{
		FBUserData userInfo = (FBUserData)e.data;
		_localUserData = userInfo;
		if (Profile.instance.isInitialized())
		{
			updateUserData();
		}
		else
		{
			StartCoroutine(waitForUserInitializationAndUpdateUserData());
		}
	}

	/// <summary>
	/// Runs only once the profile is initialized, since it writes the Facebook id, name and picture
	/// into _socialProfile.
	/// </summary>
	private void updateUserData()
	{
		_socialProfile.facebookSyncId = App.fbEngine.userId;
		_socialProfile.nick = _localUserData.name;
		_socialProfile.imageUrl = _localUserData.picture.data.url;
		App.fbEngine.loadFriends();
		App.fbEngine.loadInvitableFriends();
	}

	private IEnumerator waitForUserInitializationAndUpdateUserData()
	{
		while (!Profile.instance.isInitialized())
		{
			yield return new WaitForSeconds(1f);
		}
		updateUserData();
	}

	private void OnFriendsDataRecieved(CEvent e)
	{
		// One event delivers either list kind, told apart by runtime type; any other payload is
		// ignored.
		if (e.data is FBFriendList)
		{
			_friendList = (FBFriendList)e.data;
			_socialProfile.fbFriends = _friendList;
		}
		else if (e.data is FBInvitableFriendList)
		{
			_invitableFriendList = (FBInvitableFriendList)e.data;
			_socialProfile.fbInvitableFriends = _invitableFriendList;
		}
	}
}
