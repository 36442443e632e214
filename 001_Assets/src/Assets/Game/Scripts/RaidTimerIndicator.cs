/*
 * Shows the remaining time of the profile's raid time slot. It leaves the map when that slot
 * completes or is cancelled, or at Start when there is no slot. Handlers added in Start are
 * removed in OnDestroy. Show is invoked by name 0.1 seconds after Start and snaps the indicator to
 * its parent's origin.
 */
using UnityEngine;
using UnityEngine.UI;

public class RaidTimerIndicator : MonoBehaviour
{
    #region  Public Variables

    public Map map;

    public Text time;

    #endregion

    #region  Private Variables

    private TimeSlot timeSlot;

    #endregion
        
    private void Start()
    {
        timeSlot = Profile.instance.raidTimeSlot;

        if(timeSlot != null)
        {
            timeSlot.OnTick     += OnTimeSlotTick;
            timeSlot.OnComplete += OnTimeSlotComplete;
            timeSlot.OnCancel   += OnTimeSlotComplete;

            UpdateComponents();
        }
        else
        {
            ExitMap();
        }

        Invoke("Show",0.1f);
    }

    private void OnDestroy()
    {
        if(timeSlot != null)
        {
            timeSlot.OnTick     -= OnTimeSlotTick;
            timeSlot.OnComplete -= OnTimeSlotComplete;
            timeSlot.OnCancel   -= OnTimeSlotComplete;
            timeSlot = null;
        }
    }

    private void Show()
    {
        transform.localPosition = Vector3.zero;
    }

    #region event handlers
    private void OnTimeSlotTick(TimeSlot slot)
    {
        UpdateComponents();
    }

    private void OnTimeSlotComplete(TimeSlot slot)
    {
        ExitMap();
    }

    #endregion
    
    #region Common Methods

    private void UpdateComponents()
    {
        if(timeSlot != null)
        {
            int seconds = timeSlot.restSeconds;

            // Splits the total seconds into parts. For example, 3725 gives 1 h 2 min 5 s and uses
            // the hours pattern, while 125 gives 0 h 2 min 5 s and uses the minutes-seconds
            // pattern; hours is passed in both cases.
            int minutes = seconds / 60;   seconds = seconds % 60;
            int hours   = minutes / 60;   minutes = minutes % 60;

            string timerString = hours > 0 ? "timeSlotPanelHoursMinSecPattern" : "timeSlotPanelMinSecPattern";
            time.text = string.Format(Strings.instance[timerString], hours, minutes, seconds);
        }
        else
        {
            time.text = string.Empty;
        }
    }

    private void ExitMap()
    {
        map.Exit();
    }
    #endregion
}
