/*
 * Draws a hero as a paper doll made of a head sprite, a feet sprite and three equipment slots, and
 * redraws it whenever the hero profile reports a weapon, armor or helmet change. Assigning hero is
 * what links the doll to a profile, and UpdateHero does nothing until then. Start wires each
 * slot's tap and long-press events. Tapping an equipped slot unequips that item and raises
 * OnChange. A long press opens an item info panel for that item.
 */
using UnityEngine;

public delegate void HeroDollEventHandler(HeroDoll sender);

public class HeroDoll : MonoBehaviour
{

	/// <summary>
	/// Each assignment subscribes UpdateHero-by-proxy to the new profile's three equipment events
	/// and then redraws at once, so the doll is correct before any change event arrives.
	/// </summary>
	public HeroProfile hero { 
		get{ return mHero; }
		set {
			mHero = value;
			mHero.OnWeaponItemChange += OnHeroItemChange;
			mHero.OnArmorItemChange += OnHeroItemChange;
			mHero.OnHelmetItemChange += OnHeroItemChange;
			UpdateHero ();
		}
	}

	public SpriteRenderer head;
	public SpriteRenderer feet;
	public HeroDollPart helmet;
	public HeroDollPart weapon;
	public HeroDollPart armor;
	public HeroKind heroKind;
	
	public event HeroDollEventHandler OnChange;
	public GameObject[] rarityEffects;
	
	HeroProfile mHero;
	
	
	void Start ()
	{
		helmet.OnClick += OnHelmetClick;
		weapon.OnClick += OnWeaponClick;
		armor.OnClick += OnArmorClick;

		helmet.OnClickTimeOut += OnHelmetHold;
		weapon.OnClickTimeOut += OnWeaponHold;
		armor.OnClickTimeOut += OnArmorHold;

	}
	
	/// <summary>
	/// Detaches from the profile's events so the profile stops calling into a destroyed doll.
	/// </summary>
	void OnDestroy ()
	{
		mHero.OnWeaponItemChange -= OnHeroItemChange;
		mHero.OnArmorItemChange -= OnHeroItemChange;
		mHero.OnHelmetItemChange -= OnHeroItemChange;
		
		mHero = null;
	}

	void OnHeroItemChange (HeroProfile heroProfile)
	{
		UpdateHero ();
	}
	
	public void UpdateHero ()
	{
		if (mHero == null)
			return;
		// Effects are indexed from zero while rarity starts at 1, so rarity 3 turns on
		// rarityEffects[2]; other entries are left in whatever state they already had.
		for (int i = 0; i < rarityEffects.Length; i++) {
			if (i + 1 == mHero.info.rarity){
					rarityEffects[i].SetActive(true);
			}
		}
		setPartSprite (head, HeroItemKind.Beard, mHero.info.headId);
		// Mages' feet are looked up as Boots, every other kind as Shoes.
		setPartSprite (feet, hero.info.kind == HeroKind.Mage ? HeroItemKind.Boots : HeroItemKind.Shoes, mHero.info.feetId);
		
		
		// Assigning a part's item makes the part reload its own sprite, falling back to a default
		// sprite when the slot is null.
		helmet.item = mHero.helmetItem;
		armor.item = mHero.armorItem;
		weapon.item = mHero.weaponItem;
	}
	
	private void setPartSprite (SpriteRenderer part, HeroItemKind itemKind, int itemId)
	{
        // Profile turns hero kind, item kind and item id into a sprite part id, which is then
        // loaded from the heroPart sprite set.
        int partId = Profile.instance.GetPartId(hero.info.kind, itemKind, itemId);
		part.sprite = SpriteLoader.instance.getSprite (SpriteType.heroPart, partId);
	}
			
	/// <summary>
	/// Tapping an equipped slot unequips it by releasing the item (isUsed false) and clearing the
	/// slot id to 0, then notifies listeners; an empty slot does nothing and raises no event.
	/// </summary>
	void OnHelmetClick (BaseActionButton button)
	{
		if (mHero.helmetItem != null) {
			mHero.helmetItem.isUsed = false;
			mHero.helmetItemId = 0;
			
			if (OnChange != null)
				OnChange (this);
		}
	}
	
	void OnWeaponClick (BaseActionButton button)
	{
		if (mHero.weaponItem != null) {
			mHero.weaponItem.isUsed = false;
			mHero.weaponItemId = 0;			
			if (OnChange != null)
				OnChange (this);
		}
	}
	
	void OnArmorClick (BaseActionButton button)
	{
		if (mHero.armorItem != null) {
			mHero.armorItem.isUsed = false;
			mHero.armorItemId = 0;				
			if (OnChange != null)
				OnChange (this);
		}
	}

	/// <summary>
	/// A long press on an equipped slot opens ItemInfoPanel anchored at that part's transform; an
	/// empty slot opens nothing.
	/// </summary>
	void OnHelmetHold (BaseActionButton button)
	{
		if (mHero.helmetItem != null) {
						InfoPanel panel = InfoPanelsManager.instance.ShowInfoPanel ("ItemInfoPanel", helmet.transform, false, true);
						panel.GetComponent<ItemInfoPanel> ().item = mHero.helmetItem;
				}

	}
	
	void OnWeaponHold (BaseActionButton button)
	{
		if (mHero.weaponItem != null) {
						InfoPanel panel = InfoPanelsManager.instance.ShowInfoPanel ("ItemInfoPanel", weapon.transform, false, true);
						panel.GetComponent<ItemInfoPanel> ().item = mHero.weaponItem;
				}
	}
	
	void OnArmorHold (BaseActionButton button)
	{
		if (mHero.armorItem != null) {
			InfoPanel panel = InfoPanelsManager.instance.ShowInfoPanel ("ItemInfoPanel", armor.transform, false, true);
						panel.GetComponent<ItemInfoPanel> ().item = mHero.armorItem;
				}
	}
	
}
