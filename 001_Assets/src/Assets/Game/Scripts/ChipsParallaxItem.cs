/*
 * Moves this object away from its starting local position by delta times a parallax factor. It
 * stays registered with ChipsParallax only while enabled.
 */
using UnityEngine;

public class ChipsParallaxItem : MonoBehaviour
{
    public float delta;
    private Vector3 initPos;

    void Awake()
    {
        initPos = transform.localPosition;
    }

    void OnEnable()
    {
        if (ChipsParallax.instance != null)
            ChipsParallax.instance.AddItem(this);
    }

    void OnDisable()
    {
        if (ChipsParallax.instance != null)
            ChipsParallax.instance.RemoveItem(this);
    }

    public void UpdatePosition(Vector2 factor)
    {
        // With delta 10 and factor (0.5, -1), the offset is (5, -10).
        transform.localPosition = initPos + new Vector3(delta * factor.x, delta * factor.y, 0f);
    }
}
