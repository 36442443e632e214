/*
 * Handles the rate-us hint's buttons. Either star button sets the don't-show-again flag, opens its
 * link and hides the hint.
 */
using UnityEngine;

public class RateUsHint : MonoBehaviour
{
	private const string set4StarURL = "https://docs.google.com/forms/d/FEEDBACK_FORM_ID/edit";
	private const string set5StarURL = "https://play.google.com/store/apps/details?id=com.pelvivex.Beardmens";
	
	void Start () {
	
	}
	
	/// <summary>
	/// Hides the hint without setting the flag, so it can return on a later third launch.
	/// </summary>
	public void OnBackgroundClick()
	{
		Hint.instance.Hide ();
	}

	public void OnButton4StarClick()
	{
		RateUsController.instance.DontShowAgain ();
		Application.OpenURL(set4StarURL);
		Hint.instance.Hide ();
	}

	public void OnButton5StarClick()
	{
		RateUsController.instance.DontShowAgain ();
		Application.OpenURL(set5StarURL);
		Hint.instance.Hide ();
	}
}
