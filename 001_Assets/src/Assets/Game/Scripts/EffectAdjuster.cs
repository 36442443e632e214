/*
 * Orients child effects to face a race direction, either by mirroring their x scale or by setting
 * a fixed y rotation per side; Redirect derives the direction from the sign of this object's own x
 * scale, flipped when IsInverted is set.
 */
using UnityEngine;

public class EffectAdjuster : MonoBehaviour
{
    [SerializeField]
    private bool IsInverted;
    [SerializeField]
    private AdjustType adjustType;

    [SerializeField]
    private Transform[] effects;

    [SerializeField]
    private float leftAngleAdjust = -270;
    [SerializeField]
    private float rightAngleAdjust = 270;

    /// <summary>
    /// In ByScale mode the direction value multiplies the current x scale, so each call applies
    /// again on top of the previous one.
    /// </summary>
    public void SetDirection(RaceDirection direction)
    {
        for (int i = 0; i < effects.Length; i++)
        {
            if (adjustType == AdjustType.ByScale)
            {
                Vector3 localScale = effects[i].localScale;
                localScale.x *= (int)direction;
                effects[i].localScale = localScale;
            }
            else
            {
                Vector3 localRotation = effects[i].transform.localRotation.eulerAngles;
                                
                if (direction == RaceDirection.Right)
                    localRotation.y = rightAngleAdjust;
                else
                    localRotation.y = leftAngleAdjust;

                effects[i].rotation = Quaternion.Euler(localRotation);
            }
        }
    }

    [ExecuteInEditMode]
    public void OnValidate()
    {
        Redirect();
    }

    [ContextMenu("Redirect Effect")]
    public void Redirect()
    {
        // Mathf.Sign returns 1 for zero, so a zero scale counts as positive.
        int direction = IsInverted ? (int)Mathf.Sign(-transform.localScale.x) : (int)Mathf.Sign(transform.localScale.x);
        RaceDirection extDirection = (RaceDirection)direction;
        SetDirection(extDirection);
    }
}
