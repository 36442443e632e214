/*
 * Decides when to spawn buoys as the ship travels: a distance buoy every 100 units, and a record
 * buoy when the ship passes a stored distance record. Both checks add a 15-unit lead to the ship's
 * distance. Records come from the player's own best distance plus any social records, sorted
 * ascending, with those under 50 dropped. The handler receives the buoy id, the distance and the
 * user id.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using UnityEngine;


public delegate void StatSchedulledHandler(int buoyId, int distance, long userId);


public class StatsScheduller
{
    private const float STAT_BUOY_DISTANCE_STEP = 100;
    private const int MIN_RECORD_DISTANCE_TO_SHOW = 50;
    private const int SHIP_DISTANCE = 15;
    private const int DISTANCE_BUOY_ID = 0;
    private const int RECORD_BUOY_ID = 1;

    /// <summary>
    /// Next distance-buoy position; it starts at 100, so no buoy spawns at 0.
    /// </summary>
    private float _lastStatBuoyDistance = STAT_BUOY_DISTANCE_STEP;

    private int _lastCheckedRecordDistance = 0;

    private StatSchedulledHandler _handler;

    private List<FriendSeaRecord> _seaRecords;
    
    public StatsScheduller(StatSchedulledHandler handler)
    {
        _handler = handler;
        makeRecordList();
    }

    public void setDistance(float distance)
    {
        checkStat(distance);
        checkRecords(distance);
    }

    private void checkStat(float distance)
    {
        // Fires at most one buoy per call, so if the ship jumps past several steps at once, the
        // rest follow on later calls. Example: distance 85 plus 15 reaches 100, so buoy 100 spawns
        // and the mark moves to 200.
        if ((distance + SHIP_DISTANCE) >= _lastStatBuoyDistance)
        {
            callHandler(DISTANCE_BUOY_ID, (int)_lastStatBuoyDistance);
            _lastStatBuoyDistance += STAT_BUOY_DISTANCE_STEP;
        }
    }

    private void checkRecords(float distance)
    {
        int dist = (int) distance + SHIP_DISTANCE;
        // Only re-evaluates when the integer lead distance changes, so repeated calls at the same
        // distance do nothing.
        if (_lastCheckedRecordDistance != dist)
        {
            _lastCheckedRecordDistance = dist;
            if (dist >= MIN_RECORD_DISTANCE_TO_SHOW && _seaRecords.Count > 0)
            {
                // Because the list is sorted ascending, checking the first record is enough to
                // tell whether any record has been passed.
                if (dist >= _seaRecords[0].distance)
                {
                    var slectedRecords = _seaRecords.FindAll((x) => (dist >= x.distance));
                    if (slectedRecords.Count > 0)
                    {
                        // If several records are crossed in one step, only one chosen at random is
                        // shown; the others are dropped with it below, so none appears later.
                        var randomRecord = slectedRecords[UnityEngine.Random.Range(0, slectedRecords.Count)];
                        callHandler(RECORD_BUOY_ID, randomRecord.distance, randomRecord.userId);
                    }
                    // remove all passed records
                    _seaRecords.RemoveAll((x) => (dist >= x.distance));
                }
            }
        }
    }

    private void callHandler(int buoyId, int distance, long userId = 0)
    {
        StatSchedulledHandler handler = _handler;
        if (handler != null)
        {
            handler(buoyId, distance, userId);
        }
    }

    private void makeRecordList()
    {
        _seaRecords = new List<FriendSeaRecord>();
        // The player's own best distance is included, tagged with the player's own sync id.
        _seaRecords.Add(new FriendSeaRecord()
        {
            distance = Profile.instance.maxSeaDistance,
            userId = Profile.instance.socialProfile.facebookSyncId
        });
        if (Profile.instance.socialProfile.seaRecords != null)
        {
            _seaRecords.AddRange(Profile.instance.socialProfile.seaRecords);
        }

        // checkRecords relies on this ascending order when it tests only the first entry.
        _seaRecords.Sort((a,b) => (a.distance - b.distance));
        _seaRecords.RemoveAll((x) => (x.distance < MIN_RECORD_DISTANCE_TO_SHOW));
    }
}
