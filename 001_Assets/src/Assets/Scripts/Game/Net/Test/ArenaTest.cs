/*
 * Test overlay that draws one button at a time depending on state: connect the protocol, start a
 * remote arena session, or stop the session and disconnect.
 */
using UnityEngine;

using taltalia.enums;

public class ArenaTest : MonoBehaviour {

	float _lastClickTime;

	NetProtocol _protocol;

	void Start()
	{
		_protocol = NetProtocol.instance;
	}

	void OnGUI()
	{
		// Draws nothing while less than one second has passed since _lastClickTime.
		if (Time.time - _lastClickTime < 1)
			return;

		int y = 0;

		if (!_protocol.isConnected)
		{
			// y is incremented before use, so this button is drawn at y = 80 like the other
			// buttons.
			if (GUI.Button(new Rect(0, y += 80, 160, 70), "connectProtocol"))
			{
				_protocol.connect();
			}
		}
		else if (SessionManager.instance.currentSession == null)
		{
			if (GUI.Button(new Rect(0, 80, 160, 70), "start arena"))
			{

				SessionManager.instance.startSession(new SessionData(
					SessionType.remote,
					GameMode.SimpleGame,
					BattlefieldType.Arena,
					9001,
					12001,null,null));
			}
		}
		else
		{
			if (GUI.Button( new Rect(0, 160, 160, 70), "disconnect"))
			{
				// The session is stopped before the protocol is disconnected.
				SessionManager.instance.stopCurrentSession();

				_protocol.disconnect();
			}
		}

	}
}
