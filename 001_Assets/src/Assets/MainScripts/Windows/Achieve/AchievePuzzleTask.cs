/*
 * Shows the task side of one achievement: required quantity, progress text, a rarity background,
 * an icon and a star indicator. The achieve setter moves the OnChange subscription to the new
 * profile and refreshes, so later profile changes redraw the view. Start hooks every child
 * AchieveInfoItem so that a held click opens a description panel filled from whichever achievement
 * is assigned at that moment. OnCompleteButtonClick sets progress straight to the required
 * quantity.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievePuzzleTask : MonoBehaviour
{
  public Text title;
  public Image rarity;
  public Image icon;
  public Text quantity;
  public Text progress;
  public RarityIndicator rarityIndicator;

  private AchieveProfile mAchieve;

  public AchieveProfile achieve
  {
    get
    {
      return mAchieve;
    }
    set
    {
      if (mAchieve != value)
      {
        if (mAchieve != null)
        {
          mAchieve.OnChange -= OnAchieveChange;
        }
        mAchieve = value;
        if (mAchieve != null)
        {
          mAchieve.OnChange += OnAchieveChange;
        }
        UpdateComponents();
      }
    }
  }

  void Start()
  {
    // The handler is assigned, not added, so each item ends up with exactly this one callback.
    var items = GetComponentsInChildren<AchieveInfoItem>();
    for(int i=0; i<items.Length; i++)
    {
      Debug.Log(items[i]);
      items[i].OnClickTimeOut = OnShowInfo;
    }
  }

  void OnShowInfo(BaseActionButton button)
  {
    var panel = InfoPanelsManager.instance.ShowInfoPanel("DescriptionPanel", button.transform, false, true);
    var descriptionPanel = panel.GetComponent<DescriptionPanel>();
    // The title and description come from the current mAchieve, so the panel always describes the
    // task on display now.
    descriptionPanel.title.text = ItemText.getAchieveTaskName(mAchieve.info);
    descriptionPanel.description.text = ItemText.getAchiveTask(mAchieve.info);
  }

  void OnDestroy()
  {
    if (mAchieve != null)
    {
      mAchieve.OnChange -= OnAchieveChange;
      mAchieve = null;
    }
  }

  private void OnAchieveChange(AchieveProfile achieve)
  {
    UpdateComponents();
  }

  private void UpdateComponents()
  {
    if (mAchieve != null)
    {
      quantity.text = "x" + mAchieve.info.quantity;
      progress.text = ItemText.getAchieveProgress(mAchieve);
      // A rarity of 0 or less hides the background entirely.
      if (mAchieve.info.rarity > 0)
      {
        SpriteType spriteType = SpriteType.heroBack;
        // Item-gathering and item-upgrade tasks use the item background sprite; every other type
        // uses the hero background.
        if (mAchieve.info.type == AchieveType.GetItems ||
            mAchieve.info.type == AchieveType.UpgradeItems)
        {
          spriteType = SpriteType.heroItemBack;
        }
        var raritySprite = SpriteLoader.instance.getSprite(spriteType, mAchieve.info.rarity);  
        // If no sprite exists for this rarity, the background is hidden rather than left showing
        // an earlier sprite.
        if (raritySprite != null)
        {
          rarity.gameObject.SetActive(true);
          rarity.sprite = raritySprite; 
        }
        else
        {
          rarity.gameObject.SetActive(false);
        }
      }
      else
      {
        rarity.gameObject.SetActive(false);
      }
      var _icon = mAchieve.GetIcon();
      if(_icon != null)
      {
        icon.gameObject.SetActive(true);
        icon.sprite = _icon;
      }
      else
      {
        icon.gameObject.SetActive(false);
      }

      // RarityIndicator works out its own star count and hides itself at rarity 0.
      rarityIndicator.rarity = mAchieve.info.rarity;
    }
  }

  public void OnCompleteButtonClick()
  {
    if (mAchieve != null)
    {
      // Sets progress straight to the quantity cast to int, which can mark the task complete.
      mAchieve.progress = (int)mAchieve.info.quantity;
    }
  }
}
