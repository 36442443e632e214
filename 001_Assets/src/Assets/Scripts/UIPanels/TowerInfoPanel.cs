/*
 * Fills a tower info panel once at Start with localized title strings and the profile tower's
 * level, hp and armor; the values are not refreshed afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class TowerInfoPanel : MonoBehaviour {
    public Text title;
    public Text descriptionTitle;

    public Text levelValue;
    public Text hpValue;
    public Text armorValue;

    void Start() {
        UpdateComponents();
    }

    void UpdateComponents() {
        title.text = Strings.instance["TowerUpgradePanelPveTitle"];
        descriptionTitle.text = Strings.instance["TowerDescription"];

        levelValue.text = "" + Profile.instance.tower.Level;
        hpValue.text = "" + Profile.instance.tower.StatHP;
        armorValue.text = "" + Profile.instance.tower.StatArmor;
    }
}
