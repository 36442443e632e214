/*
 * Computes the distance gap until the next sea unit of a given id. Below a unit's critical
 * distance its plain frequency is used. At or past that distance, the gap starts at
 * frequencySpecial and shrinks by frequencyInc for each unit of that id created past the
 * threshold, but never falls below 0.5. setDistance must be kept current before queries, and
 * notifyUnitCreated feeds the per-unit counters.
 */
using System;
using System.CodeDom;
using UnityEngine;

public class FrequencyCalculator
{
    private const float MIN_FREQUENCY = 0.5f;

    private float _distance = -1f;
    private SeaUnitInfo[] _seaUnits;
    /// <summary>
    /// Parallel to _seaUnits by index: the count of units of each id created at or past that unit's
    /// critical distance.
    /// </summary>
    private int[] _unitsGeneratedAfterCritDistance;

    public FrequencyCalculator(SeaUnitInfo[] seaUnits)
    {
        _seaUnits = seaUnits;
        _unitsGeneratedAfterCritDistance = new int[_seaUnits.Length];
        setDistance(0);
    }

    public void setDistance(float distance)
    {
        _distance = distance;
    }

    public void notifyUnitCreated(int unitId)
    {
        int index = Array.FindIndex(_seaUnits, (x)=>(x.id == unitId));
        if (index >= 0)
        {
            SeaUnitInfo unitInfo = _seaUnits[index];
            bool isSpecial = _distance >= unitInfo.distance;
            if (isSpecial)
            {
                _unitsGeneratedAfterCritDistance[index]++;
            }
        }
        else
        {
            Debug.LogError("unit info not found for id: " + unitId);
        }
    }

    public float getFrequencyForUnit(int unitId)
    {
        // An unknown id logs an error and returns this minimum.
        float freq = MIN_FREQUENCY;
        int index = Array.FindIndex(_seaUnits, (x) => (x.id == unitId));
        if (index >= 0)
        {
            SeaUnitInfo unitInfo = _seaUnits[index];
            bool isSpecial = _distance >= unitInfo.distance;
            if (isSpecial)
            {
                // Example: frequencySpecial 10, frequencyInc 2 and three earlier special creations
                // give 10 - 6 = 4; after five creations it would be 0, which is clamped to 0.5.
                freq = unitInfo.frequencySpecial - unitInfo.frequencyInc * _unitsGeneratedAfterCritDistance[index];
                freq = Mathf.Max(freq, MIN_FREQUENCY);
            }
            else
            {
                freq = unitInfo.frequency;
            }
        }
        else
        {
            Debug.LogError("unit info not found for id: " + unitId);
        }

        return freq;
    }
}
