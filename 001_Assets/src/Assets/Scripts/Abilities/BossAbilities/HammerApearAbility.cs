/*
 * Boss entrance in which, on a chance roll, the boss plays "EntarnceAttack" and throws a detached
 * hammer along its race's direction. HammerFly reports the first enemy it finds through the target
 * callback. When the flight ends, a single-target ability request is sent as an attack.
 * OnExecution applies the HP from the ability event to that target, and OnEndAbility re-enables
 * the boss's attack.
 */
using System.Collections.Generic;
using UnityEngine;
using taltalia.abilities.events;
using taltalia.model;

public class HammerApearAbility : UnitAbility {

    [SerializeField]
    private GameObject hammer;

    private BaseUnit target;

    protected override void OnInitialize() {
        base.OnInitialize();
        // Random.Range with ints returns 0 to 99, so for a Chance of 30 the values 0 through 30
        // pass, 31 out of 100.
        if (Random.Range(0, 100) <= ability.Chance) {
            unit.PlayCustomState("EntarnceAttack");
            hammer.SetActive(true);
            hammer.transform.SetParent(null);
            var hammerFly = hammer.GetComponent<HammerFly>();
            // 3080 / 80f is 38.5, multiplied by the race direction to give a signed speed; the
            // Distance value becomes the flight length.
            hammerFly.Init(3080 / 80f * (int)unit.currentRace.direction, unit.currentRace.against_race, transform.position.x, ability.GetValue("Distance"));
            hammerFly.target = delegate(BaseUnit detected) {
                target = detected;
            };
            hammerFly.OnEndFly = delegate() {
                if (target) {
                    requestAbility();
                }
            };
        }
    }

    protected override void requestAbility() {
        if (target != null) {
            List<SharedUnitTarget> targets = new List<SharedUnitTarget>();
            targets.Add(UnitAbility.makeAbilityTarget(unit, target));
            SendRequestAbility(targets, true);
        }
    }

    protected override void OnEndAbility(AbilityEvent a) {
        unit.enableAttack();
    }

    protected override void OnExecution(AbilityEvent aEvent) {
        if (aEvent.Targets.Count > 0) {
            target.setHealthChecked(this._packetIndex, (float)aEvent.Targets[0].HP);
        }
    }
}
