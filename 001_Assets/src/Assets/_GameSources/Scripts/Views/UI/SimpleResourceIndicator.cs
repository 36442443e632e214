/*
 * Shows one resource amount from Profile and refreshes on every resource change, whatever its
 * kind. The background appears only when the amount reaches minValueToDisplay. The subscription
 * made in Start is removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleResourceIndicator : MonoBehaviour 
{
	[SerializeField]
	private GameObject background;
	[SerializeField]
	private Text value;
	[SerializeField]
	private ResourceKind resourceKind;
	[SerializeField]
	private int minValueToDisplay;

	private void Start () 
	{
		Profile.instance.OnResourcesChange += OnResourcesChange;
		updateUI();
	}

	private void OnDestroy()
	{
		Profile.instance.OnResourcesChange -= OnResourcesChange;
	}

	private void OnResourcesChange(Profile profile, ResourceKind kind, int delta)
	{
		updateUI();
	}

	private void updateUI()
	{
		int temp = Profile.instance.GetResource(resourceKind);
		// With min 5, an amount of 5 shows the background and 4 hides it; the text updates either
		// way.
		background.SetActive(temp >= minValueToDisplay);
		value.text = temp.ToString();
	}
}
