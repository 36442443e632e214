/*
 * Sends social calls to either the FB engine or the OK SDK, based on currentNetwork, which Awake
 * sets to OK. Login, logout and friend loading raise the same OnLogin, OnLogout and
 * OnFriendsLoaded events for both networks. For FB these come from dispatcher listeners added in
 * Init. For OK they come from SDK callbacks. OK user data is converted to the FB friend types, so
 * the profile and the static user cache hold one shape. OK friend loading is a chain of nested
 * requests, and it ends by setting IsFriendsLoaded and raising OnFriendsLoaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public delegate void SocialManagerEventHandler();

public class SocialManager : MonoBehaviour
{
	public static SocialManager instance;

    [HideInInspector]
    public SocialNetwork currentNetwork;

    public event SocialManagerEventHandler OnLogin;
    public event SocialManagerEventHandler OnLogout;
    public event SocialManagerEventHandler OnFriendsLoaded;

    private bool _IsFriendsLoaded = false;

	/// <summary>
	/// Fields requested from OK for app users and for the current user.
	/// </summary>
	private string[] _appUsersFields = new string[] {
		Odnoklassniki.OKUserInfo.Field.uid,
		Odnoklassniki.OKUserInfo.Field.name,
		Odnoklassniki.OKUserInfo.Field.first_name,
		Odnoklassniki.OKUserInfo.Field.last_name,
		Odnoklassniki.OKUserInfo.Field.pic128x128
	};

    /// <summary>
    /// Static cache shared by every SocialManager, keyed by user ID string. The first entry stored
    /// for an ID is kept.
    /// </summary>
    private static Dictionary<string, FBUserData> _userCache =
    new Dictionary<string, FBUserData>();

	void Awake()
	{
		instance = this;
        currentNetwork = SocialNetwork.OK;
    }

    /// <summary>
    /// Must be called for FB login, logout and friends events to reach the SocialManager events. OK
    /// does not need it.
    /// </summary>
    public void Init()
	{
		FBEngine.dispatcher.addEventListener(FBEngine.FBEvents.Login, FBLogin);
		FBEngine.dispatcher.addEventListener(FBEngine.FBEvents.Logout, FBLogout);
		FBEngine.dispatcher.addEventListener(FBEngine.FBEvents.AllFriendsLoaded, FBFriendsLoaded);
    }
    
	public bool IsLoggedIn
	{
		get
		{
            if (currentNetwork == SocialNetwork.FB)
            {
                return App.fbEngine.isLoggedIn();
            }
            else if (currentNetwork == SocialNetwork.OK)
            {
                return Odnoklassniki.OK.IsLoggedIn;
            }

            return false;
		}
	}

	/// <summary>
	/// The FB path hands the callback to the engine. On OK the callback runs after the publish
	/// dialog returns, whether or not the response holds an error_code. On any other network
	/// nothing is posted and the callback is not called.
	/// </summary>
	public void PostOnWall(string message, Texture2D texture, Action callback)
	{
        if (currentNetwork == SocialNetwork.FB)
        {
            Debug.LogWarning("FB POST ON WALL");
            App.fbEngine.postOnWall(message, texture, callback);
        }
        else if(currentNetwork == SocialNetwork.OK)
        {
            // Gives the OK widgets the Canvas found under the scene object named "OK_UI".
            Odnoklassniki.OKWidgets.canvas = GameObject.Find("OK_UI").GetComponentInChildren<Canvas>();
            Debug.LogWarning("Try Post OK");

            Odnoklassniki.OKRequestCallback requestCallback = delegate (Odnoklassniki.HTTP.Response response)
            {
                Debug.Log("Photo OpenPublishDialog");
                if (response.Object != null && response.Object.ContainsKey("error_code"))
                {
                    Debug.LogError("Error post error_code =" + response.Object["error_code"].ToString() + " error_msg = " + response.Object["error_msg"].ToString());
                }
                else
                {
                    Debug.Log("Photo published SUCCESSFUL");
                }
                callback();
            };

            List<Odnoklassniki.OKMedia> Media = new List<Odnoklassniki.OKMedia>();
            Media.Add(Odnoklassniki.OKMedia.Text(message));
            Media.Add(Odnoklassniki.OKMedia.Photo(texture));

            Odnoklassniki.OK.OpenPublishDialog(requestCallback, Media);
            Debug.LogWarning("OKWidgets.canvas.name = " + Odnoklassniki.OKWidgets.canvas.name);
        }
	}

    void Post()
    {
   
    }

	public bool IsFriendsLoaded {
		get {
			return _IsFriendsLoaded;
		}
	}

	public void Login()
	{
        if (currentNetwork == SocialNetwork.FB)
		App.fbEngine.login (null);
        else if (currentNetwork == SocialNetwork.OK)
        Odnoklassniki.OK.Auth(OKLogin);
    }

	/// <summary>
	/// OK sends no logout event, so OnLogout is raised here right after the SDK logout.
	/// </summary>
	public void Logout()
	{
        if (currentNetwork == SocialNetwork.FB)
        App.fbEngine.logout();
        else if(currentNetwork == SocialNetwork.OK)
        {
            Odnoklassniki.OK.Logout();
            OKLogout();
        }
    }
	
	public void LoadFriends()
	{
        if (currentNetwork == SocialNetwork.FB)
        App.fbEngine.loadFriends();
        else if(currentNetwork == SocialNetwork.OK)        
        Odnoklassniki.OK.API("friends.get", Odnoklassniki.HTTP.Method.GET, OKFriendsLoaded, true);
    }

    private void FBLogin(CEvent e)
    {
        if(OnLogin != null)
            OnLogin();
    }

    private void FBLogout(CEvent e)
    {
        if(OnLogout != null)
            OnLogout();
    }

    private void FBFriendsLoaded(CEvent e)
    {
        _IsFriendsLoaded = true;
        if(OnFriendsLoaded != null)
            OnFriendsLoaded();
    }

    /// <summary>
    /// OnLogin is raised on both success and failure, so subscribers must check IsLoggedIn. On
    /// success the uid is parsed as Int64, which throws on a non-numeric uid. Then the user is
    /// cached, OnLogin is raised, and loading friends starts.
    /// </summary>
    private void OKLogin(bool success)
    {
        if (success)
        {
            Odnoklassniki.OK.GetCurrentUser((Odnoklassniki.OKUserInfo userInfo) =>
            {
                Profile.instance.socialProfile.facebookSyncId = Int64.Parse(userInfo.uid);

                addUserToCache(OKUserInfo2FBFriendData(userInfo));
                if (OnLogin != null)
                    OnLogin();

                LoadFriends();                        
                
            }, _appUsersFields);
        }
        else
        {
            if (OnLogin != null)
                OnLogin();
        }
    }

    private void OKLogout()
    {
        if (OnLogout != null)
            OnLogout();
    }

    /// <summary>
    /// Starts from all friend uids, removes those that already use the app, and treats the rest as
    /// invitable. For example, friends [1, 2, 3] with app users [2] leave [1, 3]. App users are
    /// fetched first and stored as fbFriends, then invitable users as fbInvitableFriends.
    /// </summary>
    private void OKFriendsLoaded(Odnoklassniki.HTTP.Response response)
    {
        ArrayList uidList = response.Array;
        
		Odnoklassniki.OK.GetAppUsers((string[] appUids) => {
            foreach (string appUidStr in appUids)
            {uidList.Remove(appUidStr);
            }

            string[] invitableUids = new string[uidList.Count];
            for (int i = 0; i < uidList.Count; ++i)
            {
                invitableUids[i] = uidList[i].ToString();
            }

			Odnoklassniki.OK.GetInfo((Odnoklassniki.OKUserInfo[] appUsers) => {
				Debug.Log("!!! Receive " + appUsers.Length + " in app friends");

				FBFriendList friendList = new FBFriendList();

				foreach (Odnoklassniki.OKUserInfo info in appUsers) {
					friendList.data.Add(OKUserInfo2FBFriendData(info));
				}
				Profile.instance.socialProfile.fbFriends = friendList;
				saveFriendsInCache(friendList.data);
				Debug.Log("Friends: " + Json.ToJson(friendList, false));

				string[] fields = new string[] {
					Odnoklassniki.OKUserInfo.Field.uid,
					Odnoklassniki.OKUserInfo.Field.name,
					Odnoklassniki.OKUserInfo.Field.pic128x128
				};

				// With no invitable uids the second request is skipped. Both branches mark friends
				// as loaded and raise the event only once the profile lists are set.
				if (invitableUids.Length > 0)
				{
					Odnoklassniki.OK.GetInfo((Odnoklassniki.OKUserInfo[] invitableUsers) => {
						Debug.Log("!!! Receive " + invitableUsers.Length + " invitable friends");

						FBInvitableFriendList invitableFriendList = new FBInvitableFriendList();
						foreach (Odnoklassniki.OKUserInfo info in invitableUsers) {
							invitableFriendList.data.Add(OKUserInfo2FBInvitableFriendData(info));
						}
						Profile.instance.socialProfile.fbInvitableFriends = invitableFriendList;
						Debug.Log("InvitableFriends: " + Json.ToJson(invitableFriendList, false));

                        _IsFriendsLoaded = true;
                        if (OnFriendsLoaded != null)
                        {
							OnFriendsLoaded();
                        }
					}, invitableUids, fields, false);
				}
                else
                {
                    _IsFriendsLoaded = true;
                    if (OnFriendsLoaded != null)
                    {
						OnFriendsLoaded();
                    }
                }
			}, appUids, _appUsersFields, false);
		});
    }

    /// <summary>
    /// Converts OK data to the FB shape. The picture is always recorded as 128 by 128, not a
    /// silhouette, using pic128x128.
    /// </summary>
    private FBFriendData OKUserInfo2FBFriendData(Odnoklassniki.OKUserInfo info)
    {
        FBFriendData friend = new FBFriendData();
        friend.id = info.uid;
        friend.name = info.name;
        friend.first_name = info.firstName;
        friend.last_name = info.lastName;
        friend.picture.data.width = 128;
        friend.picture.data.height = 128;
        friend.picture.data.is_silhouette = false;
        friend.picture.data.url = info.pic128x128;
        return friend;
    }

    private FBInvitableFriendData OKUserInfo2FBInvitableFriendData(Odnoklassniki.OKUserInfo info)
    {
        FBInvitableFriendData friend = new FBInvitableFriendData();
        friend.id = info.uid;
        friend.name = info.name;
        friend.picture.data.width = 128;
        friend.picture.data.height = 128;
        friend.picture.data.is_silhouette = false;
        friend.picture.data.url = info.pic128x128;
        return friend;
    }

    // Friends methods

    public List<Int64> GetUserIds() {
        List<Int64> friendIDs = null;
        if (currentNetwork == SocialNetwork.FB)
        {
            var friendsUsers = Profile.instance.socialProfile.fbFriends.getUsers();

            friendIDs = new List<Int64>(friendsUsers.Length);

            for (int i = 0; i < friendsUsers.Length; i++)
            {
                friendIDs.Add(Int64.Parse(friendsUsers[i].getId()));
            }
        }
        else if (currentNetwork == SocialNetwork.OK)
        { }

        return friendIDs;
    }

    #region Users loading
    /// <summary>
    /// A cached user is passed to the handler at once, before this method returns. An OK lookup
    /// that does not return exactly one user gives null. addUserToCache skips null, so failed
    /// lookups are not cached.
    /// </summary>
    public void loadUser(string userid, System.Action<FBUserData> handler)
    {
        FBUserData user;
        if (_userCache.TryGetValue(userid, out user))
        {
            callHandler(handler, user);
            return;
        }

        try
        {
            if (currentNetwork == SocialNetwork.FB)
            {
                App.fbEngine.loadUser(userid.ToString(), (user2) =>
                {
                    addUserToCache(user2);
                    callHandler(handler, user2);
                });
            }
            else if (currentNetwork == SocialNetwork.OK)
            {

                Odnoklassniki.OK.GetInfo((Odnoklassniki.OKUserInfo[] appUsers) =>
                {
                    FBFriendData user2 = appUsers.Length == 1 ? OKUserInfo2FBFriendData(appUsers[0]) : null;
                    addUserToCache(user2);
                    callHandler(handler, user2);
                }, new string[] { userid.ToString() }, _appUsersFields, false);
            }
            else
            {
                callHandler(handler, null);
            }
        }
        catch (Exception)
        {
            callHandler(handler, null);
        }
    }

    private static void callHandler(System.Action<FBUserData> handler, FBUserData user)
    {
        if (handler != null)
        {
            handler(user);
        }
    }

    private void saveFriendsInCache(List<FBFriendData> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            addUserToCache(list[i]);
        };
    }

    /// <summary>
    /// An existing entry for the same ID is never replaced.
    /// </summary>
    private void addUserToCache(FBUserData user)
    {
        if (user != null && !_userCache.ContainsKey(user.getId()))
        {
            _userCache.Add(user.getId(), user);
        }
    }
    #endregion

    #region Payments

    /// <summary>
    /// Reports only while logged in to OK, with the platform fixed as "ANDROID". The response is
    /// only logged.
    /// </summary>
    public void reportPurchase(string id, string currency, string amount)
    {
            if (currentNetwork == SocialNetwork.OK && IsLoggedIn)
            {
                string platform = "ANDROID";
                Dictionary<string, string> parmas = new Dictionary<string, string>() {
                {"trx_id", id}, {"amount", amount}, {"currency", currency}, {"platform", platform} };
                Odnoklassniki.OK.API("sdk.reportPayment", Odnoklassniki.HTTP.Method.GET, parmas, (Odnoklassniki.HTTP.Response responseResult) =>
                {
                    Debug.LogFormat("REPORT PURCHASE: id={0}, curr={1}, amount={2}, error={3}", id, currency, amount, responseResult.Error);
                }, true);
            }
    }

    #endregion
}
