/*
 * Shows the reward side of one achievement: a score label, a receive button whose fill tracks
 * progress, and a bubble particle effect sized to that progress. Setting achieve moves the
 * OnChange subscription from the old profile to the new one, passes the profile to the rewards
 * panel and refreshes, and every later OnChange refreshes again. When the reward is claimed it
 * adds the reward resources to the player profile, marks the achievement taken, and sends one
 * world position per reward item to RewardRecievedAction so the owning window can animate them.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class AchievePuzzleRewards : MonoBehaviour
{
  public Text title;
  public Text progress;
  public BannerRewardsPanel rewardsPanel;

  public GameObject receiveDisabledButton;
  public GameObject receiveProgressButton;
  public GameObject receiveTakenButton;
  public ParticleSystem bubbles;
  public Text receiveLabel;
  public Animator animator;

  /// <summary>
  /// Receives the start positions built in OnReceiveButtonClick, one entry per reward item.
  /// </summary>
  public Action<Vector3[]> RewardRecievedAction { get; set; }

  private AchieveProfile mAchieve;

  public AchieveProfile achieve
  {
    get
    {
      return mAchieve;
    }
    set
    {
      // Reassigning the same profile does nothing, so the handler is never subscribed twice.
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
        rewardsPanel.achieve = mAchieve;
        UpdateComponents();
      }
    }
  }

  /// <summary>
  /// Horizontal spacing between reward items in screen pixels; OnReceiveButtonClick turns it into a
  /// world-space offset.
  /// </summary>
  private static int gridSize = 190;

  void Start(){}

  /// <summary>
  /// Detaches from the profile so it stops calling into this destroyed component.
  /// </summary>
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
      progress.text = mAchieve.info.score + "";

      // Both operands are cast to float so the division is not an integer one; progress 3 of
      // quantity 4 gives 0.75 rather than 0.
      var progresFill = (float)mAchieve.progress / (float)mAchieve.info.quantity;
      receiveDisabledButton.SetActive(!mAchieve.isComplete);
      receiveProgressButton.SetActive(!mAchieve.isTaken);
      // The button is clickable only when the achievement is complete and the fill has reached 1.
      receiveProgressButton.GetComponent<Button>().interactable  = mAchieve.isComplete && progresFill >= 1; 
      receiveProgressButton.GetComponent<Image>().fillAmount = progresFill;
      receiveLabel.text = mAchieve.isTaken? Strings.instance["TakenText"] : Strings.instance["RecieveText"];
      SetupBubblesEffect(progresFill);
    }
  }

  public void OnReceiveButtonClick()
  {
    if (mAchieve != null)
    {
      Profile.instance.AddRewards(new List<RewardInfo.RewardResource>(mAchieve.info.reward.resources));
      mAchieve.isTaken = true;
      SoundManager.instance.playEffect(SoundID.achieveTake);  
        
      var startPosition = new Vector3[rewardsPanel.rewardItems.Count];      
      var firstItem = rewardsPanel.rewardItems[0].transform.position; 

      for (int i = 0; i < rewardsPanel.rewardItems.Count; i++) 
      {
        var position = firstItem;

        // Pixel offset of item i from the first item; i = 2 gives 380.
        var px = gridSize * i;

        // Screen width divided by the camera's orthographicSize times its aspect; the pixel offset
        // is divided by this to get the world-space x shift added to the first item's position.
        var sc = Screen.width/(Camera.main.orthographicSize*Camera.main.aspect);
        var d = px/sc;

        position.x += d;

        startPosition[i] = position;
      }

      RewardRecievedAction(startPosition);
    }
  }
  
  /// <summary>
  /// Radius and x position scale linearly with progress: 0.5 gives radius 50 and x -50, and 1 gives
  /// radius 100 and x 0. The effect is hidden once the reward is taken or while progress is 0.
  /// </summary>
  void SetupBubblesEffect(float progress)
  {
    bubbles.gameObject.SetActive(!mAchieve.isTaken && progress > 0);
    ParticleSystem.ShapeModule bubblesShape = bubbles.shape;
    bubblesShape.radius = progress * 100;
    Vector2 position = bubbles.GetComponent<RectTransform>().anchoredPosition;
    position.x = (float)progress * 100 - 100;
    bubbles.GetComponent<RectTransform>().anchoredPosition = position;
  }
}
