/// <summary>
/// Tracks a chest that becomes available by race and level progress and, once taken, stays locked
/// until a restore slot in the TimeManager finishes. Init must run after Profile.instance can
/// resolve episodes and levels. It hooks the watched level's state change so that availability is
/// recomputed whenever that level changes. Take starts the slot only when the chest is ready, and
/// completion or cancel clears the slot, which makes the chest ready again. The constructor
/// reattaches to an existing slot under the same id.
/// </summary>
public class ChestProfile
{
    public ChestInfo info;
    public TimeSlot timeSlot;

    private LevelProfile level;
    private bool _available;

    public ChestProfile(ChestInfo info)
    {
        this.info = info;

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

    public bool isPremiumChest
    {
        get { return info.race == RaceKind.None; }
    }

    public void Init()
    {
        // The watched level is the one just after the id GetEpisodeID returns for this race, so an
        // id of 10 watches level 11.
        int firstLvlIndex = Profile.instance.GetEpisodeID((int)info.race);
        level = Profile.instance.GetLevel(firstLvlIndex + 1);

        if (level != null)
        {
            level.OnStateChange += OnLevelStateChange;
        }

        UpdateAvailable();
    }

    private void OnLevelStateChange(LevelProfile l)
    {
        UpdateAvailable();
    }

    public string timeSlotId
    {
        // For info.id 3 this gives "Chest3.restore", which ties the chest to one slot across
        // reloads.
        get { return "Chest" + info.id + ".restore"; }
    }

    private void UpdateAvailable()
    {
        // A race value of 0 or Warriors is always available, and any value of 4 or more never is.
        // The other races depend on the watched level.
        if ((int)info.race == 0 || info.race == RaceKind.Warriors)
        {
            _available = true;
        }
        else if ((int)info.race >= 4)
        {
            _available = false;
        }
        else if (level != null)
        {
            // The chest opens when the watched level is Completed or Captured, provided at least
            // one PVE level on that map has a unit that GetUnitById resolves. The loop stops at
            // the first such match.
            PveLevelProfile[] lvls = Profile.instance.GetPVELevelsByMapID(level.basedata.mapId);
            foreach (PveLevelProfile lvl in lvls)
            {
                UnitProfile unit = Profile.instance.GetUnitById(lvl.data.UnitType);
                if (unit != null)
                {
                    if (level.state == AdventureState.Completed || level.state == AdventureState.Captured)
                    {
                        _available = true;
                        return;
                    }
                }
            }
        }
    }

    public bool available
    {
        get { return _available; }
    }

    public bool ready
    {
        // Ready requires both availability and no running restore slot.
        get { return available && timeSlot == null; }
    }

    public void Take()
    {
        // Calls made while the chest is not ready are ignored.
        if (ready)
        {
            timeSlot = TimeManager.instance.AddSlot(timeSlotId, (int)info.restoreTime, true);
            timeSlot.OnComplete += OnTimeSlotComplete;
            timeSlot.OnCancel += OnTimeSlotCancel;
        }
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
        DeleteTimeSlot();
    }

    private void OnTimeSlotCancel(TimeSlot slot)
    {
        DeleteTimeSlot();
    }
}
