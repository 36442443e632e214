/*
 * Ties one puzzle piece to the achievement whose id is puzzleId. Awake looks up that profile,
 * subscribes to it, starts in the disabled look and runs the change handler once, so a piece whose
 * achievement is already complete shows as enabled. A tap on its PuzzleButton raises OnSelect and
 * plays a sound chosen from the id. Because of ExecuteInEditMode, Awake also runs in the editor.
 */
using UnityEngine;
using UnityEngine.UI;

public delegate void PuzzleItemEventHandler(PuzzleItem puzzle);

[ExecuteInEditMode]
public class PuzzleItem : MonoBehaviour
{ 
  public event PuzzleItemEventHandler OnSelect;
  public event PuzzleItemEventHandler OnChange;

  public int puzzleId;
  public PuzzleButton button;
  public GameObject disabled;
  public GameObject enabled;
  public GameObject selection;

  private bool mSelected;

  public bool selected
  {
    get
    {
      return mSelected;
    }
    set
    {
      mSelected = value;
      selection.SetActive(mSelected);
    }
  }

  [HideInInspector]
  public AchieveProfile achieve;

  void Awake()
  {
    button.OnPress += OnButtonPress;

    // Other handlers in this class read achieve without a null check, so the id must resolve to a
    // profile.
    achieve = Profile.instance.achievesManager.GetAchieveById(puzzleId);

    achieve.OnChange += OnAchieveChange;

    disabled.SetActive(true);
    enabled.SetActive(false);
    OnAchieveChange();
  }

  void OnDestroy()
  {
    achieve.OnChange -= OnAchieveChange;
    achieve = null;
  }

  private void OnButtonPress(PuzzleButton button)
  {
    if (OnSelect != null)
    {
      OnSelect(this);
    }

    // The tens digit of the id minus one picks the sound: puzzleId 123 gives 23, then 2, then
    // index 1, so SoundID 59 plays.
    var index = puzzleId % 100 / 10 - 1 ;
    SoundManager.instance.playEffect((SoundID)(58 + index));
  }

  /// <summary>
  /// The parameter defaults to null so Awake can call this without an argument.
  /// </summary>
  private void OnAchieveChange(AchieveProfile achieveProfile = null)
  {
      // Only moves the piece into the completed look; nothing here moves it back to disabled.
      if (achieve.isComplete)
      {
        SetCompleted();
      }

      if (OnChange != null)
      {
        OnChange(this);
      }
  }

  public void SetCompleted()
  {
      disabled.SetActive(false);
      enabled.SetActive(true);

      // Once the whole banner is complete, the material is cleared and the Image uses its default
      // material.
      if (Profile.instance.achievesManager.IsBannerComplete(achieve.info.bannerId))
      {
          enabled.GetComponent<Image>().material = null;
      }
  }
}
