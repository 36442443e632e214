/*
 * Base for boss abilities that tracks an active flag and a cooldown. Clearing isActive sets
 * isCooled, which starts a coroutine that waits coolDown seconds, read from the ability's "CD"
 * value, and then clears the cooling flag. OnExecution marks the ability active and no longer
 * requested, and OnEndAbility clears isActive and so starts the cooldown.
 */
using System.Collections;

using UnityEngine;
using taltalia.abilities.events;

public abstract class BossAbility : BaseAbility
{
    bool acting;
    public bool isActive { get { return acting; } protected set { acting = value; if (!acting) isCooled = true; } }

    bool cooling;
    public bool isCooled
    {
        get { return cooling; }
        private set { cooling = value; if(cooling) StartCoroutine(CooldownCountdown()); }
    }

    protected bool isRequested;

    public bool isCanBeSynchronized { get; protected set; }
    public bool isNotifyByCooldown;

    protected float coolDown;
    
    protected BossAbility()
        : base()
    {
    }

    protected override void OnInitialize()
    {
        isCanBeSynchronized = true;
        coolDown = ability.GetValue("CD");
        isCooled = true;
    }


    protected override void OnExecution(AbilityEvent aEvent)
    {
        isActive = true;
        isRequested = false;
    }

    protected override void OnEndAbility(AbilityEvent aEvent)
    {
        isActive = false;
    }

    IEnumerator CooldownCountdown()
    {
        float time = 0.0f;
        // Time is added after each yield, so the wait runs whole frames until the summed deltaTime
        // reaches coolDown. A coolDown of 0 finishes on the first check.
        while (time < coolDown) { yield return null; time += Time.deltaTime; }
        // Writes the field rather than isCooled so the setter does not start another countdown.
        cooling = false;
    }

    void OnTerminate()
    {
        OnTerminateDisable();
        enabled = false;
    }
}
