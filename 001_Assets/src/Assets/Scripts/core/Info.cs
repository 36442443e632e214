/*
 * Defines hero static data: HeroInfo holds one hero's stats, drop chances, look ids and up to four
 * ability slots, HeroAbilityInfo is one ability slot, and HeroAbilityUpgradeInfo is one priced
 * upgrade step. The FromTemplate methods copy template fields. HeroAbilityInfo asks Info for its
 * upgrade list when it is constructed and for its SkillsInfo when it is read. getSkillsForLevel
 * combines the two by applying one upgrade step to a clone of the base skill.
 */
using UnityEngine;

public class HeroAbilityInfo {
    public int id;
    public int enabledFromLevel;
    public HeroAbilityUpgradeInfo[] upgrades;

    private SkillsInfo _skills;

    public HeroAbilityInfo(int id, int enabledFromLevel) {
        this.id = id;
        this.enabledFromLevel = enabledFromLevel;
        // The upgrade list is fetched at construction, while Skills is fetched lazily on first
        // read.
        this.upgrades = Info.GetHeroAbilityUpgrades(id);
    }

    public SkillsInfo Skills {
        get {
            // Cached only when the lookup returns non-null; while it returns null, every read
            // looks up again.
            if (_skills == null)
                _skills = Info.GetSkillsById(id);
            return _skills;
        }
    }

    /// <summary>
    /// Level is 1-based: level 3 uses upgrades[2] and sets its IncParamName to its IncValue. Only
    /// that single step is applied; lower steps are not added up. The change goes to the result of
    /// clone(), not to the instance GetSkillsById returned.
    /// </summary>
    public SkillsInfo getSkillsForLevel(int level) {
        SkillsInfo skill = Info.GetSkillsById(id);
        if (skill != null) {
            // Level must run from 1 to upgrades.Length; level 0 gives index -1 and throws.
            HeroAbilityUpgradeInfo upgrade = upgrades[level - 1];
            skill = skill.clone();
            skill.setValue(upgrade.IncParamName, upgrade.IncValue);
            return skill;
        } else {
            // A missing skill is logged and null is returned, so callers must handle null.
            Debug.LogErrorFormat("skill for id={0} not found", id);
        }
        return null;
    }
}

public class HeroAbilityUpgradeInfo {
    public int Id;
    public int Level;
    public ResourceCount Price;
    public float Power;
    public string IncParamName;
    public float IncValue;

    /// <summary>
    /// Price is in medals, cast to int, so any fractional template price loses its fraction.
    /// </summary>
    public static HeroAbilityUpgradeInfo FromTemplate(StaticInfoTemplate.HeroAbilityUpgradeTemplate template) {
        HeroAbilityUpgradeInfo info = new HeroAbilityUpgradeInfo {
            Id = template.id,
            Level = template.lv,
            Price = new ResourceCount(ResourceKind.Medals, (int)template.pr),
            Power = template.pw,
            IncParamName = template.pn,
            IncValue = template.iv
        };
        return info;
    }
}

public class HeroInfo {
    public int id;
    public string nameEn;
    public string nameRu;

    public HeroKind kind;
    public int rarity;

    public float attack;
    public float attackSpeed;
    public float hp;
    public float armor;
    public float range;
    public float critChance;
    public float evadeChance;
    public float attackInc;
    public float hpInc;
    public float blueTomeChance;
    public float redTomeChance;
    public float goldTomeChance;
    public float blueMaskChance;
    public float redMaskChance;
    public float goldMaskChance;

    public int headId;
    public int feetId;
    public int faceId;

    public int ability1Id;
    public int ability1Level;
    public int ability2Id;
    public int ability2Level;
    public int ability3Id;
    public int ability3Level;
    public int ability4Id;
    public int ability4Level;

    private HeroAbilityInfo[] _abilities;

    public HeroAbilityInfo[] abilities {
        get {
            // Built on first read and then kept, so later changes to the slot fields are not
            // reflected.
            if (_abilities == null) {
                initAblities();
            }
            return _abilities;
        }
    }

    /// <summary>
    /// Keeps only slots with an id above zero, in slot order, and passes each slot's own level as
    /// enabledFromLevel. For example, a1 = 5, a2 = 0 and a3 = 9 give two entries, (5, al1) and (9,
    /// al3). The counting pass sizes the array exactly, so no null gaps remain.
    /// </summary>
    private void initAblities() {
        int n = 0;
        if (ability1Id > 0)
            n++;
        if (ability2Id > 0)
            n++;
        if (ability3Id > 0)
            n++;
        if (ability4Id > 0)
            n++;
        _abilities = new HeroAbilityInfo[n];

        int i = 0;

        if (ability1Id > 0) {
            _abilities[i] = new HeroAbilityInfo(ability1Id, ability1Level);
            i++;
        }
        if (ability2Id > 0) {
            _abilities[i] = new HeroAbilityInfo(ability2Id, ability2Level);
            i++;
        }
        if (ability3Id > 0) {
            _abilities[i] = new HeroAbilityInfo(ability3Id, ability3Level);
            i++;
        }
        if (ability4Id > 0) {
            _abilities[i] = new HeroAbilityInfo(ability4Id, ability4Level);
            i++;
        }
    }

    public static HeroInfo FromTemplate(StaticInfoTemplate.HeroTemplate template) {
        HeroInfo info = new HeroInfo {
            id = template.id,
            nameEn = template.ne,
            nameRu = template.nr,
            kind = (HeroKind)template.kn,
            rarity = template.rr,
            attack = template.at,
            attackSpeed = template.sp,
            hp = template.hp,
            armor = template.ar,
            range = template.rn,
            critChance = template.cc,
            evadeChance = template.ec,
            attackInc = template.ga,
            hpInc = template.gh,
            blueTomeChance = template.t1,
            redTomeChance = template.t2,
            goldTomeChance = template.t3,
            blueMaskChance = template.mb,
            redMaskChance = template.mr,
            goldMaskChance = template.mg,

            headId = template.hd,
            feetId = template.ft,
            faceId = template.fc,

            ability1Id = template.a1,
            ability1Level = template.al1,
            ability2Id = template.a2,
            ability2Level = template.al2,
            ability3Id = template.a3,
            ability3Level = template.al3,
            ability4Id = template.a4,
            ability4Level = template.al4
        };
        return info;
    }

    public int getIconId() {
        // Kind 2 with headId 15 gives 20015; results stay distinct within a kind while headId is
        // below 10000.
        return (int)kind * 10000 + headId;
    }

    public float getChanceForResourceKind(ResourceKind kind) {
        // Here kind is the ResourceKind parameter, which hides the HeroKind field of the same
        // name.
        switch (kind) {
            case ResourceKind.BlueTomes:
                return this.blueTomeChance;
            case ResourceKind.RedTomes:
                return this.redTomeChance;
            case ResourceKind.GoldTomes:
                return this.goldTomeChance;
            case ResourceKind.BlueMasks:
                return this.blueMaskChance;
            case ResourceKind.RedMasks:
                return this.redMaskChance;
            case ResourceKind.GoldMasks:
                return this.goldMaskChance;
            default:
                // Any other resource kind is logged and falls through to return 0.
                Debug.LogErrorFormat("resource of kind {0} not suported", kind);
                break;
        }

        return 0;
    }
}

public class HeroUpgradeInfo {
    public int rarity;
    public int level;
    public float price;
    public float cooldownTime;
    public float cooldownCost;

    public static HeroUpgradeInfo FromTemplate(StaticInfoTemplate.HeroUpgradeTemplate template) {
        HeroUpgradeInfo info = new HeroUpgradeInfo {
            rarity = template.rr,
            level = template.lv,
            price = template.pr,
            cooldownTime = template.tm,
            cooldownCost = template.co
        };
        return info;
    }
}
