/*
 * Spawns sea units by distance from a lookahead queue. The pool is prefilled with weighted-random
 * ids, each announced through the scheduled handler. When the ship passes the next spawn distance,
 * the front id is dequeued and a replacement queued. The generator and frequency calculator are
 * then moved to the current distance, the gap to the next spawn is added, and the create handler
 * is called for the dequeued id.
 */
using System.CodeDom;
using System.Collections.Generic;
using UnityEngine;

public delegate void UnitSchedulledHandler(int unitId);


public class UnitScheduller
{
    /// <summary>
    /// Starts at 0, so the first call with any positive distance spawns a unit.
    /// </summary>
    private float _nextUnitDistance;
    private WeightedValueGenerator _entityIdGenerator;
    private UnitSchedulledHandler _unitSchedulledHandler;
    private UnitSchedulledHandler _unitCreateHandler;
    private FrequencyCalculator _frequencyCalculator;

    private List<int> _unitPool;

    public UnitScheduller(SeaUnitInfo[] seaUnits, int poolSize, UnitSchedulledHandler unitSchedulledHandler, UnitSchedulledHandler unitCreateHandler)
    {
        _unitSchedulledHandler = unitSchedulledHandler;
        _unitCreateHandler = unitCreateHandler;
        _entityIdGenerator = new WeightedValueGenerator(Info.seaUnits);
        _frequencyCalculator = new FrequencyCalculator(Info.seaUnits);
        initPool(poolSize);
    }

    public void setDistance(float distance)
    {
        // At most one unit per call; if the distance has run past several gaps, the rest spawn on
        // later calls.
        if (distance > _nextUnitDistance)
        {
            int unitId = dequeueUnitId();

            // Refilling right after dequeuing keeps the queue at poolSize. The replacement is
            // drawn before the generator moves to the new distance, so it uses the weights from
            // the previous spawn.
            enqueueUnitId();

            _entityIdGenerator.setDistance(distance);
            _frequencyCalculator.setDistance(distance);

            // The gap depends on the dequeued unit's id. It is read before notifyUnitCreated, so
            // this unit does not count toward its own gap.
            float offsetToNext = _frequencyCalculator.getFrequencyForUnit(unitId);
            _nextUnitDistance += offsetToNext;

            Debug.LogFormat("offsetToNext = {0}, distanceNext = {1}", offsetToNext, _nextUnitDistance);

            _frequencyCalculator.notifyUnitCreated(unitId);

            callHandler(_unitCreateHandler, unitId);
        }
    }

    private void initPool(int poolSize)
    {
        _unitPool = new List<int>(poolSize);
        for (int i = 0; i < poolSize; i++)
        {
            enqueueUnitId();
        }
    }

    private int dequeueUnitId()
    {
        // With poolSize 0 the list is empty and this indexing throws.
        int id = _unitPool[0];
        _unitPool.RemoveAt(0);
        return id;
    }

    private void enqueueUnitId()
    {
        int id = _entityIdGenerator.getRandomId();
        _unitPool.Add(id);
        callHandler(_unitSchedulledHandler, id);
    }

    private static void callHandler(UnitSchedulledHandler handler, int unitId)
    {
        if (handler != null)
        {
            handler(unitId);
        }
    }
}
