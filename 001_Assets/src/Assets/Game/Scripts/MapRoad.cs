/*
 * Reveals a road by sliding the "_Alpha" texture offset on its skinned mesh material between two X
 * offsets. Awake gives the renderer its own material built from the current one. Show then tweens
 * showFactor from its current value to 1, linearly over two seconds after a four-second delay, and
 * passes every step to UpdateRoad.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class MapRoad : MonoBehaviour
{
    #region Serialized Variables

    public float startOffsetX;
    public float endOffsetX;

    #endregion

    #region Private Variables

    SkinnedMeshRenderer meshRenderer;
    bool shown = false;
    Tweener showTween = null;

    #endregion

    #region Protected Variables

    [HideInInspector]
    public float showFactor = 0;

    #endregion

    #region MonoBehaviour

    private void Awake()
    {
        meshRenderer = GetComponent<SkinnedMeshRenderer>();
        Material material = new Material(meshRenderer.material.shader);
        material.CopyPropertiesFromMaterial(meshRenderer.material);
        meshRenderer.material = material;
    }

    #endregion

    #region Public Methods

    public void UpdateRoad(float factor)
    {
        // The factor is clamped to 0–1 before interpolating; for example, start 0, end 0.8 and
        // factor 0.25 give an offset of 0.2.
        factor = Mathf.Clamp(factor, 0, 1);
        float offsetX = Mathf.Lerp(startOffsetX, endOffsetX, factor);
        meshRenderer.material.SetTextureOffset("_Alpha", new Vector2(offsetX, 0));
    }

    public void Show()
    {
        // Show runs at most once, since nothing in this class clears shown.
        if (shown) return;
        shown = true;

        if (showTween != null)
            HOTween.Kill(showTween);

        var parms = new TweenParms();
        parms.Prop("showFactor", 1f, false);
        parms.Ease(EaseType.Linear);
        parms.Delay(4);

        parms.OnUpdate(ShowUpdate);
        parms.OnComplete(ShowComplete);

        showTween = HOTween.To(this, 2, parms);
    }

    #endregion

    #region Common Methods

    private void ShowUpdate()
    {
        UpdateRoad(showFactor);
    }

    private void ShowComplete()
    {
        showTween = null;
    }

    #endregion


}
