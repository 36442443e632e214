/*
 * Holds the time of the last takeover check, raises OnChange when the time changes, and saves it
 * as DateTime ticks.
 */
using System;

public class GameLogicProfile
{
    public event ProfileChangedEventHandler OnChange;

    /// <summary>
    /// Stays MinValue until it is set or loaded.
    /// </summary>
    private DateTime _lastTakeoverCheckTime = DateTime.MinValue;

    public DateTime lastTakeoverCheckTime
    {
        set
        {
            if (_lastTakeoverCheckTime != value)
            {
                _lastTakeoverCheckTime = value;
                if (OnChange != null)
                {
                    OnChange(this);
                }
            }
        }
        get { return _lastTakeoverCheckTime; }
    }

    //-----------------------------------------------

    public void UpdateFromJSONTemplate(JSONTemplate template)
    {
        // Loading bypasses the setter, so no OnChange fires. Ticks of 0 restore MinValue.
        _lastTakeoverCheckTime = new DateTime(template.lto);
    }

    //-----------------------------------------------

    public JSONTemplate GetJSONTemplate()
    {
        return new JSONTemplate
        {
            lto = _lastTakeoverCheckTime.Ticks,
        };
    }

    //-----------------------------------------------

    public class JSONTemplate
    {
        public long lto;
    }
}
