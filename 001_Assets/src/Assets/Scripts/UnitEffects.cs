/*
 * Defines the buff-effect contract and a base class that holds duration, remaining time, an attack
 * speed multiplier and an optional visual object parented to the unit's effect anchor. Use and
 * Unuse show and hide that object. Terminate fires OnEndEffect once, clears it, then calls the
 * OnTerminate hook. AttackSpeedupEffect sets its multiplier without the setter and asks the unit
 * to recompute attack speed when used and when terminated.
 */
using UnityEngine;
using taltalia.abilities;

public delegate void BuffEffectEvent(IUnitBufEffect effect);

public interface IUnitBufEffect
{
    bool isHighPriorityBuf { get; }
    float timeLeft { get; set; }
    float duration { get; set; }
    float attackSpeedMul { get; set; }

    ConcreteBufType type { get;  }
    int abilityId { get; }
    
    void BufUpdate();
    void Use();
    void Unuse();

    void OnTerminate();
    void Terminate();

    void updateEffect(SharedAbilityEffect effect);
}

public abstract class BaseUnitBufEffect : IUnitBufEffect
{
    float _duration;
    /// <summary>
    /// Setting duration also resets timeLeft to the same value.
    /// </summary>
    public float duration { get { return _duration; } set { timeLeft = _duration = value; } }

    protected float _attackSpeedMul;
    public float attackSpeedMul
    {
        get
        {
            return _attackSpeedMul;
        }
        set
        {
            // Only a changed value triggers the unit's attack speed recompute, so unit must
            // already be assigned.
            if (_attackSpeedMul != value)
            {
                _attackSpeedMul = value;
                unit.updateAttackSpeed();
            }
        }
    }

    public BuffEffectEvent OnEndEffect;

    /// <summary>
    /// Stays false unless a subclass overrides it, since nothing here assigns it.
    /// </summary>
    public virtual bool isHighPriorityBuf { get; private set; }
    
    public readonly DynamicUnit unit;
    public float timeLeft { get; set; }

    public readonly GameObject effectObject;

    /// <summary>
    /// Effect without a visual object; Use and Unuse then change nothing visible.
    /// </summary>
    public BaseUnitBufEffect(float duration, DynamicUnit unit)
    {
        this.duration = duration;
        this.unit = unit;
        timeLeft = duration;
    }

    /// <summary>
    /// Creates its own visual from the prefab, parented at the unit's effect anchor and hidden
    /// until Use. A null prefab is logged and leaves effectObject null.
    /// </summary>
    public BaseUnitBufEffect(float duration, DynamicUnit unit, GameObject effectPrefab)
    {
        this.duration = duration;
        this.unit = unit;
        timeLeft = duration;

        if (effectPrefab == null)
        {
            Debug.LogErrorFormat("Effect - {0}, Prefab is null", this);
            return;
        }

        effectObject = GameObject.Instantiate(effectPrefab);
        effectObject.transform.SetParent(unit.EffectAnchor);
        effectObject.transform.localPosition = Vector3.zero;
        effectObject.SetActive(false);
    }

    /// <summary>
    /// Takes an already created object instead of a prefab. It writes _duration directly, then sets
    /// timeLeft.
    /// </summary>
    public BaseUnitBufEffect(GameObject effectInstantiatedObject, float duration, DynamicUnit unit)
    {
        _duration = duration;
        this.unit = unit;
        timeLeft = duration;

        if (effectInstantiatedObject == null)
        {
            Debug.LogErrorFormat("Unit - {0} Passed effect object is null", this);
            return;
        }
        
        effectObject = effectInstantiatedObject;
        effectObject.transform.SetParent(unit.EffectAnchor);
        effectObject.transform.localPosition = Vector3.zero;
        effectObject.SetActive(false);
    }

    public virtual ConcreteBufType type
    {
        get { return ConcreteBufType.none; }
    }

    public virtual int abilityId { get { return 0; } }
    
    public virtual void BufUpdate()
    {
    }

    public virtual void Use()
    {
        // The null check covers effects built without a visual.
        if (effectObject != null)
            effectObject.SetActive(true);
    }

    public virtual void Unuse()
    {
        if (effectObject != null)
            effectObject.SetActive(false);
    }

    public virtual void OnTerminate()
    {
    }

    /// <summary>
    /// Listeners are cleared before OnTerminate, so a second Terminate call runs OnTerminate again
    /// but not the listeners.
    /// </summary>
    public void Terminate()
    {
        if (OnEndEffect != null)
        {
            OnEndEffect(this);
            OnEndEffect = null;
        }
        OnTerminate();
    }

    public virtual void updateEffect(SharedAbilityEffect effect) { }
}

public class AttackSpeedupEffect : BaseUnitBufEffect
{
    public AttackSpeedupEffect(float duration, DynamicUnit unit, float attackSpeedMul)
        : base(duration, unit)
    {
        // Writes the field directly so construction does not trigger the setter's attack speed
        // recompute.
        _attackSpeedMul = attackSpeedMul;
    }

    public override ConcreteBufType type
    {
        get { return ConcreteBufType.AttackSpeedup; }
    }

    public override void Use()
    {
        base.Use();
        // Recomputes after activation so the unit takes this multiplier into account.
        unit.updateAttackSpeed();
    }

    public override void OnTerminate()
    {
        // Recomputes on termination so the unit recalculates its attack speed once the effect
        // ends.
        unit.updateAttackSpeed();
    }
}
