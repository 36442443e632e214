/*
 * Tracks progress and completion for each achievement, saves and restores that state through a
 * small integer template, and re-evaluates achievements when any one of them changes.
 * AchieveProfile.FromInfo builds a subclass for each AchieveInfo: puzzle achievements by their
 * type, and all others as banner achievements. AchievesManager holds the array, and Init
 * subscribes to every OnChange so that each change runs Check on all profiles. Progress is pushed
 * in through the AddProgress methods, while the banner, mine and level subclasses work out their
 * state in Check from other profiles or Profile.instance.
 */
using UnityEngine;

public class AchieveProfile
{
    /// <summary>
    /// Raised by the three setters only when the stored value actually changes. Direct field
    /// writes, as in UnpdateFromJSONTemplate or the Check overrides, raise nothing.
    /// </summary>
    public event AchieveProfileEventHandler OnChange;

    public AchieveInfo info;

    protected bool mIsComplete;
    protected bool mIsTaken;
    protected int mProgress;

    public AchieveProfile(AchieveInfo info)
    {
        this.info = info;
    }

    public bool isComplete
    {
        set
        {
            if (mIsComplete != value)
            {
                mIsComplete = value;

                if (OnChange != null)
                {
                    OnChange(this);
                }
            }
        }
        get
        {
            return mIsComplete;
        }
    }

    public bool isTaken
    {
        set
        {
            if (mIsTaken != value)
            {
                mIsTaken = value;

                if (OnChange != null)
                {
                    OnChange(this);
                }
            }
        }
        get
        {
            return mIsTaken;
        }
    }

    public int progress
    {
        set
        {
            // The clamped value is compared again below: at progress 5 with quantity 5, adding 1
            // gives 6, which differs, but it clamps back to 5, so no event fires.
            if (mProgress != value)
            {
                // Clamps to 0..quantity. With quantity 5 and progress 4, adding 3 gives 7, which
                // becomes 5 and completes the achievement. Negative totals become 0.
                int newValue = Mathf.Min(Mathf.Max(value, 0), (int)info.quantity);
                if (mProgress != newValue)
                {
                    mProgress = newValue;
                    // Writes the field rather than the property, so reaching quantity raises a
                    // single OnChange. Dropping below quantity clears completion.
                    mIsComplete = mProgress == info.quantity;
                    if (OnChange != null)
                    {
                        OnChange(this);
                    }
                }
            }
        }
        get
        {
            return mProgress;
        }
    }

    public virtual void Check()
    {
    }

    public virtual Sprite GetIcon()
    {
        // Builds the name from the numeric type, plus "_" and targetId when targetId is positive.
        // Type 3 with target 12 gives "achieve3_12".
        string spriteName = "achieve" + (int)info.type;
        if (info.targetId > 0)
        {
            spriteName += "_" + info.targetId;
        }

        Sprite sprite = SpriteLoader.instance.getSprite(SpriteType.achieveIcon, spriteName);

        return sprite;
    }

    /// <summary>
    /// Copies raw values without clamping and without raising OnChange. The template's id is not
    /// compared with info.id.
    /// </summary>
    public void UnpdateFromJSONTemplate(JSONTemplate template)
    {
        mIsComplete = template.cm == 1;
        mIsTaken = template.tk == 1;

        mProgress = template.pr;
    }

    public JSONTemplate GetJSONTemplate()
    {
        return new JSONTemplate
        {
            id = info.id,
            cm = (mIsComplete) ? 1 : 0,
            tk = (mIsTaken) ? 1 : 0,
            pr = mProgress,
        };
    }

    public static AchieveProfile FromInfo(AchieveInfo info)
    {
        AchieveProfile result = null;
        // A puzzle type with no case below leaves result null, which is then returned.
        if (info.isPuzzle)
        {
            switch (info.type)
            {
                case AchieveType.InviteHeroes: result = new InviteHeroesAchieveProfile(info); break;
                case AchieveType.GetItems: result = new GetItemsAchieveProfile(info); break;
                case AchieveType.ControlMines: result = new ControlMinesAchieveProfile(info); break;
                case AchieveType.HireUnits: result = new HireUnitsAchieveProfile(info); break;
                case AchieveType.BeatBoss: result = new BeatBossAchieveProfile(info); break;
                case AchieveType.ReachLevel: result = new ReachLevelAchieveProfile(info); break;
				case AchieveType.BeatUnits: result = new BeatUnitsAchieveProfile(info); break;
				case AchieveType.UpgradeItems: result = new UpgradeItemsAchieveProfile(info); break;
				case AchieveType.EnslaveBoss: result = new EnslaveBossAchieveProfile(info); break;
				case AchieveType.WinWithPets: result = new WinWithPetsAchieveProfile(info); break;
				case AchieveType.CashDoubloons: result = new CashDoubloonsAchieveProfile(info); break;
            }
        }
        else
        {
            result = new BannerAchieveProfile(info);
        }
        return result;
    }

    public class JSONTemplate
    {
        public int id;
        public int cm;
        public int tk;
        public int pr;
    }
}

public class AchievesManager
{
    public AchieveProfile[] achieves;

    //-----------------------------------------------
    // Constructor / Init
    //-----------------------------------------------

    public AchievesManager()
    {
    }

    /// <summary>
    /// Needs achieves to be assigned first; unlike Clear, it does not check for null. Calling it
    /// twice subscribes twice.
    /// </summary>
    public void Init()
    {
        foreach (AchieveProfile achieve in achieves)
        {
            achieve.OnChange += OnAchieveChange;
        }
    }

    public void Clear()
    {
        if (achieves != null)
        {
            foreach (AchieveProfile achieve in achieves)
            {
                achieve.OnChange -= OnAchieveChange;
            }
        }
    }

    //-----------------------------------------------
    // Main
    //-----------------------------------------------

    public void OnAchieveChange(AchieveProfile achieve)
    {
        // The changed profile is ignored and every check reruns. This recursion stops because each
        // completion setter fires only once and completed Check overrides return early.
        CheckAchieves();
    }

    public void CheckAchieves()
    {
        foreach (AchieveProfile achieve in achieves)
        {
            achieve.Check();
        }
    }

    /// <summary>
    /// Linear scan that returns the first match, or null when none matches.
    /// </summary>
    public AchieveProfile GetAchieveById(int id)
    {
        foreach (AchieveProfile achiv in achieves)
        {
            if (achiv.info.id == id)
            {
                return achiv;
            }
        }
        return null;
    }

    public bool IsBannerComplete(int bannerId)
    {
        // Stays true when no profile has this bannerId. Any profile with that bannerId counts,
        // whatever its kind.
        bool isBannerComplete = true;

        foreach (AchieveProfile achiv in achieves)
        {
            if (achiv.info.bannerId == bannerId && !achiv.isComplete)
            {
                isBannerComplete = false;
                break;
            }
        }

        return isBannerComplete;
    }

    //-----------------------------------------------

    public void AddProgressByRarity(AchieveType achieveType, int rarity, int delta = 1)
    {
        foreach (AchieveProfile achiv in achieves)
        {
            if (achiv.info.type == achieveType && achiv.info.rarity == rarity)
            {
                // Goes through the setter, so clamping applies and each changed match can trigger
                // a full CheckAchieves.
                achiv.progress += delta;
            }
        }
    }

    //-----------------------------------------------

    public void AddProgressByRarity(AchieveType achieveType, int rarity, int level, int delta)
    {
        foreach (AchieveProfile achiv in achieves)
        {
            // A call with three ints binds to the overload above, with rarity and delta. This one
            // is reached only when all four arguments are passed.
            if (achiv.info.type == achieveType && achiv.info.rarity == rarity && achiv.info.level == level)
            {
                achiv.progress += delta;
            }
        }
    }

	//-----------------------------------------------

	public void AddProgressByTargetId(AchieveType achieveType, int targetId, int delta = 1)
	{
		foreach (AchieveProfile achiv in achieves)
		{
			if (achiv.info.type == achieveType && achiv.info.targetId == targetId)
			{
				// Same path as the rarity overloads, matching on targetId instead.
				achiv.progress += delta;
			}
		}
	}

	//-----------------------------------------------

	public void AddProgress(AchieveType achieveType, int delta = 1)
	{
		foreach (AchieveProfile achiv in achieves)
		{
			if (achiv.info.type == achieveType)
			{
				// Adds to every achievement of the type, whatever its rarity, level or target.
				achiv.progress += delta;
			}
		}
	}
}

public class BannerAchieveProfile : AchieveProfile
{
    public BannerAchieveProfile(AchieveInfo info)
        : base(info)
    {
    }

    public override void Check()
    {
        if (isComplete)
        {
            return;
        }

        // Sums the scores of completed puzzle achievements in the same banner. If scores 10 and 15
        // are complete and the banner needs 20, then 25 >= 20 completes it.
        float sumScore = 0;

        foreach (AchieveProfile achiv in Profile.instance.achievesManager.achieves)
        {
            if (achiv.info.bannerId == info.bannerId && achiv.info.isPuzzle && achiv.isComplete)
            {
                sumScore += achiv.info.score;
            }
        }

        if (sumScore >= info.score)
        {
            // Set before isComplete so that the OnChange raised there already sees full progress.
            mProgress = (int)info.quantity;
            isComplete = true;
        }
    }
}

public class BeatBossAchieveProfile : AchieveProfile
{
    public BeatBossAchieveProfile(AchieveInfo info)
        : base(info)
    {
    }

    public override Sprite GetIcon()
    {
        // The sprite key is targetId * 100, so target 7 looks up 700.
        Sprite sprite = SpriteLoader.instance.getSprite(SpriteType.unitIconSmall, info.targetId * 100);

        return sprite;
    }
}

public class BeatUnitsAchieveProfile : AchieveProfile
{
	public BeatUnitsAchieveProfile(AchieveInfo info)
		: base(info)
	{
	}

	public override Sprite GetIcon()
	{
		// Uses the same icon key as the boss achievement.
		Sprite sprite = SpriteLoader.instance.getSprite(SpriteType.unitIconSmall, info.targetId * 100);

		return sprite;
	}
}

/// <summary>
/// Has no Check override; progress comes only from the manager's AddProgress calls.
/// </summary>
public class CashDoubloonsAchieveProfile : AchieveProfile
{
	public CashDoubloonsAchieveProfile(AchieveInfo info)
		: base(info)
	{
	}
}

public class ControlMinesAchieveProfile : AchieveProfile
{
    public ControlMinesAchieveProfile(AchieveInfo info)
        : base(info)
    {
    }

    public override void Check()
    {
        if (isComplete)
        {
            return;
        }

        int count = 0;
        // Recounted from scratch on each check, which overwrites any pushed progress. Target 8031
        // counts completed levels of LevelType 4 and 8032 counts type 5. Any other target stays at
        // 0.
        foreach (PveLevelProfile lvl in Profile.instance.PvElevels)
        {
            if (lvl.state == AdventureState.Completed)
            {
                if (lvl.data.LevelType == 4 && info.targetId == 8031)
                {
                    ++count;
                }
                else if (lvl.data.LevelType == 5 && info.targetId == 8032)
                {
                    ++count;
                }
            }
        }

        // This write raises no event; only the completion below fires OnChange.
        mProgress = Mathf.Min(count, (int)info.quantity);
        if (mProgress == info.quantity)
        {
            isComplete = true;
        }
    }
}

public class EnslaveBossAchieveProfile : AchieveProfile
{
	public EnslaveBossAchieveProfile(AchieveInfo info)
		: base(info)
	{
	}

	public override Sprite GetIcon()
	{
		// Uses the same targetId * 100 icon key as the other unit achievements.
		Sprite sprite = SpriteLoader.instance.getSprite(SpriteType.unitIconSmall, info.targetId * 100);

		return sprite;
	}
}

public class GetItemsAchieveProfile : AchieveProfile
{
    /// <summary>
    /// Relies entirely on the base class; progress is pushed in from outside.
    /// </summary>
    public GetItemsAchieveProfile(AchieveInfo info)
        : base(info)
    {
    }
}

public class HireUnitsAchieveProfile : AchieveProfile
{
    public HireUnitsAchieveProfile(AchieveInfo info)
        : base(info)
    {
    }

    public override Sprite GetIcon()
    {
        // Uses the same targetId * 100 icon key as the boss achievement.
        Sprite sprite = SpriteLoader.instance.getSprite(SpriteType.unitIconSmall, info.targetId * 100);

        return sprite;
    }
}

public class InviteHeroesAchieveProfile : AchieveProfile
{
    /// <summary>
    /// Relies entirely on the base class; progress is pushed in from outside.
    /// </summary>
    public InviteHeroesAchieveProfile(AchieveInfo info)
        : base(info)
    {
    }
}

public class ReachLevelAchieveProfile : AchieveProfile
{
    public ReachLevelAchieveProfile(AchieveInfo info)
        : base(info)
    {
    }

    public override void Check()
    {
        if (isComplete)
        {
            return;
        }

        // Progress jumps from its current value straight to quantity once the town level reaches
        // info.level.
        if (Profile.instance.townLevel >= info.level)
        {
            mProgress = (int)info.quantity;
            isComplete = true;
        }
    }
}

public class UpgradeItemsAchieveProfile : AchieveProfile
{
	/// <summary>
	/// Relies entirely on the base class; progress is pushed in from outside.
	/// </summary>
	public UpgradeItemsAchieveProfile(AchieveInfo info)
		: base(info)
	{
	}
}

public class WinWithPetsAchieveProfile : AchieveProfile
{
	/// <summary>
	/// Relies entirely on the base class; progress is pushed in from outside.
	/// </summary>
	public WinWithPetsAchieveProfile(AchieveInfo info)
		: base(info)
	{
	}
}
