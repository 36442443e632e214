/*
 * A slot in the assault unit list that shows a unit's icon and count, a selection highlight, and a
 * gray tint over all of its child images while pressed. It builds on ContextInfoButton's pointer
 * events and hold timeout, and the info callback is raised only when a unit is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AssaultUnitItem : ContextInfoButton
{
  public Transform container;
  public GameObject icon;
  public GameObject selection;
  public GameObject countPanel;
  public Text countTxt;
  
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

  private BaseUnitProfile mUnit;
  public BaseUnitProfile unit
  {
    get
    {
      return mUnit;
    }
    set
    {
      mUnit = value;
      // A null unit hides both the icon and the count panel.
      icon.SetActive(mUnit != null);
      countPanel.SetActive(mUnit != null);
      SetIconColor(Color.white);
      if (mUnit != null)
      {
        PointerDown += OnIconPointerDown;
        PointerUp += OnIconPointerUp;

        icon.GetComponent<Image>().sprite = SpriteLoader.instance.getSprite(SpriteType.unitIconSmall, unit.getIconId());
        countTxt.text = mUnit.count.ToString();
      }
    }
  }

  private void OnIconPointerUp(PointerEventData pointerEventData)
  {
    SetIconColor(Color.white);
  }

  private void OnIconPointerDown(PointerEventData pointerEventData)
  {
    // An empty slot keeps its white tint when pressed.
    if (mUnit == null){ return;}
      SetIconColor(Color.gray);
  }

  private void SetIconColor(Color newColor)
  {
    // Every Image under this object is tinted, including the icon and the selection highlight.
    var images = gameObject.GetComponentsInChildren<Image>();
    foreach (var image in images) 
    {
      image.color = newColor;
    }
  }

  public override bool ignoreScroll
  {
    get { return false; } 
  }

  void OnDestroy()
  {
    // Handlers are removed only when a unit is set, matching the setter, which adds them only for
    // a non-null unit.
    if (mUnit != null)
    {
      PointerDown -= OnIconPointerDown;
      PointerUp -= OnIconPointerUp;
    }
    mUnit = null;
  }

  protected override void OnTimeToShowInfo()
  {
    // Info is raised only when a handler exists and a unit is set, and the tint is put back to
    // white first.
    if (OnClickTimeOut != null && mUnit != null)
    {
      SetIconColor(Color.white);
      OnClickTimeOut(this);
    }
  }
}
