/*
 * Shows one upgrade's attack, attack speed, HP and armor in four labels, formatting each value
 * with GetFormatedValue. Reset blanks all four labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForgeUpgradeItemParams : MonoBehaviour
{
    public Text newAttackTxt;
    public Text newAttackSpdTxt;
    public Text newHpTxt;
    public Text newArmorTxt;

    #region PublicMethods

    public void UpdateParams(ItemInfo.ItemUpgradeParams item) {
        newAttackTxt.text = GetFormatedValue(item.attack); ;
        newAttackSpdTxt.text = GetFormatedValue(item.attackSpeed); ;
        newHpTxt.text = GetFormatedValue(item.hp); ;
        newArmorTxt.text = GetFormatedValue(item.armor); ;
    }

    public void Reset() {
        newAttackTxt.text = string.Empty;
        newAttackSpdTxt.text = string.Empty;
        newHpTxt.text = string.Empty;
        newArmorTxt.text = string.Empty;
    }

    #endregion

    #region PrivateMethods

    /// <summary>
    /// Values whose fractional part exceeds 0.000001 get one decimal, so 1.04 shows "1.0" and 2.5
    /// shows "2.5", while 7 shows "7". The (int) cast truncates toward zero, so -2.5 also takes the
    /// decimal path.
    /// </summary>
    private string GetFormatedValue(float Value) {
        float sub = Mathf.Abs(Value - (int)Value);
        if (sub > 0.000001f)
            return Value.ToString("0.0");
        else
            return Value.ToString();
    }

    #endregion
}
