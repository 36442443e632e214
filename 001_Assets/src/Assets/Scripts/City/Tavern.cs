/*
 * Opens the training window through the base selection, then initialises its TrainMainTab for the
 * race given by the profile's current episode.
 */
using UnityEngine;

public class Tavern : BaseSelectableBuilding {
	public override string windowName {
		get { return "TrainWindowContent"; }
		protected set {
			base.windowName = value;
		}
	}
	public override void SelectBuilding(object additionalData = null)
	{
		base.SelectBuilding ();
		TrainMainTab content = scrollWindow.content.GetComponentInChildren<TrainMainTab>();
		content.init((RaceKind)Profile.instance.Episode);
	}

	protected override void OnStrike(AdventureState state)
	{
		base.OnStrike(state);
	}
}
