/*
 * Facebook login toggle that is shown only on mobile when App.fbEngine exists; otherwise it
 * deactivates itself in Start. While enabled it tracks the session through FBEngine login and
 * logout events. It shows full alpha when logged in and 0.6 when not, and a click logs out when
 * logged in or starts a login otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class FacebookButton : MonoBehaviour
{
    private Image imageComponent;

    /// <summary>
    /// login marks a logged-in session and logout a logged-out one; the click handler reads this
    /// value to choose the opposite action.
    /// </summary>
    enum state
    {
        login,
        logout
    }

    private state ButtonState;
	// Use this for initialization
    void OnEnable()
    {
        FBEngine.dispatcher.addEventListener<FBEngine.FBEvents>(FBEngine.FBEvents.Login, OnLogin);
        FBEngine.dispatcher.addEventListener<FBEngine.FBEvents>(FBEngine.FBEvents.Logout, OnLogout);
    }

    void OnDisable()
    {
        FBEngine.dispatcher.removeEventListener<FBEngine.FBEvents>(FBEngine.FBEvents.Login, OnLogin);
        FBEngine.dispatcher.removeEventListener<FBEngine.FBEvents>(FBEngine.FBEvents.Logout, OnLogout);
    }

    private void Awake()
    {
        imageComponent = GetComponent<Image>();
    }

	void Start ()
	{
	    if (FBEngine.isMobile() && App.fbEngine != null)
	    {
	        // Reads the current session once; after that only the events update the button.
	        bool state = App.fbEngine.isLoggedIn();

            UpdateFBButton(state);
	        return;
	    }
        
        gameObject.SetActive(false);
	}

    public void OnButtonClicked()
    {
        if (ButtonState == state.login)
        {
            App.fbEngine.logout();
        }
        else
        {
            App.fbEngine.login(null);
        }
    }

    private void UpdateFBButton(bool isLogged)
    {
        OnStateChanged(isLogged);
    }

    private void OnStateChanged(bool isLogged)
    {
        // Alpha defaults to 1 and drops to 0.6 only in the logged-out state.
        float val = 1f;
        if (isLogged)
        {
            ButtonState = state.login;
        }
        else
        {
            ButtonState = state.logout;
            val = 0.6f;
        }

        Color color = imageComponent.color;
        color.a = val;
        imageComponent.color = color;
    }

    private void OnLogin(CEvent e)
    {
        OnStateChanged(true);
    }

    private void OnLogout(CEvent e)
    {
        OnStateChanged(false);
    }
}
