/*
 * Holds off normal state processing for about 3.3 seconds, then runs it every frame. Every health
 * change recomputes a ball count for the animator, and each drop in that count grants three
 * seconds of untouchability and notifies ballsCountChanged.
 */
using UnityEngine;
using System;

public class Balls : SimpleUnit
{
    public Action<Int32> ballsCountChanged;

    Boolean isTriggerRun;
    Single time;
    Int32 _ballsCount = 3;

    protected override void processState()
    {
        if(time < 3.3f && !isTriggerRun)
        {
            time += Time.deltaTime;
        }

        if(time > 3.3f)
        {
            time = 0;
            isTriggerRun = true;
        }

        if (isTriggerRun)
        {
            base.processState();
        }
    }

    public override Single Health
    {
        get
        {
            return base.Health;
        }

        protected set
        {
            base.Health = value;
            updateBalls();
        }
    }

    void updateBalls()
    {
        // For example, a health factor of 0.5 gives (int)2.5 = 2 balls; the count starts at 3, and
        // only decreases trigger the effect.
        Int32 ballsCount = (Int32)(1 + healthFactor * 3);
        _motor.Animator.SetInteger("BallsCount", ballsCount);
        if (ballsCount < _ballsCount)
        {
            AddEffect(new UntouchabilityBufEffect(3f,this));
            _ballsCount = ballsCount;
            if(ballsCountChanged != null)
            {
                ballsCountChanged.Invoke(_ballsCount);
            }
        }
    }
}
