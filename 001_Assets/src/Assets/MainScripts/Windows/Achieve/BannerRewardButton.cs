/*
 * Tells a press-and-hold apart from other pointer input and raises OnHold once per press. A press
 * counts as a hold only when it lasts descriptionHoldTime and the pointer is still within
 * descriptionHoldDistance of where it went down.
 */
using UnityEngine;

public delegate void BannerRewardButtonEventHandler(BannerRewardButton button);

public class BannerRewardButton : MonoBehaviour
{
  public event BannerRewardButtonEventHandler OnHold;

  /// <summary>
  /// pressed runs from mouse down to mouse up; hold stops Update from checking again, so OnHold
  /// fires at most once per press.
  /// </summary>
  private bool pressed, hold;
  private float pressTime;
  private Vector3 downPos;

  void Start()
  {
  }

  void OnDestroy()
  {
  }

  public void OnMouseDown()
  {
    pressTime = Time.time;
    pressed = true;
    hold = false;
    downPos = Input.mousePosition;
  }

  public void OnMouseUp()
  {
    if (pressed && hold == false)
    {
      var upPos = Input.mousePosition;
      if (Vector3.Distance(downPos, upPos) < InfoPanelsManager.descriptionHoldDistance)
      {
     }
    }
    pressed = false;
  }

  void Update()
  {
    if (pressed && hold == false)
    {
      float t = Time.time;
      // Once the time threshold passes, hold is set whether or not the pointer stayed close, so a
      // pointer that has moved away cancels the hold for the rest of this press.
      if (t - pressTime >= InfoPanelsManager.descriptionHoldTime)
      {
        hold = true;
        var h = Input.mousePosition;
        if (Vector3.Distance(downPos, h) < InfoPanelsManager.descriptionHoldDistance && OnHold != null)
        {
          OnHold(this);
        }
      }
    }
  }
}
