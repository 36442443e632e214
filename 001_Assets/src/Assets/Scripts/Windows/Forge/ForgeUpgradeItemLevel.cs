/*
 * Writes an item's level into four labels: both left labels get the current level and both right
 * labels the next one, so level 4 shows "4" on the left and "5" on the right. Reset blanks all
 * four.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForgeUpgradeItemLevel : MonoBehaviour
{
    public Text leftOldLevel;
    public Text leftNewLevel;

    public Text rightOldLevel;
    public Text rigthNewLevel;

    #region PublicMethods

    public void UpdateLevelUI(int currentLevel) {
        leftOldLevel.text = currentLevel.ToString();
        leftNewLevel.text = currentLevel.ToString();

        rightOldLevel.text = (currentLevel + 1).ToString();
        rigthNewLevel.text = (currentLevel + 1).ToString();
    }

    public void Reset() {
        leftOldLevel.text = string.Empty;
        leftNewLevel.text = string.Empty;

        rightOldLevel.text = string.Empty;
        rigthNewLevel.text = string.Empty;
    }

    #endregion
}
