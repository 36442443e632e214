/*
 * Drives the reward control of one achievement banner. Assigning achieve moves the OnChange
 * subscription to the new profile and refreshes the view. Each refresh caches the reward list and
 * sums the scores of completed puzzle achievements that share the banner id into a progress value.
 * That value drives the button fill, whether the button can be pressed, the bubble effect and the
 * bag animation. Clicking receive grants the cached rewards, marks the achievement taken and
 * raises RewardRecievedAction with the button position, while holding the button opens a rewards
 * info panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AchieveBannerReward : MonoBehaviour
{
    public Action<Vector3> RewardRecievedAction { get; set; }

    public BannerRewardButton rewardButton;
    public GameObject bag;
    public GameObject receiveDisabledButton;
    public GameObject receiveProgressButton;
    public GameObject recieveTakenButton;
    public ParticleSystem bubbles;
    public UnityEngine.UI.Text receiveLabel;

    private List<RewardInfo.RewardResource> _rewards;
    private AchieveProfile mAchieve;

    /// <summary>
    /// The setter only acts when the profile changes. It unhooks the old profile first so a
    /// replaced profile stops refreshing this banner. Assigning null unhooks and leaves the
    /// controls as they were, because UpdateComponents does nothing without a profile.
    /// </summary>
    public AchieveProfile achieve
    {
        get { return mAchieve; }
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

    private void Start()
    {                      
        rewardButton.OnHold += OnRewardButtonHold;
    }

    /// <summary>
    /// Unhooks so the profile no longer calls into a destroyed component.
    /// </summary>
    private void OnDestroy()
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
            // Cached here and granted later by OnReceiveButtonClick, so the grant uses the list
            // from the last refresh.
            _rewards = RewardCalculator.calculateReward(mAchieve.info.reward);

            float currentScore = 0;

            foreach (AchieveProfile achieveProfile in Profile.instance.achievesManager.achieves)
            {
                if (achieveProfile.info.bannerId == mAchieve.info.bannerId && achieveProfile.info.isPuzzle && achieveProfile.isComplete)
                {
                    currentScore += achieveProfile.info.score;
                }
            }

            // Scales the summed score so that 100 becomes 1.0. Completed puzzles worth 40 and 60
            // give 1.0, while 40 alone gives 0.4, which is a 40% fill. The value is not capped at
            // 1.
            currentScore /= 100.0f;

            receiveDisabledButton.SetActive(!mAchieve.isComplete);
            receiveProgressButton.SetActive(!mAchieve.isTaken);
            // Pressable only when this achievement is complete and the banner's completed puzzle
            // scores reach at least 100.
            receiveProgressButton.GetComponent<UnityEngine.UI.Button>().interactable = mAchieve.isComplete && currentScore >= 1;

            receiveProgressButton.GetComponent<UnityEngine.UI.Image>().fillAmount = currentScore;
            receiveLabel.text = mAchieve.isTaken ? Strings.instance["TakenText"] : Strings.instance["RecieveText"];
            
            SetupBubblesEffect(currentScore);
        }
    }

    public void OnReceiveButtonClick()
    {
        if (mAchieve != null)
        {
            // Grants the list computed at the last refresh.
            Profile.instance.AddRewards(_rewards);

            mAchieve.isTaken = true;
            SoundManager.instance.playEffect(SoundID.achieveTake);
            RewardRecievedAction(rewardButton.transform.position);
            EnableBagAnimation(false);
        }
    }

    private void OnRewardButtonHold(BannerRewardButton button)
    {
        InfoPanel panel = InfoPanelsManager.instance.ShowInfoPanel("BannerRewardsPanel", rewardButton.transform, false, true);
        panel.GetComponent<BannerRewardsPanel>().achieve = mAchieve;
    }

    private void SetupBubblesEffect(float progress)
    {
        bool showBubbles = !mAchieve.isTaken && progress > 0;
        bubbles.gameObject.SetActive(showBubbles);

        bool achieveCompleteAndNotTaked = !mAchieve.isTaken && progress >= 1.0f;
        EnableBagAnimation(achieveCompleteAndNotTaked);

        ParticleSystem.ShapeModule module = bubbles.shape;
        // Radius and x offset both follow progress. At 0.4 the radius is 40 and x is -60. At 1.0
        // the radius is 100 and x is 0.
        module.radius = progress * 100.0f;
        Vector2 bubblesAnchoredPos = bubbles.GetComponent<RectTransform>().anchoredPosition;
        bubblesAnchoredPos.x = progress * 100.0f - 100.0f;
        bubbles.GetComponent<RectTransform>().anchoredPosition = bubblesAnchoredPos;        
    }

    /// <summary>
    /// A missing bag is tolerated, so banners without one skip the animation.
    /// </summary>
    private void EnableBagAnimation(bool enable)
    {
        if (bag == null)
        {
            return;
        }

        bag.GetComponent<Animator>().enabled = enable;
    }
}
