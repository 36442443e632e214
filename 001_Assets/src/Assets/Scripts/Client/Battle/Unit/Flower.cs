/*
 * Moves the unit with a looping speed curve instead of a constant speed. The curve's time runs
 * from zero to its last key and then wraps, and steps happen only between the run animation's
 * start and end events.
 */
using UnityEngine;
using System.Collections;
using System;

public class Flower : SimpleUnit
{
    [SerializeField]
    AnimationCurve moveCurve;
    float time;

    float MaxCurveTime;

    bool isAllowToRun = false;

    protected override void AfterSettings()
    {
        base.AfterSettings();
        //We no need to evaluate curve for each frame , we need only this;
        MaxCurveTime = moveCurve.keys[moveCurve.keys.Length - 1].time;
    }

    IEnumerator DelayedAction(float delay, Action action)
    {
        yield return new WaitForSeconds(delay);
        if (action != null) action.Invoke();
    }

    protected override void OnRun(AnimatorEventType type)
    {
        base.OnRun(type);
        if(type == AnimatorEventType.start)
        {
            isAllowToRun = true;
        }

        if(type == AnimatorEventType.end)
        {
            isAllowToRun = false;
        }
    }

    protected override void doStep()
    {
        if (!isAllowToRun)
        {
            return;
        }

        if (time < MaxCurveTime)
        {
            time += Time.deltaTime;
        }
        else
        {
            time = 0;
        }

        // The curve is sampled at the elapsed time scaled by the motor's current speed, and the
        // int cast of UnitDirection sets the sign of travel along x.
        transform.position += Vector3.right * (int)UnitDirection * moveCurve.Evaluate(time * _motor.CurrentSpeed) * Time.deltaTime;
    }
}
