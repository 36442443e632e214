/*
 * Singleton MonoBehaviour that owns at most one running GameSession. Awake registers the instance
 * and OnDestroy clears it; init subscribes to the window manager so a "Menu" scene request stops
 * the running session. startSession instantiates the remote or local prefab, keeps it across scene
 * loads and hands it the SessionData; stopCurrentSession destroys it and resets the tracked type.
 */
using UnityEngine;



public class SessionManager : MonoBehaviour
{
	/// <summary>
	/// Prefab for every session type other than remote; it must be a GameObject carrying a
	/// GameSession, or the cast and setup in startSession fail.
	/// </summary>
	[SerializeField]
	private Object localModel;

	[SerializeField]
	private Object remoteModel;

	//-----------------

	private SessionType _currentSessionType  = SessionType.none;
	private GameSession _currentSessionObject;

	//--------------------------------------------------------


	private static SessionManager __instance;

	//--------------------------------------------------------


	public static SessionManager instance
	{
		get { return __instance; }
	}


	//------------------------------------------------------


	void Awake()
	{
		__instance = this;
	}


	void OnDestroy()
	{
		__instance = null;
	}


	public void init()
	{
		App.instance.windowManager.OnSceneRequested += OnSceneRequested;
	}


	void OnSceneRequested(string sceneName)
	{
		switch(sceneName) 
		{
			case "Menu":
				// Checked first so returning to the menu with no session does not log the "no
				// sessions" error.
				if(_currentSessionObject != null) {
					stopCurrentSession();
				}
				break;
		}
	}


	public void startSession( SessionData data )
	{
		SessionType newSessionType = data.sessionType;

		if( SessionType.none != newSessionType )
		{
			// A second start while a session exists only logs; the running session keeps going and
			// the new data is dropped.
			if( null == _currentSessionObject )
			{
				_currentSessionType = newSessionType;

				Object model = ( SessionType.remote == _currentSessionType ) ? remoteModel : localModel;

				GameObject gameObject = (GameObject) Object.Instantiate( model );
				DontDestroyOnLoad( gameObject ); // the session outlives the scene loads of the battle; stopCurrentSession ends it

				_currentSessionObject = gameObject.GetComponent<GameSession>();

				_currentSessionObject.setSessionData( data );
			}
			else
			{
				Debug.LogError( "already have a session: " + Utils.createFullNameOfObject( _currentSessionObject ) );
			}
		}
		else
		{
			Debug.LogError( "wrong session type: " + newSessionType );
		}
	}


	public void stopCurrentSession()
	{
		if( _currentSessionObject != null )
		{
			// Unity destroys the object at the end of the frame, but the reference is cleared at
			// once so a new session can start right away.
			Destroy( _currentSessionObject.gameObject );

			_currentSessionObject = null;
			_currentSessionType = SessionType.none;
		}
		else
		{
			Debug.LogError( "no sessions" );
		}
	}


	//--------------------------------------------------------

	public GameSession currentSession
	{
		get { return _currentSessionObject; }
	}
}
