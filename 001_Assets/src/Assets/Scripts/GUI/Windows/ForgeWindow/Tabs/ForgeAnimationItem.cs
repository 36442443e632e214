using UnityEngine;
using UnityEngine.UI;

// The forged item appearing over the forging tab: its animator plays "Show" with the item's rarity and effect, then "Fin" when it is taken.
public class ForgeAnimationItem : MonoBehaviour {
	public Image icon;
	public Image back;
	public Animator animator;

	/// <summary>
	/// The sprites and both ints are set before the trigger, so the Show transition reads current
	/// values.
	/// </summary>
	public void StartShow(Sprite iconSprite, Sprite backSprite, int rarity, int effectType) {
		icon.sprite = iconSprite;
		back.sprite = backSprite;
		animator.SetInteger("Rarity", rarity);
		animator.SetInteger("Effect", effectType);
		animator.SetTrigger("Show");
	}

	public void StartFin() {
		animator.SetTrigger("Fin");
	}
}
