/*
 * Shows a message with localized yes and no labels, and the button handlers raise OnOkClick or
 * OnCancelClick only when that event has subscribers.
 */
using UnityEngine;
using UnityEngine.UI;

public class OkCancelDialog : MonoBehaviour
{
	public Text messageText;
	public Text okLabel;
	public Text cancelLabel;

	public string text { get { return messageText.text; } set { messageText.text = value; } }

	void Start ()
	{
		okLabel.text = Strings.instance["yes"];
		cancelLabel.text = Strings.instance["no"];
	}

	public void OnOkButtonClick ()
	{
		if (OnOkClick != null)
			OnOkClick ();
	}

	public void OnCancelButtonClick()
	{
		if (OnCancelClick != null)
			OnCancelClick();
	}

	public event OkCancelDialogEventHandler OnOkClick;
	public event OkCancelDialogEventHandler OnCancelClick;
}
