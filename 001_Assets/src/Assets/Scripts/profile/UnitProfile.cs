/*
 * Wraps a UnitInfo record with per-player state: availability, level, owned count, selection and
 * an optional TimeSlot. Stats and the current upgrade are read from _data.upgrades at index
 * Level-1, so Level runs from 1 to the number of upgrades. StartUpgrade opens a slot under
 * timeSlotId; when it completes, the slot is unhooked and Level rises, while a cancel only unhooks
 * it. State round-trips through JSONTemplate, and TrainedJSONTemplate adds the slot id for entries
 * in the training queue.
 */
using System;

public delegate void UnitProfileEventHandler(UnitProfile unit);

public class UnitProfile : BaseUnitProfile
{
	/// <summary>
	/// Field meanings, as GetJSONTemplate fills them: id is the unit id, av is availability as 1 or
	/// 0, lv is the level, cn is the count and sl is selection as 1 or 0.
	/// </summary>
	public class JSONTemplate
	{
		public int id;

		public int av;

		public int lv;

		public int cn;

		public int sl;
	}

	public class TrainedJSONTemplate
	{
		public int id;

		public int av;

		public int lv;

		public int cn;

		public int sl;

		public string tsId;
	}

	public readonly UnitInfo _data;

	private int mLevel = 1;

	private bool mAvailable;

	private int mCount;

	public TimeSlot timeSlot;

	public event UnitProfileEventHandler OnAvailableChange;

	public event UnitProfileEventHandler OnLevelChange;

	/// <summary>
	/// Reattaches to a slot already registered under timeSlotId, so a profile built after a reload
	/// picks up a pending upgrade.
	/// </summary>
	public UnitProfile(UnitInfo data)
	{
		_data = data;
		if (TimeManager.instance != null)
		{
			timeSlot = TimeManager.instance.GetSlot(timeSlotId);
			if (timeSlot != null)
			{
				timeSlot.OnComplete += OnTimeSlotComplete;
				timeSlot.OnCancel += OnTimeSlotCancel;
			}
		}
	}

	public bool available
	{
		get
		{
			return mAvailable;
		}
		set
		{
			if (mAvailable != value)
			{
				mAvailable = value;
				FireOnChange();
				if (this.OnAvailableChange != null)
				{
					this.OnAvailableChange(this);
				}
			}
		}
	}

	public override int count
	{
		get
		{
			return mCount;
		}
		set
		{
			if (mCount != value)
			{
				// Only increases are reported to achievements: going from 3 to 5 adds progress 2,
				// while going from 5 to 3 adds none. Reaching 0 also clears the selection.
				int previousCount = mCount;
				mCount = value;
				if (mCount == 0)
				{
					selected = false;
				}
				FireOnChange();
				FireOnCountChange();
				int hiredCount = mCount - previousCount;
				if (hiredCount > 0)
				{
					Profile.instance.achievesManager.AddProgressByTargetId(AchieveType.HireUnits, Id, hiredCount);
				}
			}
		}
	}

	public WarriorCost m_cost
	{
		get
		{
			return new WarriorCost
			{
				blue = (int)_data.Price1,
				green = (int)_data.Price2,
				purple = (int)_data.Price3
			};
		}
	}

	public override string Name
	{
		get
		{
			return _data.NameEn;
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
				if (this.OnLevelChange != null)
				{
					this.OnLevelChange(this);
				}
			}
		}
	}

	public UnitInfo.UnitUpgrade actualUpgrade
	{
		get
		{
			return getUpgrade(Level);
		}
	}

	/// <summary>
	/// level is 1-based, so level 1 reads upgrades[0].
	/// </summary>
	public UnitInfo.UnitUpgrade getUpgrade(int level)
	{
		return _data.upgrades[level - 1];
	}

	public int getUpgradeCount()
	{
		return _data.upgrades.Length;
	}

	public override float TotalPower
	{
		get
		{
			return PowerCalculation.calculatePower(this);
		}
	}

	/// <summary>
	/// The copy shares _data and, through the constructor, hooks any slot under timeSlotId. Fields
	/// are copied directly, so no change events or achievement progress fire.
	/// </summary>
	public UnitProfile clone()
	{
		return new UnitProfile(_data)
		{
			mAvailable = mAvailable,
			mLevel = mLevel,
			mCount = mCount,
			mSelected = mSelected
		};
	}

	public override int Id
	{
		get
		{
			return _data.Id;
		}
	}

	public override RaceKind Race
	{
		get
		{
			return _data.Race;
		}
	}

	public override int StatAttack
	{
		get
		{
			return (int)actualUpgrade.Attack;
		}
	}

	public override float StatAttackSpeed
	{
		get
		{
			return actualUpgrade.AttackSpeed;
		}
	}

	public override int StatAttackRange
	{
		get
		{
			return (int)actualUpgrade.Range;
		}
	}

	public override int FarAttackRange
	{
		get
		{
			return _data.AttackRange;
		}
	}

	public override int StatHP
	{
		get
		{
			return (int)actualUpgrade.Hp;
		}
	}

	public override int StatArmor
	{
		get
		{
			return (int)actualUpgrade.Armor;
		}
	}

	public override float StatPower
	{
		get
		{
			return actualUpgrade.SPower;
		}
	}

	public override int StatMaxLevel
	{
		get
		{
			return _data.upgrades.Length;
		}
	}

	public override int Price1
	{
		get
		{
			return (int)_data.Price1;
		}
	}

	public override int Price2
	{
		get
		{
			return (int)_data.Price2;
		}
	}

	public override int Price3
	{
		get
		{
			return (int)_data.Price3;
		}
	}

	public override int[] AbilityIds
	{
		get
		{
			return new int[1] { _data.AbilityId };
		}
	}

	public override bool IsBoss
	{
		get
		{
			return false;
		}
	}

	public bool isLastUpgrade
	{
		get
		{
			return mLevel == _data.upgrades.Length;
		}
	}

	public bool canUpgrade
	{
		get
		{
			// Upgrading needs a level below the last one, no slot attached and a level below the
			// town level.
			return Level < _data.upgrades.Length && timeSlot == null && Level < Profile.instance.townLevel;
		}
	}

	public bool isUpgradeStarted
	{
		get
		{
			// True whenever any slot is attached, including a training slot assigned by
			// TrainProfile.
			return !(timeSlot == null);
		}
	}

	public override TimeSlot StartUpgrade()
	{
		if (canUpgrade)
		{
			// Because Level is 1-based, upgrades[mLevel] is the next level's entry; at level 2 the
			// time comes from upgrades[2], the data for level 3.
			timeSlot = TimeManager.instance.AddSlot(timeSlotId, (int)_data.upgrades[mLevel].Time);
			timeSlot.OnComplete += OnTimeSlotComplete;
			timeSlot.OnCancel += OnTimeSlotCancel;
			return timeSlot;
		}
		return null;
	}

	public override int getIconId()
	{
		int iconVariant = 0;
		if (Race == RaceKind.Warriors)
		{
			// Integer division spreads the levels over variants 1 to 5. With 10 levels, level 1
			// gives 1 and level 10 gives 45/10+1 = 5, so unit 7 at level 10 gets icon 705. Other
			// races use variant 0.
			iconVariant = 5 * (Level - 1) / StatMaxLevel + 1;
		}
		return Id * 100 + iconVariant;
	}

	private void DeleteTimeSlot()
	{
		if (timeSlot != null)
		{
			timeSlot.OnComplete -= OnTimeSlotComplete;
			timeSlot.OnCancel -= OnTimeSlotCancel;
			timeSlot = null;
		}
	}

	private void OnTimeSlotComplete(TimeSlot slot)
	{
		// The slot must be detached first because canUpgrade requires timeSlot to be null; the
		// town-level limit is checked again when the upgrade completes.
		DeleteTimeSlot();
		if (canUpgrade)
		{
			Level++;
		}
	}

	private void OnTimeSlotCancel(TimeSlot slot)
	{
		DeleteTimeSlot();
	}

	public void UpdateFromJSONTemplate(JSONTemplate template)
	{
		// Unhooks the current slot and sets fields directly, which skips all change events, then
		// hooks whichever slot now exists under timeSlotId.
		DeleteTimeSlot();
		mAvailable = template.av == 1;
		mLevel = template.lv;
		mCount = template.cn;
		mSelected = template.sl == 1;
		timeSlot = TimeManager.instance.GetSlot(timeSlotId);
		if (timeSlot != null)
		{
			timeSlot.OnComplete += OnTimeSlotComplete;
			timeSlot.OnCancel += OnTimeSlotCancel;
		}
	}

	public JSONTemplate GetJSONTemplate()
	{
		return new JSONTemplate
		{
			id = _data.Id,
			av = (mAvailable ? 1 : 0),
			lv = mLevel,
			cn = mCount,
			sl = (mSelected ? 1 : 0)
		};
	}

	/// <summary>
	/// Requires timeSlot to be set, because tsId is read from it.
	/// </summary>
	public TrainedJSONTemplate GetTrainerJSONTemplate()
	{
		return new TrainedJSONTemplate
		{
			id = _data.Id,
			av = (mAvailable ? 1 : 0),
			lv = mLevel,
			cn = mCount,
			sl = (mSelected ? 1 : 0),
			tsId = timeSlot.id
		};
	}
}
