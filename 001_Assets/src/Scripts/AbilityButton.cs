/*
 * Exposes two ability buttons with their mask images, cooldowns and ability IDs, along with static
 * click events that pass an ability ID.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handlers receive the integer ID of the clicked ability.
/// </summary>
public delegate void AbilityEventHandler(int abilityID);

public class AbilityButton : MonoBehaviour
{
	public Image firstAbilityMask;
	
	public Image secondAbilityMask;

	public Button firstAbilityBtn;

	public Button secondAbilityBtn;
	
	[HideInInspector] public float firstAbilityCD = 0f;

	[HideInInspector] public float secondAbilityCD = 0f;

	[HideInInspector] public int firstAbilityID;
	
	[HideInInspector] public int secondAbilityID;
	
	public static event AbilityEventHandler OnFirstAbilityClicked;

	public static event AbilityEventHandler OnSecondAbilityClicked;

	public void FirstAbilityPressed(){}

	public void SecondAbilityPressed(){}
}
