/*
 * Builds the network unit list from unit profiles. createUnitsData skips units whose count is zero
 * or negative, and createUnitData returns null for a null profile.
 */
using System.Collections.Generic;
using UnityEngine;
using taltalia.model;

public static class UnitsDataAccess
{
    public static List<SharedClientUnit> createUnitsData(BaseUnitProfile[] units)
    {
        List<SharedClientUnit> data = new List<SharedClientUnit>();

        for (int i = 0; i < units.Length; i++)
        {
            if (units[i].count > 0)
            {
                data.Add(createUnitData(units[i]));
            }
        }

        return data;
    }

    public static SharedClientUnit createUnitData(BaseUnitProfile unit)
    {
        if(unit != null)
        {
            var data = new SharedClientUnit();

            data.ID = unit.Id;
            data.UpgradeLevel = unit.Level;

            data.Count = unit.count;
            // The cast drops the fraction of TotalPower, for example 50.6 becomes 50.
            data.Power = (long)unit.TotalPower;

            return data;
        }
        return null;
    }
}
