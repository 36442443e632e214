/*
 * Starts a building rebuild and shows its countdown with a rune-paid speed-up button. Initialize
 * must be called first; it subscribes to the rebuild time slot's tick and complete events. Each
 * tick refreshes the time text, the cost and the button state. Completion or OnClose closes the
 * attached InfoPanel, and the isClosed flag stops a second close.
 */
using UnityEngine;
using UnityEngine.UI;

public class RebuildInfoPanel : MonoBehaviour
{
    public Text time;
    public Button speedUpButton;
    public Text speedUpCost;
    public Sprite disableSprite;
    public Sprite enableSprite;

    BuildingProfile currentProfile;

    /// <summary>
    /// Cost from the latest tick. OnSpeedUp charges this amount.
    /// </summary>
    int currentCost;
    /// <summary>
    /// Set by OnClose so a later completion event does not close the panel again.
    /// </summary>
    private bool isClosed = false;

    public void Initialize(int buildingID)
    {
        currentProfile = Profile.instance.GetBuildingById(buildingID);
        currentProfile.Rebuild();
        currentProfile.rebuildTimeSlot.OnTick += OnRebuildTick;
        currentProfile.rebuildTimeSlot.OnComplete += OnRebuildComplete;

        speedUpButton.onClick.AddListener(OnSpeedUp);

        // Renders once right away so the text is filled before the first tick.
        OnRebuildTick();
    }

    void OnSpeedUp()
    {
        currentProfile.rebuildTimeSlot.Complete();
        Profile.instance.SubstractResource(new ResourceCount(ResourceKind.Runes, currentCost));
    }

    void OnRebuildTick(TimeSlot timeSlot = null)
    {
        int seconds = currentProfile.rebuildTimeSlot.restSeconds;
        // 3725 seconds become 62 minutes and 5 seconds, then 1 hour and 2 minutes, so the hours
        // pattern is chosen.
        int minutes = seconds / 60; seconds = seconds % 60;
        int hours = minutes / 60; minutes = minutes % 60;

        string pattern = hours > 0 ? "timeSlotPanelHoursMinSecPattern" : "timeSlotPanelMinSecPattern";

        time.text = string.Format(Strings.instance[pattern], hours, minutes, seconds);

        currentCost = currentProfile.rebuildTimeSlot.cooldownCost;

        speedUpCost.text = "" + currentCost;

        bool isRes = Profile.instance.GetResource(ResourceKind.Runes) >= currentCost;

        speedUpButton.image.sprite = isRes ? enableSprite : disableSprite;
        // The button is usable only when the rune balance covers the current cost.
        speedUpButton.enabled = isRes;
    }

    void OnDestroy()
    {
        // Removing handlers that were already removed by OnClose does nothing in C#.
        if (currentProfile.rebuildTimeSlot != null)
        {
            currentProfile.rebuildTimeSlot.OnTick -= OnRebuildTick;
            currentProfile.rebuildTimeSlot.OnComplete -= OnRebuildComplete;
        }
    }

    public void OnClose()
    {
        currentProfile.rebuildTimeSlot.OnTick -= OnRebuildTick;
        currentProfile.rebuildTimeSlot.OnComplete -= OnRebuildComplete;
        GetComponent<InfoPanel>().Close();
        isClosed = true;
    }
    void OnRebuildComplete(TimeSlot slot)
    {
        if (!isClosed)
        {
            InfoPanel panel = GetComponent<InfoPanel>();
            if (panel)
                panel.Close();
        }
    }
}
