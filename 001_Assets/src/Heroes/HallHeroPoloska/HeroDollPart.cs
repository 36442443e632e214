/*
 * Shows one equipment slot of the doll. It loads the item's sprite, or when the slot is empty a
 * fixed default chosen by slot kind and hero kind; any unmatched combination falls back to id 0.
 * The collider is refreshed only for a real item. A long press raises OnClickTimeOut only when an
 * item is present.
 */
using UnityEngine;

public class HeroDollPart : ContextInfoButton
{
	public HeroKind heroKind;
	public ItemKind itemKind;
	
	public override bool ignoreScroll {
		get {
			return false;
		}
	}
	
	public ItemProfile item { 
		get {
			return mItem;
		}
		set {
			mItem = value;
			UpdateSprite ();
		}
	}
	
	ItemProfile mItem;
	
	void UpdateSprite ()
	{
		int id = 0;
		if (mItem != null)
			id = mItem.info.id;
		else {
			switch (itemKind) {
			case ItemKind.Helmet:
					switch (heroKind)
					{
					case HeroKind.Ranger: id = 7028; break;
					case HeroKind.Warrior: id = 7007; break;
					case HeroKind.Mage: id = 7049; break;
					}
				break;
			case ItemKind.Weapon:
					switch (heroKind)
					{
					case HeroKind.Ranger: id = 7021; break;
					case HeroKind.Warrior: id = 7000; break;
					case HeroKind.Mage: id = 7042; break;
					}
				break;
			case ItemKind.Armor:
					switch (heroKind)
					{
					case HeroKind.Ranger: id = 7035; break;
					case HeroKind.Warrior: id = 7014; break;
					case HeroKind.Mage: id = 7056; break;
					}
				break;
			}	
		}	
		
		var sr = gameObject.GetComponent<SpriteRenderer> ();
		sr.sprite = SpriteLoader.instance.getSprite (SpriteType.heroItem, id);
		
		if (mItem != null) {
			UpdateCollider ();
		}
	}
	
	protected override void OnTimeToShowInfo ()
	{
		if (mItem != null) {
			OnClickTimeOut (this);
		}
	}
	
}
