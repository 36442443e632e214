/*
 * Fiber that registers itself with the scene's FiberScheduller on construction and, once Start has
 * been called, advances each of its timers by the frame delta. Schedule makes a one-shot timer and
 * ScheduleOnInterval a repeating one, and disposing the returned IDisposable cancels it.
 */
using System;
using System.Collections.Generic;
using ixdatra.serverModelFakes;
using UnityEngine;

namespace ExitGames.Concurrency.Fibers
{
    public class PoolFiber : IDisposable
    {
        private bool _isStarted;
        
        private List<PoolFiberTimer> _timers = new List<PoolFiberTimer>();
        
        public PoolFiber()
        {
            FiberScheduller.instance.addFiber(this);
            _isStarted = false;
        }

        public void Dispose()
        {
            FiberScheduller.instance.removeFiber(this);
            _isStarted = false;
        }
		
        public void Start()
        {
            _isStarted = true;
        }
		
        public IDisposable ScheduleOnInterval(Action action, int firstInMs, int regularInMs)
        {
            PoolFiberTimer timer = new PoolFiberTimer(this, action, firstInMs, regularInMs);
            _timers.Add(timer);
            return timer;
        }

        public IDisposable Schedule(Action action, int firstInMs)
        {
            return ScheduleOnInterval(action, firstInMs, 0);
        }

        public void update(float dt)
        {
            // Before Start, and again after Dispose, timers don't advance, but the scheduled ones
            // are kept.
            if(_isStarted)
            {
                // The loop runs over a copy because a timer can remove itself from _timers when it
                // disposes during its own update.
                foreach (PoolFiberTimer timer in _timers.ToArray())
                {
                    timer.update(dt);
                }
            }
        }

        public void removeTimer(PoolFiberTimer timer)
        {
            if(!_timers.Remove(timer))
            {
                Debug.LogError("fiber not found in list");
            }
        }
    }
}
