/*
 * Shows the town level, the raw experience and a slider filled by progress toward the current
 * level's experience threshold, all read from Profile.instance. Start fills the display once and
 * subscribes to profile resource changes and rescale notifications, and OnDestroy removes both
 * handlers, so the two must stay paired.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpIndicator : MonoBehaviour
{
    public Slider slider;
    public Text townLevel;
    public Text expirienceAmount;
    public SkinnedMeshRenderer birkaMesh;

    void Start()
    {
        fill();

        Profile.instance.OnResourcesChange += OnExperienceChange;
        RescaleTracer.instance.OnScaleFactorChange += OnScaleFactorChange;
        birkaMesh.sortingOrder = 0;
    }

    void OnScaleFactorChange()
    {
        transform.parent.transform.localScale = Vector3.one * RescaleTracer.instance.scaleFactorByWidth;
    }

    void OnDestroy ()
    {
        Profile.instance.OnResourcesChange -= OnExperienceChange;

        RescaleTracer.instance.OnScaleFactorChange -= OnScaleFactorChange;
    }

    void OnExperienceChange(Profile profile, ResourceKind kind, int delta)
    {
        if(kind == ResourceKind.Experience)
        {
            fill();
        }
    }

    void fill()
    {
        // Progress is experience divided by the threshold stored at index townLevel - 1, so
        // townLevel must be at least 1; for example, level 3 with 150 experience and a threshold
        // of 300 gives 0.5.
        slider.value = (float)Profile.instance.experience / (float)Info.experience[Profile.instance.townLevel - 1].experience;
        townLevel.text = Profile.instance.townLevel.ToString();
        expirienceAmount.text = Profile.instance.experience.ToString();
    }
}
