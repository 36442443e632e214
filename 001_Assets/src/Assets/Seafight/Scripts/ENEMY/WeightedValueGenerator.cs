/*
 * Picks unit ids at random, with per-unit weights that depend on distance: below a unit's
 * threshold its chance is used, and at or past it chanceSpecial. setDistance rebuilds the id and
 * weight lists only when the distance changes, and getRandomId samples from them.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using UnityEngine;

public class WeightedValueGenerator
{
    private SeaUnitInfo[] _seaUnits;
    /// <summary>
    /// Starts at -1 so that the constructor's setDistance(0) counts as a change and fills the
    /// lists.
    /// </summary>
    private float _distance = -1;
    private float _totalWeight;

    private List<int> _ids = new List<int>();
    private List<float> _weights = new List<float>();

    public WeightedValueGenerator(SeaUnitInfo[] seaUnits)
    {
        _seaUnits = seaUnits;
        setDistance(0);
    }

    public int getRandomId()
    {
        // Roulette selection: each weight is subtracted from a random point in the total until the
        // point goes negative. Example: weights 1 and 3 with a roll of 2.5 give 1.5, then -1.5,
        // picking the second id.
        float next = UnityEngine.Random.Range(0, _totalWeight);
        int index = 0, count = _weights.Count;
        for (; index < count; ++index)
        {
            next -= _weights[index];
            if (next < 0)
                return _ids[index];
        }
        // Float Random.Range can return the maximum itself, which leaves next at zero after the
        // loop; that case returns the last id. With empty lists this throws.
        return _ids[count - 1];
    }

    public void setDistance(float distance)
    {
        if (_distance != distance)
        {
            _distance = distance;

            clear();
            fill();
        }
    }

    private void fill()
    {
        for (int i = 0; i < _seaUnits.Length; i++)
        {
            SeaUnitInfo unit = _seaUnits[i];
            bool isNormal = _distance < unit.distance;
            add(unit.id, isNormal ? unit.chance : unit.chanceSpecial);
        }
    }

    private void add(int id, float weight)
    {
        // A duplicate id is logged and skipped, so only its first weight counts.
        if (!_ids.Contains(id))
        {
            _ids.Add(id);
            _weights.Add(weight);
            _totalWeight += weight;
        }
        else
        {
            Debug.LogErrorFormat("id={0} already present", id);
        }
    }

    private void clear()
    {
        _ids.Clear();
        _weights.Clear();
        _totalWeight = 0;
    }
}
