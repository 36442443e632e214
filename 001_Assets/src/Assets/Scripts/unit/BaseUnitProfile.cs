/*
 * Base for unit profiles: subclasses override the virtual stats, prices and flags, which otherwise
 * fall back to placeholder values such as 1, 0 or false. Selection raises OnChange and
 * OnSelectedChange itself, while subclasses raise changes through FireOnChange and
 * FireOnCountChange. cost and timeSlotId are derived from the overridable members on every read.
 */
using UnityEngine;

public delegate void BaseUnitProfileEventHandler(BaseUnitProfile profile);

public abstract class BaseUnitProfile {
    public event BaseUnitProfileEventHandler OnChange;
    public event BaseUnitProfileEventHandler OnSelectedChange;
    public event BaseUnitProfileEventHandler OnCountChange;

    public TimeSlot timeSlot = null;

    public virtual int Id { get; protected set; }
    public virtual RaceKind Race { get; protected set; }

    //количество воинов в отряде
    public virtual int count { get; set; }

    protected bool mSelected = false;
    public virtual bool selected {

        get { return mSelected; }
        set {
            // Events fire only on an actual change, with OnChange before OnSelectedChange; setting
            // the current value again does nothing.
            if (mSelected != value) {
                mSelected = value;
                FireOnChange();
                if (OnSelectedChange != null) {
                    OnSelectedChange(this);
                }
            }
        }
    }

    public virtual string Name {
        get { return string.Empty; }
    }
    public virtual int Level { get; set; }

    public virtual int FarAttackRange { get { return 0; } }
    public virtual float TotalPower { get { return 1f; } }

    public virtual int StatAttack { get { return 1; } }
    public virtual float StatAttackSpeed { get { return 1f; } }
    public virtual int StatArmor { get { return 1; } }
    public virtual float StatPower { get { return 1f; } }
    public virtual int StatHP { get { return 1; } }

    public virtual int GetFastUpgradePriceByCost(int level) {
        return 1;
    }
    public virtual bool IsBoss { get { return false; } }
    public virtual bool IsHero { get { return false; } }

    public virtual int StatMaxLevel { get { return 1; } }
    public abstract int StatAttackRange { get; }

    public virtual int Price1 { get { return 1; } }
    public virtual int Price2 { get { return 1; } }
    public virtual int Price3 { get { return 1; } }

    // a profile that has no upgrade starts none
    public virtual TimeSlot StartUpgrade() { return null; }


    /// <summary>
    /// A new WarriorCost is built on each read, mapping Price1, Price2 and Price3 to blue, green
    /// and purple.
    /// </summary>
    public WarriorCost cost {
        get {
            return new WarriorCost {
                blue = Price1,
                green = Price2,
                purple = Price3
            };
        }
    }

    public virtual int[] AbilityIds {
        // Each read returns a new one-element array holding 0.
        get { return new int[1]; }
    }

    public string timeSlotId {
        // Id 3 at Level 2 gives "Unit3.up2", so the slot id changes with each level.
        get { return "Unit" + Id + ".up" + Level; }
    }

    public virtual int getIconId() {
        // Id 7 gives icon 700.
        return Id * 100;
    }

    protected void FireOnChange() {
        if (OnChange != null) {
            OnChange(this);
        }
    }
    protected void FireOnCountChange() {
        if (OnCountChange != null) {
            OnCountChange(this);
        }
    }

}
