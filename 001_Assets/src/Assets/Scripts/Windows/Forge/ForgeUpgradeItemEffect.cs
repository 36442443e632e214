/*
 * Drives the forge upgrade animation. UpdateCurrentParams fills the small and big current-stat
 * panels and the level panel for one item, then calls UpdateParams to fill two right-hand panels
 * with the next upgrade and the one after it. ShowEffect plays the particles and every animator,
 * then flips _replaceParamAnimations. Because of that flip, the two right-hand panels swap roles
 * after each effect, and the next UpdateParams call writes the current values into whichever panel
 * is now in view.
 */
using UnityEngine;

public class ForgeUpgradeItemEffect : MonoBehaviour
{
    private struct AnimationName
    {
        public static string newParamShow = "Line_1";
        public static string newParamHide = "Line_1_Fin";
        public static string oldParamsHide = "Line_2";
        public static string oldParamsShow = "Line_2_Fin";
        public static string currentSmall = "Line_3_wite";
        public static string currentBig = "Line_6_wite";
        public static string plusShow = "Text_+1";
        public static string changeLevel = "Line_5";
        public static string fingerUp = "level_up_hand";
    }

    #region BaseAnimators
    [SerializeField] private Animator _currenParamsSmallerAnim;
    [SerializeField] private Animator _currenParamsBiggerAnim;
    [SerializeField] private Animator _oldParamsAnim;
    [SerializeField] private Animator _newParamsAnim;
    [SerializeField] private Animator _levelAnim;
    [SerializeField] private Animator _fingerUpAnim;
    [SerializeField] private Animator _plusAnim;
    #endregion

    #region ParticleSystem
    [SerializeField] private GameObject[] _particles;
    #endregion

    /// <summary>
    /// Flipped by every ShowEffect call. When false, current values go to oldItemParams and next
    /// values to newItemParams; when true they are swapped, matching the show and hide animations
    /// that played last.
    /// </summary>
    private bool _replaceParamAnimations;

    public ForgeUpgradeItemParams oldItemParams;
    public ForgeUpgradeItemParams newItemParams;

    public ForgeUpgradeItemParams smallOldItemParams;
    public ForgeUpgradeItemParams bigNewItemParams;

    public ForgeUpgradeItemLevel levelPanel;

    #region PublicMethods

    public void UpdateCurrentParams(ItemProfile currUpgradeItem) {
        smallOldItemParams.UpdateParams(currUpgradeItem.actualUpgrade);
        bigNewItemParams.UpdateParams(currUpgradeItem.nextUpgrade);
        levelPanel.UpdateLevelUI(currUpgradeItem.level);
        // The right-hand panels look one step further ahead: for level 3 they get nextUpgrade and
        // getUpgrade(5).
        UpdateParams(currUpgradeItem.nextUpgrade, currUpgradeItem.getUpgrade(currUpgradeItem.level + 2));
    }

    public void ResetParams() {
        smallOldItemParams.Reset();
        bigNewItemParams.Reset();

        newItemParams.Reset();
        oldItemParams.Reset();

        levelPanel.Reset();
    }

    /// <summary>
    /// Clears only the two panels whose roles alternate, leaving the small, big and level panels as
    /// they are.
    /// </summary>
    public void ResetRightParams() {
        newItemParams.Reset();
        oldItemParams.Reset();
    }

    public void UpdateParams(ItemInfo.ItemUpgradeParams currUpgradeItem, ItemInfo.ItemUpgradeParams nextUpgradeItem) {
        if (_replaceParamAnimations)
        {
            newItemParams.UpdateParams(currUpgradeItem);
            oldItemParams.UpdateParams(nextUpgradeItem);
        }
        else
        {
            oldItemParams.UpdateParams(currUpgradeItem);
            newItemParams.UpdateParams(nextUpgradeItem);
        }
    }

    public void ShowEffect() {
        // Every GameObject in _particles needs a ParticleSystem component, or GetComponent returns
        // null and Play throws.
        foreach (var particle in _particles)
        {
            particle.GetComponent<ParticleSystem>().Play();
        }

        // Layer -1 and time 0 restart each of these states from the beginning, so repeated
        // upgrades replay the full animation.
        _currenParamsSmallerAnim.Play(AnimationName.currentSmall, -1, 0f);
        _currenParamsBiggerAnim.Play(AnimationName.currentBig, -1, 0f);
        _levelAnim.Play(AnimationName.changeLevel, -1, 0f);
        _fingerUpAnim.Play(AnimationName.fingerUp, -1, 0f);
        _plusAnim.Play(AnimationName.plusShow, -1, 0f);

        // On the first call the new panel shows and the old one hides; on the second call the pair
        // reverses, and so on.
        _newParamsAnim.Play(_replaceParamAnimations ? AnimationName.newParamHide : AnimationName.newParamShow);
        _oldParamsAnim.Play(_replaceParamAnimations ? AnimationName.oldParamsShow : AnimationName.oldParamsHide);

        _replaceParamAnimations = !_replaceParamAnimations;
    }

    #endregion
}
