/*
 * Destroying the gate does not call the base destroy. It plays the fourth battlefield death effect
 * as a child for three seconds, swaps to the broken renderer and then raises OnUnitDeath.
 */
using System;
using UnityEngine;

public class Gate : GroundUnit
{

    [SerializeField]
    private Renderer NormalGate;

    [SerializeField]
    private Renderer BreakGate;

    [SerializeField]
    private Transform additionalHideObjectParent;

    [SerializeField]
    private Boolean disableNormal;

    public void OpenGate()
    {
        // Nothing changes unless both renderers are assigned; disableNormal decides whether the
        // intact gate is also hidden.
        if (BreakGate != null && NormalGate != null)
        {
            if (disableNormal) NormalGate.enabled = false;
            BreakGate.enabled = true;

            if (additionalHideObjectParent)
            {
                additionalHideObjectParent.gameObject.SetActive(false);
            }

        }
    }

    public override void DestroyUnit()
    {
        var delayedEffect = Instantiate(currentRace.battlefield.warriorsDeath[3], transform.position, currentRace.battlefield.warriorsDeath[3].transform.rotation) as GameObject;
        delayedEffect.transform.SetParent(transform);
        Destroy(delayedEffect, 3f);

        OpenGate();
        if (OnUnitDeath != null) OnUnitDeath.Invoke(this);  
    }
}
