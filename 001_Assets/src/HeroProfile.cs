/*
 * Holds a hero's persistent state (level, equipped item instance ids, per-ability levels and a
 * cooldown started by Kill) and derives combat stats from the static HeroInfo and the upgrade
 * table. Every setter that changes a value calls FireOnChange and then its own specific event, so
 * listeners can react to any change or to a single field. Equipped items are stored only as ids
 * and resolved through Profile.instance on each read, so item bonuses follow the item's current
 * level. The cooldown lives in TimeManager under a fixed slot id, which lets a profile rebuilt
 * after loading reattach to a slot already running. FromJSONTemplate and GetJSONTemplate save and
 * restore this state without firing events.
 */
using System;
using taltalia.enums;
using UnityEngine;
using taltalia;

public class HeroProfile : BaseUnitProfile
{
	public HeroInfo info;
	public HeroUpgradeInfo[] upgrades;
	public HeroAbilityProfile[] abilities;
	/// <summary>
	/// Passed with each item id to Profile.instance.GetItemById, so item resolution depends on
	/// which side the hero belongs to.
	/// </summary>
	public readonly bool isEnemyHero;
	public readonly HeroKind kind;

	private int mWeaponItemId;
	private int mArmorItemId;
	private int mHelmetItemId;
	
	private int[] _abilityIds;
	
	/// <summary>
	/// Non-null while a cooldown runs; canInvite is true only when this is null, and
	/// DeleteCooldownTimeSlot clears it when the slot completes or is cancelled.
	/// </summary>
	public TimeSlot cooldownTimeSlot;

	private int mLevel = 1;

	public event HeroProfileEventHandler OnLevelChange;
	public event HeroProfileEventHandler OnWeaponItemChange;
	public event HeroProfileEventHandler OnArmorItemChange;
	public event HeroProfileEventHandler OnHelmetItemChange;
	public event HeroProfileEventHandler OnAbilityLevelChange;

	public HeroProfile(HeroInfo info, bool isEnemyHero = false, int[] levels = null)
	{
		this.info = info;
		this.isEnemyHero = isEnemyHero;
		this.Id = info.id;
		this.kind = info.kind;


		upgrades = Info.GetHeroUpgrades(info);

		// Abilities are built from info.abilities with the optional saved levels; InitCooldownTime
		// then picks up a cooldown slot that may already exist in TimeManager.
		initAbilities(levels);
		InitCooldownTime();
	}

	public bool isCustomHelmet
	{
		get
		{
			return helmetItem != null;
		}
	}

	public bool isCutomArmor
	{
		get
		{
			return armorItem != null;
		}
	}

	public bool isCustomWeapont
	{
		get
		{
			return weaponItem != null;
		}
	}

	public override int Level
	{
		get
		{
			return mLevel;
		}

		set
		{
			if (mLevel != value)
			{
				mLevel = value;

				FireOnChange();
				
				if (OnLevelChange != null) { OnLevelChange(this);}
			}
		}
	}

	public HeroUpgradeInfo actualUpgrade
	{
		get
		{
			// Level is 1-based, so level 1 reads upgrades[0]; Level must stay within
			// 1..upgrades.Length.
			return upgrades[Level-1];
		}
	}


	public HeroUpgradeInfo getUpgrade(int lvl)
	{
		return upgrades[lvl - 1];
	}

	public ResourceCount upgradePrice
	{
		get
		{
			return new ResourceCount(ResourceKind.Gold, (int)actualUpgrade.price);
		}
	}

	public bool canUpgrade
	{
		get
		{
			// Capped by both the upgrade table and the town level: with townLevel 3, a level-2
			// hero can rise to 3 and then stops, even if upgrades has more entries.
			return Level < StatMaxLevel && Level < Profile.instance.townLevel;
		}
	}

	public override int StatMaxLevel
	{
		get { return upgrades.Length; }
	}

	public void upgrade()
	{
		if (canUpgrade)
		{
			Level++;
		}
	}

	public override int StatAttack
	{
		get
		{	
			// Linear growth per level, truncated to int: attack 10 and attackInc 2.5 at Level 3
			// give 10 + 5 = 15.
			return (int)(info.attack + info.attackInc * (Level - 1));
		}
	}

	public override int StatAttackRange
	{
		get
		{
			return (int)info.range;
		}
	}

	public override float StatAttackSpeed
	{
		get
		{
			return info.attackSpeed;
		}
	}

	public override int StatArmor
	{
		get
		{
			return (int)info.armor;
		}
	}

	public override int StatHP
	{
		get
		{
			return (int)(info.hp+info.hpInc*(Level-1));
		}
	}

	public int weaponItemId
	{
		get
		{
			return mWeaponItemId;
		}

		set
		{
			if (mWeaponItemId != value)
			{
				mWeaponItemId = value;

				FireOnChange();

				if (OnWeaponItemChange != null) OnWeaponItemChange(this);
			}
		}
	}

	public int armorItemId
	{
		get
		{
			return mArmorItemId;
		}

		set
		{
			if (mArmorItemId != value)
			{
				mArmorItemId = value;

				FireOnChange();

				if (OnArmorItemChange != null) OnArmorItemChange(this);
			}
		}
	}

	public int helmetItemId
	{
		get
		{
			return mHelmetItemId;
		}

		set
		{
			if (mHelmetItemId != value)
			{
				mHelmetItemId = value;

				FireOnChange();

				if (OnHelmetItemChange != null) OnHelmetItemChange(this);
			}
		}
	}

	public ItemProfile weaponItem
	{ 
		get { return Profile.instance.GetItemById(weaponItemId, isEnemyHero); }
	}

	public ItemProfile armorItem
	{ 
		get { return Profile.instance.GetItemById(armorItemId, isEnemyHero); }
	}

	public ItemProfile helmetItem
	{ 
		get { return Profile.instance.GetItemById(helmetItemId, isEnemyHero); }
	}

	/// <summary>
	/// Equips the item in the slot matching its kind and returns whatever that slot resolved to
	/// before the change; an unrecognised kind only logs and returns null.
	/// </summary>
	public ItemProfile selectItem(ItemProfile item)
	{
		ItemProfile oldItem = null;
		switch (item.info.kind)
		{
			case ItemKind.Armor:
				oldItem = armorItem;
				armorItemId = item.instanceId;
				break;

			case ItemKind.Helmet:
				oldItem = helmetItem;
				helmetItemId = item.instanceId;
				break;

			case ItemKind.Weapon:
				oldItem = weaponItem;
				weaponItemId = item.instanceId;
				break;

			default:
				Debug.LogError("unknown itemKind: "+item.info.kind);
				break;
		}


		return oldItem;
	}

	public float GetTotalHpItemsValue()
	{
		float value = 0;
		if (helmetItem != null) value += helmetItem.getUpgrade(helmetItem.level).hp;
		if (armorItem != null) value += armorItem.getUpgrade(armorItem.level).hp;
		return value;
	}

	public float GetTotalArmorItemsValue()
	{
		float value = 0;
		if (armorItem != null) value = armorItem.getUpgrade(armorItem.level).armor;
		return value;
	}

	public float GetTotalAttackItemsValue()
	{
		float value = 0;
		if (weaponItem != null) value = weaponItem.getUpgrade(weaponItem.level).attack;
		return value;
	}

	public ItemSecondParams getWearedItemsTotalSecondParams()
	{
		var secondParams = new ItemSecondParams();
		ItemProfile item = null;
		// Sums the secondary params of each equipped item with the ItemSecondParams + operator;
		// empty slots contribute nothing.
		item = weaponItem; if (item != null) secondParams += item.getSecondParams();
		item = armorItem; if (item != null) secondParams += item.getSecondParams();
		item = helmetItem; if (item != null) secondParams += item.getSecondParams();
		return secondParams;
	}

	public override float TotalPower
	{
		get
		{
			return PowerCalculation.calculatePower(this);
		}
	}

	private void initAbilities(int[] levels)
	{
		int count = info.abilities.Length;
		abilities = new HeroAbilityProfile[count];

		_abilityIds = new int[count];

		for (int i = 0; i < info.abilities.Length; i++)
		{
			_abilityIds[i]=info.abilities[i].id;

            // Missing or short saved levels default to 1: levels {3} for two abilities gives
            // levels 3 and 1.
            int actualLevel = levels != null && i < levels.Length ? levels[i] : 1;
			abilities[i] = new HeroAbilityProfile(info.abilities[i],actualLevel,this);
			// Ability changes bubble up through OnAbilityChanged as a change of this hero.
			abilities[i].OnChange += OnAbilityChanged;
		}
	}

	public override int[] AbilityIds
	{
		get
		{
			return _abilityIds;
		}
	}

	public HeroAbilityProfile getAbility(int abilityId)
	{
		return Array.Find(abilities, x => x.id == abilityId);
	}


	private int getAbilityIndex(int abilityId)
	{
		return Array.FindIndex(info.abilities, x => x.id == abilityId);
	}

	/// <summary>
	/// Scales the base info.attack, not the level-scaled StatAttack. abilityId must belong to this
	/// hero, because getAbility yields null otherwise and the member access would throw.
	/// </summary>
	public int GetDamageAbility(int abilityId)
	{
		HeroAbilityProfile abilityProfile = getAbility(abilityId);
		float value = info.attack * abilityProfile.attackMult;

		return (int)value;
	}

	private void OnAbilityChanged(HeroAbilityProfile obj)
	{
		FireOnChange();
		if (OnAbilityLevelChange != null)
			OnAbilityLevelChange(this);
	}

	public override bool IsHero
	{
		get { return true; }
	}

	public string cooldownTimeSlotId
	{
		// Id 7 gives "Hero7.cooldown"; Kill and InitCooldownTime build the same key so they find
		// the same slot.
		get { return "Hero" + info.id + ".cooldown"; }
	}

	public bool canInvite
	{
		get { return cooldownTimeSlot == null; }
	}

	private void InitCooldownTime()
	{
		if (TimeManager.instance != null)
		{
			cooldownTimeSlot = TimeManager.instance.GetSlot(cooldownTimeSlotId);
			if (cooldownTimeSlot != null)
			{
				cooldownTimeSlot.OnComplete += OnCooldownTimeSlotComplete;
				cooldownTimeSlot.OnCancel += OnCooldownTimeSlotCancel;
			}
		}
	}

	public void Kill()
	{
		selected = false;
		// A cooldown starts only if none is running, and its length comes from the current level's
		// upgrade; a second Kill during the cooldown changes nothing.
		if (cooldownTimeSlot == null)
		{
			cooldownTimeSlot = TimeManager.instance.AddSlot(cooldownTimeSlotId, (int)actualUpgrade.cooldownTime);
			cooldownTimeSlot.OnComplete += OnCooldownTimeSlotComplete;
			cooldownTimeSlot.OnCancel += OnCooldownTimeSlotCancel;
		}
	}

	private void DeleteCooldownTimeSlot()
	{
		if (cooldownTimeSlot != null)
		{
			// Handlers are removed before the reference is dropped, so the finished slot no longer
			// calls back into this profile.
			cooldownTimeSlot.OnComplete -= OnCooldownTimeSlotComplete;
			cooldownTimeSlot.OnCancel -= OnCooldownTimeSlotCancel;
			cooldownTimeSlot = null;
		}
	}

	private void OnCooldownTimeSlotComplete(TimeSlot slot)
	{
		DeleteCooldownTimeSlot();
	}

	private void OnCooldownTimeSlotCancel(TimeSlot slot)
	{
		DeleteCooldownTimeSlot();
	}

    public static HeroProfile FromJSONTemplate(JSONTemplate template)
    {
        HeroInfo info = Info.GetHeroById(template.id);
        HeroProfile hero = new HeroProfile(info, false, template.ls);
        // The saved level and item ids go into the backing fields so no change events fire while
        // loading; ability levels are applied through the constructor's levels argument instead.
        hero.mLevel = template.lv;
        hero.mWeaponItemId = template.wi;
        hero.mArmorItemId = template.ai;
        hero.mHelmetItemId = template.hi;
		hero.mSelected = template.sl == 1;

        return hero;
	}

	public JSONTemplate GetJSONTemplate()
	{
		JSONTemplate template = new JSONTemplate();
		template.id = info.id;
		template.lv = mLevel;
		template.wi = mWeaponItemId;
		template.ai = mArmorItemId;
		template.hi = mHelmetItemId;
        // Ability levels are saved in abilities order, which matches info.abilities and is what
        // initAbilities reads back by index.
        template.ls = new int[abilities.Length];
        for(int i = 0 ; i < abilities.Length; i++)
		{
            template.ls[i] = abilities[i].level;
		}
		template.sl = mSelected ? 1 : 0;

		return template;
	}

    public class JSONTemplate
	{
        public int id;
        public int lv;
        public int wi, ai, hi;
        public int[] ls;
        public int sl;
	}
}
