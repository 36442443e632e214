/*
 * Shows a countdown and a fast-finish price, polling them every LateUpdate from two getters that
 * Init supplies. Either label shows 0 while its getter is unset. The button forwards clicks to
 * OnFastCompletePressed, which by default only logs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TimerWidget : MonoBehaviour
{
    public Text TimeLabel;
    public Text PriceLabel;
    public UnityEngine.Events.UnityAction OnFastCompletePressed = () =>
    {
        Debug.Log("Clicked");
    };
    public Button FastFinishButoon;
    private Func<int> _secondsGetter;
    private Func<int> _fastFinishPriceGetter;
    // Use this for initialization
    void Start ()
	{
	    // The lambda reads the field at click time, so assigning OnFastCompletePressed after Start
	    // still takes effect.
	    FastFinishButoon.onClick.AddListener(() =>
	    {
	        OnFastCompletePressed();
	    });
    }
	
    public void Init(Func<int> secondsGetter,
    Func<int> fastFinishPriceGetter)
    {
        _secondsGetter = secondsGetter;
        _fastFinishPriceGetter = fastFinishPriceGetter;

       
    }
 
    public void LateUpdate()
    {
        
        if (_secondsGetter == null)
        {
            UpdateTimeLabel(0);
        }
        else
        {
            UpdateTimeLabel(_secondsGetter());
        }

        
        if (_fastFinishPriceGetter == null)
        {
            SetPriceLabel(0);
        }
        else
        {
            SetPriceLabel(_fastFinishPriceGetter());
        }
    }

    private void SetPriceLabel(int price)
    {
        PriceLabel.text = price.ToString();
    }
    private void UpdateTimeLabel(int restSeconds)
    {
        // Minutes are not wrapped into hours: 125 shows "2m 5s" and 3725 shows "62m 5s".
        int minutes = restSeconds / 60;
        int seconds = restSeconds % 60;
        TimeLabel.text = GetLocalizedTimerLabel(minutes, seconds);
    }

    string GetLocalizedTimerLabel(int mins, int sec)
    {
        return string.Format("{0}m {1}s", mins, sec);
    }
}
