/*
 * Tracks whether a building has been purchased, where rebuilding runs through a TimeManager slot
 * keyed by the building id as a string. Rebuild opens the slot. On completion, OnSlotComplete sets
 * isPurchased, which raises OnChange, and the cooldown handler then drops the slot, while a cancel
 * only drops it. The constructor reattaches to a slot the TimeManager already holds under that
 * key. Saved state is the id plus the purchased flag as 0/1.
 */
using System;

public class BuildingProfile
{
    public event BuildingProfileHandler OnChange;

    public TimeSlot rebuildTimeSlot;

    public readonly BuildingInfo data;

    private bool _isPurchased;

    //  getters setters -------------------------------------

    public bool isPurchased
    {
        set
        {
            // No equality check, so every assignment raises OnChange, including loads and repeated
            // completions.
            _isPurchased = value;
            if (OnChange != null)
            {
                OnChange(this);
            }
        }
        get { return _isPurchased; }
    }

    // constructor  ---------------------------------------

    public BuildingProfile(BuildingInfo data)
    {
        this.data = data;

        InitRebuildTime();
    }

    public void CheckPurchased()     
    {
        // A zero rebuild price counts as already purchased with no timer. This path only ever sets
        // true.
        if (data.rebuildPrice.count == 0)
        {
            isPurchased = true;
        }
    }

    //  Main -------------------------------------

    public void Rebuild()     
    {
        // Only one slot at a time, so calls made while a rebuild is running do nothing.
        if (rebuildTimeSlot == null)
        {
            rebuildTimeSlot = TimeManager.instance.AddSlot(data.id.ToString(), (int)data.duration);

            // OnSlotComplete is subscribed before the cleanup handler, so as a multicast event it
            // runs first and marks the building purchased before the slot is dropped.
            rebuildTimeSlot.OnComplete += OnSlotComplete;

            rebuildTimeSlot.OnComplete += OnCooldownTimeSlotComplete;
            rebuildTimeSlot.OnCancel += OnCooldownTimeSlotCancel;
        }
    }

    private void InitRebuildTime()
    {
        if (TimeManager.instance != null)
        {
            rebuildTimeSlot = TimeManager.instance.GetSlot(data.id.ToString());
            if (rebuildTimeSlot != null)
            {
                rebuildTimeSlot.OnComplete += OnSlotComplete;

                rebuildTimeSlot.OnComplete += OnCooldownTimeSlotComplete;
                rebuildTimeSlot.OnCancel += OnCooldownTimeSlotCancel;
            }
        }
    }

    //  Time slot -------------------------------------------

    private void DeleteCooldownTimeSlot()
    {
        if (rebuildTimeSlot != null)
        {
            rebuildTimeSlot.OnComplete -= OnCooldownTimeSlotComplete;
            rebuildTimeSlot.OnCancel -= OnCooldownTimeSlotCancel;

            // All three handlers are removed so a slot that has ended cannot call back into this
            // profile.
            rebuildTimeSlot.OnComplete -= OnSlotComplete;

            rebuildTimeSlot = null;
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

    //  event callbacks ----------------------------------

    private void OnSlotComplete(TimeSlot slot)
    {
        isPurchased = true;
    }

    //  serialize deserialize -------------------------------------

    public void UnpdateFromJSONTemplate(JSONTemplate template)
    {
        // Any nonzero st reads as purchased, and the assignment goes through the setter, so
        // OnChange fires on load.
        isPurchased = Convert.ToBoolean(template.st);
    }

    public virtual JSONTemplate GetJSONTemplate()
    {
        return new JSONTemplate
        {
            id = data.id,
            st = Convert.ToInt32(isPurchased),
        };
    }

    public class JSONTemplate
    {
        public int id;
        public int st;
    }
}
