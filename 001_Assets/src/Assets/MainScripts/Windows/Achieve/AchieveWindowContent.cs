/*
 * Hosts the achievement window and connects its parts. Picking a banner piece fills the puzzle
 * task view, the puzzle rewards view and the two banner reward views from the selected
 * achievements. Reward events are listened to only while the window is enabled, and each one is
 * drawn as an effect through the BuyItemWindowAnimator found in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchieveWindowContent : ScrollWindowContent
{

  public Text title;
  public AchieveBanners banners;
  public AchievePuzzleTask puzzleTask;
  public AchievePuzzleRewards puzzleRewards;
  public AchieveBannerReward bannerReward1;
  public AchieveBannerReward bannerReward2;
  BuyItemWindowAnimator windowAnimator;

  void OnEnable()
  {
    // Added in OnEnable and removed in OnDisable, so there is exactly one subscription per enabled
    // period.
    bannerReward1.RewardRecievedAction += OnRewardRecieved;
    bannerReward2.RewardRecievedAction += OnRewardRecieved;
    puzzleRewards.RewardRecievedAction += OnRewardsRecieved;
  }
  void OnDisable()
  {
    bannerReward1.RewardRecievedAction -= OnRewardRecieved;
    bannerReward2.RewardRecievedAction -= OnRewardRecieved;
    puzzleRewards.RewardRecievedAction -= OnRewardsRecieved;
  }

  void Awake()
  {
    windowAnimator = GetComponent<BuyItemWindowAnimator>();
  }
  void Start()
  {
    banners.OnSelect += OnPuzzleSelect;
    ShowTab(0);
  }

  public void OnPuzzleSelect(BannerItem banner, PuzzleItem puzzle)
  {
    puzzleTask.achieve = puzzle.achieve;
    puzzleRewards.achieve = puzzle.achieve;
    // banner.achieves needs at least two entries, because indices 0 and 1 are read.
    bannerReward1.achieve = banner.achieves[0];
    bannerReward2.achieve = banner.achieves[1];
  }

  private void OnRewardRecieved(Vector3 circleStartPosition)
  {
    // Every effect start point is given the same z of -16 before it is passed on.
    circleStartPosition.z = -16f;
    windowAnimator.ShowStorageButtonIcon();
    windowAnimator.ShowAchieveEffect(circleStartPosition, 1f);

  }

  private void OnRewardsRecieved(Vector3[] circleStartPositions)
  {
    windowAnimator.ShowStorageButtonIcon();
    for(int i = 0; i < circleStartPositions.Length; i++)
    { 
      circleStartPositions[i].z = -16f;
      // The second argument counts up from 1; a single banner reward passes 1, as the first item
      // here does.
      windowAnimator.ShowAchieveEffect(circleStartPositions[i], i + 1);
    }
  }
}
