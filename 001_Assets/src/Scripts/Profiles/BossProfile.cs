/// <summary>
/// Wraps a BossInfo record as a unit profile whose count is 1 when the boss is enslaved and 0
/// otherwise, with level fixed at 1 and stats read straight from the data. Enslaving runs through a
/// TimeManager slot. StartUpgrade opens the slot, and when it completes the handler sets Enslaved,
/// which raises the change events and adds achievement progress, while a cancel only detaches. The
/// constructor and UnpdateFromJSONTemplate both look up the slot by timeSlotId, so a slot the
/// TimeManager already holds is picked up again. Saved state is the id plus 0/1 flags for enslaved
/// and selected.
/// </summary>
public class BossProfile : BaseUnitProfile
{
    public BossInfo Data;

    /// <summary>
    /// Backing flag. clone and UnpdateFromJSONTemplate write it directly, which bypasses the
    /// Enslaved setter's events and achievement progress.
    /// </summary>
    private bool mEnslaved = false;

    public BossProfile(BossInfo data)
    {
        Data = data;

        // The null check lets a profile be built when no TimeManager exists, and in that case no
        // slot handlers are attached.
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

    public BossProfile clone()
    {
        // The flags are copied through the initializer, so no events fire for the copy. The
        // constructor still runs, so the copy also subscribes to an existing slot, and that slot's
        // completion would then enslave both profiles.
        return new BossProfile(Data) { mEnslaved = mEnslaved, mSelected = mSelected };
    }

    public event BossProfileEventHandler OnEnslavedChange;

    public bool Enslaved
    {
        get 
        { 
            return mEnslaved; 
        }
        set
        {
            // Only a real change does anything, so assigning the current value again fires no
            // events and adds no progress.
            if (mEnslaved != value)
            {
                mEnslaved = value;

                FireOnChange();

                if (OnEnslavedChange != null)
                {
                    OnEnslavedChange(this);
                }

                // Progress is added on each false-to-true change, so clearing and then setting the
                // flag again adds another step.
                if (mEnslaved)
                {
                    Profile.instance.achievesManager.AddProgressByTargetId(AchieveType.EnslaveBoss, Data.Id, 1);
                }
            }
        }
    }

    public override int count
    {
        get { return (Enslaved) ? 1 : 0; }
        set
        {
            // The old state is kept so that FireOnCountChange fires only on a real flip. For
            // example, setting count to 5 on an enslaved boss leaves Enslaved true, the XOR is
            // false, and no event fires. Any nonzero value means enslaved, and zero also clears
            // selection.
            bool ensl = Enslaved;
            if (value == 0)
            {
                Enslaved = false;
                selected = false;
            }
            else
            {
                Enslaved = true;
            }

            if (Enslaved ^ ensl)
            {
                FireOnCountChange();
            }
        }
    }

	public override int Level
	{
		get { return 1; }
		// Writes are ignored, so the level stays 1.
		set { }
	}

	public override string Name
    {
        get { return Data.NameEn; }
    }

    public override int Id
    {
        get { return Data.Id; }
    }

    public override RaceKind Race
    {
        get { return Data.Race; }
    }

    public override int StatAttack
    {
        get { return (int)Data.Attack; }
    }

    public override float StatAttackSpeed
    {
        get { return Data.AttackSpeed; }
    }

    public override int StatAttackRange
    {
        get { return (int)Data.Range; }
    }

    public override int FarAttackRange
    {
        get { return Data.AttackRange; }
    }

    public override int StatHP
    {
        get { return (int)Data.HP; }
    }

    public override int StatArmor
    {
        get { return (int)Data.Armor; }
    }

    public override float StatPower
    {
        get
        {
            // Sums SPower over all abilities, and an empty ability array gives 0.
            float result = 0;
            foreach (BossInfo.BossAbility ability in Data.Abilities)
            {
                result += ability.SPower;
            }
            return result;
        }
    }

    public override int Price1
    {
        get { return (int)Data.Price1; }
    }

    public override int Price2
    {
        get { return (int)Data.Price2; }
    }

    public override int Price3
    {
        get { return (int)Data.Price3; }
    }

    public override int[] AbilityIds
    {
        get
        {
            // A fresh array is built on each call, so callers can modify it without touching Data.
            int[] result = new int[Data.Abilities.Length];
            for (int i = 0; i < Data.Abilities.Length; ++i)
            {
                result[i] = Data.Abilities[i].Id;
            }
            return result;
        }
    }

    public override bool IsBoss
    {
        get { return true; }
    }

    //------------------------------------------------
    // Upgrade
    //------------------------------------------------

    public ResourceCount enslavePrice
    {
        get { return new ResourceCount(ResourceKind.ChainLinks, (int)Data.ChainLinks); }
    }

    public bool CanEnslave
    {
        // Enslaving requires that the boss is not yet enslaved and that no slot is running, so
        // StartUpgrade cannot open a second timer.
        get { return !Enslaved &&  timeSlot == null; }
    }

    public bool isUpgradeStarted
    {
        get { return (timeSlot != null); }
    }

    public override TimeSlot StartUpgrade()
    {
        if (CanEnslave)
        {
            // EnslaveTime is truncated to int for the slot length.
            timeSlot = TimeManager.instance.AddSlot(timeSlotId, (int)Data.EnslaveTime);
            timeSlot.OnComplete += OnTimeSlotComplete;
            timeSlot.OnCancel += OnTimeSlotCancel;
            return timeSlot;
        }
        // Null tells the caller nothing was started.
        return null;
    }

    private void DeleteTimeSlot()
    {
        if (timeSlot != null)
        {
            // Unsubscribing before the field is cleared keeps a finished or dropped slot from
            // calling back into this profile.
            timeSlot.OnComplete -= OnTimeSlotComplete;
            timeSlot.OnCancel -= OnTimeSlotCancel;
            timeSlot = null;
        }
    }

    private void OnTimeSlotComplete(TimeSlot slot)
    {
        // The slot is released first, so by the time the setter's events fire, isUpgradeStarted is
        // already false.
        DeleteTimeSlot();
        Enslaved = true;
    }

    private void OnTimeSlotCancel(TimeSlot slot)
    {
        DeleteTimeSlot();
    }

    public override int GetFastUpgradePriceByCost(int level)
    {
        // The level argument is ignored, so the fast price is flat.
        return (int)Data.FastEnslavePrice;
    }

    //------------------------------------------------
    // Backend
    //------------------------------------------------

    public void UnpdateFromJSONTemplate(JSONTemplate template)
    {
        // Detaching first matters because GetSlot below may return the same slot, and subscribing
        // to it again without this step would make each handler run twice.
        DeleteTimeSlot();

        // Any value other than 1 reads as false, and loading raises no events or achievement
        // progress.
        mEnslaved = template.en == 1;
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
        // Only the flags are saved, because the timer's progress is held by the TimeManager under
        // timeSlotId.
        return new JSONTemplate
        {
            id = Data.Id,
            en = (mEnslaved) ? 1 : 0,
		    sl = (mSelected) ? 1 : 0,
        };
    }

    //-------------------------------------------
    // Power Calculation
    //-------------------------------------------

	public override float TotalPower
	{
		get
		{
			return PowerCalculation.calculatePower((BaseUnitProfile) this);
		}
	}

    public class JSONTemplate
    {
        public int id;
        public int en;
        public int sl;
    }
}
