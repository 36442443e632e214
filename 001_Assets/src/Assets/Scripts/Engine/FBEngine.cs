/*
 * Wraps the Facebook Unity SDK: init, read-permission login and logout, friend and user lookups,
 * wall posts, link shares and app requests. Results come back through callbacks or as FBEvents on
 * the static dispatcher. All instances share that dispatcher and the static user cache. A login
 * made here or found at init runs OnLogginIn, which records the user id, dispatches Login and
 * fetches the local profile. The SDK init and login calls are made only on iOS and Android.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using LitJson;
using UnityEngine;

public class FBEngine
{
	/// <summary>
	/// Both friend loads dispatch FacebookFriendsLoaded, one with an FBFriendList payload and one
	/// with an FBInvitableFriendList. AllFriendsLoaded follows once both have finished.
	/// </summary>
	public enum FBEvents
	{
		Login,
		Logout,

		FacebookFriendsLoaded,
		AllFriendsLoaded,

		LocalUserDataRecieved,
		UserDataRecieved,

		ConnectionTimeout
	}

	/// <summary>
	/// PlayerPrefs key that holds 1 after a successful login and 0 after a failed login or a
	/// logout.
	/// </summary>
	private const string AUTOLOGIN_KEY = "FacebookConnect_fbAutologin";

	private static EventDispatcherBase _dispatcher = new EventDispatcherBase();

	public static EventDispatcherBase dispatcher
	{
		get { return _dispatcher; }
	}

	/// <summary>
	/// Keyed by the id in each response and never cleared in this class.
	/// </summary>
	private static Dictionary<string, FBUserData> userCache = new Dictionary<string, FBUserData>();

	private bool _isInit;
	private bool _isLoadingLocalUserDataStarted;
	private long _userId;
	private bool isLoadedFriends = false;
	private bool isLoadedInvitableFriends = false;

	public long userId
	{
		get { return _userId; }
	}

	/// <summary>
	/// If the SDK is already initialized, completion runs right away. Otherwise it waits for
	/// FB.Init, which is called only on mobile; on other platforms initFinished never runs and
	/// isInit stays false.
	/// </summary>
	public FBEngine(Action initFinished = null)
	{
		if (!FB.IsInitialized)
		{
			CallFBInit(initFinished);
		}
		else
		{
			onInitComplete(initFinished);
		}
	}

	public void login(Action<bool> resultHandler = null)
	{
		CallFBLogin(resultHandler);
	}

	public void logout()
	{
		CallFBLogout();
	}

	public bool isLoggedIn()
	{
		// An SDK session counts only after onInitComplete has set _isInit.
		bool result = _isInit && FB.IsLoggedIn;
		return result;
	}

	public bool isInit()
	{
		return _isInit;
	}

	public void loadFriends()
	{
		if (isLoggedIn())
		{
			// On failure an empty FBFriendList is dispatched, so listeners still get the event;
			// only successful results are cached.
			FB.API("/me/friends?limit=5000&fields=name,first_name,last_name,picture.type(square).width(128).height(128)",
			    HttpMethod.GET, delegate (IGraphResult result)
                {
                    FBFriendList friendInfo;
                    if(!string.IsNullOrEmpty(result.Error))
                    {
                        Debug.LogError(result.Error);
                        friendInfo = new FBFriendList();
                    }
                    else
                    {
                        friendInfo = JsonMapper.ToObject<FBFriendList>(result.RawResult);
                        saveFriendsInCache(friendInfo.data);
                    }

					dispatcher.dispatchEvent(FBEvents.FacebookFriendsLoaded, friendInfo);

					// The flag is set on error as well, so a failed request still lets
					// AllFriendsLoaded fire.
					isLoadedFriends = true;
					IsAllFriendsLoaded();
            });
		}
	}

	/// <summary>
	/// Fires once both loads have reported, then clears both flags so a later pair of loads can
	/// fire it again. If only one of the two loads is started, the event never arrives.
	/// </summary>
	private void IsAllFriendsLoaded()
	{
		if (isLoadedFriends && isLoadedInvitableFriends) {
			isLoadedFriends = false;
			isLoadedInvitableFriends = false;
			dispatcher.dispatchEvent(FBEvents.AllFriendsLoaded);
		}
	}

	public void loadInvitableFriends()
	{
		if (isLoggedIn())
		{
			FB.API("/me/invitable_friends?limit=5000",
			    HttpMethod.GET, delegate (IGraphResult result)
                {
                    FBInvitableFriendList friendInfo;
                    if(!string.IsNullOrEmpty(result.Error))
                    {
                        Debug.LogError(result.Error);
                        friendInfo = new FBInvitableFriendList();
                    }
                    else
                    {
                        friendInfo = JsonMapper.ToObject<FBInvitableFriendList>(result.RawResult);
                    }

					dispatcher.dispatchEvent(FBEvents.FacebookFriendsLoaded, friendInfo);

					isLoadedInvitableFriends = true;
					IsAllFriendsLoaded();
            });
		}
	}

	/// <summary>
	/// Unlike loadUser, this skips the login check. The handler gets null on error.
	/// </summary>
	public void LoadFriend(string id, Action<FBUserData> handler)
	{
		FBUserData userInfo;
		if (userCache.TryGetValue(id, out userInfo))
		{
			callHandler(handler, userInfo);
		}
		else
		{
            FB.API(string.Format("/{0}?fields=id,name,first_name,last_name,picture.type(square).width(128).height(128)", id),
                HttpMethod.GET, delegate (IGraphResult result)
                {
                    if(!string.IsNullOrEmpty(result.Error))
                    {
                        Debug.LogError(result.Error);
						callHandler(handler, null);
                    }
                    else
                    {
                        FBUserData loadedInfo = JsonMapper.ToObject<FBUserData>(result.RawResult);
                        // The key is the id returned in the response, so later lookups hit the
                        // cache only when they ask by that same id.
                        userCache[loadedInfo.id] = loadedInfo;
                        callHandler(handler, loadedInfo);
                    }
                });
		}
	}

	public void loadUser(string userid, Action<FBUserData> handler)
	{
		if (isLoggedIn())
		{
			FBUserData userInfo;
			if (userCache.TryGetValue(userid, out userInfo))
			{
				callHandler(handler, userInfo);
			}
			else
			{
                FB.API(string.Format("/{0}?fields=id,name,first_name,last_name,picture.type(square).width(128).height(128)", userid),
                    HttpMethod.GET, delegate (IGraphResult result)
                    {
                        if(!string.IsNullOrEmpty(result.Error))
                        {
                            Debug.LogError(result.Error);
							callHandler(handler, null);
                        }
                        else
                        {
                            FBUserData loadedInfo = JsonMapper.ToObject<FBUserData>(result.RawResult);
                            userCache[loadedInfo.id] = loadedInfo;
                            callHandler(handler, loadedInfo);
                        }
                    });
			}
		}
		else
		{
			callHandler(handler, null);
		}
	}

	private static void callHandler(Action<FBUserData> handler, FBUserData user)
	{
		if (handler != null)
		{
			handler(user);
		}
	}
	/// <summary>
	/// Holds only the most recent postOnWall callback; a second post made before the first finishes
	/// replaces it.
	/// </summary>
	private Action PostOnWallCallback;

	private void CallbackOnPost(IGraphResult result)
	{
		// Only a null Error counts as success here; on any error the callback is skipped.
		if (result.Error == null)
		{
			if(PostOnWallCallback!=null)
				PostOnWallCallback();
		}
		else
		{
			Debug.Log("ERROR is   " + result.Error);
		}
	}

	/// <summary>
	/// Asks for publish_actions first. If that is cancelled or fails, nothing is posted and
	/// callback never runs. Otherwise the texture is PNG-encoded and posted together with the
	/// message as a form to me/photos.
	/// </summary>
	public void postOnWall(string message, Texture2D texture, Action callback = null)
	{
		PostOnWallCallback = callback;
		List<string> perms = new List<string>();
		perms.Add("publish_actions");
		FB.LogInWithPublishPermissions(perms, delegate (IGraphResult result)
                                        {
			if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
			{
				Debug.Log("Error to get post permissions: " + result.Error);
			}
			else
			{
				byte[] dataToWrite = texture.EncodeToPNG();
				WWWForm wwwForm = new WWWForm();
				wwwForm.AddBinaryData("image", dataToWrite, "wallTexture.png");
				wwwForm.AddField("message", message);

				FB.API("me/photos", HttpMethod.POST, CallbackOnPost, wwwForm);
			}
		});
	}

	/// <summary>
	/// The callback gets an empty string on cancel or error, or the post id if one comes back.
	/// Otherwise it gets the user id followed by the current time, for example _userId 42 gives
	/// "42" and then the time text. When logged out, it gets a fixed prefix followed by the time.
	/// </summary>
	public void publish(string link, string linkName, string linkCaption, string linkDescription, Action<string> callback = null)
	{
		if (isLoggedIn())
		{
			FB.ShareLink(new Uri(link), linkName, linkDescription, null, delegate (IShareResult result)
			        {
				if(callback != null)
				{
					if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
					{
						Debug.Log("ShareLink Error or canceled: " + result.Error);
						callback.Invoke(string.Empty);
					}
					else if (!string.IsNullOrEmpty(result.PostId))
					{
						// Print post identifier of the shared content
						Debug.Log("ShareLink success!");
						Debug.Log(result.PostId);
						callback.Invoke(result.PostId);
					}
					else
					{
						Debug.Log("ShareLink success without postId!");
						callback.Invoke(_userId.ToString() + DateTime.Now);
					}
				}
			});
		}
		else
		{
			Debug.Log(string.Format("fb.publish: linkName={0},linkCaption={1}, linkDescription={2}", linkName, linkCaption, linkDescription));
			if (callback != null)
			{
				callback("stubPostId" + DateTime.Now);
			}
		}
	}

	/// <summary>
	/// On cancel or error the callback gets an empty id and null recipients. On success it gets the
	/// request id and a copy of the recipients. If either of those is missing, the callback is not
	/// called.
	/// </summary>
	public void sendNotification(string title, string message, string[] toIds, Action<string, string[]> callback = null)
	{
		if (isLoggedIn())
		{
			FB.AppRequest(message, toIds, null, null, null, string.Empty, title, delegate (IAppRequestResult result)
                                              {
				Debug.Log(string.Format("FBRESULT: error={0}, text={1}", result.Error, result.RawResult));
				if (callback != null)
				{
					if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
					{
						Debug.LogFormat("AppRequest Error ({0}) or canceled ({1})", result.Error, result.Cancelled);
						callback.Invoke(string.Empty, null);
					}
					else if (result.RequestID != null && result.To != null)
					{
						callback.Invoke(result.RequestID, new List<string>(result.To).ToArray());
					}
				}
			    });
		}
		else
		{
			Debug.Log(string.Format("fb.notification: title={0}, message={1}, toIds=[{2}]", title, message, string.Join(",", toIds)));
			if (callback != null)
			{
				callback("stubPostId" + DateTime.Now, toIds);
			}
		}
	}

	private void CallFBInit(Action initFinished)
	{
		if (isMobile())
		{
			FB.Init(delegate()
            {
				onInitComplete(initFinished);
			}, delegate(bool isGameShown)
             {
				Debug.Log("FB: Is game showing? " + isGameShown);
			});
		}
	}

	private void onInitComplete(Action initFinished)
	{
		// Set before initFinished runs, so that callback already sees isInit, and isLoggedIn for
		// an existing session, as true.
		_isInit = true;

		if (initFinished != null)
		{
			initFinished();
		}

		// An SDK session that is already active at init goes through the same path as a fresh
		// login.
		if(FB.IsLoggedIn)
			OnLogginIn();
	}

	private void CallFBLogin(Action<bool> resultHandler)
	{
		if (isMobile())
		{
			List<string> perms = new List<string>();
			perms.Add("public_profile");
			perms.Add("email");
			perms.Add("user_friends");

			FB.LogInWithReadPermissions(perms, delegate (IGraphResult result)
                {
				bool isSuccess = false;

				// An error alone does not decide the outcome. The FB.IsLoggedIn check below makes
				// the final call and writes the autologin flag last.
				if(!string.IsNullOrEmpty(result.Error))
				{
					setAutologinNeeded(false);
					Debug.Log("FB: login error: " + result.Error);
				}

				if (!FB.IsLoggedIn)
				{
					setAutologinNeeded(false);
					Debug.Log("FB: Login cancelled by Player ");
				}
				else
				{
					setAutologinNeeded(true);
					OnLogginIn();
					isSuccess = true;
				}

				if (resultHandler != null)
				{
					resultHandler(isSuccess);
				}
			});
		}
	}

	private void OnLogginIn()
	{
		// Stops a second profile request from starting while one is pending; the flag is cleared
		// in the callback whatever the outcome.
		if (_isLoadingLocalUserDataStarted)
		{
			return;
		}
		_isLoadingLocalUserDataStarted = true;

		// long.Parse requires the token's UserId to be numeric.
		_userId = long.Parse(AccessToken.CurrentAccessToken.UserId);
		Debug.Log("Logged in. ID: " + _userId);
		// Login is sent before the profile arrives; LocalUserDataRecieved follows only if the
		// request succeeds.
		_dispatcher.dispatchEvent(FBEvents.Login);

        FB.API("/me?fields=id,name,first_name,last_name,picture.type(square).width(128).height(128)",
            HttpMethod.GET, delegate (IGraphResult result)
            {
            	_isLoadingLocalUserDataStarted = false;
                if(!string.IsNullOrEmpty(result.Error))
                {
                    _dispatcher.dispatchEvent(FBEvents.ConnectionTimeout, null);
                    Debug.LogError(result.Error);
                }
                else
                {
                    FBUserData userInfo = JsonMapper.ToObject<FBUserData>(result.RawResult);
                    userCache[userInfo.id] = userInfo;
					_dispatcher.dispatchEvent(FBEvents.LocalUserDataRecieved, userInfo);
					Debug.Log("LocalUserDataRecieved");
                }
            });
	}

	private void saveFriendsInCache(List<FBFriendData> list)
	{
		// Entries already in the cache are kept. FBFriendData derives from FBUserData, so friends
		// fit in the same dictionary.
		foreach (FBFriendData friendData in list)
		{
			if (!userCache.ContainsKey(friendData.getId()))
			{
				userCache.Add(friendData.getId(), friendData);
			}
		}
	}

	private void CallFBLogout()
	{
		// Autologin is cleared on every platform, but the SDK logout and the Logout event happen
		// only on mobile.
		setAutologinNeeded(false);
		if (isMobile())
		{
			FB.LogOut();
			_dispatcher.dispatchEvent(FBEvents.Logout);
		}
	}

	public static bool isMobile()
	{
		return Application.platform == RuntimePlatform.IPhonePlayer ||
				Application.platform == RuntimePlatform.Android;
	}

	public bool isAutologinNeeded()
	{
		// A missing key defaults to 0, so autologin stays off until a login succeeds.
		return PlayerPrefs.GetInt(AUTOLOGIN_KEY, 0) != 0;
	}

	public void setAutologinNeeded(bool needed)
	{
		PlayerPrefs.SetInt(AUTOLOGIN_KEY, needed ? 1 : 0);
	}
}
