/// <summary>
/// Represents one hero ability at a level, caching the SkillsInfo for that level and refreshing it
/// whenever the level changes. upgrade checks upgradeStatus, pays upgradePrice through
/// Profile.instance and raises the level. The level setter then reloads the skills and fires
/// OnChange. The upgrades array is indexed by level, with the current level's entry at index
/// level−1 and the next level's price at index level.
/// </summary>
public class HeroAbilityProfile
{
    public readonly int id;
    public HeroAbilityInfo info;

    public System.Action<HeroAbilityProfile> OnChange;

    private HeroProfile _hero;
    SkillsInfo _skills;
    private int _level = 1;

    //-----------------------------------------------

    public HeroAbilityProfile(HeroAbilityInfo info, int level, HeroProfile hero)
    {
        this.info = info;
        _level = level;
        _hero = hero;
        id = info.id;
        _skills = info.getSkillsForLevel(_level);
    }
    //-----------------------------------------------

    public int level
    {
        set
        {
            if (this._level != value)
            {
                this._level = value;
                // Skills are reloaded before OnChange, so listeners already see the new values.
                this._skills = info.getSkillsForLevel(_level);

                if (OnChange != null)
                    OnChange(this);
            }
        }

        get
        {
            return this._level;
        }
    }

    //-----------------------------------------------

    public bool isEnabled
    {
        get 
        {
            // The ability's own level plays no part here; only the hero's level is compared with
            // the unlock level.
            return _hero.Level >= info.enabledFromLevel;
        }
    }


    public HeroAbilityUpgradeStatus upgradeStatus
    {
        get
        {
            // With 3 upgrade entries, level 3 has no next entry, so this check also keeps
            // upgradePrice from indexing past the end.
            if (_level >= info.upgrades.Length)
            {
                return HeroAbilityUpgradeStatus.disabledByMaxLevel;
            }
            else if (!Profile.instance.isEnoughResourcesToPay(upgradePrice))
            {
                return HeroAbilityUpgradeStatus.disabledByPrice;
            }
            return HeroAbilityUpgradeStatus.enabled;
        }
    }

    public bool upgrade()
    {
        bool result = upgradeStatus == HeroAbilityUpgradeStatus.enabled;
        if (result)
        {
            // Resources are subtracted before the level rises, so the price paid is the one for
            // the current level.
            Profile.instance.SubstractResource(upgradePrice);
            ++level;
        }
        return result;
    }

    public ResourceCount upgradePrice
    {
        // At level 1 this reads index 1, the price of going to level 2.
        get { return info.upgrades[_level].Price; }
    }

    public float sPower
    {
        // At level 1 this reads index 0, the current level's power.
        get { return info.upgrades[_level - 1].Power; }
    }    

    //-----------
    public float Chance
    {
        get { return _skills.Chance; }
    }
    public float innerChance
    {
        get { return _skills.GetValue("Chance"); }
    }
    public float cooldown
    {
        get { return _skills.GetValue("CD"); }
    }
    public float attackMult
    {
    get { return _skills.GetValue(string.Empty); }
    }

    public float attackSpdMult
    {
    get { return _skills.GetValue("AttSpdMult"); }
    }
    public float hp
    {
        get { return _skills.GetValue("Health"); }
    }
}
