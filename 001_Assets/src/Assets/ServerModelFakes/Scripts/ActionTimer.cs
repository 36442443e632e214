/*
 * Timer driven by frame deltas from its PoolFiber: the action first runs once firstInMs has
 * passed, then every regularInMs after that. A regular interval of zero makes it one-shot, so it
 * disposes itself after the first run. Disposing unregisters it from its owner.
 */
using System;
using UnityEngine;

namespace ExitGames.Concurrency.Fibers
{
    public class PoolFiberTimer : IDisposable 
    {
        private const int STATE_ACTIVE = 0;
        private const int STATE_DISPOSED = 1;
        private const float MS_IN_S = 0.001f;


        private PoolFiber _owner;
		
        private Action _action;
        private float _firstInTime;
        private float _regularInTime;
		
        private float _timeToAction;

        private int _state;
		
        public PoolFiberTimer(PoolFiber owner, Action action, int firstInMs, int regularInMs)
        {
            _owner = owner;
			
            _action = action;
            // Millisecond inputs are turned into seconds to match Unity's deltaTime; for example,
            // 1500 ms becomes 1.5.
            _firstInTime = firstInMs * MS_IN_S;
            _regularInTime = regularInMs * MS_IN_S;
			
            _timeToAction = _firstInTime;
        }

        public void update(float dt)
        {
            if (_state == STATE_DISPOSED)
                return;
				
            _timeToAction -= dt;
			
            if(_timeToAction <= 0f)
            {
                callAction();
                // Adding rather than resetting keeps any overshoot: with a 1 s interval and the
                // timer at -0.2, the next run comes 0.8 s later. At most one run happens per
                // update, however large dt is.
                _timeToAction += _regularInTime;
                if (_regularInTime == 0)
                {
                    Dispose();
                }
            }
        }
		
        public void Dispose()
        {
            if (_state == STATE_DISPOSED)
                return;
			
            _state = STATE_DISPOSED;
            _owner.removeTimer(this);
        }
		
        private void callAction()
        {
            if(_action != null)
            {
                _action();
            }
        }
    }
}
