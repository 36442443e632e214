/*
 * Plays back one turn's list of field events on an IFieldView as a timed coroutine. The
 * constructor logs the events and splits them into runs of consecutive same-type events.
 * processTurnEvents then consumes those runs strictly in order through processGroup, with each
 * handler driving view animations and waits placed between stages. The expected order is used
 * cells, new kinds, falls and new cells, then repeated rounds of explosions and reshuffles. When
 * the runs are used up, it calls the turnFinished callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using taltalia.field;
using taltalia.field.events;
using UnityEngine;

public class TurnEventHandler
{
    private IFieldView _view;
    private List<EvtBase> _events;
    /// <summary>
    /// Each inner list is one run of consecutive events of the same type, and _groupIndex points at
    /// the next run to consume.
    /// </summary>
    private List<List<EvtBase>> _grouppedEvents;
    private int _groupIndex;
    private Action _turnFinished;
    private bool _showUsedcells;
    private Player _player;

    public TurnEventHandler(IFieldView view, List<EvtBase> events, bool showUsedcells, Action turnFinished, Player player)
    {
        dumpEvents(events);
        _view = view;
        _turnFinished = turnFinished;
        _events = events;
        _player = player;
        _showUsedcells = showUsedcells;
        _grouppedEvents = groupEventsByType(events);
        _groupIndex = 0;
    }

    private bool haveEvents
    {
        get { return _grouppedEvents != null && _groupIndex < _grouppedEvents.Count; }
    }

    public IEnumerator processTurnEvents()
    {
        if (_showUsedcells)
        {
            int chipsCount = showCellPath();
            // Five used-cell events give a 0.55-second pause before the explosions.
            float chipsBlowTime = chipsCount * 0.11f;
            yield return new WaitForSeconds(chipsBlowTime);
        }

        // The first run must be used cells; a mismatch only logs an error and skips this block.
        if (processGroup(typeof(EvtUsedCell), group => processUsedCell(group), true))
        {
            processGroup(typeof (EvtNewKind), group => processEventNewKind(group));
            processGroup(typeof (EvtNewKindForShipGame), group => processEventNewKindForShipGame(group));

            yield return new WaitForSeconds(0.35f);
        }

        bool anythingFalled = processGroup(typeof(EvtFallTo), group => processEventFallTo(group));
        anythingFalled |= processGroup(typeof(EvtNewCell), group => processEventNewCell(group));
        if (anythingFalled)
            yield return new WaitForSeconds(0.75f);

        processGroup(typeof (EvtNewKind), group => processEventNewKind(group));
        processGroup(typeof(EvtNewKindForShipGame), group => processEventNewKindForShipGame(group));

        // The last event, or null when it is not an EvtSneaky; it is handed to the reshuffle so it
        // can be shown with it.
        EvtSneaky eventSneaky = _events[_events.Count - 1] as EvtSneaky;

        // Each round handles an explosion run with its new kinds and refills, then a reshuffle
        // run, until no runs remain.
        while (haveEvents)
        {
            if (processGroup(typeof(EvtExploded), group => processExplosions(group)))
            {
                yield return new WaitForSeconds(1f);

                processGroup(typeof(EvtNewKind), group => processEventNewKind(group));
                processGroup(typeof(EvtNewKindForShipGame), group => processEventNewKindForShipGame(group));
                anythingFalled = processGroup(typeof(EvtFallTo), group => processEventFallTo(group));
                anythingFalled |= processGroup(typeof(EvtNewCell), group => processEventNewCell(group));
                if (anythingFalled)
                    yield return new WaitForSeconds(0.75f);
            }
            if (processGroup(typeof (EvtReshuffle), group => processEventReshuffle(group, eventSneaky)))
            {
                // Consumes the EvtSneaky run without a handler of its own.
                processGroup(typeof(EvtSneaky), group => { }); // shown by reshuffleField with the reshuffle
                yield return new WaitForSeconds(2.4f);
            }
        }

        _turnFinished();
    }

    int showCellPath()
    {
        int chipsCount = 0;
        _view.clearMatchLine();
        // Reads the first run as used cells before processTurnEvents consumes that same run.
        foreach (EvtUsedCell evt in _grouppedEvents[0])
        {
            chipsCount++;
            _view.addChipToMatchLine(evt.Index);
        }

        return chipsCount;
    }

    private void processEventFallTo(List<EvtBase> group)
    {
        foreach (EvtFallTo evt in group)
            _view.fallChip(evt.Index, evt.To);
    }

    private void processUsedCell(List<EvtBase> group)
    {
        // One scratch cell is reused only to test each event's kind with isNormal, and only normal
        // kinds explode.
        BeardmanFieldCell cell = new BeardmanFieldCell();
        foreach (EvtUsedCell evt in group)
        {
            cell.Kind = evt.Kind;
            if (cell.isNormal())
                _view.explodeCell(evt.Index, _player);
        }
    }

    private void processEventNewCell(List<EvtBase> group)
    {
        // Column length is the number of new chips in that column, so three new cells in column 2
        // each get 3.
        Dictionary<int, List<EvtNewCell>> eventsByCollumns = groupEventsByCollumn(group);
        foreach (var pair in eventsByCollumns)
        {
            var collumnLength = pair.Value.Count;
            foreach (var v in pair.Value)
                _view.spawnChipAtTop(v.Index, v.Kind, collumnLength);
        }
    }

    static Dictionary<int, List<EvtNewCell>> groupEventsByCollumn(List<EvtBase> group)
    {
        var eventsByCollumns = new Dictionary<int, List<EvtNewCell>>();

        foreach (EvtNewCell evt in group)
        {
            // Keyed by the x of the CellIndex built from each event's index.
            CellIndex index = new CellIndex(evt.Index);
            List<EvtNewCell> list;
            if (!eventsByCollumns.TryGetValue(index.x, out list))
            {
                list = new List<EvtNewCell>();
                eventsByCollumns.Add(index.x, list);
            }
            list.Add(evt);
        }
        return eventsByCollumns;
    }

    private void processEventNewKind(List<EvtBase> group)
    {
        foreach (EvtNewKind evt in group)
            _view.spawnChip(evt.Index, evt.Kind, 0);
    }

    private void processEventNewKindForShipGame(List<EvtBase> group)
    {
        foreach (EvtNewKindForShipGame evt in group)
            _view.spawnChip(evt.Index, evt.Kind, evt.BonusLevel);
    }

    private void processExplosions(List<EvtBase> group)
    {
        foreach (EvtExploded evt in group)
            _view.processBonusCell(evt.Index, evt.Kind, evt.Indexes, _player);
    }

    private void processEventReshuffle(List<EvtBase> group, EvtSneaky eventSneaky)
    {
        _view.reshuffleField(group, eventSneaky);
    }

    bool processGroup(Type expectedType, Action<List<EvtBase>> groupHandler, bool isRequired=false)
    {
        // Returns false without advancing once every run is consumed.
        if (!haveEvents)
        {
            Debug.LogFormat("processGroup ({0}, {1}): haveEvents={2}", _groupIndex, expectedType.Name, haveEvents);
            return false;
        }

        bool eventProcessed = false;
        List<EvtBase> group = _grouppedEvents[_groupIndex];
        Debug.LogFormat("processGroup ({0}, {1}): type={2}", _groupIndex, expectedType.Name, group[0].GetType().Name);
        // Only the type of the run's first event is checked, because all events in a run share
        // that type by construction.
        if (group[0].GetType() == expectedType)
        {
            groupHandler(group);
            eventProcessed = true;
        }
        else if (isRequired)
            Debug.LogErrorFormat("wrong event group type: {0} but expected {1}. groupIndex = {2}",
                group[0].GetType().Name, expectedType.Name, _groupIndex);

        // The index moves only on a match, so a non-matching run waits for a later processGroup
        // call.
        if (eventProcessed)
            _groupIndex++;
        return eventProcessed;
    }

    /// <summary>
    /// Returns the index a chip fell from to reach index, or index itself when no fall lands there
    /// or the group is null.
    /// </summary>
    private static int rollBackBonusIndex(int index, List<EvtBase> fallGroup)
    {
        if (fallGroup == null)
            return index;

        EvtFallTo fallEvent = (EvtFallTo)fallGroup.Find(x => ((EvtFallTo)x).To == index);

        if (fallEvent != null)
            return fallEvent.Index;
        return index;
    }

    /// <summary>
    /// Splits events into runs by exact runtime type. For example, UsedCell, UsedCell, FallTo,
    /// NewCell, NewCell yields runs of 2, 1 and 2, and a type that reappears after another type
    /// starts a new run.
    /// </summary>
    private static List<List<EvtBase>> groupEventsByType(List<EvtBase> events)
    {
        List<List<EvtBase>> grouppedEvents = new List<List<EvtBase>>();
        List<EvtBase> group = new List<EvtBase>();
        EvtBase firstType = null;
        for (int i = 0; i < events.Count; i++)
        {
            EvtBase evt = events[i];
            if (firstType == null)
            {
                firstType = evt;
                group.Add(evt);
                continue;
            }

            if (evt.GetType() == firstType.GetType())
                group.Add(evt);
            else
            {
                // A copy is stored because group is cleared and reused for the next run.
                grouppedEvents.Add(new List<EvtBase>(group));
                group.Clear();

                group.Add(evt);
                firstType = evt;
            }
        }

        // and add last group
        if (group.Count > 0)
            grouppedEvents.Add(group);
        return grouppedEvents;
    }

    /// <summary>
    /// Logs every event as a numbered line with its type name and JSON form.
    /// </summary>
    private static void dumpEvents(List<EvtBase> events)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < events.Count; i++)
            sb.AppendFormat("{0:D2}: {1} ({2})", i, events[i].GetType().Name, Json.ToJson(events[i], true)).AppendLine();

        Debug.Log(sb.ToString());
    }
}
