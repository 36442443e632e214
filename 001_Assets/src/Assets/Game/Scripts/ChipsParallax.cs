/*
 * Singleton that turns gyro rotation rate into a clamped parallax offset and pushes a smoothed
 * version to every registered item each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChipsParallax : MonoBehaviour
{
    private Vector2 _factor = Vector2.zero;

    private Vector2 currentFactor = Vector2.zero;

    public static ChipsParallax instance;

    private List<ChipsParallaxItem> items = new List<ChipsParallaxItem>();

    public Vector2 factor
    {
        get { return _factor; }
        // Each axis is clamped to -1..1.
        set { _factor = new Vector2(Mathf.Clamp(value.x, -1f, 1f), Mathf.Clamp(value.y, -1f, 1f)); }
    }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        items.Clear();
        instance = null;
    }

    void Update()
    {
        // The gyro rate accumulates into factor every frame, scaled by Info.parallaxGyroFactor.
        factor += new Vector2(-Input.gyro.rotationRateUnbiased.y * Info.parallaxGyroFactor, -Input.gyro.rotationRateUnbiased.x * Info.parallaxGyroFactor);

        // currentFactor covers the fraction Info.parallaxInertia of the remaining gap each frame,
        // giving an eased follow.
        currentFactor += (factor - currentFactor) * Info.parallaxInertia;

        foreach (var item in items)
            item.UpdatePosition(currentFactor);
    }

    public void AddItem(ChipsParallaxItem item)
    {
        items.Add(item);
    }

    public void RemoveItem(ChipsParallaxItem item)
    {
        items.Remove(item);
    }
}
