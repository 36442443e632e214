/*
 * A health bar attached to a unit. Init reparents it and picks its sprite, SetValue sets the
 * maximum and shows a full bar, and UpdateValue shows the current fraction.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{	
	public Image back;
	public Image image;

	private float maxHealth;
	private BaseUnit unitParent;

	public void UpdateValue (float current_health)
	{
		// Skipped until SetValue gives a nonzero maximum; e.g. 30 of 120 fills 0.25.
		if (maxHealth != 0)
		{
			float fillAmount = current_health / maxHealth;
			image.fillAmount = fillAmount;
		}
	}

	public void SetValue (float health)
	{
		maxHealth = health;
		UpdateValue (maxHealth);
	}

	public void Init (BaseUnit unit) {
		unitParent = unit;
		if (unitParent != null) {
			transform.parent = unitParent.transform;
		}
		// Used with no unit, for non-DynamicUnit units, for units without a profile, and for the
		// neutral race.
		string spriteName = "HealthBar_Tower";
		if (unitParent != null && unitParent is DynamicUnit && (unitParent as DynamicUnit).currentProfile != null) {
			DynamicUnit du = unitParent as DynamicUnit;
			RaceKind race = du.currentProfile.Race;
			if (race != RaceKind.kind_neutral) {
				spriteName = "HealthBar_" + race.ToString ();
			}
		}
		Sprite sprite = SpriteLoader.instance.getSprite(SpriteType.unitHealthBar, spriteName);
		back.sprite = sprite;
		back.SetNativeSize ();
		image.sprite = sprite;
		image.SetNativeSize ();
	}

	public void Init ()
	{
		Init (null);
	}

	public void DestroyObject () {
		Destroy (gameObject);
	}

	public void SetVisible (bool visible) {
		gameObject.SetActive (visible);
	}
}
