/*
 * Wraps the SPTwitter singleton: the constructor subscribes to its init, auth, posting and
 * user-data events, and the finalizer unsubscribes them. Post sends a fixed message, with an image
 * when one is given, once the user is authenticated; otherwise it only starts initialization or
 * authentication, and Post must be called again afterwards.
 */
using UnityEngine;

public class TwitterEngine
{

	private static bool IsUserInfoLoaded = false;
	private static bool IsAuntifivated = false;

	private const string message = "Hello, I'am posting this from my app";

	/// <summary>
	/// Invoked after a successful post, so it must be assigned before any post completes.
	/// </summary>
	public System.Action PostSuccessAction;

	public TwitterEngine() {
		SA_Singleton<SPTwitter>.Instance.OnUserDataRequestCompleteAction  += OnUserDataRequestCompleteAction;

		SA_Singleton<SPTwitter>.Instance.OnTwitterInitedAction += OnTwitterInitedAction;
		SA_Singleton<SPTwitter>.Instance.OnAuthCompleteAction += OnAuthCompleteAction;
		SA_Singleton<SPTwitter>.Instance.OnPostingCompleteAction += OnPostingCompleteAction;

	}
	
	~TwitterEngine()
	{


		SA_Singleton<SPTwitter>.Instance.OnUserDataRequestCompleteAction  -= OnUserDataRequestCompleteAction;
	
		SA_Singleton<SPTwitter>.Instance.OnTwitterInitedAction -= OnTwitterInitedAction;
		SA_Singleton<SPTwitter>.Instance.OnAuthCompleteAction -= OnAuthCompleteAction;
		SA_Singleton<SPTwitter>.Instance.OnPostingCompleteAction -= OnPostingCompleteAction;
	}

	public void InitTwitter() {
		SA_Singleton<SPTwitter>.Instance.Init ();
	}
	
	public void TwitterAuth()
	{
		SA_Singleton<SPTwitter>.Instance.AuthenticateUser();
	}
	
	public void Post(Texture2D image) {
		if(SA_Singleton<SPTwitter>.Instance.IsAuthed){
			if(image != null){
				SA_Singleton<SPTwitter>.Instance.Post(message, image);
			} else {
				SA_Singleton<SPTwitter>.Instance.Post(message);
			}

		} else {
			CheckConnection ();
		}
	}

	//--------------------------------------
	//  EVENTS
	//--------------------------------------

	private void OnTwitterInitedAction(TWResult result) {
		// If the plugin is already authenticated at init, the auth handler runs with a null
		// result.
		if(SA_Singleton<SPTwitter>.Instance.IsAuthed) {
			OnAuthCompleteAction(null);
		}
	}

	//--------------------------------------

	private void OnAuthCompleteAction(TWResult result) {
		Debug.Log ("Result is    " + (result != null ? result.data : null));
		IsAuntifivated = true;
	}

	//--------------------------------------

	private void OnPostingCompleteAction(TWResult result) {
		if(result.IsSucceeded) {
			PostSuccessAction ();

		} else {
			Debug.Log ("Oops, post failed, something was wrong   " + result.data);
		}
	}

	//--------------------------------------

	private void OnUserDataRequestCompleteAction (TWResult result) {
		Debug.Log ("OnUserDataRequestCompleteAction   " + result.data);
	}

	private void LogOut()
	{
		IsUserInfoLoaded = false;
		IsAuntifivated = false;

		SA_Singleton<SPTwitter>.instance.LogOut ();
	}
	
	private void CheckConnection() {
		// Authenticates when the plugin is initialized, otherwise initializes it; the init handler
		// marks success only if a session already exists, so authentication may need another call.
		if(SA_Singleton<SPTwitter>.Instance.IsInited) {
			SA_Singleton<SPTwitter>.Instance.AuthenticateUser();
		} else {
			SA_Singleton<SPTwitter>.Instance.Init ();
		}
	}
}
