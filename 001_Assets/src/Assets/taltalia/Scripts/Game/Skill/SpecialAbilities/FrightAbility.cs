/*
 * Plays a hide animation on a material: while _hiddenState is true, each frame raises the mask
 * ranges and shrinks the mask texture scale. Once both ranges pass their thresholds, the object
 * destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FrightAbility : MonoBehaviour
{
    [SerializeField]
    Renderer _renderer;
    [SerializeField]
    ParticleSystem[] _particles;

    //
    // Variables
    //
    bool _distortionState = false;
    bool _hiddenState = false;
    float _timeDistor = 0.0f;
    float _timeHide = 0.0f;
    Material _mat = null;

    public float hideAnimSpeed = 1.0f;
    public float maskRangeForDisable = 6.0f;
    public float maskDistorRange = 9.0f;

    // Duration of aura
    public float duration = 5.0f;

    /// <summary>
    /// _mat must be assigned and _hiddenState set before this runs. Values grow linearly with
    /// elapsed time, so with hideAnimSpeed 1 _MaskRange passes 6 and _MaskDistorRange passes 9 just
    /// after 3 seconds, when the X scale reaches 0 and the Y scale 0.25.
    /// </summary>
    IEnumerator PlayHide_()
    {
        while (_hiddenState)
        {
            _timeHide += Time.deltaTime;

            _mat.SetFloat("_MaskRange", (float) _timeHide * 2.0f * hideAnimSpeed);
            _mat.SetFloat("_MaskDistorRange", (float) _timeHide * 3.0f * hideAnimSpeed);

            _mat.SetFloat("_MastTexScaleX", 1.0f - (float) _timeHide / 3.0f * hideAnimSpeed);
            _mat.SetFloat("_MastTexScaleY", 1.0f - (float) _timeHide / 4.0f * hideAnimSpeed);

            yield return null;

            // The check runs after the yield, so it reads the values set in the previous frame
            // before destroying the object.
            if (_mat.GetFloat("_MaskRange") > maskRangeForDisable && _mat.GetFloat("_MaskDistorRange") > maskDistorRange)
            {
                _hiddenState = false;
                Destroy(gameObject);
            }
        }
    }
}
