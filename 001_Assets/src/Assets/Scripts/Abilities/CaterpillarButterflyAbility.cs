/*
 * Spawns butterflies. The attack-preview handler returns an ability request when the chance roll
 * passes and fewer than fifteen butterfly units exist in the race. Created butterflies are
 * recorded through the race's OnUnitCreate event by matching the id read from the ability prefab.
 * On execution each target's instance id is looked up in that list, and the butterfly is moved to
 * the spawn anchor and given a random target Y. The "Special" animation then plays before the unit
 * returns to running.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using taltalia.model;
using taltalia.abilities.events;

public class CaterpillarButterflyAbility : UnitAbility
{
    const int BUTTERFLY_MAX_COUNT = 15;

    public Transform spawnAnchor; // Anchor to the position where the butterfly will spawn

    int _butterflyId;
    List<BaseUnit> _butterflies = new List<BaseUnit>();

    protected override void OnInitialize()
    {
        base.OnInitialize();
        // The prefab's BaseUnit id is what identifies butterflies, both in OnUnitCreate and in
        // created_units.
        _butterflyId = abilityPrefab.GetComponent<BaseUnit>().id; // Вычислить id бабочки
        
        // Добавить запрос на способность при приближении вражеского юнита
        unit.OnAttackPreview += OnAttackPreview;
        unit.currentRace.OnUnitCreate += OnUnitCreate;
        unit.SetCustomState("Special", OnSpecial);
    }

    void OnSpecial(AnimatorEventType type)
    {
        if (type == AnimatorEventType.end)
        {
            unit.setState(UnitState.run);
            unit.enableAttack();
        }
    }

    void OnDestroy()
    {
        // Removes the race subscription made in OnInitialize so a destroyed ability stops
        // collecting units.
        unit.currentRace.OnUnitCreate -= OnUnitCreate;
    }

    void OnUnitCreate(BaseUnit createdUnit)
    {
        if (createdUnit.id == _butterflyId)
            _butterflies.Add(createdUnit);
    }

    protected override void OnExecution(AbilityEvent aEvent)
    {
        unit.setState(UnitState.entrance);

        for (int i = 0; i < aEvent.Targets.Count; ++i)
        {
            int instanceId = aEvent.Targets[i].ID;
            // Targets whose butterfly has not been recorded through OnUnitCreate are skipped.
            BaseUnit butterfly = _butterflies.Find(x => x.instanceId == instanceId);
            if (butterfly != null)
                configureButterfly(butterfly);
        }

        unit.PlayCustomState("Special");
    }

    void configureButterfly(BaseUnit b)
    {
        // Вычисляем точку появления бабочки (смещаем ее по Y случайным образом)
        b.transform.position = spawnAnchor.transform.position;
        // The random target Y lies between -1 and 1.
        b.GetComponent<Butterfly>().setTargetY(UnityEngine.Random.Range(-1.0f, 1.0f)); 
    }

    DynamicUnitCommand OnAttackPreview(int targetInstanceID)
    {
        // Returning null adds no command; the request carries no explicit targets.
        if (UnityEngine.Random.Range(0, 100) <= ability.Chance && canCreateMoreButterflies())
            return new DynamicUnitCommandRequestAbility(GetAbilityID());
        return null;
    }

    bool canCreateMoreButterflies()
    {
        // Если бабочек на поле уже больше BUTTERFLY_MAX_COUNT
        // то создавать новую бабочку не нужно
        int butterflyCount = 0;
        // Counts butterflies by id in the race's created_units, not in _butterflies. With 15
        // present the check fails and no request is made.
        unit.currentRace.created_units.ForEach(x => { if (x.id == _butterflyId) ++butterflyCount; });
        return butterflyCount < BUTTERFLY_MAX_COUNT;
    }
}
