/*
 * Gives a hero passive ability a spawned effect object whose animator drives four overridable
 * state handlers. A subclass chooses when the effect is created by overriding
 * PasiveAbilityInitialization: during OnInitialize, in requestAbility, or in OnExecution.
 * InitializationPrefab creates and places the effect, then wires the animator's entrance, attack,
 * idle and death states to handlers. The death state's end destroys the effect.
 */
using taltalia.abilities.events;
using taltalia.model;
using UnityEngine;


public enum PasiveEffectInstantiationMode
{
    Custom = 0,
    OnInitialization = 1,
    OnRequest = 2,
}

public abstract class HeroPasiveAbility : HeroAbility
{
    protected GameObject _effectObject;
    protected Animator abilityAnimator;
    public PasiveEffectInstantiationMode mode { get; private set; }


    /// <summary>
    /// The default creates the effect as soon as the ability initializes.
    /// </summary>
    protected virtual PasiveEffectInstantiationMode PasiveAbilityInitialization()
    {
        return PasiveEffectInstantiationMode.OnInitialization;
    }

    /// <summary>
    /// Each call instantiates a new copy and replaces _effectObject. abilityAnimator must be set
    /// before InitializeAnimatorEvents runs, because that method reads it.
    /// </summary>
    protected void InitializationPrefab()
    {
        _effectObject = Instantiate(abilityPrefab);
        SettingUpEffectPrefab(_effectObject);
        abilityAnimator = _effectObject.GetComponentInChildren<Animator>();
        bAnimHandler = InitializeAnimatorEvents();
    }

    #region Overrides from Base
    /// <summary>
    /// Sealed, so subclasses change timing only through PasiveAbilityInitialization; mode is fixed
    /// here and read by the two hooks below.
    /// </summary>
    protected sealed override void OnInitialize()
    {
        base.OnInitialize();
        mode = PasiveAbilityInitialization();
        if (mode == PasiveEffectInstantiationMode.OnInitialization)
        {
            InitializationPrefab();
        }
    }

    protected override void requestAbility()
    {
        base.requestAbility();
        if (mode == PasiveEffectInstantiationMode.OnRequest)
        {
            InitializationPrefab();
        }
    }

    /// <summary>
    /// Skips the base call; in Custom mode a new effect is created on every execution.
    /// </summary>
    protected override void OnExecution(AbilityEvent aEvent)
    {
        if (mode == PasiveEffectInstantiationMode.Custom)
        {
            InitializationPrefab();
        }
    }
    #endregion

    /// <summary>
    /// Logs an error and returns null when there is no BaseAnimatorEventer, which leaves
    /// bAnimHandler null. The attack state is routed to OnActivate.
    /// </summary>
    private BaseAnimatorEventer InitializeAnimatorEvents()
    {
        var behaviour = abilityAnimator.GetBehaviour<BaseAnimatorEventer>();
        if (!behaviour)
        {
            Debug.LogError("found any event animator behavior on effect animator");
            return null;
        }

        behaviour.AddNewCustomState(UnitState.entrance.ToString(), OnEntrance);
        behaviour.AddNewCustomState(UnitState.attack.ToString(), OnActivate);
        behaviour.AddNewCustomState(UnitState.idle.ToString(), OnIdle);
        behaviour.AddNewCustomState(UnitState.death.ToString(), OnDeath);
        return behaviour;
    }

    /// <summary>
    /// With additionalXOffset 2 and unit direction -1 the local x is -2; the x scale is multiplied
    /// by the race direction to mirror the effect.
    /// </summary>
    protected virtual void SettingUpEffectPrefab(GameObject prefab)
    {
        prefab.transform.SetParent(Game.instance.battleField.BattlefieldCenter);
        prefab.transform.localPosition = new Vector3(additionalXOffset*(int)unit.getDirection(), 0, 0);
        prefab.transform.localScale = new Vector3(prefab.transform.localScale.x*(int) currentRace.direction, prefab.transform.localScale.y, prefab.transform.localScale.z);
    }

    protected virtual void OnEntrance(AnimatorEventType type)
    {
    }

    protected virtual void OnActivate(AnimatorEventType type)
    {
    }

    protected virtual void OnIdle(AnimatorEventType type)
    {
    }

    protected virtual void OnDeath(AnimatorEventType type)
    {
        if (type == AnimatorEventType.end)
        {
            Destroy(_effectObject);
        }
    }
}
