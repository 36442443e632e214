/// <summary>
/// Profile for a tower whose HP, armor and upgrade price come from the tower upgrade entry for its
/// current level. Level changes fire OnChange and then OnLevelChange. upgrade raises the level by
/// one only while it is below both the number of upgrade entries and the town level.
/// </summary>
public class TowerProfile : BaseUnitProfile {
	public event TowerProfileEventHandler OnChange;
	public event TowerProfileEventHandler OnLevelChange;

    private TowerUpgradeInfo mUpgrade;

    private int mLevel = 1;
    public override int Level {
        get { return mLevel; }
        set {
            if (mLevel != value) {
                mLevel = value;
                if (OnChange != null) OnChange(this);
                if (OnLevelChange != null) OnLevelChange(this);
            }
        }
    }

    public TowerUpgradeInfo actualUpgrade
    {
        get
        {
            // Refreshes the cache whenever the level no longer matches the cached entry, so a
            // changed level needs no explicit reset.
            if (mUpgrade == null || mUpgrade.level != this.mLevel)
            {
                mUpgrade = Info.GetTowerUpgradeByLevel(this.mLevel);
            }
            
            return mUpgrade;
        }
    }

    public TowerUpgradeInfo getUpgrade(int level)
    {
        return Info.GetTowerUpgradeByLevel(level);
    }

    public ResourceCount upgradePrice {
        // Uses the price on the current level's entry, not the next level's.
        get { return new ResourceCount(ResourceKind.Medals, (int)actualUpgrade.price); }
    }

    public bool canUpgrade {
        // With 5 upgrade entries and town level 3, a level 3 tower cannot upgrade; at level 2 it
        // can.
        get { return this.Level < this.StatMaxLevel && this.Level < Profile.instance.townLevel; }
    }

    public override int StatMaxLevel
    {
        get { return Info.towerUpgrades.Length; }
    }

    public void upgrade() {
        if (this.canUpgrade) {
            this.Level++;
        }
    }

	public override int StatAttackRange {
		get { return 1; }
	}


	public override int StatHP {
        get { return (int) this.actualUpgrade.hp; }
    }

    public override int StatArmor {
        get { return (int)this.actualUpgrade.armor; }
    }


    public static TowerProfile FromJSONTemplate(JSONTemplate template) {
		TowerProfile res = new TowerProfile();
		if (template != null) {
			// Writes the field directly so no events fire while loading; a null template leaves
			// level 1.
			res.mLevel = template.lv;
		}
		return res;
	}

	public JSONTemplate GetJSONTemplate() {
		return new JSONTemplate {
			id = actualUpgrade.id,
			lv = this.mLevel,
		};
	}

	public class JSONTemplate {
		public int id;
		public int lv;
	}
}
