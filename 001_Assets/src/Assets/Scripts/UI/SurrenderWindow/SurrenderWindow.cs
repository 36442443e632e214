/*
 * Keeps the fade and content hidden until the blurred background reports it is shown. It then
 * reveals them, shows the experience value for a loss, and listens to the surrender animation. The
 * exit event returns to the map, and completion pops this window and restores the time scale to 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SurrenderWindow : MonoBehaviour
{
	public GameObject fade;

	public BlurBackground background;

	public GameObject container;

	public SurrenderAnimation surrenderAnimation;

	public Text value;

	[HideInInspector]
	public List<ResourceCount> resources;

	/// <summary>
	/// Forwards to the animation component, so it must be set before that component's Start reads
	/// it.
	/// </summary>
	public bool isLoss
	{
		get
		{
			return surrenderAnimation.isLoss;
		}
		set
		{
			surrenderAnimation.isLoss = value;
		}
	}

	private void Awake()
	{
		background.OnShow += OnBackgroundShow;
		fade.SetActive(false);
		container.SetActive(false);
	}

	private void OnBackgroundShow()
	{
		fade.SetActive(true);
		container.SetActive(true);
		if (isLoss && resources != null)
		{
			// Stays 0 when the list has no experience entry. Only the first experience entry is
			// used.
			int experience = 0;
			foreach (ResourceCount resource in resources)
			{
				if (resource.kind == ResourceKind.Experience)
				{
					experience = resource.count;
					break;
				}
			}
			value.text = experience.ToString();
		}
		surrenderAnimation.OnStartExit += OnSurrenderStartExit;
		surrenderAnimation.OnComplete += OnSurrenderAnimationComplete;
	}

	private void OnSurrenderStartExit()
	{
		App.instance.windowManager.ReturnToMap();
	}

	private void OnSurrenderAnimationComplete()
	{
		WindowManager.PopWindow(base.gameObject, "PopTypeClose");
		Time.timeScale = 1f;
	}
}
