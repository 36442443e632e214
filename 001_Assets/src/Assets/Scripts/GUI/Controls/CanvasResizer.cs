/*
 * Overrides the width/height match of the parent CanvasScaler while this object exists and, if
 * ReturnBaseAtDestroy is set, restores the value it found at Start when destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ReSize Canvas at In & Destroy
/// </summary>
public class CanvasResizer : MonoBehaviour
{
    public float TargetCanvasMatch = 1f;
    public bool ReturnBaseAtDestroy = true;

    private CanvasScaler _scaler;
    private float _baseMatch;
    
    public void Start()
    {
        _scaler = transform.GetComponentInParent<CanvasScaler>();
        _baseMatch = _scaler.matchWidthOrHeight;
        _scaler.matchWidthOrHeight = TargetCanvasMatch;
    }

    public void OnDestroy()
    {
        if (ReturnBaseAtDestroy)
        {
            _scaler.matchWidthOrHeight = _baseMatch;
        }
    }
}
