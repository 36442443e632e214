/*
 * Fills a hall card for one offered hero and handles its hire and cancel buttons. Setting hero
 * loads the icon, background, name, stars, stats and kind icon. It also asks Profile whether the
 * hero is already in the army. That flag swaps the hire button sprite, shows the "already have"
 * text and hides the stat items. OnButtonClick hires the hero, or shows a hint if the hero is
 * already hired. CancelHero reports cancellation through OnRedButtonPress, either directly or
 * after a warning panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroesHallItem : MonoBehaviour
{
	public delegate void HeroHallItemDel();
		
	public HeroHallItemDel OnGreenButtonPress;
	public HeroHallItemDel OnRedButtonPress;

	public SpriteRenderer iconHero;
	public SpriteRenderer iconHeroBack;
	public SpriteRenderer heroKindIcon;
	public Text title;
	public GameObject[] stars;
	
	public Text attack;
	public Text attackSpeed;
	public Text hp;
	public Text armor;

	public Sprite disableHireSprite;
	public Sprite enableHireSprite;
	
	public Button hireBtn;
	public GameObject cancelHeroBtn;
	
	public Text hiredTxt;
	public GameObject[] hideItems;
	
	bool _isHeroInArmy = false;

	HeroInfo mHero;
	
	public HeroInfo hero { 
		get {
			return mHero;
		}
		
		set {
			mHero = value;			
			
			// Assigning null clears the reference but leaves the previously displayed values on
			// the card.
			if (mHero != null) {
				
				iconHero.sprite = SpriteLoader.instance.getSprite (SpriteType.heroIcon, mHero.getIconId ());
				iconHeroBack.sprite = SpriteLoader.instance.getSprite (SpriteType.heroBack, mHero.rarity);
				title.text = ItemText.getHeroName (mHero.id);
				
				for (int i = 0; i < stars.Length; ++i) {
					// Star i is shown when rarity - 1 >= i, so rarity 3 shows stars 0, 1 and 2 and
					// hides the rest.
					stars [i].SetActive (mHero.rarity - 1 >= i);
				}
			
				attack.text = "" + mHero.attack;
				attackSpeed.text = "" + mHero.attackSpeed;
				hp.text = "" + mHero.hp;
				armor.text = "" + mHero.armor;
				
				heroKindIcon.sprite = SpriteLoader.instance.getSprite(SpriteType.heroKindBW, (int)mHero.kind);

				cancelHeroBtn.SetActive(true);

				
				// This flag is set only here and is read later by OnButtonClick and CancelHero.
				_isHeroInArmy = Profile.instance.IsHeroAdded(mHero);
				
				if(_isHeroInArmy)
					ShowHiredMessage(true);
				else
					ShowHiredMessage(false);

			}			
			
		}
	}

	void Awake()
	{		
		Canvas[] cvs = GetComponentsInChildren<Canvas>();
		for (int i = 0; i < cvs.Length; i++) {
			cvs[i].sortingLayerName = "SpecialMaskLayer";
		}
	}
		
	void ShowHiredMessage(bool show)
	{
		// show true means already hired, so the disabled sprite and the message appear while the
		// stat items are hidden.
		hireBtn.GetComponent<Image>().sprite = show ? disableHireSprite : enableHireSprite;
		hiredTxt.gameObject.SetActive(show);		
		hiredTxt.text = Strings.instance["AlreadyHaveHero"];
		
		ShowParams(!show);
	}
	
	void ShowParams(bool show)
	{
		for(var i = 0; i < hideItems.Length; i++)
			hideItems[i].SetActive(show);
	}
	
	void OnDestroy() {		
		mHero = null;
	}
	
	public void OnButtonClick () {
		if(_isHeroInArmy == false)
		{
			// Hiring adds the hero to the profile, plays the hire sound, raises the green
			// callback, hides the cancel button, then removes the hero from the called list.
			Profile.instance.AddHero(mHero);
			SoundManager.instance.playEffect(SoundID.heroRent);
			GreenButtonPressed();

			cancelHeroBtn.SetActive(false);
			Profile.instance.RemoveCalledHero(mHero);
		}
		else
		{
			Hint.instance.Show ("HeroHiredHint");
		}
	}
	
	public void CancelHero() {
		// Heroes below rarity 4, or already hired ones, are cancelled at once; higher rarities
		// first show CancelHeroWarningInfo, whose button triggers the same red callback.
		if(hero.rarity < 4 || _isHeroInArmy) {
			RedButtonPressed();
		}
		else{
			var panel = InfoPanelsManager.instance.ShowInfoPanel("CancelHeroWarningInfo", cancelHeroBtn.transform, false, true);
			panel.GetComponent<CancelHeroWarningInfo>().OnButtonClick += RedButtonPressed;
		}
	}
	
	void GreenButtonPressed() {
		if(OnGreenButtonPress != null)
			OnGreenButtonPress();
	}
	
	void RedButtonPressed() {
		if(OnRedButtonPress != null)
			OnRedButtonPress();
	}
}
