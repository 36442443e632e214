/*
 * Draws a debug IMGUI menu that steps through social setup in order: Facebook login, protocol
 * connection, then creating the SocialApi from a prefab, after which it offers buttons to send
 * gifts, invite, post and disconnect.
 */
using UnityEngine;
using LitJson;
using taltalia.enums;

public class SocialTest : MonoBehaviour {

	[SerializeField] private Object apiPrefab;

	private SocialApi _api;
	private float _lastClickTime;
	private NetProtocol _protocol;

	void Start() {
		_protocol = NetProtocol.instance;
	}

	void OnGUI(){
		// All buttons stay hidden for one second after a recorded click, so one tap can't fire
		// twice.
		if(Time.time - _lastClickTime < 1f) return;

		// y grows by 80 before each button is placed, so the first sits at 80 and each next one 80
		// lower.
		int y = 0;  

		if ( !SocialApi.canBeAuthorized() ) {
			if ( GUI.Button(new Rect(0, y += 80, 160,70),"connectFb") ) {
				_lastClickTime = Time.time;
				App.fbEngine.login(
					(bool success)=> {
						Debug.Log("fb login result: " + success);
					}
				);
			}

		} else if ( ! _protocol.isConnected ) {

			if ( GUI.Button(new Rect(0,y+=80,160,70),"connectProtocol") ){
				_protocol.connect();
			}

		} else if ( _api == null ) {
			if ( GUI.Button(new Rect(0,y+=80,160,70),"initApi") ){
				_lastClickTime = Time.time;
				// The prefab must be a GameObject carrying a SocialApi component for init to be
				// reached.
				GameObject apiGameObj = Instantiate(apiPrefab) as GameObject;
				_api = apiGameObj.GetComponent<SocialApi>();
				_api.init(_protocol);
			}

		} else {
			SocialProfile social = Profile.instance.socialProfile;

			if ( GUI.Button(new Rect(0,y+=80,160,70),"sendGifts") ) {
				_lastClickTime = Time.time;
				_api.sendGiftsToUsers( social.fbFriends.getUsers() );
			}

			if ( GUI.Button(new Rect(0,y+=80,160,70),"invite") ) {
				_lastClickTime = Time.time;
				string[] notifiableids = getInvitableIds();
				Debug.LogFormat("invitable ids: {0}", JsonMapper.ToJson(notifiableids));
				// Only users the share dialog reports as notified are passed on to the API.
				SharingHelper.shareAsNotification("invite", notifiableids, (postId, userIds)=> {
					Debug.LogFormat("sharing result: postId={0}, userIds={1}", postId, JsonMapper.ToJson(userIds));
					if(userIds != null && userIds.Length > 0){ 
						_api.notifyAboutInvitation(userIds);
					}
				});
			}

			if ( GUI.Button(new Rect(0,y+=80,160,70),"post") ) {
				_lastClickTime = Time.time;
				SharingHelper.publish("http://google.com", "sharing test", (postId)=> {
					Debug.LogFormat("sharing result: postId={0}", postId);
					// Sharing is reported only when a post id came back.
					if(!string.IsNullOrEmpty(postId)){ 
						_api.notifyAboutSharing(EggPostType.facebook);
					}
				});
			}

			if ( GUI.Button(new Rect(0,y+=80,160,70),"disconnect") ) {
				_lastClickTime = Time.time;
				// Destroying the API and nulling the field sends the menu back through
				// connectProtocol and initApi.
				Destroy(_api.gameObject);
				_api = null;
				_protocol.disconnect();
			}

		}
	}

	private string[] getInvitableIds() {
		SocialProfile social = Profile.instance.socialProfile;

		// Logs every invitable friend with its index, then picks two by exact display name for the
		// test invite.
		BasicUserData[] users = social.fbInvitableFriends.getUsers();
		for(int i = 0; i < users.Length; i++) {
			Debug.LogFormat("{0}: {1}", i, JsonMapper.ToJson(users[i]));
		}

		BasicUserData user1 = System.Array.Find(users, (BasicUserData x) => x.getName() == "Jane Doe");
		BasicUserData user2 = System.Array.Find(users, (BasicUserData x) => x.getName() == "John  Doe");
		Debug.LogFormat("f1={0}, f2={1}", user1 != null, user2 != null);

		string[] notifiableids = new string[] {user1.getId(), user2.getId()};
		return notifiableids;
	}
}
