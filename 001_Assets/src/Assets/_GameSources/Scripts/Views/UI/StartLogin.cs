/*
 * Start screen whose buttons stay hidden until Start decides. A logged-in user goes straight to
 * the map; otherwise OK (log in) and Play (continue without login) appear. OK dims and locks both
 * buttons, then starts a login.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartLogin : MonoBehaviour
{
	public Button okButton;
	public Button playButton;
	public Text playLabel;
	
	private void Awake ()
	{
		okButton.gameObject.SetActive (false);
		playButton.gameObject.SetActive (false);
	}

	private void Start ()
	{
		playLabel.text = Strings.instance ["StartPlay"];

		if (SocialManager.instance.IsLoggedIn)
		{
			App.instance.windowManager.ReturnToMap ();
		}
		else
		{
			okButton.gameObject.SetActive (true);
			playButton.gameObject.SetActive (true);
		}
	}

	public void OnOKButtonClick ()
	{
		okButton.interactable = false;
		playButton.interactable = false;
		okButton.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0.5f);
		playButton.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0.5f);
		SocialButton.dontShowWindow = true;
		// Subscribing before Login means a login that completes at once is still caught.
		SocialManager.instance.OnLogin += OnLogin;
		SocialManager.instance.Login ();
	}

	private void OnLogin ()
	{
		// Unsubscribing first keeps a later login event from navigating again.
		SocialManager.instance.OnLogin -= OnLogin;
		App.instance.windowManager.ReturnToMap ();
	}

	public void OnPlayButtonClick ()
	{
		App.instance.windowManager.ReturnToMap ();
	}
}
