/*
 * Moves a fader object along world Z by a typed step and shows its world and local Z in two
 * labels. OnEndEdit stores the step, and each button call applies it and refreshes the labels.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FaderZDepthCorrector : MonoBehaviour
{
	[SerializeField]
	private GameObject Fader;

	[SerializeField]
	private Text LocalDepthLabel;

	[SerializeField]
	private Text GlobalDepthLabel;

	private float depthValue;

	public void Start()
	{
		UpdateLabels();
	}

	public void UpdateLabels()
	{
		GlobalDepthLabel.text = "Global Z Depth: " + Fader.transform.position.z;
		LocalDepthLabel.text = "Local Z Depth: " + Fader.transform.localPosition.z;
	}

	public void OnEndEdit(string value)
	{
		// Non-numeric text makes Convert.ToSingle throw, so the previous step stays in use.
		depthValue = Convert.ToSingle(value);
	}

	public void increaseZdepth()
	{
		// A step of 2 moves world Z from 5 to 7. Local Z may change by a different amount under a
		// scaled or rotated parent.
		Fader.transform.position += Vector3.forward * depthValue;
		UpdateLabels();
	}

	public void decreaseZdepth()
	{
		Fader.transform.position -= Vector3.forward * depthValue;
		UpdateLabels();
	}
}
