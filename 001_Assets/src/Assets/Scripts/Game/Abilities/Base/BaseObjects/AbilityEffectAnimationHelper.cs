/*
 * Forwards animation event calls to the onStart and onFinish delegates, which start as empty
 * lambdas so calls with no subscriber do nothing.
 */
using System;
using UnityEngine;

public class AbilityEffectAnimationHelper : MonoBehaviour
{
    public Action onStart = () => { };

    public Action onFinish = () => { };

    public void OnStartAnim()
    {
        onStart();
    }

    public void OnFinishAnim()
    {
        onFinish();
    }
}
