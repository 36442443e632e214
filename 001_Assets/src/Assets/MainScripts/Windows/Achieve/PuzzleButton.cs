/*
 * Raises OnPress for a tap: a press released before descriptionHoldTime has passed, with the
 * pointer still within descriptionHoldDistance of its down position. Update flags presses that
 * last past the hold time so that releasing them raises nothing.
 */
using UnityEngine;

public delegate void PuzzleButtonEventHandler(PuzzleButton button);

public class PuzzleButton : MonoBehaviour
{
  public event PuzzleButtonEventHandler OnPress;

  private bool pressed, hold;
  private float pressTime;
  private Vector3 downPos;

  void Start()
  {
  }

  void OnMouseDown()
  {
    pressTime = Time.time;
    pressed = true;
    hold = false;
    downPos = Input.mousePosition;
  }

  void OnMouseUp()
  {
    // If Update has already set hold, this press was a long one and is not treated as a tap.
    if (pressed && hold == false)
    {
      var upPos = Input.mousePosition;
      if (Vector3.Distance(downPos, upPos) < InfoPanelsManager.descriptionHoldDistance)
      {
        if (OnPress != null)
        {
          OnPress(this);
        }
      }
    }
    pressed = false;
  }

  void Update()
  {
    if (pressed && hold == false)
    {
      float t = Time.time;
      // After the hold time, hold is set whatever the pointer position, which turns off OnPress
      // for this press.
      if (t - pressTime >= InfoPanelsManager.descriptionHoldTime)
      {
        hold = true;
        var h = Input.mousePosition;
        if (Vector3.Distance(downPos, h) < InfoPanelsManager.descriptionHoldDistance)
        {
         }
      }
    }
  }
}
