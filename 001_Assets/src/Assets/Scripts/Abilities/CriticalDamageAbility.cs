/*
 * Spawns the critical-hit particle prefab one unit above the detected enemy and destroys it after
 * the particle system's duration, so detectedEnemy must be set when this runs.
 */
using UnityEngine;
using taltalia.abilities.events;

public class CriticalDamageAbility : UnitAbility
{
    protected override void OnExecution(AbilityEvent aEvent)
    {
        GameObject crit = Instantiate(abilityPrefab);
        crit.transform.position = unit.detectedEnemy.transform.position + Vector3.up;
        ParticleSystem ps = crit.GetComponent<ParticleSystem>();
        Destroy(crit, ps.duration);
    }
}
